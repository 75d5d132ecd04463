/*
 * Drives an enemy that chases the player with a CharacterController once On switches it on.
 * Nothing runs while the game is paused. Update stores the player's and the enemy's x/z positions
 * in px, py, mx and my before CheckRayHit, Look and StayCheck read them, so that order must hold.
 * With a clear line to the player, Look steers toward it. When the line is blocked, Move_AI
 * follows walls, and StayCheck switches to RandomMove if the enemy has barely moved. After 180
 * seconds of activity the enemy reports to the player object and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_tonnel : MonoBehaviour
{
	public bool flag;

	public bool RMflag;

	public float time;

	public bool t_flag;

	public GameObject target;

	public float speed;

	public int cnt;

	public float Rot;

	public float timer;

	public int CNT;

	[NonSerialized]
	private Vector3 moveDirection;

	[NonSerialized]
	private float RMtimer;

	[NonSerialized]
	private float RMtime;

	[NonSerialized]
	private float rad;

	[NonSerialized]
	private float lx;

	[NonSerialized]
	private float px;

	[NonSerialized]
	private float py;

	[NonSerialized]
	private float mx;

	[NonSerialized]
	private float my;

	[NonSerialized]
	private Vector3 oldPos;

	public AudioClip voice;

	public AudioClip SE;

	public enemy_tonnel()
	{
		this.Rot = 2.3f;
		this.moveDirection = Vector3.zero;
		this.oldPos = Vector3.zero;
	}

	public virtual void Start()
	{
		this.target = GameObject.FindGameObjectWithTag("Player");
		base.gameObject.GetComponent<AudioSource>().clip = this.voice;
		base.GetComponent<AudioSource>().loop = true;
		// RMtime is how long one RandomMove sweep lasts; each later sweep draws a new value from
		// the same range.
		this.RMtime = UnityEngine.Random.Range(3f, 8.4f);
		// CNT is how many counted turns Move_AI makes before Rot is reversed; later values come
		// from Random.Range(36, 80), which yields 36 to 79.
		this.CNT = 46;
	}

	public virtual void Update()
	{
		if (playerControl.pause)
		{
			return;
		}
		if (this.flag)
		{
			this.timer += Time.deltaTime;
		}
		// This check runs even while flag is off, but timer only grows while flag is on, so time
		// spent inactive does not count toward the 180 seconds.
		if (this.timer >= 180f)
		{
			this.target.SendMessage("CheckEnemyFlag", "tonnel");
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (this.t_flag)
		{
			this.time += Time.deltaTime;
			// Five seconds after On the intro ends: chasing starts, the voice clip begins looping
			// and the walk animation loops.
			if (this.time >= 5f)
			{
				this.t_flag = false;
				this.time = 0f;
				this.flag = true;
				base.gameObject.GetComponent<AudioSource>().Play();
				base.GetComponent<Animation>().wrapMode = WrapMode.Loop;
				base.GetComponent<Animation>().Play("enemy_tonnel_walk");
			}
		}
		if (this.flag)
		{
			this.px = this.target.transform.position.x;
			this.py = this.target.transform.position.z;
			this.mx = base.transform.position.x;
			this.my = base.transform.position.z;
			CharacterController characterController = base.GetComponent<CharacterController>();
			// Direction is rebuilt only on the ground, so in the air the last horizontal motion is
			// kept while gravity keeps adding up. Example: speed 2 gives 2 units per second along
			// the enemy's forward axis.
			if (characterController.isGrounded)
			{
				this.moveDirection = base.transform.TransformDirection(new Vector3(0f, 0f, 1f));
				this.moveDirection *= this.speed;
			}
			this.moveDirection.y -= 8f * Time.deltaTime;
			// CheckRayHit is true when something stands at least 1 unit short of the player; then
			// the enemy wanders, otherwise it turns toward the player and the Move_AI turn count
			// is cleared.
			if (this.CheckRayHit())
			{
				if (!this.RMflag)
				{
					this.Move_AI();
					this.StayCheck();
				}
				else
				{
					this.RandomMove();
				}
			}
			else
			{
				this.Look();
				this.cnt = 0;
			}
			characterController.Move(this.moveDirection * Time.deltaTime);
		}
	}

	public virtual void On()
	{
		if (!this.flag)
		{
			this.t_flag = true;
			// The enemy is placed at a fixed spawn point, and oldPos is set to match so the first
			// StayCheck measures from there.
			base.gameObject.transform.position = new Vector3(-45.7f, 1.74f, 84.4f);
			this.oldPos = new Vector3(-45.7f, 1.74f, 84.4f);
			base.GetComponent<Animation>().Play("enemy_tonnel_find");
			base.GetComponent<AudioSource>().PlayOneShot(this.SE);
		}
		else
		{
			// Calling On again while active stops the chase, and Update then skips both movement
			// and the 180-second timer.
			this.flag = false;
		}
	}

	public virtual void Look()
	{
		this.rad = base.transform.eulerAngles.y;
		if (this.rad > 180f)
		{
			this.rad -= 360f;
		}
		// lx is the player's offset along the enemy's local right axis, used directly as degrees
		// to turn this frame. Example: yaw 0 with the player 3 units to the right (dx 3, dz 0)
		// gives a 3-degree turn right; a player straight ahead gives 0.
		this.rad = this.rad / 180f * 3.1415925f;
		this.lx = (this.px - this.mx) * Mathf.Cos(-this.rad) + (this.py - this.my) * Mathf.Sin(-this.rad);
		base.transform.Rotate(0f, this.lx, 0f);
	}

	public virtual void Move_AI()
	{
		Ray ray = new Ray(base.transform.position, base.transform.forward);
		Ray ray2 = new Ray(base.transform.position, -base.transform.right);
		Ray ray3 = new Ray(base.transform.position, base.transform.right);
		RaycastHit raycastHit = default(RaycastHit);
		// Layer mask 1 limits these probes to the Default layer; the front probe reaches 1.4 units
		// and the side probes 1.2.
		bool hitFront = Physics.Raycast(ray, out raycastHit, 1.4f, 1);
		bool hitLeft = Physics.Raycast(ray2, out raycastHit, 1.2f, 1);
		bool hitRight = Physics.Raycast(ray3, out raycastHit, 1.2f, 1);
		if (hitFront && hitLeft && !hitRight)
		{
			base.transform.Rotate(0f, 2.2f, 0f);
		}
		if (hitFront && hitRight && !hitLeft)
		{
			base.transform.Rotate(0f, -2.2f, 0f);
		}
		// With a wall ahead and neither side or both sides blocked, the enemy keeps turning one
		// way by Rot and counts those turns; after CNT turns the direction flips so it does not
		// circle forever.
		if (hitFront && !hitLeft && !hitRight)
		{
			base.transform.Rotate(0f, this.Rot, 0f);
			this.cnt++;
		}
		if (hitFront && hitRight && hitLeft)
		{
			base.transform.Rotate(0f, this.Rot, 0f);
			this.cnt++;
		}
		if (this.cnt >= this.CNT)
		{
			this.Rot = -this.Rot;
			this.cnt = 0;
			this.CNT = UnityEngine.Random.Range(36, 80);
		}
	}

	public virtual void RandomMove()
	{
		this.RMtimer += Time.deltaTime;
		if (this.RMtimer >= this.RMtime)
		{
			this.RMflag = false;
			this.RMtimer = 0f;
			this.RMtime = UnityEngine.Random.Range(3f, 8.4f);
		}
		else
		{
			// The sweep alternates turning by Rot and -Rot in phases that end at 1, 2.4, 4, 6 and
			// 7.2 seconds; a frame landing exactly on a boundary turns neither way.
			if (this.RMtimer > 0f && this.RMtimer < 1f)
			{
				base.transform.Rotate(0f, this.Rot, 0f);
			}
			if (this.RMtimer > 1f && this.RMtimer < 2.4f)
			{
				base.transform.Rotate(0f, -this.Rot, 0f);
			}
			if (this.RMtimer > 2.4f && this.RMtimer < 4f)
			{
				base.transform.Rotate(0f, this.Rot, 0f);
			}
			if (this.RMtimer > 4f && this.RMtimer < 6f)
			{
				base.transform.Rotate(0f, -this.Rot, 0f);
			}
			if (this.RMtimer > 6f && this.RMtimer < 7.2f)
			{
				base.transform.Rotate(0f, this.Rot, 0f);
			}
			if (this.RMtimer > 7.2f)
			{
				base.transform.Rotate(0f, -this.Rot, 0f);
			}
		}
	}

	public virtual bool CheckRayHit()
	{
		Ray ray = new Ray(base.transform.position, this.target.transform.position - base.transform.position);
		float dist = Mathf.Sqrt((this.px - this.mx) * (this.px - this.mx) + (this.py - this.my) * (this.py - this.my));
		bool result;
		// The player is caught when within 0.82 horizontally and under 0.8 vertically, which loads
		// the GameOver scene.
		if (dist <= 0.82f && Mathf.Sqrt((this.target.transform.position.y - base.transform.position.y) * (this.target.transform.position.y - base.transform.position.y)) < 0.8f)
		{
			Application.LoadLevel("GameOver");
			result = false;
		}
		else
		{
			RaycastHit raycastHit = default(RaycastHit);
			bool hit = Physics.Raycast(ray, out raycastHit, dist);
			// Blocked when the first hit is at least 1 unit short of the player; with no hit
			// the line is clear.
			result = hit && dist - Mathf.Sqrt((this.mx - raycastHit.point.x) * (this.mx - raycastHit.point.x) + (this.my - raycastHit.point.z) * (this.my - raycastHit.point.z)) >= 1f;
		}
		return result;
	}

	public virtual void StayCheck()
	{
		// RMtimer is shared with RandomMove: here it holds the Time.time of the last check, so the
		// check runs about once per second. Setting it to 0 hands it to RandomMove as elapsed
		// time, and when RandomMove resets it to 0 the next check here runs at once.
		if (Time.time - this.RMtimer > 1f)
		{
			this.RMtimer = Time.time;
			float x = this.oldPos.x;
			float z = this.oldPos.z;
			// Moving less than 0.2 units since the last check starts a random sweep; otherwise the
			// current position becomes the new reference.
			if (Mathf.Sqrt((this.mx - x) * (this.mx - x) + (this.my - z) * (this.my - z)) < 0.2f)
			{
				this.RMflag = true;
				this.RMtimer = 0f;
			}
			else
			{
				this.oldPos = base.transform.position;
			}
		}
	}
}
