/*
 * Plays the ending credits: the camera moves through 14 fixed poses and stops at six of them to
 * show cast lines, then a staff roll scrolls up the screen before the title scene loads. mode
 * selects the phase: 0 moves the camera, 100 pauses on a cast line and 1 scrolls the roll. Num is
 * shared across phases, first as the index of the pose being approached and later as the roll's y
 * position in pixels. Pressing G loads the title once the skip prompt is shown.
 */
using System;
using UnityEngine;

[Serializable]
public class getPos : MonoBehaviour
{
	public int SH;

	public int SW;

	public GUIStyle moji;

	public float Num;

	public int CastNum;

	public float Mtimer;

	public float timer;

	public int mode;

	public float pauseTime;

	public bool skip;

	public Vector3[] posList;

	public Quaternion[] rotList;

	public float[] timeList;

	public string[] castList;

	public string[] telopList;

	public Texture skipTex;

	public virtual void Start()
	{
		this.posList = new Vector3[14];
		this.rotList = new Quaternion[14];
		this.timeList = new float[14];
		this.castList = new string[6];
		this.telopList = new string[11];
		this.SH = Screen.height;
		this.SW = Screen.width;
		// Font size scales with screen width: width/40 at first, width/8 for the large heading,
		// then width/32 for the names.
		this.moji.fontSize = this.SW / 40;
		this.moji.normal.textColor = Color.red;
		this.posList[0] = new Vector3(-2.4f, -5.4f, 0.6f);
		this.posList[1] = new Vector3(-2.7f, -1.5f, 1.1f);
		this.posList[2] = new Vector3(4.8f, -5.7f, -0.1f);
		this.posList[3] = new Vector3(4.8f, 0.2f, 0.3f);
		this.posList[4] = new Vector3(11.1f, 0.2f, -3.1f);
		this.posList[5] = new Vector3(12.1f, 0.3f, -9.8f);
		this.posList[6] = new Vector3(15.7f, 0.3f, -8f);
		this.posList[7] = new Vector3(18.7f, -3.1f, -11.1f);
		this.posList[8] = new Vector3(22.8f, -3.1f, -14f);
		this.posList[9] = new Vector3(27.3f, 0.2f, -20.3f);
		this.posList[10] = new Vector3(19.5f, -0.1f, -19.9f);
		this.posList[11] = new Vector3(19.5f, -0.1f, -19.9f);
		this.posList[12] = new Vector3(19.52f, 0f, -19.89f);
		this.posList[13] = new Vector3(21.1f, 0f, -20f);
		this.rotList[0] = new Quaternion(0f, -0.3f, 0f, 0.9f);
		this.rotList[1] = new Quaternion(0f, -0.3f, 0f, 0.9f);
		this.rotList[2] = new Quaternion(0f, 0.1f, 0f, 1f);
		this.rotList[3] = new Quaternion(0.1f, 0.1f, 0f, 1f);
		this.rotList[4] = new Quaternion(0.1f, 0.1f, 0f, 1f);
		this.rotList[5] = new Quaternion(0f, 0.2f, 0f, 1f);
		this.rotList[6] = new Quaternion(-0.1f, 0.2f, 0f, 1f);
		this.rotList[7] = new Quaternion(-0.1f, 0.5f, -0.1f, 0.8f);
		this.rotList[8] = new Quaternion(0.1f, 0f, 0.1f, 1f);
		this.rotList[9] = new Quaternion(-0.2f, 0.6f, -0.1f, 0.8f);
		this.rotList[10] = new Quaternion(0f, 0.6f, 0f, 0.8f);
		this.rotList[11] = new Quaternion(0f, 1f, 0f, 0f);
		this.rotList[12] = new Quaternion(-0.7f, 0.7f, 0f, 0f);
		this.rotList[13] = new Quaternion(-0.7f, 0.7f, 0f, 0f);
		// timeList[i] is the seconds spent moving into pose i, except timeList[0], which is the
		// wait before the first move.
		this.timeList[0] = 2f;
		this.timeList[1] = 3f;
		this.timeList[2] = 3f;
		this.timeList[3] = 2f;
		this.timeList[4] = 2f;
		this.timeList[5] = 2f;
		this.timeList[6] = 2f;
		this.timeList[7] = 3f;
		this.timeList[8] = 2f;
		this.timeList[9] = 3f;
		this.timeList[10] = 1f;
		this.timeList[11] = 0.8f;
		this.timeList[12] = 2f;
		this.timeList[13] = 2f;
		this.castList[0] = "CAST";
		this.castList[1] = "Stalker : 大宮健二";
		this.castList[2] = "Stranger : 須藤レン";
		this.castList[3] = "Yoshida : 吉田千佳";
		this.castList[4] = "UMA : 未知の生命体";
		this.castList[5] = "Yoshie : 木村芳恵";
		this.telopList[0] = "Planning : Renvavo";
		this.telopList[1] = "Graphic : Renvavo";
		this.telopList[2] = "3DCG modeling : Renvavo";
		this.telopList[3] = "3DCG design : Renvavo";
		this.telopList[4] = "sound : Renvavo";
		this.telopList[5] = "yoshie BGM : MusMus http://musmus.man.jp/";
		this.telopList[6] = "endroll BGM : from http://dova-s.jp/";
		this.telopList[7] = "programming : Renvavo";
		this.telopList[8] = "Other work : Unity";
		this.telopList[9] = "Thank you for playing!!";
		this.telopList[10] = "copylight(c)2014 Renvavo inc. All RightsReserved.";
		base.transform.position = this.posList[0];
	}

