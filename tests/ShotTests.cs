/*
 * Tests enemy shots and skill shots on top of the World base class. Each test loads the game
 * scene, moves simulated time forward with Run and starts contacts with Touch or Hit. It then
 * checks velocity, the active flag, hero hp, particle emit counts and the last sound played. The
 * first test runs one shot after another in a single scene, so hero hp and the RockHit emitted
 * count carry over from step to step. Shot<T> builds a shot by hand for types the scene does not
 * spawn on its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ShotTests : World
{
    static ParticleSystem Particle(string name)
    {
        // Single throws if no particle system, or more than one, has this name, so a renamed or
        // duplicated effect fails at the lookup.
        return ParticleManager.Instance.particleList.Single(p => p.name == name);
    }

    /// <summary>
    /// An enemy shot built in the scene, its sprite child spinning and changing sprite.
    /// </summary>
    static T Shot<T>() where T : EnemyBall
    {
        GameObject go = Scenes.New(typeof(T).Name, null);
        // The object stays inactive while its child and components are added and only becomes
        // active last, so the shot's start-up code sees the sprite child, the collider and
        // whatever Scenes.Set has done.
        go.SetActive(false);
        // Giving the two sprites names lets a test see a sprite change by reading the name.
        Scenes.New("sprite", go.transform, typeof(SpriteRenderer), typeof(RotateLocalZ), typeof(SpriteChange))
            .GetComponent<SpriteChange>().sprites = new[] { new Sprite { name = "a" }, new Sprite { name = "b" } };
        go.AddComponent<CircleCollider2D>();
        T shot = Scenes.Set(go.AddComponent<T>());
        go.SetActive(true);
        return shot;
    }

    [Fact]
    public void EnemyShotsFlySpinEndOnContactAndCostHeroesHp()
    {
        GameManager game = LoadGame();
        Character hero = game.characterBarGroup.characterList[0];
        GameObject wall = GameObject.Find("LeftWall");
        Vector3 goblin = GameObject.Find("Goblin").transform.position;
        // The rock must be absent at 3.9 s and present at 4.1 s, which fixes the goblin's first
        // throw between these two times.
        Run(3.9f);
        Assert.Null(Object.FindObjectOfType<GoblinRockBall>());
        Run(0.2f);
        GoblinRockBall rock = Object.FindObjectOfType<GoblinRockBall>();
        Assert.Equal(new Vector2(0, -5), rock.rigidbody2D.velocity);
        Assert.Equal(goblin.x, rock.transform.position.x);

        rock.BuffOn();
        Touch(rock.gameObject, hero.gameObject);
        Assert.False(rock.gameObject.activeSelf);
        // The hero's hp carries on to the slime hit below, which takes it from 1 to 0.
        Assert.Equal(1f, hero.hp);
        // The emitted count adds up over the whole test; the golem hit later expects 12 + 15.
        Assert.Equal(12, Particle("RockHit").emitted);

        SlimeMucusBall slime = Shot<SlimeMucusBall>();
        // The slime gets its own particle system so that SetMucus has something to colour.
        slime.ps = slime.gameObject.AddComponent<ParticleSystem>();
        Transform look = slime.spriteRenderer.transform;
        // Spinning stays off until Fire turns it on, and Fire also switches the sprite to "b".
        Assert.False(look.GetComponent<RotateLocalZ>().enabled);
        slime.Fire(Vector3.down);
        Assert.Equal("b", slime.spriteRenderer.sprite.name);
        Run(0.25f);
        // A quarter turn at 360 degrees a second.
        Assert.True((look.localRotation * Vector3.up).x < -0.99f);
        // Slow cuts the speed of 5 down to 1.25, a quarter of it, and UnSlow brings back the full
        // 5.
        slime.Slow();
        Assert.Equal(new Vector2(0, -1.25f), slime.rigidbody2D.velocity);
        slime.UnSlow();
        Assert.Equal(new Vector2(0, -5), slime.rigidbody2D.velocity);
        // Mucus level 2 picks the slime2Mucus sprite and red, and on contact that red reaches the
        // shared SlimeMucusHit particle.
        slime.SetMucus(2);
        Assert.Same(slime.slime2Mucus, slime.spriteRenderer.sprite);
        Assert.Equal(Color.red, slime.ps.startColor);
        slime.BuffOn();
        slime.BuffOff();
        Touch(slime.gameObject, hero.gameObject);
        Assert.Equal(0f, hero.hp);
        Assert.Equal(Color.red, Particle("SlimeMucusHit").startColor);
        Assert.Equal("slime_mucus_hit", LastSound());

        // Both block fire objects recolour the same SlimeMucusHit particle with their own colours,
        // so each check reads only the colour of the last contact.
        Touch(Pooled("BlockFireObj", Vector3.zero), wall);
        Assert.Equal(myColor.GetColor(229, 167, 171), Particle("SlimeMucusHit").startColor);
        Touch(Pooled("BlockRadialFireObj", Vector3.zero), wall);
        Assert.Equal(myColor.GetColor(100, 111, 147), Particle("SlimeMucusHit").startColor);

        GolemRockBall golem = Shot<GolemRockBall>();
        // One frame is enough for the golem shot to emit its 20 dust particles.
        Run(Frame);
        Assert.Equal(20, Particle("GolemRockDust").emitted);
        Touch(golem.gameObject, wall);
        Assert.Equal("golem_rock_hit", LastSound());
        Assert.Equal(12 + 15, Particle("RockHit").emitted);

        GoblinBombBall bomb = Shot<GoblinBombBall>();
        bomb.skillSrc = Scenes.New("Blast", null);
        // Placed at y = -2.6 and fired down, the bomb is still active at 0.1 s and gone by 0.3 s.
        // The blast clone sits where the bomb stopped, less than 0.7 above the character bar.
        bomb.transform.position = new Vector3(0, -2.6f);
        bomb.Fire(Vector3.down);
        Run(0.1f);
        Assert.True(bomb.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(bomb.gameObject.activeSelf);
        Assert.Equal(bomb.transform.position, GameObject.Find("Blast(Clone)").transform.position);
        Assert.True(bomb.transform.position.y < game.characterBarGroup.transform.position.y + 0.7f);

        SkeletonSwardBall sword = Shot<SkeletonSwardBall>();
        // With no direction given, Fire sends the sword upward at speed 5, and the sword switches
        // off between 4.9 s and 5.1 s.
        sword.Fire();
        Assert.True(sword.rigidbody2D.velocity.y > 0);
        Assert.True(Mathf.Abs(sword.rigidbody2D.velocity.magnitude - 5f) < 0.01f);
        Run(4.9f);
        Assert.True(sword.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(sword.gameObject.activeSelf);
    }

    [Fact]
    public void SkillShotsTakeUpgradeDamageBurstOnHitAndLeaveAboveSeven()
    {
        GameManager game = LoadGame();
        // The upgrade levels are set before any ball is taken or built, and the damage checks read
        // the values derived from them.
        game.PHYSICSDAMAGEUP = 2.5f;
        game.MAGICDAMAGEUP = 3.9f;
        GameObject wall = GameObject.Find("LeftWall");
        MultiShotBall arrow = Pooled("ArrowBall", new Vector3(0, 1)).GetComponent<MultiShotBall>();
        SwardBall sward = Pooled("SwardBall", new Vector3(1, 1)).GetComponent<SwardBall>();
        GameObject fireObj = Scenes.New("FireBall", null);
        // The fire ball is built inactive and borrows the arrow's particleSrc before it is
        // activated, so the burst source is in place when it starts.
        fireObj.SetActive(false);
        FireBall fire = fireObj.AddComponent<FireBall>();
        fire.particleSrc = arrow.particleSrc;
        fireObj.SetActive(true);
        // Levels are truncated: 2.5 counts as 2 and 3.9 as 3, each doubled.
        Assert.Equal(4f, arrow.damage);
        Assert.Equal(4f, sward.damage);
        Assert.Equal(6f, fire.damage);

        // Each ball hits the wall with a collision, switches off, and the last SelfInActive2 found
        // is taken as its burst. The burst must sit at the ball's position with the scale listed
        // for that ball.
        foreach (var (ball, scale) in new (Ball, float)[] { (fire, 0.3f), (arrow, 0.5f), (sward, 0.5f) })
        {
            Hit(ball.gameObject, wall);
            Assert.False(ball.gameObject.activeSelf);
            Transform burst = Object.FindObjectsOfType<SelfInActive2>().Last().transform;
            Assert.Equal(ball.transform.position, burst.position);
            Assert.Equal(Vector3.one * scale, burst.localScale);
        }

        foreach (string pool in new[] { "SwardBall", "KnifeBall" })
        {
            Ball ball = Pooled(pool, new Vector3(0, 6.85f)).GetComponent<Ball>();
            ball.Fire(Vector3.up);
            Run(0.2f);
            Assert.False(ball.gameObject.activeSelf);
            // Gone at the first step past 7: 6.95 then 7.05.
            Assert.InRange(ball.transform.position.y, 7.001f, 7.1f);
        }

        // The meteor and the archer ball are kinematic, and Fire uses the vector as given without
        // normalizing it. So (3, 4) for 0.2 s moves the ball to (0.6, 0.8).
        Ball meteor = Scenes.New("MeteorBall", null, typeof(MeteorBall)).GetComponent<Ball>();
        Ball archer = Pooled("ArcherNormalBall", Vector3.zero).GetComponent<Ball>();
        // A pooled archer ball carries CHARACTERTYPE_END as its character type.
        Assert.Equal(CHARACTERTYPE.CHARACTERTYPE_END, archer.myCharType);
        foreach (Ball ball in new[] { meteor, archer })
        {
            ball.transform.position = Vector3.zero;
            Assert.True(ball.rigidbody2D.isKinematic);
            ball.Fire(new Vector3(3, 4));
            Assert.Equal(new Vector2(3, 4), ball.rigidbody2D.velocity);
            Run(0.2f);
            Assert.True(Vector3.Distance(new Vector3(0.6f, 0.8f), ball.transform.position) < 0.01f);
        }
    }
}
