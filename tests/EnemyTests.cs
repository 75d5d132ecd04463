/*
 * Runs the enemy scripts in the stage scene through Play and checks how each one wakes, chases,
 * turns, catches the player and leaves. Time passes through wait commands sent by Do, most tests
 * switch enemy_face off first, objects are moved by hand to set up a case, and Do's returned text
 * is searched for sound and GameOver lines.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// The box spans y -14 to -10, so Physics.Move treats it as a wall for any mover whose foot
    /// lies more than 0.3 below its top.
    /// </summary>
    static GameObject Wall(float x, float z, float sx, float sz)
    {
        GameObject wall = new GameObject("test_wall");
        wall.transform.position = new Vector3(x, -12, z);
        wall.AddComponent<BoxCollider>().size = new Vector3(sx, 4, sz);
        return wall;
    }

    [Fact]
    public void YoshieWakesFarthestAwayChasesAndCatches()
    {
        Play p = new Play("stage");
        AI_yoshie face = p.Get<AI_yoshie>("enemy_face");
        Transform player = p["Player"].transform;
        // Asleep after 598 waits, awake by 600, and then placed at (-44.8, 1.7, 44.8).
        p.Do("wait 598");
        Assert.False(face.flag);
        p.Do("wait 2");
        Assert.True(face.flag);
        Assert.Equal(new Vector3(-44.8f, 1.7f, 44.8f).ToString(), face.transform.position.ToString());
        float far = Vector3.Distance(face.transform.position, player.position);
        p.Do("wait 300");
        Assert.True(Vector3.Distance(face.transform.position, player.position) < far - 8);
        // Put 3 units in front of it, the player is caught within 60 waits.
        player.position = face.transform.position + face.transform.forward * 3;
        Assert.Contains("load GameOver", p.Do("wait 60"));
    }

    [Fact]
    public void YoshieSideStepsAWallRespawnsAndMovesOnlyWhenFar()
    {
        Play p = new Play("stage");
        AI_yoshie face = p.Get<AI_yoshie>("enemy_face");
        p.Do("wait 600");
        // Facing -z at z 10 with a wall from z 7.5 to 8.5 ahead, it must stop short of the wall
        // and step sideways at 0.6 either way.
        face.transform.position = new Vector3(0, -12, 10);
        face.transform.eulerAngles = new Vector3(0, 180, 0);
        Wall(0, 8, 20, 1);
        p.Do("wait 1", "send enemy_face SetPos plug", "wait 60");
        Assert.InRange(face.transform.position.z, 8.5f, 10);
        Assert.True(face.rndmFlag);
        Assert.Equal(0.6f, Mathf.Abs(face.x_speed), 3);
        System.Collections.Generic.HashSet<string> spots = new System.Collections.Generic.HashSet<string>();
        // Each drop to y -30 must send it to one of the RPOS spots, and forty drops must give
        // exactly four different spots.
        for (int i = 0; i < 40; i++)
        {
            face.transform.position = new Vector3(0, -30, 10);
            p.Do("wait 1");
            spots.Add(face.transform.position.ToString());
        }
        int count = spots.Count;
        spots.ExceptWith(System.Array.ConvertAll(face.RPOS, v => v.ToString()));
        Assert.Empty(spots);
        Assert.Equal(4, count);
    }

    [Fact]
    public void OniChasesWhileItSeesThePlayerCatchesAndLeaves()
    {
        Play p = new Play("stage");
        enemy_002Doni oni = p.Get<enemy_002Doni>("enemy_oni");
        p["enemy_face"].SetActive(false);
        // The Media stub's Animation.Play() records the name default.
        string on = p.Do("send enemy_oni On", "wait 1");
        Assert.Contains("sound enemy_oni: voice", on);
        Assert.Equal("default", p.Get<Animation>("enemy_oni").playing);
        Assert.Equal(-59.8f, oni.transform.position.x, 1);
        p.Do("wait 200");
        // With precision 0 xunit rounds both sides, so the yaw only has to round to 138.
        Assert.Equal(138, oni.transform.eulerAngles.y, 0);
        p["Player"].transform.position = oni.transform.position + oni.transform.forward * 2;
        Assert.Contains("load GameOver", p.Do("wait 30"));
        // A timer just under 240 passes it within two waits, removing the oni and clearing
        // oniFlag.
        p = new Play("stage");
        p.Do("send enemy_oni On", "wait 1");
        p.Get<enemy_002Doni>("enemy_oni").timer = 239.99f;
        p.Do("wait 2");
        Assert.Null(p["enemy_oni"]);
        Assert.False(p.Get<playerControl>("Player").oniFlag);
    }

    [Fact]
    public void OniFeelersTurnAlongWalls()
    {
        Play p = new Play("stage");
        p["enemy_face"].SetActive(false);
        enemy_002Doni oni = p.Get<enemy_002Doni>("enemy_oni");
        p.Do("send enemy_oni On", "wait 1");
        oni.transform.position = new Vector3(0, -12, 10);
        oni.transform.eulerAngles = new Vector3(0, 180, 0);
        Wall(0, 8, 20, 1);
        p.Do("wait 1");
        // The front wall alone turns it from 180 to 177.8; a second wall from x 0.7 to 1.7 turns
        // it 2.2 the other way.
        Assert.Equal(177.8f, oni.transform.eulerAngles.y, 1);
        Assert.Equal(1, oni.cnt);
        Wall(1.2f, 10, 1, 4);
        oni.transform.eulerAngles = new Vector3(0, 180, 0);
        p.Do("wait 1");
        Assert.Equal(182.2f, oni.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void DogDashesSpinsSearchingAndCatches()
    {
        Play p = new Play("stage");
        p["enemy_face"].SetActive(false);
        enemy_dog_human dog = p.Get<enemy_dog_human>("enemy_dog_human");
        // SE_run is absent for the first 89 waits after On, and SE_run and SE_find both play in
        // the next two.
        Assert.DoesNotContain("SE_run", p.Do("send enemy_dog_human On", "wait 89"));
        string dash = p.Do("wait 2");
        Assert.Contains("sound enemy_dog_human: SE_run", dash);
        Assert.Contains("sound enemy_dog_human: SE_find", dash);
        Assert.Equal("dash", p.Get<Animation>("enemy_dog_human").playing);
        Assert.True(p.Get<AudioSource>("enemy_dog_human").loop);
        GameObject wall = Wall(12, -15, 20, 1);
        // RMtimer at 25.9 with the wall present brings mode 2 and the rotation animation within 10
        // waits.
        dog.RMtimer = 25.9f;
        p.Do("wait 10");
        Assert.Equal(2, dog.mode);
        Assert.Equal("rotation", p.Get<Animation>("enemy_dog_human").playing);
        int frames = 0;
        while (dog.mode == 2 && frames < 400)
        {
            p.Do("wait 1");
            frames++;
        }
        // The spin lasts about rand * 60 waits, from 6 fewer to 3 more, and leaves speed 3.7.
        Assert.InRange(frames, dog.rand * 60 - 6, dog.rand * 60 + 3);
        Assert.Equal(3.7f, dog.speed);
        dog.RMtimer = 25.9f;
        p.Do("wait 10");
        Assert.Equal(2, dog.mode);
        // Removing the wall during a second spin returns the dog to mode 1 within two waits.
        Object.Destroy(wall);
        p.Do("wait 2");
        Assert.Equal(1, dog.mode);
        Assert.Equal(3.7f, dog.speed);
        p["Player"].transform.position = dog.transform.position + new Vector3(1.2f, 0, 0);
        Assert.Contains("load GameOver", p.Do("wait 2"));
    }

    [Fact]
    public void DogRebootsFromItsSensorAndLeavesAfterItsTime()
    {
        Play p = new Play("stage");
        p["enemy_face"].SetActive(false);
        p["Player"].transform.position = new Vector3(11, -12, 0);
        // Walking right then forward from (11, -12, 0) brings in the AddBOX object; stepping to
        // (12, -12, 2) removes it, and the dog's x then rounds to 41.
        p.Do("axis Horizontal 1", "wait 20", "axis Horizontal 0", "axis Vertical 1", "wait 80");
        Assert.NotNull(p["monster_Dog_human_AddBOX"]);
        p["Player"].transform.position = new Vector3(12, -12, 2);
        p.Do("wait 1");
        Assert.Null(p["monster_Dog_human_AddBOX"]);
        enemy_dog_human dog = p.Get<enemy_dog_human>("enemy_dog_human");
        Assert.Equal(40.8f, dog.transform.position.x, 0);
        dog.timer = 299.99f;
        p.Do("wait 2");
        Assert.Null(p["enemy_dog_human"]);
        Assert.False(p.Get<playerControl>("Player").dogHumanFlag);
    }

    [Fact]
    public void TunnelCutsceneWakesTheCreatureWhichChases()
    {
        Play p = new Play("stage");
        p["enemy_face"].SetActive(false);
        playerControl control = p.Get<playerControl>("Player");
        enemy_tonnel tonnel = p.Get<enemy_tonnel>("enemy_tonnel");
        // Walking left and forward for 210 waits starts the cutscene: SE plays, the player's mode
        // is 0 and event_cam_tonnel replaces PlayerCam.
        string cut = p.Do("axis Horizontal -1", "axis Vertical 1", "wait 210", "axis Horizontal 0", "axis Vertical 0");
        Assert.Contains("sound enemy_tonnel: SE", cut);
        Assert.Equal(0, control.mode);
        Assert.False(p.Get<Camera>("PlayerCam").enabled);
        Assert.True(p.Get<Camera>("event_cam_tonnel").enabled);
        Assert.Equal("enemy_tonnel_find", p.Get<Animation>("enemy_tonnel").playing);
        Assert.Contains("sound enemy_tonnel: voice", p.Do("wait 300"));
        Assert.Equal(1, control.mode);
        Assert.True(p.Get<Camera>("PlayerCam").enabled && !p.Get<Camera>("event_cam_tonnel").enabled);
        Assert.Null(p["event_tonnel"]);
        Assert.Equal("enemy_tonnel_walk", p.Get<Animation>("enemy_tonnel").playing);
        Assert.True(tonnel.flag);
        p.Do("wait 120");
        tonnel.transform.position = new Vector3(0, -12, 2);
        tonnel.transform.eulerAngles = Vector3.zero;
        p["Player"].transform.position = new Vector3(3, -8, 2);
        p.Do("wait 1");
        // With the player straight out on its +x side, one wait turns it only 3 degrees.
        Assert.Equal(3, tonnel.transform.eulerAngles.y, 0);
        tonnel.transform.position = new Vector3(0, -12, 10);
        tonnel.transform.eulerAngles = new Vector3(0, 180, 0);
        p["Player"].transform.position = new Vector3(0, -12, 0);
        // Four walls pen it in, inside x -0.75 to 0.75 and z 9.25 to 10.75, and after 140 waits
        // RMflag must be set.
        Wall(0, 9, 3, 0.5f);
        Wall(0, 11, 3, 0.5f);
        Wall(-1, 10, 0.5f, 3);
        Wall(1, 10, 0.5f, 3);
        p.Do("wait 140");
        Assert.True(tonnel.RMflag);
        tonnel.transform.position = new Vector3(0, -12, 0.7f);
        Assert.Contains("load GameOver", p.Do("wait 1"));
        p = new Play("stage");
        p.Do("send enemy_tonnel On", "wait 301");
        p.Get<enemy_tonnel>("enemy_tonnel").timer = 179.99f;
        p.Do("wait 2");
        Assert.Null(p["enemy_tonnel"]);
        Assert.False(p.Get<playerControl>("Player").tonnelFlag);
    }

    [Fact]
    public void FlyingManFacesThePlayerThenFliesAndLeaves()
    {
        Play p = new Play("stage");
        Transform man = p["enemy_man"].transform;
        // After 30 waits it is at x 10 with a yaw near 198.43, 90 waits later about 10 units from
        // (10, -8, 30), and 240 more remove it.
        p.Do("send enemy_man On true", "wait 30");
        Assert.Equal(10, man.position.x, 3);
        Assert.Equal(198.43f, man.eulerAngles.y, 1);
        p.Do("wait 90");
        Assert.Equal(10, Vector3.Distance(man.position, new Vector3(10, -8, 30)), 0);
        p.Do("wait 240");
        Assert.Null(p["enemy_man"]);
        Assert.False(p.Get<playerControl>("Player").manFlag);
    }

    [Fact]
    public void YoshidaComesOutWalksBowsAndLeavesABattery()
    {
        Play p = new Play("stage");
        p["enemy_face"].SetActive(false);
        yoshidaAI yoshida = p.Get<yoshidaAI>("yoshida");
        // Both On messages go to yoshida, but the sounds print under yoshida_san, the object that
        // holds the AudioSource.
        Assert.Contains("sound yoshida_san: SE_locker", p.Do("send yoshida On true"));
        string walk = p.Do("send yoshida On true", "wait 1");
        Assert.Contains("sound yoshida_san: SE_walk1", walk);
        Assert.Contains("sound yoshida_san: SE_open", walk);
        Assert.Equal("yoshida_walk", p.Get<Animation>("yoshida_san").playing);
        Assert.Equal(12, yoshida.transform.position.y, 0);
        p["Player"].transform.position = new Vector3(-47.5f, -12, -20);
        p.Do("wait 240");
        // 240 waits with the player at (-47.5, -12, -20) bring mode 3 and yoshida_rei.
        Assert.Equal(3, yoshida.mode);
        Assert.Equal("yoshida_rei", p.Get<Animation>("yoshida_san").playing);
        Assert.Equal(yoshida.transform.position.z, p["yoshida_san"].transform.position.z);
        Assert.NotNull(p["yoshida"]);
        p.Do("wait 300");
        Assert.Null(p["yoshida"]);
        Assert.Null(p["yoshida_san"]);
        // The dropped battery carries the (Clone) suffix that the Objects stub's Instantiate adds;
        // walking onto it for 40 waits raises battery to 1.
        GameObject battery = p["item_battery(Clone)"];
        p["Player"].transform.position = battery.transform.position + new Vector3(0, 0, 2);
        Assert.Contains("SE_get_battery", p.Do("axis Vertical -1", "wait 40"));
        Assert.Equal(1, p.Get<playerControl>("Player").battery);
    }
}
