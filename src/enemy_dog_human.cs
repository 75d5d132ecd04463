/*
 * Drives an enemy with three modes: 0 waits 1.5 seconds, 1 chases or wanders, and 2 spins in place
 * to search. While flag is set and the game is not paused, Update moves it through its
 * CharacterController. When CheckRayHit reports a clear view it steers with Look; otherwise
 * Move_AI steers it around walls. A long stretch without sight switches to a short random spin,
 * and seeing the player again returns it to mode 1. After 300 seconds it reports "dogHuman" to the
 * player and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_dog_human : MonoBehaviour
{
	public bool flag;

	public bool find;

	public GameObject target;

	public float speed;

	public int cnt;

	public float Rot;

	public float Rot2;

	/// <summary>
	/// 0 waits, 1 moves at the current speed, and 2 spins with speed 0. Any other value makes
	/// Update return after the mode checks.
	/// </summary>
	public int mode;

	private float rot;

	private Vector3 moveDirection;

	private float rad;

	private float lx;

	private float px;

	private float py;

	private float mx;

	private float my;

	public AudioClip voice;

	public AudioClip SE_run;

	public AudioClip SE_find;

	public float timer;

	public float RMtimer;

	public float rand;

	public enemy_dog_human()
	{
		this.Rot = 2.8f;
		this.moveDirection = Vector3.zero;
	}

	public virtual void Start()
	{
		this.target = GameObject.FindGameObjectWithTag("Player");
		base.gameObject.GetComponent<AudioSource>().clip = this.voice;
	}

	public virtual void Update()
	{
		if (playerControl.pause)
		{
			return;
		}
		if (!(this.flag))
		{
			return;
		}
		if (this.mode == 0)
		{
			this.timer += Time.deltaTime;
			if (this.timer >= 1.5f)
			{
				// The timer is reset here and reused below, so the 300-second limit counts from
				// the switch to mode 1. Because mode is now 1, the rest of Update runs in this
				// same frame.
				this.timer = 0f;
				this.mode = 1;
				base.GetComponent<Animation>().wrapMode = WrapMode.Loop;
				base.GetComponent<Animation>().Play("dash");
				base.GetComponent<AudioSource>().clip = this.SE_run;
				base.GetComponent<AudioSource>().loop = true;
				base.GetComponent<AudioSource>().Play();
			}
		}
		if (this.mode != 1)
		{
			if (this.mode != 2)
			{
				return;
			}
		}
		this.px = this.target.transform.position.x;
		this.py = this.target.transform.position.z;
		this.mx = base.transform.position.x;
		this.my = base.transform.position.z;
		this.timer += Time.deltaTime;
		if (this.timer >= 300f)
		{
			this.target.SendMessage("CheckEnemyFlag", "dogHuman");
			UnityEngine.Object.Destroy(base.gameObject);
		}
		CharacterController characterController = base.GetComponent<CharacterController>();
		if (characterController.isGrounded)
		{
			this.moveDirection = base.transform.TransformDirection(new Vector3(this.rot, 0f, 1f));
			this.moveDirection *= this.speed;
		}
		this.moveDirection.y -= 8f * Time.deltaTime;
		if (!this.CheckRayHit())
		{
			this.Look();
			this.cnt = 0;
			// Regaining sight also ends a spin search, so it runs again at 3.7.
			if (this.mode == 2)
			{
				this.mode = 1;
				base.GetComponent<Animation>().Play("dash");
				this.speed = 3.7f;
				this.RMtimer = 0f;
			}
			if (!(this.find))
			{
				base.GetComponent<AudioSource>().PlayOneShot(this.SE_find);
				this.find = true;
			}
		}
		else
		{
			// RMtimer is reset only when entering or leaving mode 2, not on sight in mode 1, so
			// the 26 seconds add up over every unseen frame since the last spin.
			this.RMtimer += Time.deltaTime;
			if (this.mode == 1)
			{
				this.Move_AI();
				if (this.RMtimer >= 26f)
				{
					// The float overload gives a spin of 1.8 to 3.4 seconds. Speed 0 takes effect
					// only on the next grounded frame, when moveDirection is rebuilt.
					this.rand = UnityEngine.Random.Range(1.8f, 3.4f);
					base.GetComponent<Animation>().Play("rotation");
					this.RMtimer = 0f;
					this.speed = 0f;
					this.mode = 2;
				}
			}
			// Checked after the mode-1 block, so a spin started this frame already turns once now.
			if (this.mode == 2)
			{
				base.transform.Rotate(0f, this.Rot, 0f);
				if (!this.CheckRayHit())
				{
					this.mode = 1;
					base.GetComponent<Animation>().Play("dash");
					this.speed = 3.7f;
					this.RMtimer = 0f;
				}
				if (this.RMtimer >= this.rand)
				{
					this.mode = 1;
					base.GetComponent<Animation>().Play("dash");
					this.speed = 3.7f;
					this.RMtimer = 0f;
				}
			}
			if (this.find)
			{
				// Clearing find on losing sight lets SE_find play again at the next sighting.
				this.find = false;
			}
		}
		characterController.Move(this.moveDirection * Time.deltaTime);
	}

	public virtual void On()
	{
        if (this.flag)
        {
            this.flag = false;
            return;
        }
        this.flag = true;
        base.gameObject.GetComponent<AudioSource>().Play();
        base.gameObject.GetComponent<Animation>().Play();
        base.gameObject.transform.position = new Vector3(12.6f, -12.3f, -42.9f);
	}

	/// <summary>
	/// Moves the enemy to a fixed point facing yaw 90 and restarts the timer; mode, speed and flag
	/// are left as they are.
	/// </summary>
	public virtual void ReBoot()
	{
		base.transform.position = new Vector3(40.8f, 2f, -20.4f);
		base.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		base.gameObject.GetComponent<Animation>().Play("dash");
		this.timer = 0f;
	}

	public virtual void Look()
	{
		this.rad = base.transform.eulerAngles.y;
        if (this.rad > 180f)
        {
            this.rad -= 360f;
        }
        this.rad = this.rad / 180f * 3.1415925f;
        this.lx = (this.px - this.mx) * Mathf.Cos(-this.rad) + (this.py - this.my) * Mathf.Sin(-this.rad);
        // Same sideways projection as in enemy_002Doni, scaled by 1.4, so it turns 1.4 degrees per
        // unit of sideways offset.
        base.transform.Rotate(0f, this.lx * 1.4f, 0f);
    }

	public virtual void Move_AI()
	{
		Ray ray = new Ray(base.transform.position, base.transform.forward);
		// Ray normalises its direction, so the side probes point about 31 degrees forward of
		// straight left and right.
		Ray ray2 = new Ray(base.transform.position, -base.transform.right + base.transform.forward * 0.6f);
		Ray ray3 = new Ray(base.transform.position, base.transform.right + base.transform.forward * 0.6f);
		RaycastHit raycastHit = default(RaycastHit);

		bool hitFront = Physics.Raycast(ray, out raycastHit, 1.44f, 1);
		bool hitLeft = Physics.Raycast(ray2, out raycastHit, 1.6f, 1);
		bool hitRight = Physics.Raycast(ray3, out raycastHit, 1.6f, 1);
		Debug.DrawRay(base.transform.position, base.transform.forward * 1.44f);
		Debug.DrawRay(base.transform.position, (-base.transform.right + base.transform.forward * 0.6f) * 1.6f);
		Debug.DrawRay(base.transform.position, (base.transform.right + base.transform.forward * 0.6f) * 1.6f);
		if (hitFront && hitLeft && !hitRight)
		{
			this.Rot2 = 2.8f;
			base.transform.Rotate(0f, this.Rot2, 0f);
		}
		if (hitFront && hitRight && !hitLeft)
		{
			this.Rot2 = -2.8f;
			base.transform.Rotate(0f, this.Rot2, 0f);
		}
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
		// With the front clear, the last avoidance turn carries on but shrinks by a fifth each
		// frame, 2.8 then 2.24 then 1.79, until below 0.01 it is set to 0.
		if (!hitFront)
		{
			if (this.Rot2 <= -0.01 || this.Rot2 >= 0.01)
			{
                this.Rot2 *= 0.8f;
			}
			else
			{
				this.Rot2 = 0f;
			}
			base.transform.Rotate(0f, this.Rot2, 0f);
		}
		if (this.cnt >= 26)
		{
			this.Rot *= -1f;
			this.cnt = 0;
		}
	}

	public virtual bool CheckRayHit()
	{
		Ray ray = new Ray(base.transform.position, this.target.transform.position - base.transform.position);
		float dist = Mathf.Sqrt((this.px - this.mx) * (this.px - this.mx) + (this.py - this.my) * (this.py - this.my));
        // Contact loads GameOver, but the method still goes on to the sight test and returns its
        // result.
        if (dist <= 1.37f && Mathf.Sqrt(((this.target.transform.position.y - base.transform.position.y) * (this.target.transform.position.y - base.transform.position.y))) < 0.8f)
        {
            UnityEngine.Application.LoadLevel("GameOver");
        }
        RaycastHit raycastHit = default(RaycastHit);
		bool hit = Physics.Raycast(ray, out raycastHit, dist);
		bool result;
		// Sight is granted when the ray hits nothing or the hit point lies within 0.6 of the
		// player's flat distance, a tighter margin than enemy_002Doni uses.
		if (!hit || dist - Mathf.Sqrt((this.mx - raycastHit.point.x) * (this.mx - raycastHit.point.x) + (this.my - raycastHit.point.z) * (this.my - raycastHit.point.z)) < 0.6)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}
}