	public virtual void Update()
	{
		if (this.mode == 0)
		{
			this.timer += Time.deltaTime;
			// After the opening wait, Num becomes 1 and the same frame starts moving from pose 0
			// toward pose 1.
			if (this.Num == 0f && this.timer >= this.timeList[0])
			{
				this.Num += 1f;
				this.timer = 0f;
				this.moji.fontSize = this.SW / 8;
			}
			if (this.Num > 0f)
			{
				// When the move into pose Num is done, the camera snaps onto that pose and Num
				// points at the next one; Num 14 is handled before any array is read with that
				// index.
				if (this.timer >= this.timeList[(int)this.Num])
				{
					this.Num += 1f;
					this.timer = 0f;
					base.transform.position = this.posList[(int)this.Num - 1];
					base.transform.rotation = this.rotList[(int)this.Num - 1];
					if (this.Num == 3f)
					{
						this.moji.fontSize = this.SW / 32;
					}
					// These poses show the current cast line for pauseTime seconds; CastNum moves on
					// when the pause ends and stops at 5, the last index of castList.
					if (this.Num == 2f || this.Num == 4f || this.Num == 6f || this.Num == 8f || this.Num == 10f || this.Num == 13f)
					{
						// timer does not advance in mode 100, so the next move starts from zero
						// when the pause ends.
						this.mode = 100;
						base.transform.position = this.posList[(int)this.Num - 1];
						base.transform.rotation = this.rotList[(int)this.Num - 1];
						return;
					}
					if (this.Num == 14f)
					{
						this.mode = 1;
						// Num is reused as the roll's top edge in pixels, starting at the bottom
						// of the screen.
						this.Num = this.SH;
						this.CastNum = 0;
						this.timer = 0f;
						return;
					}
				}
				this.SetPositionSlerp(this.posList[(int)this.Num], this.timeList[(int)this.Num]);
				this.SetRotationSlerp(this.rotList[(int)this.Num], this.timeList[(int)this.Num]);
			}
		}
		if (this.mode == 1)
		{
			this.timer += Time.deltaTime;
			if (this.timer < 47f)
			{
				// The roll rises SH/20 pixels per second using integer division; on a 600 px tall
				// screen that is 30 px/s, or 1410 px over the 47 seconds.
				this.Num -= this.SH / 20 * Time.deltaTime;
			}
			else
			{
				// After 47 seconds the music fades by 0.1 per second, and the title loads at 55
				// seconds.
				if (base.GetComponent<AudioSource>().volume != 0f)
				{
					base.GetComponent<AudioSource>().volume -= 0.1f * Time.deltaTime;
				}
				if (this.timer >= 55f)
				{
					Application.LoadLevel("title");
					return;
				}
			}
		}
		if (this.mode == 100)
		{
			this.Mtimer += Time.deltaTime;
			if (this.Mtimer >= this.pauseTime)
			{
				this.mode = 0;
				this.Mtimer = 0f;
				// The six pauses, at Num 2, 4, 6, 8, 10 and 13, show castList[0] through
				// castList[5] in turn.
				if (this.CastNum < 5)
				{
					this.CastNum++;
				}
			}
		}
		// In mode 1 Num is a pixel offset that falls below 3, so the roll is checked by mode.
		if (this.Num > 3f || this.mode == 1)
		{
			// skip is never cleared, so the prompt stays on screen from then on.
			this.skip = true;
			if (Input.GetKeyDown(KeyCode.G))
			{
				Application.LoadLevel("title");
			}
		}
	}

