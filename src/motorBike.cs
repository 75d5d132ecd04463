/*
 * Runs a motorbike ride: On starts it, FixedUpdate moves and steers the bike while flag is set,
 * and Update watches for falling, crashing or reaching the end. Two wheel objects with rigidbodies
 * are kept ahead of and behind the body each step, and their heights set the body's height, its
 * pitch and the slope that speeds it up downhill. The ray_hit component on the front wheel reports
 * a blocked front or side through hitF, hitL and hitR. A fast frontal hit clears flag and sets
 * gameOver, after which Update winds the engine down; passing z 188 sets clear and later loads the
 * clear scene.
 */
using System;
using UnityEngine;

[Serializable]
public class motorBike : MonoBehaviour
{
	public GUIStyle moji;

	public int SW;

	public int SH;

	public bool flag;

	public bool gameOver;

	public bool clear;

	public Vector3 wheel_distF;

	public Vector3 wheel_distB;

	public GameObject front;

	public GameObject back;

	public GameObject mater;

	public GameObject cam;

	public AudioSource audioComp;

	public AudioClip SE_hit;

	public AudioClip Music_end;

	public float speed;

	public float rot_speed;

	public bool hitF;

	public ray_hit otherF;

	public GameObject lamp;

	public GameObject spotLight;

	public int mode;

	public float timer;

	public FixedJoystick joystick;

	public virtual void Start()
	{
		this.otherF = this.front.GetComponent<ray_hit>();
		this.cam = GameObject.Find("bike_cam");
		this.rot_speed = 0f;
		this.audioComp = base.GetComponent<AudioSource>();
		this.mode = 0;
		this.SW = Screen.width;
		this.SH = Screen.height;
		this.moji.fontSize = this.SW / 48;
	}

	public virtual void Update()
	{
		if (this.flag)
		{
			// Falling below y -4 loads GameOver at once.
			if (base.transform.position.y < -4f)
			{
				this.flag = false;
				Application.LoadLevel("GameOver");
			}
			if (base.transform.position.z > 188f)
			{
				this.flag = false;
				this.clear = true;
				// timer holds the moment of clearing, which is measured against Time.time below.
				this.timer = Time.time;
			}
		}
		else
		{
			if (this.gameOver)
			{
				// Crash wind-down: for four seconds, speed and engine pitch each lose
				// Time.deltaTime/4 of their current value every frame, the lamp intensity follows
				// speed and the meter needle spins; then GameOver loads.
				if (this.mode == 0)
				{
					this.spotLight.GetComponent<Light>().enabled = false;
					this.timer += Time.deltaTime;
					if (this.timer >= 4f)
					{
						this.mode = 1;
						return;
					}
					this.speed -= this.speed * (Time.deltaTime / 4f);
					base.GetComponent<AudioSource>().pitch -= base.GetComponent<AudioSource>().pitch * (Time.deltaTime / 4f);
					this.mater.transform.Rotate(0f, 0f, -0.4f);
					this.lamp.GetComponent<Light>().intensity = this.speed;
				}
				if (this.mode == 1)
				{
					Application.LoadLevel("GameOver");
				}
			}
			if (this.clear)
			{
				// The bike camera tilts up 8 degrees per second for six seconds before the clear
				// scene loads.
				this.cam.transform.Rotate(-Time.deltaTime * 8f, 0f, 0f);
				if (Time.time - this.timer >= 6f)
				{
					Application.LoadLevel("clear");
				}
			}
		}
	}

