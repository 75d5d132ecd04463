/*
 * Plays the stage scene through the Play harness and checks the player's own systems. These are
 * walking by axes, falling, footsteps by floor tag, flashlight power and batteries, pickups that
 * set part flags and wake enemies, omake triggers kept in prefs, music zones, pausing, the bike
 * checklist and the door scripts. Most checks match printed sound, log and draw lines, so changing
 * what a script prints, its volume or its timing can fail them even when the play is unchanged.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StageTests
{
    /// <summary>
    /// Counts literal matches; escaping stops the dots in volume values such as 0.2 from matching
    /// any character.
    /// </summary>
    static int Count(string text, string what) { return Regex.Matches(text, Regex.Escape(what)).Count; }

    [Fact]
    public void PlayerWalksByAxesFallsAndIsPutBackUp()
    {
        Play p = new Play("stage");
        Transform player = p["Player"].transform;
        // Sixty steps at full axis move the player about 3 units, forward on z and left on x.
        p.Do("axis Vertical 1", "wait 60", "axis Vertical 0");
        Assert.InRange(player.position.z, 2.5f, 3.5f);
        p.Do("axis Horizontal -1", "wait 60", "axis Horizontal 0");
        Assert.InRange(player.position.x, -3.5f, -2.5f);
        // Dropped from y -2, the player lands on the floor at y -12 within 120 steps. From y -25
        // one step is enough to put the player at y 38.
        player.position = new Vector3(-3, -2, 3);
        p.Do("wait 120");
        Assert.Equal(-12, player.position.y, 2);
        player.position = new Vector3(-3, -25, 3);
        p.Do("wait 1");
        Assert.Equal(38, player.position.y, 2);
    }

    [Fact]
    public void FootstepsFollowTheFloorTag()
    {
        Play p = new Play("stage");
        // The first 60 steps forward give three SE_conc steps at 0.2. Further on come SE_wood at
        // 0.4 and then SE_glass at 0.2, and floorType keeps the last one. Walking sideways from
        // there prints no step sound at all.
        string steps = p.Do("axis Vertical 1", "wait 60");
        Assert.Equal(3, Count(steps, "sound Player: SE_conc at 0.2"));
        steps = p.Do("wait 200");
        Assert.Contains("sound Player: SE_wood at 0.4", steps);
        Assert.Contains("sound Player: SE_glass at 0.2", steps);
        Assert.Equal("SE_glass", p.Get<playerControl>("Player").floorType);
        Assert.DoesNotContain("sound Player", p.Do("axis Vertical 0", "axis Horizontal 1", "wait 60"));
    }

    [Fact]
    public void FlashlightRunsDownRevivesAndEndsInTheFaceZoom()
    {
        Play p = new Play("stage");
        // With the face enemy off, 600 steps bring power down to 110–111, and the battery icon
        // draws the uv quadrant at (0, 0).
        p["enemy_face"].SetActive(false);
        playerControl control = p.Get<playerControl>("Player");
        p.Do("wait 600");
        Assert.InRange(control.power, 110, 111);
        Assert.Contains("texture batteryTex (5, 5, 40, 40) uv (0, 0, 0.5, 0.5)", p.Do("look"));
        // Power set to 2 runs out within 130 steps: death is set, PL goes off and the icon moves
        // to the quadrant at (0, 0.5).
        control.power = 2;
        p.Do("wait 130");
        Assert.True(control.death);
        Assert.False(p.Get<Light>("PL").enabled);
        Assert.Contains("uv (0, 0.5, 0.5, 0.5)", p.Do("look"));
        // The walk right reaches a battery. Death clears and PL comes back on, while the battery
        // count stays 0 and power returns to 119–120, so the revival spends the battery.
        p.Do("axis Horizontal 1", "wait 70", "axis Horizontal 0", "wait 60");
        Assert.False(control.death);
        Assert.True(p.Get<Light>("PL").enabled);
        Assert.Equal(0, control.battery);
        Assert.InRange(control.power, 119, 120);
        // With power at 1 and no battery left, the face zoom texture is drawn between step 1370
        // and step 1410 from here. Game over loads within 20 more steps.
        control.power = 1;
        Assert.DoesNotContain("load GameOver", p.Do("wait 70", "wait 1300"));
        string zoom = p.Do("wait 40", "look");
        Assert.Contains("texture faceTex", zoom);
        Assert.Contains("load GameOver", zoom + p.Do("wait 20"));
    }

    [Fact]
    public void PickupsSetFlagsRemoveItemsAndWakeEnemies()
    {
        Play p = new Play("stage");
        playerControl control = p.Get<playerControl>("Player");
        // A trigger tagged item but named item_rock stays in place and plays no SE_get sound, so
        // the tag alone does not make a pickup.
        GameObject rock = new GameObject("item_rock");
        rock.tag = "item";
        rock.transform.position = new Vector3(2, -12, 0);
        rock.AddComponent<BoxCollider>().isTrigger = true;
        string got = p.Do("wait 601", "axis Horizontal 1", "wait 25");
        Assert.Same(rock, p["item_rock"]);
        Assert.DoesNotContain("sound Player: SE_get", got);
        // The battery pickup raises the count to 1, removes item_battery, plays SE_get_battery at
        // 0.5 and draws a second icon at (60, 8).
        got = p.Do("wait 40", "look");
        Assert.Equal(1, control.battery);
        Assert.Null(p["item_battery"]);
        Assert.Contains("sound Player: SE_get_battery at 0.5", got);
        Assert.Contains("texture batteryTex (60, 8, 32, 32) uv (0.5, 0, 0.5, 0.5)", got);
        // Walking on takes the plug, which moves the face enemy to within 1 unit of (8.2, 11.75,
        // -36.48). Next comes the tire, which sets the flag of enemy_dog_human.
        got = p.Do("wait 80");
        Assert.True(control.plug);
        Assert.True(Vector3.Distance(new Vector3(8.2f, 11.75f, -36.48f), p["enemy_face"].transform.position) < 1);
        got += p.Do("wait 80");
        Assert.True(control.tire);
        Assert.True(p.Get<enemy_dog_human>("enemy_dog_human").flag);
        // Oil and gasoline bring the item sounds to four and set the oni's flag. After the last
        // itemsTex draw at x 10, checkTex is no longer printed.
        got += p.Do("wait 170", "axis Horizontal 0", "look");
        Assert.True(control.oil && control.gasoline);
        Assert.True(p.Get<enemy_002Doni>("enemy_oni").flag);
        Assert.Equal(4, Count(got, "sound Player: SE_get_item at 0.5"));
        Assert.Null(p["item_gasoline"]);
        Assert.DoesNotContain("texture checkTex", got.Substring(got.LastIndexOf("texture itemsTex (10")));
    }

    [Fact]
    public void OmakeTriggersAreSavedAndShowInTheGallery()
    {
        Play p = new Play("stage");
        // Walking left reaches the first omake trigger within 70 steps, and it logs its digit
        // string. The second trigger sets the second digit, plays SE_omake and removes the object
        // named 1. Program.Begin reuses the same prefs, so the gallery's right arrow from picture
        // 1 now shows picture 2.
        Assert.Contains("log 1000000000000", p.Do("axis Horizontal -1", "wait 70"));
        string walk = p.Do("wait 60");
        Assert.Contains("sound Player: SE_omake", walk);
        Assert.Equal("1100000000000", PlayerPrefs.GetString("OMAKE"));
        Assert.Null(p["1"]);
        Program.Begin("title");
        p.Do("wait 40", "click 200 700", "wait 90", "click 200 630", "wait 1", "click 1000 384", "wait 1");
        Assert.Contains("texture texture/picture/2 ", p.Do("look"));
    }

    [Fact]
    public void SensorsSwitchTheMusicBySide()
    {
        Play p = new Play("stage");
        playerControl control = p.Get<playerControl>("Player");
        AudioSource music = p.Get<AudioSource>("Player");
        Transform player = p["Player"].transform;
        // From z -55, walking back and then forward leaves Smode 0 at full volume. Walking back 80
        // steps gives Smode 1, where volume is (68 + z) / 11, about 0.55 at z -62. After 240 more
        // steps the cave music starts at Smode 2, and walking forward returns to Smode 1.
        player.position = new Vector3(0, -12, -55);
        p.Do("axis Vertical -1", "wait 60", "axis Vertical 1", "wait 60", "axis Vertical 0");
        Assert.Equal(0, control.Smode);
        Assert.Equal(1, music.volume);
        p.Do("axis Vertical -1", "wait 80");
        Assert.Equal(1, control.Smode);
        Assert.Equal((68 + player.position.z) / 11, music.volume, 1);
        Assert.Contains("sound Player: BGM_cave", p.Do("wait 240"));
        Assert.Equal(2, control.Smode);
        p.Do("axis Vertical 1", "wait 100");
        Assert.Equal(1, control.Smode);
        // Near x -52, walking left gives Smode 3 with volume 0.85, which the test writes as (64 -
        // 30) / 40. The other two spots start the water and forest music, and the last one sets
        // Smode back to 0.
        player.position = new Vector3(-52, -12, 30);
        p.Do("axis Vertical 0", "axis Horizontal -1", "wait 60");
        Assert.Equal(3, control.Smode);
        Assert.Equal((64 - 30) / 40f, music.volume, 2);
        player.position = new Vector3(-60, -12, 62);
        Assert.Contains("sound Player: BGM_waterLand", p.Do("axis Horizontal 0", "axis Vertical 1", "wait 60"));
        player.position = new Vector3(-2, -12, 40);
        Assert.Contains("sound Player: BGM_forest", p.Do("axis Vertical 0", "axis Horizontal 1", "wait 80"));
        Assert.Equal(0, control.Smode);
    }

    [Fact]
    public void PauseFreezesThePlayerAndTheEnemies()
    {
        Play p = new Play("stage");
        Transform player = p["Player"].transform, man = p["enemy_man"].transform;
        // enemy_man is switched on first. While paused by P, neither the player nor the enemy
        // leaves its z, and a second P lets both move again.
        p.Do("send enemy_man On true", "key P", "axis Vertical 1", "wait 60");
        Assert.True(playerControl.pause);
        Assert.Equal(0, player.position.z, 3);
        Assert.Equal(30, man.position.z, 3);
        p.Do("key P", "wait 60");
        Assert.False(playerControl.pause);
        Assert.True(player.position.z > 2);
        Assert.NotEqual(30, man.position.z, 3);
    }

    [Fact]
    public void BikeShowsTheChecklistThenTheFenceWarning()
    {
        Play p = new Play("stage");
        playerControl control = p.Get<playerControl>("Player");
        p["Player"].transform.position = new Vector3(21, -12, 0);
        // Reaching the bike with no parts lists all four missing parts and no fence line, and
        // every label is gone 360 steps later. With all four parts but the exit shut, the fence
        // warning is drawn at size 32, mode is 1 and the moji font size is 16.
        string list = p.Do("axis Horizontal 1", "wait 40", "axis Horizontal 0", "look");
        Assert.Contains("Oil is insufficient", list);
        Assert.Contains("gasoline is empty", list);
        Assert.Contains("spark plug is broken", list);
        Assert.Contains("Tire is punctured", list);
        Assert.DoesNotContain("fence", list);
        Assert.DoesNotContain("label", p.Do("wait 360", "look"));
        control.oil = control.gasoline = control.plug = control.tire = true;
        p["Player"].transform.position = new Vector3(21, -12, 0);
        list = p.Do("axis Horizontal 1", "wait 40", "axis Horizontal 0", "look");
        Assert.Contains("\"You don't still open a fence door!\" (200, 420, 400, 40) size 32", list);
        // The Replace cuts the two-language replaced line down to its English part so the match
        // works whichever form is printed.
        Assert.Contains("Replaced it! -", list.Replace("\"・取換え完了！ -Replaced it!\"", "Replaced it! -"));
        Assert.Equal(16, control.moji.fontSize);
        Assert.Equal(1, control.mode);
    }

    [Fact]
    public void DoorChecksPlayTheirDoorsSounds()
    {
        Play p = new Play("stage");
        // DoorCheck plays its sound by door name: SE_door1 at 0.8 for door_oil and SE_door_plug1
        // at 0.4 for both plug doors. door_cellar prints nothing, while the SE message plays a
        // named sound directly.
        Assert.Contains("sound Player: SE_door1 at 0.8", p.Do("send Player DoorCheck door_oil"));
        Assert.Contains("sound Player: SE_door_plug1 at 0.4", p.Do("send Player DoorCheck door_plugA"));
        Assert.Contains("sound Player: SE_door_plug1 at 0.4", p.Do("send Player DoorCheck door_plugB"));
        Assert.Contains("sound Player: SE_door_locker at 0.6", p.Do("send Player SE SE_door_locker"));
        Assert.Equal("", p.Do("send Player DoorCheck door_cellar"));
    }

    [Fact]
    public void DoorSwingsOpenAndBackWhenThePlayerLeaves()
    {
        Play p = new Play("stage");
        Transform door = p["door"].transform;
        // On plays SE_open, and one step later the door is at 94 degrees. It reaches 180 within 30
        // more steps and holds while the player stays. Walking forward plays SE_close and brings
        // it back to 90.
        Assert.Contains("sound door: SE_open", p.Do("send door On", "wait 1"));
        Assert.Equal(94, door.eulerAngles.y, 1);
        p.Do("wait 30");
        Assert.Equal(180, door.eulerAngles.y, 1);
        p.Do("wait 30");
        Assert.Equal(180, door.eulerAngles.y, 1);
        Assert.Contains("sound door: SE_close", p.Do("axis Vertical 1", "wait 30"));
        p.Do("wait 30");
        Assert.Equal(90, door.eulerAngles.y, 1);
        // With ones set, the door opens to 180 and stays there, and flag ends false.
        p.Get<door_program>("door").ones = true;
        p.Do("send door On", "wait 60");
        Assert.Equal(180, door.eulerAngles.y, 1);
        Assert.False(p.Get<door_program>("door").flag);
        door_program program = p.Get<door_program>("door");
        program.ones = false;
        program.open_rot = 90;
        program.close_rot = 0;
        p.Do("send door On", "wait 60");
        // With ones cleared and the angles set to 90 open and 0 closed, the door ends at 0 with
        // flag false. DeltaAngle makes a reading of 360 count as 0.
        Assert.Equal(0, Mathf.DeltaAngle(0, door.eulerAngles.y), 1);
        Assert.False(program.flag);
    }
}
