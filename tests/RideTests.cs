/*
 * Tests the bike stage of the stage scene from end to end through the Play harness. Each test
 * builds a fresh scene and sets player fields directly where that is quicker than playing. It then
 * checks the bike, lights, cameras and the printed sound and load lines after set numbers of wait
 * steps. Ride starts the other tests already mounted, and test parallelization is turned off for
 * the assembly.
 */
using UnityEngine;
using Xunit;

public class RideTests
{
    // Walks into the bike trigger with the four parts and the exit open, and waits for the bike.
    static Play Ride()
    {
        Play p = new Play("stage");
        playerControl control = p.Get<playerControl>("Player");
        control.oil = control.gasoline = control.plug = control.tire = true;
        p["Player"].transform.position = new Vector3(21, -12, 0);
        // The exit must be opened before the player walks into the trigger at (21, -12, 0). With
        // the parts set but the exit shut, the stage test shows the fence warning instead of a
        // ride. The last 62 steps match the wait after which the whole-way test hears the engine
        // start.
        p.Do("send Player OpenExit", "axis Horizontal 1", "wait 40", "axis Horizontal 0", "wait 62");
        return p;
    }

    [Fact]
    public void WholeWayFromTheTitleToTheClear()
    {
        Play p = new Play("title");
        // The click at (200, 550) falls inside the start button rectangle (128, 537.6, 200, 40).
        // Walking right for 470 steps then carries the player from the stage start to the bike,
        // where mode reads 3.
        p.Do("wait 40", "click 200 550", "wait 1", "send Player OpenExit", "axis Horizontal 1", "wait 470", "axis Horizontal 0");
        Assert.Equal(3, p.Get<playerControl>("Player").mode);
        Assert.Contains("sound bike: engine", p.Do("wait 62"));
        motorBike bike = p.Get<motorBike>("bike");
        Assert.True(bike.flag && p["bike"].activeSelf);
        // Once riding, the lamp, the spot light and the bike camera take over from the player
        // camera. The tunnel wall and the face and oni enemies are gone.
        Assert.True(p.Get<Light>("lamp").enabled && p.Get<Light>("spotLight").enabled && p.Get<Camera>("bike_cam").enabled);
        Assert.False(p.Get<Camera>("PlayerCam").enabled);
        Assert.Null(p["invisibleWall_tonnelA"]);
        Assert.Null(p["enemy_face"]);
        Assert.Null(p["enemy_oni"]);
        Assert.True(p.Get<culling>("Player").bikemode);
        Assert.False(p.Get<playerControl>("Player").enabled);
        Assert.Contains("label \"AキーとDキーで操作", p.Do("look"));
        // The ride alone lasts more than 1200 steps. The camera tilt is read in the gap after
        // clear is set and before the clear scene loads.
        Assert.DoesNotContain("load clear", p.Do("wait 1200"));
        Assert.True(bike.clear);
        // The bike camera sits 3 units behind the bike on z, compared to whole units.
        Assert.Equal(p["bike"].transform.position.z - 3, p["bike_cam"].transform.position.z, 0);
        float tilt = p["bike_cam"].transform.eulerAngles.x;
        Assert.Contains("load clear", p.Do("wait 360"));
        Assert.NotEqual(0, tilt);
        Assert.Contains("企画", p.Do("wait 1", "look"));
    }

    [Fact]
    public void SpeedPitchAndGaugeRiseThenSteeringTurnsAwayFromWalls()
    {
        Play p = Ride();
        motorBike bike = p.Get<motorBike>("bike");
        float speed = bike.speed;
        p.Do("wait 6");
        // Six steps add 0.2 to speed. Pitch is 0.5 plus 0.07 per unit of speed, so speed 2 gives
        // 0.64, and the gauge needle reads 13 plus 15 degrees per unit, so speed 2 gives 43.
        Assert.Equal(speed + 0.2f, bike.speed, 3);
        Assert.Equal(0.5f + bike.speed / 10 * 0.7f, p.Get<AudioSource>("bike").pitch, 3);
        Assert.Equal(13 + bike.speed * 15, p["mater"].transform.localEulerAngles.z, 1);
        // A touch at x 256 dragged 100 pixels left turns the bike left, so its yaw wraps below 360
        // into 300–359. The front object stays 1.6 units ahead along the body's forward axis.
        p.Do("touch 256 608", "drag 156 608", "wait 30");
        Assert.InRange(p["bike"].transform.eulerAngles.y, 300, 359);
        Transform front = p["front"].transform, body = p["bike"].transform;
        Assert.Equal(body.TransformPoint(new Vector3(0, 0, 1.6f)).x, front.position.x, 1);
        p.Do("lift", "wait 60");
        Assert.Equal(0, bike.rot_speed, 3);
        // At x 22.35 facing straight ahead, the front left ray reports a hit. The same left drag
        // then keeps the turn speed between -0.051 and 0, and the yaw ends up 0.7 to 2.5 degrees
        // to the right.
        body.position = new Vector3(22.35f, body.position.y, body.position.z);
        body.eulerAngles = Vector3.zero;
        p.Do("touch 256 608", "drag 156 608", "wait 3");
        Assert.True(p.Get<ray_hit>("front").hitL);
        Assert.InRange(bike.rot_speed, -0.051f, 0);
        Assert.InRange(body.eulerAngles.y, 0.7f, 2.5f);
    }

    [Fact]
    public void WallAheadCrashesAtSpeedAndOnlyStopsWhenSlow()
    {
        Play p = Ride();
        motorBike bike = p.Get<motorBike>("bike");
        // Met while the bike is still slow, a wall one unit past the front sensor brings speed to
        // zero but flag stays true.
        GameObject wall = new GameObject("test_wall");
        wall.transform.position = p["front"].transform.position + new Vector3(0, 0.5f, 1);
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 2, 0.5f);
        p.Do("wait 30");
        Assert.Equal(0, bike.speed, 2);
        Assert.True(bike.flag);
        Object.Destroy(wall);
        p.Do("wait 240");
        Assert.True(bike.speed >= 6);
        // After 240 more steps the speed is at least 6. A wall 4 units ahead then plays SE_hit,
        // sets gameOver, turns the spot light off and dims the lamp. Game over loads 200 to 240
        // steps later.
        wall = new GameObject("test_wall");
        wall.transform.position = bike.transform.position + new Vector3(0, 0.5f, 4);
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 2, 0.5f);
        Assert.Contains("sound bike: SE_hit", p.Do("wait 30"));
        Assert.True(bike.gameOver);
        Assert.False(p.Get<Light>("spotLight").enabled);
        Assert.True(p.Get<Light>("lamp").intensity < 2);
        Assert.DoesNotContain("load GameOver", p.Do("wait 200"));
        Assert.Contains("load GameOver", p.Do("wait 40"));
    }

    [Fact]
    public void FallingOffTheRoadEndsTheGame()
    {
        Play p = Ride();
        // With the road hidden the bike has nothing under it, and game over loads within 120
        // steps.
        p["road"].SetActive(false);
        Assert.Contains("load GameOver", p.Do("wait 120"));
    }
}
