/*
 * Plays whole rounds through GameManager, TouchManager and the popups to check the stage cycle.
 * Clearing every breakable block scores the stage, closes the trees, pauses on a card popup,
 * applies the picked card and scrolls to the next stage. Losing every ball during play offers one
 * more try and then the score scene. Play starts a round with a tap at (1, 2), and BreakAll uses
 * one ball to clear the blocks. The last tests check that every deal is three distinct card types
 * and that clear and game-over fire only while a round is being played.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests : World
{
    /// <summary>
    /// A press and release at the same point is the launch gesture, so the returned game is already
    /// in play with its balls shot.
    /// </summary>
    static GameManager Play()
    {
        GameManager game = LoadGame();
        TouchManager.Instance.OnPointerDown(Pointer(new Vector3(1f, 2f)));
        TouchManager.Instance.OnPointerUp(Pointer(new Vector3(1f, 2f)));
        return game;
    }

    /// <summary>
    /// Iterates over a copy of spawnList, so blocks that leave the list while being broken do not
    /// upset the loop. Each block is hit until it is inactive; the -1 check stops the loop on
    /// blocks marked with that count, such as the INVINCIBLE one that survives the clear.
    /// </summary>
    static void BreakAll(Ball ball)
    {
        foreach (GameObject block in BlockManager.Instance.spawnList.ToArray())
        {
            while (block.activeSelf && block.GetComponent<Block>().maxCollisionCount != -1)
                Hit(ball.gameObject, block);
        }
    }

    [Fact]
    public void ClearingTheStageShakesTheTreesAndScrollsToTheNextStage()
    {
        GameManager game = Play();
        // The default party, in dock order, is Brave, Archer, Muse.
        Assert.Equal(new[] { "Brave", "Archer", "Muse" }, Find<DockCharacter>("DockCharacter").chars.Select(c => c.nameText.text));
        BreakAll(game.ballShoot.balls[0]);
        Host.Frame(Frame);
        // The unbreakable block left does not hold the stage.
        Assert.Equal(BlockType.INVINCIBLE, BlockManager.Instance.spawnList.Single().GetComponent<Block>().myBlockType);
        // One cleared stage adds exactly one to SCORE and puts every ball away.
        Assert.Equal(1, game.SCORE);
        Assert.All(game.ballShoot.balls, b => Assert.False(b.gameObject.activeSelf));
        // The trees close before the popup pauses the game.
        Assert.False(game.stageClearPopup.gameObject.activeSelf);
        // By 0.55 s both tree layers have closed to x 0 and the popup has opened.
        Run(0.55f);
        Assert.Equal(0f, game.backTree.frontTree.position.x, 2);
        Assert.Equal(0f, game.backTree.backTree.position.x, 2);
        Assert.True(game.stageClearPopup.gameObject.activeSelf);

        Run(1.2f);
        // After the pick the trees stay closed, within 0.06 of 0, with the tree-move sound and
        // PlayUI hidden. 1.2 s later they have opened to -8 and 8.
        game.stageClearPopup.card01.cardButton.onClick.Invoke();
        Run(1.5f);
        Assert.InRange(game.backTree.frontTree.position.x, -0.06f, 0.06f);
        Assert.InRange(game.backTree.backTree.position.x, -0.06f, 0.06f);
        Assert.Equal("stage_treemove", LastSound());
        Assert.Null(GameObject.Find("PlayUI"));

        Run(1.2f);
        Assert.Equal(-8f, game.backTree.frontTree.position.x, 2);
        Assert.Equal(8f, game.backTree.backTree.position.x, 2);
        // The next stage's blocks are not spawned yet, so the list still holds only the invincible
        // block.
        Assert.Single(BlockManager.Instance.spawnList);
        Run(1.5f);
        // Sorted by height, so the expected sorting orders and positions line up from the lowest
        // tree upward.
        Transform[] trees = game.stageLoop.sideTreeList.OrderBy(t => t.position.y).ToArray();
        Assert.Equal(new[] { -4, -5, -6, -7 }, trees.Select(t => t.GetComponent<SpriteRenderer>().sortingOrder));
        // 2 s (and a frame or so) at 5 units/s moves each tree 10 down; the two that passed -8.5 went up 18.
        Assert.All(trees.Zip(new[] { -5.5f, -1f, 3.5f, 8f }), p => Assert.InRange(p.First.position.y, p.Second - 0.3f, p.Second));
        // After the scroll the new stage has 11 blocks. The balls wait unshot at
        // ballStartPosition, PlayUI is back and touch is no longer blocked.
        Assert.Equal(11, BlockManager.Instance.spawnList.Count);
        Assert.All(game.ballShoot.balls, b => Assert.Equal(game.ballStartPosition, b.transform.position));
        Assert.False(game.isBallShoot);
        Assert.NotNull(GameObject.Find("PlayUI"));
        Assert.Null(GameObject.Find("TouchBlock"));
    }

    [Fact]
    public void StageClearPopupPausesDealsTurnsAndAppliesThePickedCard()
    {
        GameManager game = Play();
        StageClearPopup popup = game.stageClearPopup;
        BreakAll(game.ballShoot.balls[0]);
        Run(0.55f);
        Card[] cards = { popup.card01, popup.card02, popup.card03 };
        // Time.timeScale is 0 while the popup is open, yet the cards still turn over during the
        // following Run calls. They are dealt face down with their text hidden.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(3, cards.Select(c => c.myType).Distinct().Count());
        Assert.All(cards, c => Assert.False(c.cardText.gameObject.activeSelf));

        Card card = cards[1];
        // The middle card is forced to COIN before it turns, so its face shows the 50 COIN text
        // and cardSprites[4].
        card.myType = CARDTYPE.COIN;
        Run(1.5f);
        Assert.All(cards, c => Assert.True(c.cardButton.enabled && c.insideImage.gameObject.activeSelf));
        Assert.Equal(0f, card.transform.localRotation.y, 3);
        Assert.Equal("50 COIN", card.cardText.text);
        Assert.Same(card.cardSprites[4], card.insideImage.sprite);

        int coins = PlayerInfo.Instance.Coin;
        // One click disables all three buttons at once, so a second card cannot be picked.
        card.cardButton.onClick.Invoke();
        Assert.All(cards, c => Assert.False(c.cardButton.enabled));
        // The 50 coins land between 0.75 and 0.85 s after the click. Time scale comes back to 1
        // between 0.85 and 1.05 s, when the popup closes, leaving the unpicked cards at 0.8 scale
        // and the picked one at 1.
        Run(0.75f);
        Assert.Equal(coins, PlayerInfo.Instance.Coin);
        Run(0.1f);
        Assert.Equal(coins + 50, PlayerInfo.Instance.Coin);
        Assert.Equal(0f, Time.timeScale);
        Run(0.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(0.8f, cards[0].transform.localScale.x, 2);
        Assert.Equal(1f, card.transform.localScale.x);
    }

    [Fact]
    public void LosingTheLastBallOffersOneMoreThenTheScoreScene()
    {
        GameManager game = Play();
        // The pause popup parts start at scale 0 and have grown to 1 by 0.9 s, with the background
        // at 0.85 alpha.
        Find<Button>("PauseButton").onClick.Invoke();
        PausePopup pause = Object.FindObjectOfType<PausePopup>();
        Transform[] parts = new[] { "Banner", "Home", "Resume", "Mini0", "Mini1" }.Select(n => pause.transform.FindChild(n)).ToArray();
        Assert.All(parts, t => Assert.Equal(0f, t.localScale.x));
        Run(0.9f);
        Assert.All(parts, t => Assert.Equal(Vector3.one, t.localScale));
        Assert.Equal(0.85f, pause.transform.FindChild("BG").GetComponent<Image>().color.a, 3);
        pause.gameObject.SetActive(false);

        // With 1 stored as HighScore and SCORE at 2, game over has to record 2 as the new best.
        PlayerPrefs.SetInt("HighScore", 1);
        game.SCORE = 2;
        // All balls crossing CheckObjectOut during play open the one-more popup, set time scale to
        // 0 and block touch. The block lifts once the Yes and No texts appear, by 1.1 s.
        foreach (Ball ball in game.ballShoot.balls)
            Touch(ball.gameObject, GameObject.Find("CheckObjectOut"));
        Assert.True(game.oneMorePopup.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("TouchBlock"));
        Assert.False(game.oneMorePopup.yesTextObject.activeSelf);
        Run(1.1f);
        Assert.Null(GameObject.Find("TouchBlock"));
        Assert.True(game.oneMorePopup.yesTextObject.activeSelf && game.oneMorePopup.noTextObject.activeSelf);

        int asked = ADSManager.Instance.requests.Count;
        // With internetReachability at NotReachable, Yes sends no ad request. With a LAN
        // connection set it requests one ONEMORE reward and leaves the popup open. The finally
        // block restores NotReachable even if the click throws.
        Find<Button>("YesCard").onClick.Invoke();
        Assert.Equal(asked, ADSManager.Instance.requests.Count);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        try
        {
            Find<Button>("YesCard").onClick.Invoke();
        }
        finally
        {
            Application.internetReachability = NetworkReachability.NotReachable;
        }
        Assert.Equal(REWAREDTYPE.ONEMORE, ADSManager.Instance.requests.Skip(asked).Single());
        Assert.True(game.oneMorePopup.gameObject.activeSelf);

        // No closes the popup and opens the score scene with score and best at 2. The score text
        // is revealed by 2.5 s, with the card-unroll sound.
        Find<Button>("NoCard").onClick.Invoke();
        Assert.False(game.oneMorePopup.gameObject.activeSelf);
        ScoreScene score = game.scoreScene;
        Assert.True(score.gameObject.activeSelf);
        Assert.Equal(2, PlayerInfo.Instance.HighScore);
        Assert.Equal("2", score.scoreText.text);
        Assert.Equal("2", score.bestScoreText.text);
        Assert.True(score.coinADSButton.gameObject.activeSelf);
        Assert.False(score.scoreText.gameObject.activeInHierarchy);
        Run(2.5f);
        Assert.True(score.scoreText.gameObject.activeInHierarchy);
        Assert.Equal("ui_card_unroll", LastSound());
    }

    [Fact]
    public void EveryDealIsThreeDistinctCardTypes()
    {
        StageClearPopup popup = LoadGame().stageClearPopup;
        foreach (int score in new[] { 6, 7 })
        {
            // Each reactivation of the popup deals a fresh hand, checked 200 times per score for
            // three distinct values within 0 to 4.
            GameManager.Instance.SCORE = score;
            var seen = new System.Collections.Generic.HashSet<CARDTYPE>();
            for (int i = 0; i < 200; i++)
            {
                popup.gameObject.SetActive(true);
                CARDTYPE[] dealt = { popup.card01.myType, popup.card02.myType, popup.card03.myType };
                Assert.Equal(3, dealt.Distinct().Count());
                Assert.All(dealt, t => Assert.InRange((int)t, 0, 4));
                seen.UnionWith(dealt);
                popup.gameObject.SetActive(false);
            }
            // Every type, COIN included, turns up in 200 deals on both sides of SCORE 6.
            Assert.Equal(5, seen.Count);
        }
    }

    [Fact]
    public void StageClearAndGameOverComeOnlyFromPlay()
    {
        GameManager game = LoadGame();
        Ball[] balls = game.ballShoot.balls.ToArray();
        GameObject outLine = GameObject.Find("CheckObjectOut");
        // Before the first tap, losing a ball opens no one-more popup.
        Touch(balls[0].gameObject, outLine);
        Host.Frame(Frame);
        Assert.False(game.oneMorePopup.gameObject.activeSelf);

        // After the tap play runs, and losing only one of the balls keeps it running with no
        // popup.
        TouchManager.Instance.OnPointerDown(Pointer(new Vector3(1f, 2f)));
        TouchManager.Instance.OnPointerUp(Pointer(new Vector3(1f, 2f)));
        Touch(balls[1].gameObject, outLine);
        Host.Frame(Frame);
        Assert.True(game.isNowPlaying);
        Assert.False(game.oneMorePopup.gameObject.activeSelf);

        // The last ball clears the stage: it is put away, no game-over popup follows, and the
        // stage is scored once.
        BreakAll(balls[2]);
        Host.Frame(Frame);
        Assert.False(balls[2].gameObject.activeSelf);
        Assert.False(game.oneMorePopup.gameObject.activeSelf);
        Host.Frame(Frame);
        Assert.Equal(1, game.SCORE);
    }
}
