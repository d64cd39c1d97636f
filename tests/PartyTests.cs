/*
 * Checks what the party does during play. Dragging moves the character bar along x, including
 * dropped jumps, reversing and release inertia. A ball that touches a hero gets that hero's normal
 * skill or, when Give is passed true, the hidden one. The local Drag and Check functions capture
 * the test's touch, bar and hero variables, and the Tap, Make and Give helpers come from
 * PlayWorld.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PartyTests : PlayWorld
{
    [Fact]
    public void DragDuringPlayMovesTheParty()
    {
        GameManager game = LoadGame();
        TouchManager touch = TouchManager.Instance;
        ScrollTouch scroll = touch.scrollTouch;
        Transform bar = game.characterBarGroup.transform;
        GameObject black = UIManager.Instance.blackScreen;
        // Sends a drag for one pointer id and checks the bar's x. y must stay at -4.2, so a drag
        // moves the bar only sideways.
        void Drag(float x, int id, float expected)
        {
            touch.OnDrag(Pointer(new Vector3(x, 1f), id));
            Assert.Equal(expected, bar.position.x, 3);
            Assert.Equal(-4.2f, bar.position.y, 3);
        }

        Tap(new Vector3(0f, 2f));
        Assert.False(scroll.gameObject.activeSelf);
        Assert.True(black.activeSelf);
        // The aim's pointer was 0; the scroll must have been freed for pointer 1.
        touch.OnPointerDown(Pointer(Vector3.zero, 1));
        Assert.False(black.activeSelf);
        // The bar follows the change from the last accepted pointer x. 0 to 0.5 moves it to 0.5,
        // and the 1.6 jump to 2.1 is dropped. 0.5 to 0.8 then adds 0.3, and with isReverse the 0.4
        // step to 1.2 moves it back to 0.4.
        Drag(0.5f, 1, 0.5f);
        Drag(2.1f, 1, 0.5f);
        Drag(0.8f, 1, 0.8f);
        scroll.isReverse = true;
        Drag(1.2f, 1, 0.4f);
        scroll.isReverse = false;
        touch.OnPointerUp(Pointer(new Vector3(1.2f, 1f), 1));
        Assert.True(black.activeSelf);
        Assert.False(scroll.gameObject.activeSelf);

        // Released on ScrollTouch itself, it keeps sliding (isSmooth) until TouchUp hides it.
        touch.OnPointerDown(Pointer(Vector3.zero, 2));
        Drag(0.3f, 2, 0.7f);
        scroll.OnPointerUp(Pointer(new Vector3(0.3f, 1f), 2));
        Host.Frame(Frame);
        // For one frame the bar carries on by the last 0.3 step, scaled by 1 minus twice the frame
        // time.
        Assert.Equal(0.7f + 0.3f * (1f - Frame * 2f), bar.position.x, 3);
        // TouchUp hides the scroll and ends the slide, so x is unchanged 0.1 s later.
        touch.TouchUp();
        Assert.False(scroll.gameObject.activeSelf);
        float x = bar.position.x;
        Run(0.1f);
        Assert.Equal(x, bar.position.x);
        touch.OnPointerDown(Pointer(Vector3.zero, 3));
        Assert.False(black.activeSelf);
        // A dropped jump as the last step leaves no inertia after the release.
        Drag(1.6f, 3, x);
        scroll.OnPointerUp(Pointer(new Vector3(1.6f, 1f), 3));
        Run(0.1f);
        Assert.Equal(x, bar.position.x, 3);

        // TouchCheck reports isTouch only between OnPointerDown and OnPointerUp.
        TouchCheck check = Scenes.New("TouchCheck", bar, typeof(TouchCheck)).GetComponent<TouchCheck>();
        check.OnPointerDown(Pointer(Vector3.zero));
        Assert.True(check.isTouch);
        check.OnPointerUp(Pointer(Vector3.zero));
        Assert.False(check.isTouch);
    }

    [Fact]
    public void HeroGivesItsOwnBallTheNormalSkillOrAfterAPressTheHiddenOne()
    {
        GameManager game = LoadGame();
        List<Character> heroes = game.characterBarGroup.characterList;
        Ball warrior = game.ballShoot.balls[0], archer = game.ballShoot.balls[1], muse = game.ballShoot.balls[2];
        Tap(new Vector3(0f, 2f));
        Tap(Vector3.zero);
        Hit(archer.gameObject, heroes[0].gameObject);
        // Touches by the warrior on hero 0 stack. Damage goes to 2 then 2.5 and scale to 1.6 then
        // 1.9, so the second touch adds 0.5 and 0.3.
        Hit(warrior.gameObject, heroes[0].gameObject);
        Run(0.3f);
        Assert.Equal(2f, warrior.damage);
        Assert.Equal(1.6f, warrior.transform.localScale.x, 3);
        Hit(warrior.gameObject, heroes[0].gameObject);
        Run(0.3f);
        Assert.Equal(2.5f, warrior.damage);
        Assert.Equal(1.9f, warrior.transform.localScale.x, 3);

        // heroes[1] stands nearest the origin, where the built balls are.
        Character hero = heroes[1];
        // Builds a ball of type T at the origin moving up at 3 and gives it the hidden skill, then
        // the normal one. The normal value is read from the same ball after the hidden skill has
        // been applied.
        void Check<T>(Func<T, float> stat, float hidden, float normal) where T : Ball
        {
            T ball = Make<T>(Vector3.zero);
            ball.rigidbody2D.velocity = new Vector2(0f, 3f);
            Give(ball, hero, true);
            Assert.Equal(hidden, stat(ball), 3);
            Give(ball, hero, false);
            Assert.Equal(normal, stat(ball), 3);
        }
        Check<BabarianBall>(b => b.damage + b.rigidbody2D.velocity.magnitude, 4.8f, 5.6f);
        Check<FighterBall>(b => b.damage + b.rigidbody2D.velocity.magnitude, 5.3f, 5.3f);
        Check<MageWarriorBall>(b => b.damage, 2f, 2.2f);
        Check<NecroBall>(b => b.damage, 2f, 1f);
        Check<ReaperBall>(b => b.deathPercent, 3f, 3f);
        Check<BerserkerBall>(b => b.criticalPercent * b.damageRatio, 40f, 30f);
        Check<ElementalBall>(b => b.stunTime, 2f, 1f);
        Check<DruidBall>(b => b.vineSize, 1.5f, 1f);
        Check<JokerBall>(b => b.damage, 1f, 1f);

        GameObject goblin = GameObject.Find("Goblin");
        ThiefBall thief = Make<ThiefBall>(Vector3.zero);
        // A goblin hit after the hidden skill leaves 4 coins in the scene. After the normal skill,
        // a second hit brings it to 6.
        Give(thief, hero, true);
        Hit(thief.gameObject, goblin);
        Assert.Equal(4, Object.FindObjectsOfType<ShootObject>().Length);
        Give(thief, hero, false);
        Hit(thief.gameObject, goblin);
        Assert.Equal(6, Object.FindObjectsOfType<ShootObject>().Length);

        ParticleSystem recharge = ParticleManager.Instance.particleList.Find(p => p.name == "CharacterSkillReCharge");
        // The hidden skill adds two ArcherNormalBall copies and starts the recharge particle.
        // After the particle is stopped, the normal skill adds one more and restarts it at
        // ballStartPosition. Every copy starts there at speed 5.
        Give(archer, hero, true);
        Assert.Equal(2, Object.FindObjectsOfType<ArcherNormalBall>().Length);
        Assert.True(recharge.isPlaying);
        recharge.Stop();
        Give(archer, hero, false);
        ArcherNormalBall[] extra = Object.FindObjectsOfType<ArcherNormalBall>();
        Assert.Equal(3, extra.Length);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(game.ballStartPosition, extra[i].transform.position);
            Assert.Equal(5f, extra[i].rigidbody2D.velocity.magnitude, 3);
            // Hidden shots lean down to y 0.5 of (x, 0.5), normal ones to y 1 of (x, 1).
            Assert.True(extra[i].rigidbody2D.velocity.y > (i < 2 ? 2.2f : 3.5f));
        }
        Assert.True(recharge.isPlaying);
        Assert.Equal(game.ballStartPosition, recharge.transform.position);

        HealerBall healer = Make<HealerBall>(Vector3.zero);
        hero.hp = 1f;
        // The healer heals only when charged. The first normal give leaves hp at 1, the goblin hit
        // charges it, and the hidden give still leaves hp at 1. The next normal give adds 1 hp and
        // spends the charge.
        Give(healer, hero, false);
        Assert.Equal(1f, hero.hp);
        Hit(healer.gameObject, goblin);
        Give(healer, hero, true);
        Assert.Equal(1f, hero.hp);
        Give(healer, hero, false);
        Assert.Equal(2f, hero.hp);
        Assert.False(healer.isEnergyCharge);
        Assert.Equal("healball_heal", LastSound());

        muse.transform.position = heroes[0].transform.position;
        float[] start = heroes.Select(h => h.SkillCoolRatio() * h.skillCoolTime).ToArray();
        // Each hero's cooldown progress, ratio times skillCoolTime, since the start, rounded to 3
        // places. The normal muse skill adds 1 to hero 0 only; the hidden one adds 1 to every
        // hero.
        float[] Gained() => heroes.Select((h, i) => (float)Math.Round(h.SkillCoolRatio() * h.skillCoolTime - start[i], 3)).ToArray();
        Give(muse, heroes[2], false);
        Assert.Equal(new[] { 1f, 0f, 0f }, Gained());
        Give(muse, heroes[2], true);
        Assert.Equal(new[] { 2f, 1f, 1f }, Gained());
    }
}
