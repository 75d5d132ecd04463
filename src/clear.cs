/*
 * An ending screen that plays a sound, draws a full-screen background and shows one line of text
 * at a time, advancing every 4 seconds. The last line stays for 8 seconds before the application
 * quits, about 40 seconds in all.
 */
using System;
using UnityEngine;

[Serializable]
public class clear : MonoBehaviour
{
	public GUIStyle moji;

	public float time;

	public Texture BG;

	public AudioClip sound;

	public string[] text;

	public int cnt;

	public virtual void Start()
	{
		text = new string[9];
		text[0] = "企画\u3000：\u3000Renvavo";
		text[1] = "3DCG : Renvavo";
		text[2] = "グラフィック : Renvavo";
		text[3] = "JavaScript : Renvavo";
		text[4] = "録音＆編集 : Renvavo";
		text[5] = "効果音\u3000提供\u3000：\u3000On-Jin～音人～\u3000http://www.on-jin.com";
		text[6] = "音楽\u3000提供 : MusMus  http://www.musmus.main.jp";
		text[7] = "copyright(c)2014 Sample Works inc.All RightsReserved. ";
		text[8] = "THE END";
		cnt = 0;
		time = 0f;
		GetComponent<AudioSource>().clip = sound;
		GetComponent<AudioSource>().Play();
	}

	public virtual void Update()
	{
		time += Time.deltaTime;
		if (!(time < 4f))
		{
			// While cnt is below 8, time resets every 4 seconds. At the last index it is no longer
			// reset, so it keeps growing until 8 seconds trigger the quit.
			if (cnt < 8)
			{
				cnt++;
				time = 0f;
			}
			if (!(time < 8f))
			{
				Application.Quit();
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0f, 0f, 1024f, 768f), BG);
		GUI.Label(new Rect(300f, 680f, 500f, 40f), text[cnt], moji);
	}
}
