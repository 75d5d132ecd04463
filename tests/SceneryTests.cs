/*
 * Checks the stage scene's ambient systems through the Play harness. Culling clones scenery near
 * the player and drops it when the player leaves, and the map switches by distance on a timed
 * check. A billboard turns toward the player camera, the water cycles its normal-map frames, and a
 * smoke puff rises and is removed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneryTests
{
    /// <summary>
    /// Counts live objects tagged nearObj whose names end in (Clone), which separates spawned
    /// scenery from objects placed in the scene.
    /// </summary>
    static int Clones() { return Engine.Live().FindAll(g => g.name.EndsWith("(Clone)") && g.tag == "nearObj").Count; }

    [Fact]
    public void CullingStreamsSceneryAroundThePlayer()
    {
        Play p = new Play("stage");
        culling streaming = p.Get<culling>("Player");
        // Nothing is spawned at load. After 16 steps the start area holds 12 clones and no object
        // named shrubA is found. Moving to (-50, 60) leaves none, while (-90, 10) brings back 12,
        // one of them a bamboo clone at x -100.
        Assert.Equal(2, streaming.cnt_shA);
        Assert.Equal(0, Clones());
        p.Do("wait 16");
        Assert.Equal(12, Clones());
        Assert.Null(GameObject.Find("shrubA"));
        p["Player"].transform.position = new Vector3(-50, -12, 60);
        p.Do("wait 16");
        Assert.Equal(0, Clones());
        p["Player"].transform.position = new Vector3(-90, -12, 10);
        p.Do("wait 16");
        Assert.Equal(12, Clones());
        Assert.True(GameObject.Find("banbooA(Clone)").transform.position.x == -100);
    }

    [Fact]
    public void MapIsOnOnlyNearTheChecker()
    {
        Play p = new Play("stage");
        GameObject map = p["map"];
        // At the start point the map is on at step 58 and off by step 60. From (0, 15) it stays
        // off for 58 steps and turns on at step 59, so the check runs on a schedule and its result
        // depends on position.
        p.Do("wait 58");
        Assert.True(map.activeSelf);
        p.Do("wait 2");
        Assert.False(map.activeSelf);
        p["Player"].transform.position = new Vector3(0, -12, 15);
        p.Do("wait 58");
        Assert.False(map.activeSelf);
        p.Do("wait 1");
        Assert.True(map.activeSelf);
    }

    [Fact]
    public void BillboardFacesThePlayerCamera()
    {
        Play p = new Play("stage");
        Assert.Equal(225, p["billboard"].transform.eulerAngles.y, 2);
        // Walking forward 300 steps brings the camera to z 15, and the billboard yaw moves from
        // 225 to about 333.4.
        p.Do("axis Vertical 1", "wait 300", "axis Vertical 0");
        Assert.Equal(15, p["PlayerCam"].transform.position.z, 1);
        Assert.Equal(333.43f, p["billboard"].transform.eulerAngles.y, 1);
    }

    [Fact]
    public void WaterStepsThroughAllFortyEightFrames()
    {
        Play p = new Play("stage");
        Material water = p.Get<Renderer>("water").material;
        List<string> frames = new List<string>();
        // Reading every 8 steps, 50 reads show frames 1 to 48 in order, and the 49th read wraps
        // back to frame 1.
        for (int i = 0; i < 50; i++)
        {
            p.Do("wait 8");
            frames.Add(water.textures["_BumpMap"].name);
        }
        Assert.Equal("texture/ocean/1", frames[0]);
        Assert.Equal("texture/ocean/48", frames[47]);
        Assert.Equal("texture/ocean/1", frames[48]);
    }

    [Fact]
    public void SmokeRisesWidensAndIsGone()
    {
        Play p = new Play("stage");
        Transform puff = p["smoke"].transform;
        // After 60 steps the puff has risen to y -10.8, grown and turned, and it is removed within
        // 121 more.
        p.Do("wait 60");
        Assert.Equal(-10.8f, puff.position.y, 1);
        Assert.True(puff.localScale.x > 1 || puff.localScale.y > 1);
        Assert.NotEqual(0, puff.eulerAngles.y);
        p.Do("wait 121");
        Assert.Null(p["smoke"]);
    }
}
