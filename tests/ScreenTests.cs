/*
 * Checks the scenes outside the stage by reading what the harness prints: the title menu, the
 * gallery, the game-over strip, the clear credits and the ending roll. Click positions are screen
 * pixels matched against the rectangles that look prints. Each new Play starts with fresh prefs.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void TitleMenuSlidesInAndStartsOrQuits()
    {
        // Null leaves OMAKE unset by the harness, yet the test expects it to read back as thirteen
        // zeros.
        Play p = new Play("title", null);
        Assert.Equal("0000000000000", PlayerPrefs.GetString("OMAKE"));
        string menu = p.Do("wait 40", "look");
        Assert.Contains("texture titleTex (0, 0, 1024, 768)", menu);
        // The start button shows the uv band at 0.8. Hovering at (200, 550) for 7 steps switches
        // it to the band at 0.2, and clicking there loads the stage.
        Assert.Contains("texture startTex (128, 537.6, 200, 40) uv (0, 0.8, 1, 0.2)", menu);
        Assert.Contains("texture omakeTex (128, 691.2, 200, 40)", menu);
        Assert.Contains("uv (0, 0.2, 1, 0.2)", p.Do("mouse 200 550", "wait 7", "look"));
        Assert.Contains("load stage", p.Do("click 200 550"));
        p = new Play("title");
        // y 620 lies between the start and omake rows and hits quit, which also sets Engine.quit.
        Assert.Contains("quit", p.Do("wait 40", "click 200 620"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void GalleryShowsUnlockedPicturesAndWraps()
    {
        // With only the first and last digits set, pictures 1 and 13 are open. Left from 1 wraps
        // to 13, left again shows the placeholder for number 12, and two right clicks from 12 pass
        // 13 and wrap to 1.
        Play p = new Play("title", "1000000000001");
        Assert.Contains("sound title: BGM_caffe", p.Do("wait 40", "click 200 700", "wait 90"));
        Assert.Contains("label \"OPEN FILE\"", p.Do("look"));
        string shown = p.Do("click 200 630", "wait 2", "look");
        Assert.Contains("texture texture/picture/1 ", shown);
        Assert.Contains("label \"No,1\"", shown);
        shown = p.Do("click 30 384", "wait 1", "look");
        Assert.Contains("texture texture/picture/13 ", shown);
        Assert.Contains("label \"No,13\"", shown);
        shown = p.Do("click 30 384", "wait 1", "look");
        Assert.Contains("texture texture/non_picture ", shown);
        Assert.Contains("label \"No,12\"", shown);
        Assert.Contains("texture/picture/1 ", p.Do("click 1000 384", "click 1000 384", "wait 1", "look"));
        // The top-left click backs out one level at a time: first to the file menu, then to the
        // title with its own music.
        Assert.Contains("label \"OPEN FILE\"", p.Do("click 50 20", "wait 1", "look"));
        Assert.Contains("sound title: bgm", p.Do("click 50 20", "wait 70"));
        Assert.Contains("texture titleTex", p.Do("look"));
    }

    [Fact]
    public void GameOverStripsFourFramesFadesAndReturns()
    {
        Play p = new Play("GameOver");
        string frames = "";
        // Four looks 5 steps apart show the four quarter-height frames, 0.25 apart in v. The music
        // then fades below 0.7, and the title loads between step 590 and step 605.
        for (int i = 0; i < 4; i++) frames += p.Do("wait 5", "look");
        foreach (string v in new[] { "0", "0.25", "0.5", "0.75" }) Assert.Contains("uv (0, " + v + ", 1, 0.25)", frames);
        p.Do("wait 400");
        Assert.True(p.Get<AudioSource>("gameOver").volume < 0.7f);
        Assert.DoesNotContain("load title", p.Do("wait 170"));
        Assert.Contains("load title", p.Do("wait 15"));
    }

    [Fact]
    public void ClearShowsNineLinesThenQuits()
    {
        Play p = new Play("clear");
        // The first credit line is there at once, a later line by step 240 and THE END by step
        // 1940. Quit comes between step 2380 and step 2440.
        Assert.Contains("企画", p.Do("look"));
        Assert.Contains("\"3DCG : Renvavo\"", p.Do("wait 240", "look"));
        Assert.Contains("\"THE END\"", p.Do("wait 1700", "look"));
        Assert.DoesNotContain("quit", p.Do("wait 440"));
        Assert.Contains("quit", p.Do("wait 60"));
    }

    [Fact]
    public void EndingShowsCastFirstThenRollsAndSkips()
    {
        Play p = new Play("ending");
        string all = "";
        // Looking every 30 steps for 3000 steps gathers the whole cast part. The CAST heading is
        // drawn at size 128 and comes before its entries, in order. The final thanks shows by step
        // 3600, and the title loads within 6900.
        for (int i = 0; i < 100; i++) all += p.Do("wait 30", "look");
        int cast = all.IndexOf("\"CAST\""), stalker = all.IndexOf("Stalker"), yoshie = all.IndexOf("Yoshie : ");
        Assert.True(cast >= 0 && cast < stalker && stalker < yoshie);
        Assert.Contains("size 128", all.Substring(cast, 80));
        Assert.Contains("Thank you for playing!!", p.Do("wait 600", "look"));
        string roll = p.Do("wait 3300");
        Assert.True(roll.Contains("load title"), roll);
        p = new Play("ending");
        // G does nothing at the start, but skips to the title after 800 steps and still does at
        // step 4400.
        Assert.DoesNotContain("load title", p.Do("key G"));
        Assert.Contains("load title", p.Do("wait 800", "key G"));
        p = new Play("ending");
        Assert.Contains("load title", p.Do("wait 4400", "key G"));
    }
}