	/// <summary>
	/// Moves linearly, one component at a time, from pose Num-1 toward `to`: each frame covers
	/// Time.deltaTime/time of the full gap, so the whole gap takes `time` seconds. Example: x going
	/// from -2.4 to -2.7 over 3 s shifts by 0.1 per second.
	/// </summary>
	public virtual void SetPositionSlerp(Vector3 to, float time)
	{
		Vector3 position = base.transform.position;
		position.x -= (this.posList[(int)this.Num - 1].x - to.x) * (Time.deltaTime / time);
		position.y -= (this.posList[(int)this.Num - 1].y - to.y) * (Time.deltaTime / time);
		position.z -= (this.posList[(int)this.Num - 1].z - to.z) * (Time.deltaTime / time);
		base.transform.position = position;
	}

	/// <summary>
	/// Blends each quaternion component linearly, as SetPositionSlerp does, from rotList[Num-1]
	/// toward `to`, adding each component's share directly to the current rotation.
	/// </summary>
	public virtual void SetRotationSlerp(Quaternion to, float time)
	{
		float x = base.transform.rotation.x + (to.x - this.rotList[(int)this.Num - 1].x) * (Time.deltaTime / time);
		float y = base.transform.rotation.y + (to.y - this.rotList[(int)this.Num - 1].y) * (Time.deltaTime / time);
		float z = base.transform.rotation.z + (to.z - this.rotList[(int)this.Num - 1].z) * (Time.deltaTime / time);
		float w = base.transform.rotation.w + (to.w - this.rotList[(int)this.Num - 1].w) * (Time.deltaTime / time);
		base.transform.rotation = new Quaternion(x, y, z, w);
	}

	public virtual void OnGUI()
	{
		if (this.mode == 100)
		{
			GUI.Label(new Rect(this.SW / 2 - 400, this.SH / 2, 800f, 80f), this.castList[this.CastNum], this.moji);
		}
		if (this.mode == 1)
		{
			// All 11 staff lines are drawn every frame, SW/10 pixels apart, below the moving top
			// edge held in Num.
			for (int i = 0; i < 11; i++)
			{
				GUI.Label(new Rect(this.SW / 2 - 400, this.Num + i * (this.SW / 10), 800f, 80f), this.telopList[i], this.moji);
			}
		}
		if (this.skip)
		{
			// The skip image sits in the bottom-right corner, a quarter of the screen width wide
			// and an eighth of the width tall.
			GUI.DrawTexture(new Rect(this.SW - this.SW / 4, this.SH - this.SW / 8, this.SW / 4, this.SW / 8), this.skipTex);
		}
	}
}
