/*
 * Tests the ball scripts inside a loaded game. PlayWorld adds helpers that spawn any Ball subclass
 * beside the GameManager, tap through the TouchManager, hand a ball to a hero and compare vectors
 * within 0.01. The tests check launches and redirects, slowing, wall kicks, the speed cap and the
 * out line. They also check each ball's effect on an enemy and what the mage and druid balls
 * spawn.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// World plus what the ball tests share: balls of kinds the party lacks, taps and hero contacts.
/// </summary>
public abstract class PlayWorld : World
{
    protected static T Make<T>(Vector3 position) where T : Ball
    {
        // The new object gets the ball script and a circle collider, and sits under the same
        // parent as the GameManager.
        GameObject go = Scenes.New(typeof(T).Name, GameManager.Instance.transform.parent, typeof(T), typeof(CircleCollider2D));
        go.transform.position = position;
        return go.GetComponent<T>();
    }

    /// <summary>Before the shot a tap launches; during play it reserves the hidden skill.</summary>
    protected static void Tap(Vector3 at, int id = 0)
    {
        TouchManager.Instance.OnPointerDown(Pointer(at, id));
        TouchManager.Instance.OnPointerUp(Pointer(at, id));
    }

    protected static void Give(Ball ball, Character hero, bool hidden)
    {
        // In the hidden case the tap must come first, so that the skill is reserved before the
        // contact with the hero.
        if (hidden)
            Tap(Vector3.zero);
        hero.myType = ball.myCharType;
        Hit(ball.gameObject, hero.gameObject);
    }

    protected static void Near(Vector2 expected, Vector2 actual)
    {
        // Compares vectors by the length of their difference, so each component may be off by up
        // to 0.01.
        Assert.True((expected - actual).magnitude < 0.01f, $"expected {expected}, got {actual}");
    }
}

public class BallTests : PlayWorld
{
    [Fact]
    public void BallFiresOnceAtItsSpeedGetsKickedOffWallsAndLeavesTheSet()
    {
        GameManager game = LoadGame();
        Ball warrior = game.ballShoot.balls[0], archer = game.ballShoot.balls[1], muse = game.ballShoot.balls[2];
        Rigidbody2D body = warrior.rigidbody2D;
        // Before the tap the ball is kinematic; the tap above it launches it at speed 5, straight
        // up.
        Assert.True(body.isKinematic);
        Tap(new Vector3(0f, 2f));
        Assert.False(body.isKinematic);
        Near(new Vector2(0f, 5f), body.velocity);
        // A second plain Fire leaves the velocity as it is: only the first one launches.
        warrior.Fire(Vector3.right);
        Near(new Vector2(0f, 5f), body.velocity);
        // Slowing quarters the speed, from 5 to 1.25; the forced Fire below keeps that slowed
        // speed in its new direction.
        warrior.Slow();
        Near(new Vector2(0f, 1.25f), body.velocity);
        warrior.Fire(Vector3.right, true);
        Near(new Vector2(1.25f, 0f), body.velocity);
        // Unslowing brings the speed back to 5 along the current direction.
        warrior.UnSlow();
        Near(new Vector2(5f, 0f), body.velocity);
        // A keep-speed redirect adds 0.2 to the speed, so 5 gives 5.2, but 6.9 gives 7 rather than
        // 7.1, the same 7 cap the bounce test checks.
        warrior.FireKeepSpeed(Vector3.up, true);
        Near(new Vector2(0f, 5.2f), body.velocity);
        body.velocity = new Vector2(6.9f, 0f);
        warrior.FireKeepSpeed(Vector3.up, true);
        Near(new Vector2(0f, 7f), body.velocity);

        // For each wall, the kick has size 2 and points away from that wall.
        foreach (var (wall, kick) in new[] { ("LeftWall", Vector2.right), ("TopWall", Vector2.down) })
        {
            Hit(warrior.gameObject, GameObject.Find(wall));
            Vector2 before = body.velocity;
            // Stays of 0.02 s after the contact: 14 make 0.28 s, 20 pass 0.3 s once.
            for (int i = 0; i < 20; i++)
            {
                Host.Contact("OnCollisionStay2D", warrior.gameObject, GameObject.Find(wall));
                if (i == 13)
                    Near(before, body.velocity);
            }
            // The kick is applied once, after 0.3 s of stays; until then the velocity is
            // unchanged.
            Near(before + kick * 2f, body.velocity);
        }

        // The musician buff and the doubled scale are set so that the reset on re-enabling below
        // can be seen.
        game.MusicianBuffOn();
        warrior.transform.localScale = Vector3.one * 2f;
        GameObject outLine = GameObject.Find("CheckObjectOut");
        Touch(warrior.gameObject, outLine);
        Assert.False(warrior.gameObject.activeSelf);
        // Two of the three balls are now out, so the popup stays hidden until the last one, muse,
        // crosses the line.
        archer.gameObject.SetActive(false);
        Assert.False(game.oneMorePopup.gameObject.activeSelf);
        Touch(muse.gameObject, outLine);
        Assert.True(game.oneMorePopup.gameObject.activeSelf);

        // Re-enabling returns the damage to 1, the scale to one and the body to kinematic, and
        // allows a first Fire again.
        warrior.gameObject.SetActive(true);
        Assert.Equal(1f, warrior.damage);
        Assert.Equal(Vector3.one, warrior.transform.localScale);
        Assert.True(body.isKinematic);
        warrior.Fire(Vector3.right);
        Near(new Vector2(5f, 0f), body.velocity);
        warrior.collider2D.enabled = false;
        // ReadyShoot re-enables the disabled collider, makes the body kinematic and clears the
        // velocity.
        warrior.ReadyShoot();
        Assert.True(body.isKinematic && warrior.collider2D.enabled);
        Near(Vector2.zero, body.velocity);
    }

    [Fact]
    public void EightLevelContactsRelaunchButTopWallAndStepsDoNotCount()
    {
        LoadGame();
        Ball ball = Make<JokerBall>(Vector3.zero);
        // Each call starts from a known height and a velocity of (1, 0); the ball counts as
        // relaunched when that velocity has changed.
        bool Bounce(string other, float y)
        {
            ball.transform.position = new Vector3(0f, y);
            ball.rigidbody2D.velocity = Vector2.right;
            Hit(ball.gameObject, GameObject.Find(other));
            return ball.rigidbody2D.velocity != Vector2.right;
        }

        // Seven left-wall contacts, at heights alternating between 0 and 0.2, don't relaunch the
        // ball.
        for (int i = 0; i < 7; i++)
            Assert.False(Bounce("LeftWall", i % 2 * 0.2f));
        Assert.False(Bounce("TopWall", 3f));
        // The top-wall contact was not counted, so this is the eighth counted contact; it
        // relaunches at speed 5.
        Assert.True(Bounce("LeftWall", 0f));
        Assert.Equal(5f, ball.rigidbody2D.velocity.magnitude, 3);
        // The count starts over after a relaunch, so the next two contacts leave the velocity
        // alone.
        Assert.False(Bounce("LeftWall", 0.5f));
        Assert.False(Bounce("LeftWall", 0.5f));
    }

    [Fact]
    public void BounceCapsSpeedAtMaxSpeedKeepingDirection()
    {
        GameManager game = LoadGame();
        Ball archer = game.ballShoot.balls[1];
        // Speeds above 7 are scaled down to 7: (6, 8) has length 10, so it becomes 0.7 times
        // itself, (4.2, 5.6). The goblin case has length 5 and is unchanged.
        var cases = new[]
        {
            ("LeftWall", new Vector2(6f, 8f), new Vector2(4.2f, 5.6f)),
            ("WARRIOR", new Vector2(0f, -10f), new Vector2(0f, -7f)),
            ("Goblin", new Vector2(-3f, 4f), new Vector2(-3f, 4f)),
        };
        foreach (var (other, before, after) in cases)
        {
            archer.rigidbody2D.velocity = before;
            Hit(archer.gameObject, GameObject.Find(other));
            Near(after, archer.rigidbody2D.velocity);
        }
    }

    [Fact]
    public void BallsHurtTheEnemyWithTheirOwnEffects()
    {
        // The party is built with a thief, so balls[0] is the thief's ball.
        GameManager game = LoadGame(CHARACTERTYPE.THIEF);
        Enemy goblin = Find<Enemy>("Goblin");
        EnemyHealth health = goblin.enemyHealth;
        health.hp = 10f;
        Ball thief = game.ballShoot.balls[0];
        thief.transform.position = goblin.transform.position;
        Hit(thief.gameObject, goblin.gameObject);
        // The thief takes 1 hp, spawns two coins and plays the coin sound.
        Assert.Equal(9f, health.hp);
        ShootObject[] coins = Object.FindObjectsOfType<ShootObject>();
        Assert.Equal(2, coins.Length);
        Assert.Equal("get_coin", LastSound());

        BerserkerBall berserker = Make<BerserkerBall>(Vector3.zero);
        berserker.criticalPercent = 100f;
        berserker.damageRatio = 3f;
        Hit(berserker.gameObject, goblin.gameObject);
        // With a certain critical and a ratio of 3, the berserker takes 3: 9 becomes 6.
        Assert.Equal(6f, health.hp);
        Hit(Make<ElementalBall>(Vector3.zero).gameObject, goblin.gameObject);
        Assert.Equal(5f, health.hp);
        // The elemental hit sets the goblin's slowRatio to 0; it is back to 1 two seconds later.
        Assert.Equal(0f, goblin.enemyType.slowRatio);
        HealerBall healer = Make<HealerBall>(Vector3.zero);
        Hit(healer.gameObject, goblin.gameObject);
        Assert.Equal(4f, health.hp);
        Assert.True(healer.isEnergyCharge);

        Run(2f);
        Assert.Equal(1f, goblin.enemyType.slowRatio);
        // After 2 s every coin is within 0.05 of a point 0.8 above the character bar.
        Vector3 party = game.characterBarGroup.transform.position + new Vector3(0f, 0.8f);
        foreach (ShootObject coin in coins)
            Assert.True(Vector3.Distance(coin.transform.position, party) < 0.05f);

        Assert.Contains(goblin, EnemyManager.Instance.enemySet);
        ReaperBall reaper = Make<ReaperBall>(Vector3.zero);
        reaper.deathPercent = 100f;
        // A certain death roll takes hp to 0, deactivates the goblin and removes it from the enemy
        // set.
        Hit(reaper.gameObject, goblin.gameObject);
        Assert.Equal(0f, health.hp);
        Assert.False(goblin.gameObject.activeSelf);
        Assert.DoesNotContain(goblin, EnemyManager.Instance.enemySet);
    }

    [Fact]
    public void MageBallExplodesAndDruidBallLeavesASlowingVine()
    {
        GameManager game = LoadGame();
        Transform prefabs = game.transform.parent.FindChild("Prefabs");
        GameObject wall = GameObject.Find("LeftWall");
        // Builds the explosion prefab by hand: an Animator with a 0.5 s clip and one sprite child.
        GameObject boom = Scenes.New("MageExplosion", prefabs, typeof(Animator), typeof(MageBallExplosion));
        boom.GetComponent<Animator>().clipLength = 0.5f;
        Scenes.New("sprite", boom.transform, typeof(SpriteRenderer));
        MageBall mage = Make<MageBall>(new Vector3(1f, 1f));
        mage.mageExplosionSrc = boom;
        Hit(mage.gameObject, wall);
        MageBallExplosion explosion = Object.FindObjectOfType<MageBallExplosion>();
        Assert.Equal(new Vector3(1f, 1f), explosion.transform.position);
        Assert.Equal(Vector3.one, explosion.transform.localScale);
        // A plain explosion appears where the ball was, with its sprite at scale 1.5.
        Assert.Equal(Vector3.one * 1.5f, explosion.spriteTrans.localScale);
        Assert.Equal("ball_explosion", LastSound());
        Run(0.3f);
        Assert.True(explosion != null);
        // It still exists at 0.3 s and is gone by 0.7 s, after the 0.5 s clip.
        Run(0.4f);
        Assert.True(explosion == null);
        // This tap launches, so the tap inside Give comes during play and reserves the hidden
        // skill.
        Tap(new Vector3(0f, 2f));
        Give(mage, game.characterBarGroup.characterList[0], true);
        Hit(mage.gameObject, wall);
        // With the hidden skill the explosion's sprite grows to scale 2.
        Assert.Equal(Vector3.one * 2f, Object.FindObjectOfType<MageBallExplosion>().spriteTrans.localScale);

        DruidBall druid = Make<DruidBall>(Vector3.zero);
        druid.druidBallVineSrc = Scenes.New("Vine", prefabs, typeof(DruidBallVine));
        druid.slowRatio = 0.3f;
        Hit(druid.gameObject, wall);
        DruidBallVine vine = Object.FindObjectOfType<DruidBallVine>();
        Enemy goblin = Find<Enemy>("Goblin");
        // The vine slows an enemy inside it to its slowRatio of 0.3, and leaving the vine gives
        // back 1.
        Touch(vine.gameObject, goblin.gameObject);
        Assert.Equal(0.3f, goblin.enemyType.slowRatio);
        Host.Contact("OnTriggerExit2D", vine.gameObject, goblin.gameObject);
        Assert.Equal(1f, goblin.enemyType.slowRatio);
        Touch(vine.gameObject, goblin.gameObject);
        // The vine lasts between 2.9 and 3.1 s; when it is destroyed, the slow on an enemy still
        // inside is lifted.
        Run(2.9f);
        Assert.Equal(0.3f, goblin.enemyType.slowRatio);
        Run(0.2f);
        Assert.Equal(1f, goblin.enemyType.slowRatio);
        Assert.True(vine == null);
        Give(druid, game.characterBarGroup.characterList[0], true);
        Hit(druid.gameObject, wall);
        Run(0.8f);
        // The hidden druid skill gives a vine that is 1.5 wide after 0.8 s.
        Assert.Equal(1.5f, Object.FindObjectOfType<DruidBallVine>().transform.localScale.x, 3);
    }
}
