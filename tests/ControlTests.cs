/*
 * Drives the stage and joystick scenes through Play with scripted touch, drag, lift, axis, mouse
 * and wait commands, and checks how sticks, touches and the mouse move the player, the view and
 * the ball.
 */
using UnityEngine;
using Xunit;

public class ControlTests
{
    [Fact]
    public void FixedStickWalksThePlayerOverTheKeyboard()
    {
        Play p = new Play("stage");
        Transform player = p["Player"].transform;
        FixedJoystick stick = p.Get<FixedJoystick>("FixedJoystick");
        // The keyboard axis pushes backward while the stick is dragged 200 pixels up, yet the
        // stick reads a full 1 and the player must end at z between 2.5 and 3.5.
        p.Do("axis Vertical -1", "touch 256 608", "drag 256 408", "wait 60");
        Assert.Equal(1, stick.Vertical, 3);
        Assert.InRange(player.position.z, 2.5f, 3.5f);
        p.Do("drag 456 608", "wait 1");
        Assert.Equal(1, stick.Horizontal, 3);
        p.Do("lift", "axis Vertical 0", "wait 30");
        Assert.Equal(0, stick.Horizontal);
        float x = player.position.x;
        p.Do("wait 30");
        Assert.Equal(x, player.position.x);
        p.Do("touch 800 400", "drag 700 400", "wait 5", "lift", "wait 1");
        Assert.Equal(0, stick.Horizontal);
    }

    [Fact]
    public void RightHalfTouchOrMouseTurnsAndPitchesTheView()
    {
        Play p = new Play("stage");
        Transform player = p["Player"].transform, cam = p["PlayerCam"].transform;
        p.Do("touch 800 400", "wait 1", "drag 860 400", "wait 1");
        Assert.Equal(3, player.eulerAngles.y, 2);
        Assert.Equal(3, cam.eulerAngles.y, 2);
        // The drag runs 3400 pixels up in all, yet the pitch must read 270, so it is held at that
        // limit.
        p.Do("drag 860 100", "wait 1", "drag 860 -3000", "wait 1", "lift");
        Assert.Equal(270, cam.eulerAngles.x, 2);
        p.Do("wait 1", "mouse 800 400", "wait 1", "button down", "mouse 900 400", "wait 1", "button up");
        // A 100-pixel mouse drag with the button down adds 100 * 0.1 * 2 / 60 * 100, about 33.33,
        // to the earlier 3, for a yaw near 36.33.
        Assert.Equal(3 + 100 * 0.1f * 2 / 60 * 100, player.eulerAngles.y, 2);
        p.Do("mouse 300 400", "wait 1", "button down", "mouse 400 400", "wait 1", "button up");
        Assert.Equal(3 + 100 * 0.1f * 2 / 60 * 100, player.eulerAngles.y, 2);
    }

    [Fact]
    public void FloatingAndDynamicSticksFollowThePress()
    {
        Play p = new Play("joystick");
        FloatingJoystick stick = p.Get<FloatingJoystick>("FloatingJoystick");
        RectTransform floating = stick.background;
        Assert.False(floating.gameObject.activeSelf);
        p.Do("touch 500 400", "wait 1", "drag 800 100", "wait 1");
        Assert.True(floating.gameObject.activeSelf);
        Assert.Equal("(500, 368)", floating.anchoredPosition.ToString());
        Assert.Equal(1, new Vector2(stick.Horizontal, stick.Vertical).magnitude, 3);
        p.Do("lift", "wait 1");
        Assert.False(floating.gameObject.activeSelf);
        Assert.Equal(0, stick.Vertical);
        DynamicJoystick dynamic = p.Get<DynamicJoystick>("DynamicJoystick");
        RectTransform back = dynamic.background;
        // A 50-pixel drag reads 0.5; dragging on to 300 pixels moves the background from y 368 to
        // 568, so it trails the finger by 100, the distance that reads a full 1.
        p.Do("touch 850 400", "wait 1", "drag 850 350", "wait 1");
        Assert.Equal(0.5f, dynamic.Vertical, 3);
        Assert.Equal("(850, 368)", back.anchoredPosition.ToString());
        p.Do("drag 850 100", "wait 1");
        Assert.Equal(1, dynamic.Vertical, 3);
        Assert.Equal("(850, 568)", back.anchoredPosition.ToString());
        p.Do("lift", "wait 1");
        Assert.Equal(0, dynamic.Vertical);
        Assert.False(back.gameObject.activeSelf);
    }

    [Fact]
    public void VariableStickPushesTheBallWhichKeepsRolling()
    {
        Play p = new Play("joystick");
        Transform ball = p["ball"].transform;
        p.Do("touch 170 608", "drag 170 508", "wait 30", "lift");
        Assert.Equal(0.5f, ball.position.y, 2);
        Assert.True(ball.position.z > 1 && ball.position.x == 0);
        float z = ball.position.z;
        // Physics.Step in the stub applies no friction or drag, so the ball keeps its speed after
        // release.
        p.Do("wait 30");
        Assert.True(ball.position.z > z + 2);
    }
}
