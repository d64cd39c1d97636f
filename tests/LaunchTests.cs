/*
 * Checks the launch gesture: press, drag to an aim point and release shoots every ball from
 * ballStartPosition toward the aim and starts play.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : World
{
    [Fact]
    public void PressDragReleaseFiresThePartysBallsTowardTheAim()
    {
        GameManager game = LoadGame();
        TouchManager touch = TouchManager.Instance;
        Vector3 aim = new Vector3(1f, 2f);

        touch.OnPointerDown(Pointer(new Vector3(-2f, 0f)));
        // The drag only shows the aiming object, ballShootTouch. Nothing is shot until the
        // release.
        touch.OnDrag(Pointer(aim));
        Assert.False(game.isBallShoot);
        Assert.True(touch.ballShootTouch.gameObject.activeSelf);
        touch.OnPointerUp(Pointer(aim));

        Assert.True(game.isBallShoot);
        Assert.True(game.isNowPlaying);
        // The unit direction from start to aim, times 5, so each ball leaves at speed 5.
        Vector2 expected = (aim - game.ballStartPosition).normalized * 5f;
        foreach (Ball ball in game.ballShoot.balls)
        {
            Assert.Equal(game.ballStartPosition, ball.transform.position);
            Assert.True((ball.rigidbody2D.velocity - expected).magnitude < 0.01f);
        }
        // The balls joined the set: losing all of them ends play.
        foreach (Ball ball in game.ballShoot.balls)
            Touch(ball.gameObject, GameObject.Find("CheckObjectOut"));
        Assert.True(game.oneMorePopup.gameObject.activeSelf);
    }
}
