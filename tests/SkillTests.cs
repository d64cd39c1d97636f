/*
 * Tests hero skills through the UI. Pressing "SkillButton" opens the per-hero buttons, and Cast
 * presses it and then one numbered slot. The tests check slot pairing and icons, the cooldown fill
 * and enabled state, the objects each skill spawns, and the cut-in that blocks touch. Most tests
 * first run five seconds so that the skill gauges are full.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkillTests : World
{
    static Button Button(string name)
    {
        return Find<Button>(name);
    }

    static void Cast(int slot)
    {
        // Slots go two per hero in party order: the k-th hero has slots 2k and 2k+1, so Cast(0),
        // Cast(2) and Cast(4) fire the first skill of three heroes.
        Button("SkillButton").onClick.Invoke();
        Button("SkillButton" + slot).onClick.Invoke();
    }

    [Fact]
    public void SkillButtonsPairPerHeroAndFireSkillOrSkill2()
    {
        LoadGame(CHARACTERTYPE.NECRO, CHARACTERTYPE.WARRIOR);
        Run(5f);
        Button("SkillButton").onClick.Invoke();

        // With NECRO then WARRIOR, slots 0 and 1 are the necro's and slot 2 is the warrior's;
        // slots 3 to 5 do not exist, and the icons follow the same order.
        Assert.Equal(new[] { true, true, true, false, false, false },
            Enumerable.Range(0, 6).Select(i => GameObject.Find("SkillButton" + i) != null));
        string[] icons = { "necro_2Icon", "necro_1Icon", "adventurerIcon" };
        for (int i = 0; i < 3; i++)
        {
            CharacterSkillButton button = Find<CharacterSkillButton>("SkillButton" + i);
            Assert.Equal(icons[i], button.myTopImage.sprite.name);
            Assert.Equal(icons[i], button.myBottomImage.sprite.name);
        }

        // The necro's second slot brings NecroFoot and no bone wall, while Cast(2) fires the
        // warrior's SwardBall.
        Button("SkillButton1").onClick.Invoke();
        Run(1.5f);
        Assert.NotNull(GameObject.Find("NecroFoot(Clone)"));
        Assert.Null(GameObject.Find("NecroBoneWall(Clone)"));
        Cast(2);
        Run(1.5f);
        Assert.NotNull(Object.FindObjectOfType<SwardBall>());
    }

    [Fact]
    public void SkillWaitsForItsGaugeAndItsButtonForTheFill()
    {
        LoadGame(CHARACTERTYPE.WARRIOR);
        Character hero = GameManager.Instance.characterBarGroup.characterList[0];
        Button("SkillButton").onClick.Invoke();
        Button button = Button("SkillButton0");
        Image fill = Find<CharacterSkillButton>("SkillButton0").myTopImage;

        // Before the gauge fills, the button is disabled and a press makes no cut-in.
        Assert.False(button.enabled);
        button.onClick.Invoke();
        Assert.Null(Object.FindObjectOfType<SkillCutScene>());
        Run(2.5f);
        // The fill shows the wait still left: about half at 2.5 s, empty and enabled once the
        // gauge is full by 5.1 s.
        Assert.InRange(fill.fillAmount, 0.45f, 0.55f);
        Assert.False(button.enabled);
        Run(2.6f);
        Assert.Equal(0f, fill.fillAmount);
        Assert.True(button.enabled);

        button.onClick.Invoke();
        Assert.NotNull(Object.FindObjectOfType<SkillCutScene>());
        // Casting empties the cooldown ratio. A single frame later the button is disabled again
        // and the fill is back near full.
        Assert.Equal(0f, hero.SkillCoolRatio());
        Button("SkillButton").onClick.Invoke();
        Assert.False(button.enabled);
        Host.Frame(Frame);
        Assert.True(fill.fillAmount > 0.99f);
    }

    [Fact]
    public void HeroSkillsActAfterTheCutIn()
    {
        LoadGame(CHARACTERTYPE.ARCHER, CHARACTERTYPE.WARRIOR, CHARACTERTYPE.THIEF);
        // The thief's damage is set before casting so the knife can be checked for carrying it.
        Find<SkillThief>("THIEF").damage = 3;
        Run(5f);
        Cast(0);
        Cast(2);
        Cast(4);
        Run(1.3f);
        // At 1.3 s, still inside the 1.4 s cut-in, only three balls exist; the skills' own shots
        // show up by 1.5 s.
        Assert.Equal(3, Object.FindObjectsOfType<Ball>().Length);
        Run(0.2f);
        MultiShotBall[] arrows = Object.FindObjectsOfType<MultiShotBall>();
        // A fan of three: 0.2 sideways per step, about 1 of the speed 5.
        Assert.Equal(new[] { -1, 0, 1 }, arrows.Select(a => (int)System.Math.Round(a.rigidbody2D.velocity.x)).OrderBy(x => x));
        Assert.Equal(5f, Object.FindObjectOfType<SwardBall>().rigidbody2D.velocity.y, 3);
        KnifeBall knife = Object.FindObjectOfType<KnifeBall>();
        Assert.Equal(3f, knife.damage);
        Assert.Equal(5f, knife.rigidbody2D.velocity.y, 3);

        // A second LoadGame in the same test reloads the scene with a new party.
        GameManager game = LoadGame(CHARACTERTYPE.MUSICIAN, CHARACTERTYPE.NECRO, CHARACTERTYPE.MAGEWARRIOR);
        Character knight = game.characterBarGroup.characterList[2];
        EnemyHealth goblin = Find<EnemyHealth>("Goblin");
        Run(5f);
        // The drag from the origin to one unit above it comes before the balls' base damage is
        // recorded.
        TouchManager.Instance.OnPointerDown(Pointer(Vector3.zero));
        TouchManager.Instance.OnPointerUp(Pointer(Vector3.up));
        float[] damage = game.ballShoot.balls.Select(b => b.damage).ToArray();
        Cast(0);
        Cast(2);
        Cast(4);
        Run(1.5f);
        foreach (Ball ball in game.ballShoot.balls)
            Assert.Same(ball.buffOnGradient, ball.GetComponent<TrailRenderer>().colorGradient);
        // While the musician's skill runs, every ball's damage is doubled and its trail uses the
        // buff-on gradient; StopSkill below brings back both.
        Assert.Equal(damage.Select(d => d * 2f), game.ballShoot.balls.Select(b => b.damage));
        Assert.NotNull(GameObject.Find("NecroBoneWall(Clone)"));
        // During its skill the knight is taken off the character bar. It reaches y = 2.35, then
        // goes back under the bar at local (1.2, 0).
        Assert.Null(knight.transform.parent);
        // The hit box, off on the prefab, waits for OnBoxCollider.
        Assert.False(GameObject.Find("MageWarriorPhysics(Clone)").GetComponent<Collider2D>().enabled);

        Run(0.6f);
        GameObject physics = GameObject.Find("MageWarriorPhysics(Clone)");
        Assert.True(physics.GetComponent<Collider2D>().enabled);
        Assert.Equal(2.35f, knight.transform.position.y, 3);
        Touch(physics, goblin.gameObject);
        Run(0.6f);
        Assert.Null(GameObject.Find("MageWarriorPhysics(Clone)"));
        // One hit from the physics box takes the goblin from 5 hp to 4.
        Assert.Equal(4f, goblin.hp);
        Assert.Same(game.characterBarGroup.transform, knight.transform.parent);
        Run(0.6f);
        Assert.Equal(new Vector3(1.2f, 0f), knight.transform.localPosition);

        Run(2f);
        Cast(3);
        Run(2.2f);
        CircleCollider2D hit = GameObject.Find("NecroFoot(Clone)").GetComponentInChildren<CircleCollider2D>();
        Assert.True(hit.enabled);
        Assert.Equal(1.8f, hit.radius);
        // 60 % of the goblin's 5 hp.
        Assert.Equal(1f, goblin.hp, 3);
        Run(1f);
        Assert.Null(GameObject.Find("NecroFoot(Clone)"));

        Find<SkillMusician>("MUSICIAN").StopSkill();
        foreach (Ball ball in game.ballShoot.balls)
            Assert.Same(ball.buffOffGradient, ball.GetComponent<TrailRenderer>().colorGradient);
        Assert.Equal(damage, game.ballShoot.balls.Select(b => b.damage));
        // The bone wall from the earlier cast is gone between these two checks.
        Run(7.8f);
        Assert.NotNull(GameObject.Find("NecroBoneWall(Clone)"));
        Run(0.2f);
        Assert.Null(GameObject.Find("NecroBoneWall(Clone)"));
        // A recast replaces the standing wall.
        Cast(2);
        Run(5.1f);
        Cast(2);
        Run(1.5f);
        // Exactly one bone wall collider is left after two casts 5.1 s apart.
        Assert.Single(Object.FindObjectsOfType<BoxCollider2D>(), c => c.name == "NecroBoneWall(Clone)");
    }

    [Fact]
    public void CutSceneShowsTheHeroAndBlocksTouchUntilItsAnimationEnds()
    {
        LoadGame(CHARACTERTYPE.WARRIOR, CHARACTERTYPE.MUSICIAN);
        Run(5f);
        // Two cut-ins run at once, one per hero, and sorting by the first letter puts the
        // warrior's entry first.
        Cast(0);
        Cast(2);
        Run(0.1f);
        SkillCutScene[] scenes = Object.FindObjectsOfType<SkillCutScene>();
        Assert.Equal(new[] { "warriorSprite/meleeBG", "musicanSprite/magicBG" },
            scenes.Select(s => s.charImgae.sprite.name + "/" + s.bgImage.sprite.name).OrderBy(n => n[0] == 'm'));
        Assert.All(scenes, s => Assert.Same(UIManager.Instance.cutSceneParent, s.transform.parent));
        Assert.NotNull(GameObject.Find("TouchBlock"));
        // The cut-in's clip lasts 1.4 s.
        Run(1.25f);
        Assert.NotNull(GameObject.Find("TouchBlock"));
        Run(0.1f);
        Assert.Null(GameObject.Find("TouchBlock"));
        Assert.Empty(Object.FindObjectsOfType<SkillCutScene>());
        // Destroyed cut-ins compare equal to null through Unity's overloaded equality.
        Assert.All(scenes, s => Assert.True(s == null));
    }
}
