using System;
using Object = UnityEngine.Object;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part only. It opens the main menu, taps the centred hero card,
/// presses Select on the skin carousel, and plays a short round with what a finger, the physics and the clock would send,
/// printing what the game's code did.
/// </summary>
public static class Program
{
    const float Frame = 1f / 60f;

    public static int Main()
    {
        Scenes.Register();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        SceneManager.LoadScene(Scenes.MainMenu);
        Host.Run(1.5f, Frame);
        Button like = GameObject.Find("LikeRateButton").GetComponent<Button>();
        like.onClick.Invoke();
        Console.WriteLine($"main menu: the big button says \"{GameObject.Find("FlagText1").GetComponent<Text>().text}\" and opens {Application.openedURL}");
        GameObject.Find("Play").GetComponent<Button>().onClick.Invoke();
        Host.Run(3f, Frame);
        Console.WriteLine($"skin carousel: {Object.FindObjectOfType<SkinCardCenterChecker>().cardList.Count} skins, Select shown: {GameObject.Find("Select") != null}");
        // The hero-card panel: tap the centred card for its info.
        GameObject.Find("HeroCardsButton").GetComponent<Button>().onClick.Invoke();
        Host.Run(2f, Frame);
        CustomizeCard focused = Object.FindObjectsOfType<CustomizeCard>().Single(c => c.GetComponent<Button>().enabled);
        focused.GetComponent<Button>().onClick.Invoke();
        Console.WriteLine($"hero cards: {focused.name} is focused; its info shows {GameObject.Find("CardInfoPopup").transform.FindChild("Name").GetComponent<Text>().text}");
        GameObject.Find("CardInfoPopup").SetActive(false);
        GameObject.Find("Play").GetComponent<Button>().onClick.Invoke();
        Host.Run(3f, Frame);
        GameObject.Find("Select").GetComponent<Button>().onClick.Invoke();
        Host.Frame(Frame);
        Console.WriteLine($"select: the scene-change wipe plays: {GameObject.Find("MainSceneChange") != null}, scene still {SceneManager.GetActiveScene().name}");
        Host.Run(1.3f, Frame);
        Console.WriteLine($"scene loaded: {SceneManager.GetActiveScene().name}");

        GameManager game = GameManager.Instance;
        Host.Run(1f, Frame);
        Console.WriteLine($"stage 1: {BlockManager.Instance.spawnList.Count} blocks, party: {string.Join(", ", game.characterBarGroup.characterList.Select(c => c.myType))}");

        // Aim up and to the right, then release.
        Swipe(new Vector3(0, 0), new Vector3(1, 2));
        Ball first = game.ballShoot.balls[0];
        Console.WriteLine($"launch: isBallShoot={game.isBallShoot} isNowPlaying={game.isNowPlaying}, {first.name} flies at {first.rigidbody2D.velocity}");
        Host.Run(0.3f, Frame);

        // The physics reports the ball hitting the blocks.
        AudioSource sfx = AudioManager.Instance.sfxSource;
        GameObject hard = BlockManager.Instance.spawnList.First(b => b.name.StartsWith("BLOCK3"));
        Host.Contact("OnCollisionEnter2D", first.gameObject, hard);
        Console.WriteLine($"block hit: {hard.name} hit {hard.GetComponent<Block>().collisionCount} of 3, sound {sfx.played.Last().name}");
        GameObject gold = BlockManager.Instance.spawnList.First(b => b.name.StartsWith("GOLD"));
        Host.Contact("OnCollisionEnter2D", first.gameObject, gold);
        Console.WriteLine($"block broken: gold block active={gold.activeSelf}, {BlockManager.Instance.spawnList.Count} blocks left, coins out: {Object.FindObjectOfType<ShootObject>() != null}");

        // A hero receives its own ball.
        Character warrior = game.characterBarGroup.characterList[0];
        Host.Contact("OnCollisionEnter2D", first.gameObject, warrior.gameObject);
        Host.Run(0.3f, Frame);
        Console.WriteLine($"{warrior.myType} receives its ball: scale {first.transform.localScale.x:F1}, damage {first.damage}");

        // The skill gauge fills; the skill button fires the warrior's skill after its cut-in.
        Host.Run(5f, Frame);
        GameObject.Find("SkillButton").GetComponent<Button>().onClick.Invoke();
        Host.Frame(Frame);
        Button skill = GameObject.Find("SkillButton0").GetComponent<Button>();
        Console.WriteLine($"skill button: enabled={skill.enabled}");
        skill.onClick.Invoke();
        Host.Run(0.1f, Frame);
        Console.WriteLine($"cut-in shown: {Object.FindObjectOfType<SkillCutScene>() != null}, touch blocked: {GameObject.Find("TouchBlock") != null}");
        Host.Run(1.5f, Frame);
        SwardBall sword = Object.FindObjectOfType<SwardBall>();
        Console.WriteLine($"skill: a sword flies up at {sword.rigidbody2D.velocity} with damage {sword.damage}");

        // The last breakable blocks break: stage clear, the unbreakable one left standing.
        foreach (GameObject block in BlockManager.Instance.spawnList.ToArray())
        {
            while (block.activeSelf && block.GetComponent<Block>().maxCollisionCount != -1)
                Host.Contact("OnCollisionEnter2D", first.gameObject, block);
        }
        Host.Frame(Frame);
        Console.WriteLine($"stage clear: SCORE={game.SCORE} with {BlockManager.Instance.spawnList.Count} unbreakable block left; the trees close");
        Host.Run(0.55f, Frame);
        Console.WriteLine($"trees closed at x={game.backTree.frontTree.position.x:F2}, reward popup open: {game.stageClearPopup.gameObject.activeSelf}, timeScale={Time.timeScale}");
        Host.Run(1.5f, Frame);
        Card card = game.stageClearPopup.card02;
        Console.WriteLine($"cards dealt: {game.stageClearPopup.card01.myType}, {card.myType}, {game.stageClearPopup.card03.myType}");
        float physics = game.PHYSICSDAMAGEUP, magic = game.MAGICDAMAGEUP;
        int coins = PlayerInfo.Instance.Coin;
        card.cardButton.onClick.Invoke();
        Host.Run(1.2f, Frame);
        Console.WriteLine($"card picked: {card.myType}; physics {physics}->{game.PHYSICSDAMAGEUP}, magic {magic}->{game.MAGICDAMAGEUP}, coins {coins}->{PlayerInfo.Instance.Coin}; popup open: {game.stageClearPopup.gameObject.activeSelf}");
        foreach (ShootObject coin in Object.FindObjectsOfType<ShootObject>())
            Host.Contact("OnTriggerEnter2D", coin.gameObject, game.characterBarGroup.gameObject);
        Host.Frame(Frame);
        Console.WriteLine($"coins reach the party: {PlayerInfo.Instance.Coin} coins, shown as {GameObject.Find("GoldText").GetComponent<Text>().text}");
        Host.Run(4f, Frame);
        Console.WriteLine($"stage 2: {BlockManager.Instance.spawnList.Count} blocks, balls ready: {game.ballShoot.balls.All(b => b.gameObject.activeSelf)}, isBallShoot={game.isBallShoot}");

        // Launch again and lose every ball below the party.
        Swipe(new Vector3(-1, 2), new Vector3(-1, 2));
        GameObject outLine = GameObject.Find("CheckObjectOut");
        foreach (Ball ball in game.ballShoot.balls)
            Host.Contact("OnTriggerEnter2D", ball.gameObject, outLine);
        Host.Frame(Frame);
        Console.WriteLine($"last ball lost: one-more popup open: {game.oneMorePopup.gameObject.activeSelf}, timeScale={Time.timeScale}");
        Host.Run(1f, Frame);
        GameObject.Find("NoCard").GetComponent<Button>().onClick.Invoke();
        Host.Run(2.5f, Frame);
        ScoreScene score = game.scoreScene;
        Console.WriteLine($"game over: score {score.scoreText.text}, best {score.bestScoreText.text}, coin-ad button: {score.coinADSButton.gameObject.activeSelf}");
        return 0;
    }

    /// <summary>
    /// A finger pressed, dragged and lifted; the touch blocker catches it while it is shown.
    /// </summary>
    static void Swipe(Vector3 from, Vector3 to)
    {
        if (GameObject.Find("TouchBlock") != null)
        {
            Console.WriteLine("touch: blocked");
            return;
        }
        TouchManager.Instance.OnPointerDown(Pointer(from));
        TouchManager.Instance.OnDrag(Pointer(to));
        TouchManager.Instance.OnPointerUp(Pointer(to));
    }

    /// <summary>
    /// A finger at a world point, in screen pixels as the event system reports it.
    /// </summary>
    static PointerEventData Pointer(Vector3 world)
    {
        Camera cam = Camera.main;
        float aspect = (float)Screen.width / Screen.height;
        return new PointerEventData
        {
            pointerId = 0,
            position = new Vector2((world.x / (cam.orthographicSize * aspect) + 1f) / 2f * Screen.width,
                (world.y / cam.orthographicSize + 1f) / 2f * Screen.height),
        };
    }
}
