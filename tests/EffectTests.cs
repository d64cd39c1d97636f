/*
 * Runs a loaded game scene in timed steps to check three effects: a skeleton shield on the goblin
 * that takes hits and goes away on the third, a blizzard field that slows and damages an enemy
 * once per entry, and coins that fall or home on the character bar. A coin that touches the bar
 * adds to the player's coins. Objects are built with Scenes.New, time is moved with Run or
 * Host.Frame, and each assertion reads state straight from the components.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : World
{
    [Fact]
    public void ShieldBreaksAfterThreeHitsAndBlizzardSlowsEachEnemyOnce()
    {
        GameManager game = LoadGame();
        Enemy goblin = Find<Enemy>("Goblin");
        GameObject ball = game.ballShoot.balls[0].gameObject;
        GameObject shield = Scenes.New("SkeletonShield", goblin.transform, typeof(BoxCollider2D), typeof(SkeletonShieldSkill));
        shield.GetComponent<SkeletonShieldSkill>().enemyType = goblin.enemyType;
        // A non-null placeholder, so the Null check after the third hit can only pass if breaking
        // the shield cleared the hook.
        goblin.hitBeforeAction = () => { };
        Run(3f);
        Hit(ball, shield);
        Hit(ball, shield);
        Assert.StartsWith("skull_shieldhit", LastSound());
        Host.Frame(Frame);
        Assert.NotNull(goblin.hitBeforeAction);
        Hit(ball, shield);
        Host.Frame(Frame);
        // Compared with == because a destroyed Unity object equals null while the C# reference is
        // still set. The same holds for the blizzard and UICoin checks below.
        Assert.True(shield == null);
        Assert.Null(goblin.hitBeforeAction);
        // The goblin throws every 4 s; breaking the shield at 3 s restarts that count.
        Run(3.8f);
        Assert.Null(Object.FindObjectOfType<GoblinRockBall>());
        Run(0.3f);
        Assert.NotNull(Object.FindObjectOfType<GoblinRockBall>());

        GameObject blizzard = Scenes.New("Blizzard", null, typeof(BoxCollider2D), typeof(Blizzard));
        Run(1f);
        Touch(blizzard, goblin.gameObject);
        // The second touch from the same field does not stack: slowRatio stays 0.5, not 0.25.
        // Entered at 1 s, the slow holds past 2.9 s and is gone by 3.1 s.
        Touch(blizzard, goblin.gameObject);
        Assert.Equal(0.5f, goblin.enemyType.slowRatio);
        Run(1.9f);
        Assert.Equal(0.5f, goblin.enemyType.slowRatio);
        Run(0.2f);
        Assert.Equal(1f, goblin.enemyType.slowRatio);
        // A late entrant, past the 3 s of damage, gets its speed back when the field goes.
        Touch(blizzard, goblin.gameObject);
        Run(0.6f);
        Assert.True(blizzard != null);
        Assert.Equal(0.5f, goblin.enemyType.slowRatio);
        Run(0.2f);
        Assert.True(blizzard == null);
        Assert.Equal(1f, goblin.enemyType.slowRatio);
        // Entered at 1 s: 0.05 every 0.3 s over the 2 s left.
        Assert.Equal(5f - 6 * 0.05f, goblin.enemyHealth.hp, 3);
    }

    [Fact]
    public void CoinsFallOrHomeAndCountWhenTheyReachTheParty()
    {
        GameManager game = LoadGame(CHARACTERTYPE.THIEF);
        GameObject ball = game.ballShoot.balls[0].gameObject;
        GameObject bar = game.characterBarGroup.gameObject;
        // Three coins come from the gold block and rise first: 0.3 s later all of them are above
        // it.
        GameObject gold = BlockManager.Instance.spawnList.First(b => b.name.StartsWith("GOLD"));
        Hit(ball, gold);
        ShootObject[] falling = Object.FindObjectsOfType<ShootObject>();
        Assert.Equal(3, falling.Length);
        Run(0.3f);
        Assert.All(falling, c => Assert.True(c.transform.position.y > gold.transform.position.y));
        Run(0.5f);
        float y = falling[0].transform.position.y;
        Run(0.4f);
        // Falling at 2.5 per second once the shot has stopped.
        Assert.Equal(y - 1f, falling[0].transform.position.y, 3);

        // A goblin hit spawns two homing coins. Within 3 s they sit 0.8 above the bar, and each
        // touch on the bar puts its coin away and adds one coin, shown in GoldText after a frame.
        Hit(ball, GameObject.Find("Goblin"));
        ShootObject[] homing = Object.FindObjectsOfType<ShootObject>().Except(falling).ToArray();
        Assert.Equal(2, homing.Length);
        Run(3f);
        Assert.All(homing, c => Assert.True(Vector3.Distance(bar.transform.position + Vector3.up * 0.8f, c.transform.position) < 0.01f));
        foreach (ShootObject coin in homing)
            Touch(coin.gameObject, bar);
        Assert.All(homing, c => Assert.False(c.gameObject.activeSelf));
        Assert.Equal(2, PlayerInfo.Instance.Coin);
        Host.Frame(Frame);
        Assert.Equal("2", Find<Text>("GoldText").text);

        // A coin taken back into the pool before it homes does not home on its next shot.
        ShootObject reused = homing[0];
        reused.gameObject.SetActive(true);
        reused.ShootAfterMoveToPlayer(Vector3.up);
        reused.gameObject.SetActive(false);
        reused.gameObject.SetActive(true);
        reused.Shoot(Vector3.up, 7f, 1.2f);
        Run(1f);
        // A body that is still non-kinematic 1 s after the plain Shoot shows that the earlier
        // homing request was dropped when the coin went inactive.
        Assert.False(reused.rigidbody2D.isKinematic);

        // UICoin removes itself between 0.9 and 1.1 s after it is created.
        GameObject uiCoin = Scenes.New("UICoin", GameObject.Find("Canvas").transform, typeof(Animator), typeof(UICoin));
        Run(0.9f);
        Assert.True(uiCoin != null);
        Run(0.2f);
        Assert.True(uiCoin == null);
    }
}
