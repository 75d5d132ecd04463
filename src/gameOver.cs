/*
 * Shows an animated game-over banner, fades the music after five seconds and returns to the title
 * five seconds after that.
 */
using System;
using UnityEngine;

[Serializable]
public class gameOver : MonoBehaviour
{
	[NonSerialized]
	private int mode;

	[NonSerialized]
	private float TIME;

	[NonSerialized]
	private float time;

	[NonSerialized]
	private float TexCoordPos;

	public Texture gameOverTex;

	public int SH;

	public int SW;

	public virtual void Start()
	{
		this.TexCoordPos = 0f;
		this.mode = 0;
		this.SH = Screen.height;
		this.SW = Screen.width;
	}

	public virtual void Update()
	{
		this.time += Time.deltaTime;
		this.TIME += Time.deltaTime;
		if (this.time >= 0.08f)
		{
			this.time = 0f;
			// Each frame of the strip is a quarter of the texture; the offset cycles 0, 0.25, 0.5
			// and 0.75, so all four rows are shown.
			this.TexCoordPos += 0.25f;
			if (this.TexCoordPos >= 1f)
			{
				this.TexCoordPos = 0f;
			}
		}
		if (this.mode == 0 && this.TIME >= 5f)
		{
			this.mode = 1;
			this.TIME = 0f;
		}
		if (this.mode == 1)
		{
			// Volume drops by one fifth per second, so a full volume of 1 reaches 0 just as the
			// five-second wait ends.
			base.gameObject.GetComponent<AudioSource>().volume = base.gameObject.GetComponent<AudioSource>().volume - Time.deltaTime / 5f;
			if (this.TIME >= 5f)
			{
				Application.LoadLevel("title");
			}
		}
	}

	public virtual void OnGUI()
	{
		// The banner is 40% of the screen width wide and half that tall, centred horizontally with
		// its top at 60% of the height; on a 1000 px wide screen it is 400 by 200 at x 300.
		GUI.DrawTextureWithTexCoords(new Rect(this.SW / 2 - this.SW * 0.2f, this.SH * 0.6f, this.SW * 0.4f, this.SW * 0.2f), this.gameOverTex, new Rect(0f, this.TexCoordPos, 1f, 0.25f));
	}
}