	public virtual void FixedUpdate()
	{
		if (!this.flag)
		{
			return;
		}
		// Wheel targets sit 1.6 units ahead of and 1.2 behind the body in local space; only x and
		// z are forced, so each wheel's height is left to its rigidbody.
		this.wheel_distF = base.transform.TransformPoint(new Vector3(0f, 0f, 1.6f));
		this.wheel_distB = base.transform.TransformPoint(new Vector3(0f, 0f, -1.2f));
		Vector3 position = this.front.transform.position;
		position.x = this.wheel_distF.x;
		position.z = this.wheel_distF.z;
		this.front.transform.position = position;
		position = this.back.transform.position;
		position.x = this.wheel_distB.x;
		position.z = this.wheel_distB.z;
		this.back.transform.position = position;
		Vector3 eulerAngles = this.front.transform.eulerAngles;
		eulerAngles.y = base.transform.eulerAngles.y;
		this.front.transform.eulerAngles = eulerAngles;
		eulerAngles = this.back.transform.eulerAngles;
		eulerAngles.y = base.transform.eulerAngles.y;
		this.back.transform.eulerAngles = eulerAngles;
		position = base.transform.position;
		position.y = (this.front.transform.position.y + this.back.transform.position.y) / 2f;
		base.transform.position = position;
		float slope = this.back.transform.position.y - this.front.transform.position.y;
		eulerAngles = base.transform.eulerAngles;
		// slope is positive when the front wheel is lower, which pitches the nose down. Example:
		// back 0.6 and front 0.4 give slope 0.2 and a pitch of atan(0.2 / 1.924), about 5.9
		// degrees.
		eulerAngles.x = Mathf.Atan(slope / 1.924f) * 180f / 3.1415925f;
		base.transform.eulerAngles = eulerAngles;
		// Speed builds by 0.04 per physics step up to 10 while nothing is ahead, and the slope
		// adds to it; a downhill slope also adds slope*2 to this step's distance.
		if (!this.otherF.hitF && this.speed < 10f)
		{
			this.speed += 0.04f;
		}
		this.speed += slope * 0.02f;
		base.transform.Translate(0f, 0f, (this.speed + slope * 2f) * Time.deltaTime);
		// Steering moves rot_speed toward ±1.2 degrees per step in steps of 0.05, but not toward a
		// blocked side; with the stick centred it shrinks by 20% per step.
		if (this.joystick.Horizontal < 0f && !this.otherF.hitL && this.rot_speed > -1.2f)
		{
			this.rot_speed -= 0.05f;
		}
		if (this.joystick.Horizontal > 0f && !this.otherF.hitR && this.rot_speed < 1.2f)
		{
			this.rot_speed += 0.05f;
		}
		if (this.joystick.Horizontal == 0f)
		{
			this.rot_speed *= 0.8f;
		}
		// Engine pitch runs from 0.5 at rest to 1.2 at speed 10, and the meter needle from 13 to
		// 163 degrees.
		this.audioComp.pitch = 0.5f + this.speed / 10f * 0.7f;
		this.mater.transform.localEulerAngles = new Vector3(309.8f, 270f, 13f + this.speed / 10f * 150f);
		base.transform.Rotate(0f, this.rot_speed, 0f);
		eulerAngles = base.transform.eulerAngles;
		// The bike leans into the turn by four times the turn rate, up to 4.8 degrees.
		eulerAngles.z = -this.rot_speed * 4f;
		base.transform.eulerAngles = eulerAngles;
		if (this.otherF.hitF)
		{
			// At speed 6 or more a frontal hit is a crash, and speed is set to the lamp's
			// intensity so the wind-down in Update dims the lamp as speed falls; a slower hit just
			// stops the bike.
			if (this.speed >= 6f)
			{
				this.flag = false;
				this.gameOver = true;
				base.GetComponent<AudioSource>().PlayOneShot(this.SE_hit);
				this.speed = this.lamp.GetComponent<Light>().intensity;
			}
			else
			{
				this.speed = 0f;
			}
		}
		// A blocked side turns the bike 0.8 degrees away from it each step.
		if (this.otherF.hitR)
		{
			base.transform.Rotate(0f, -0.8f, 0f);
		}
		if (this.otherF.hitL)
		{
			base.transform.Rotate(0f, 0.8f, 0f);
		}
	}

	public virtual void On()
	{
		this.flag = true;
		this.lamp.GetComponent<Light>().enabled = true;
		this.spotLight.GetComponent<Light>().enabled = true;
		Vector3 position = this.front.transform.position;
		// The wheels are set to height 0.51 and the body to 0.43 before wheel gravity and the ray
		// checks switch on.
		position.y = 0.51f;
		this.front.transform.position = position;
		position = this.back.transform.position;
		position.y = 0.51f;
		this.back.transform.position = position;
		position = base.transform.position;
		position.y = 0.43f;
		base.transform.position = position;
		this.front.GetComponent<Rigidbody>().useGravity = true;
		this.back.GetComponent<Rigidbody>().useGravity = true;
		this.front.GetComponent<ray_hit>().enabled = true;
		GameObject.Find("bike_cam").GetComponent<Camera>().enabled = true;
		base.GetComponent<AudioSource>().Play();
	}

	public virtual void OnGUI()
	{
		if (this.flag)
		{
			GUI.Label(new Rect(this.SW / 80, this.SW / 80, this.SW, this.SH / 10), "AキーとDキーで操作 トンネルを抜け脱出せよ！\u3000 MOVE - Akey and Dkey. Go to tunnel to escape!!", this.moji);
		}
	}
}
