using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs a scene of the start program from typed commands and keeps what it printed.
public class Play
{
    readonly StringWriter output = new StringWriter();

    public Play(string scene, string omake = "0000000000000")
    {
        Engine.Out = output;
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        File.Delete(PlayerPrefs.path);
        if (omake != null) PlayerPrefs.SetString("OMAKE", omake);
        UnityEngine.Random.InitState(1);
        playerControl.pause = false;
        Program.Begin(scene);
    }

    // Runs the commands and returns what they printed.
    public string Do(params string[] commands)
    {
        int from = output.ToString().Length;
        foreach (string c in commands) Program.Do(c);
        return output.ToString().Substring(from);
    }

    public GameObject this[string name] { get { return GameObject.Find(name); } }

    public T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
