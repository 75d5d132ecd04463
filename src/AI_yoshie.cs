/*
 * An enemy that chases the player with a CharacterController. While flag is false it waits 10
 * seconds, then appears at whichever RPOS spawn point is farthest from the player and becomes
 * active. Once active, each unpaused frame caches both positions in px, py, mx and my, which the
 * helper methods read. Beyond 30 units it only steers toward the player; within range it samples
 * its progress and switches to side-stepping (RandomMove) when stuck or when its view is blocked.
 * Touching the player loads the GameOver scene, and falling below y -24 respawns it at a random
 * RPOS point.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_yoshie : MonoBehaviour
{
	public float T;

	public bool flag;

	public GameObject player;

	public float speed;

	public float x_speed;

	public float rot_speed;

	public float gravity;

	public float px;

	public float py;

	public float mx;

	public float my;

	public float lx;

	public float rad;

	public bool rndmFlag;

	public bool left;

	public Vector3[] RPOS;

	public float timer_chkPos;

	public Vector3 old_pos;

	public float timer_rndm;

	public float rndm_time;

	private Vector3 moveDirection;

	public AI_yoshie()
	{
		// rndm_time starts at 1, so the first wander side switch comes after one second; later
		// resets set it to 2.
		rndm_time = 1f;
		moveDirection = Vector3.zero;
	}

	public virtual void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		old_pos = transform.position;
		RPOS = new Vector3[4];
		// Random.Range with ints excludes its maximum, so Range(0, 4) picks among all four points.
		RPOS[0] = new Vector3(6.9f, 2.8f, -13.7f);
		RPOS[1] = new Vector3(2.8f, 3.5f, 42f);
		RPOS[2] = new Vector3(-44.8f, 1.7f, 44.8f);
		RPOS[3] = new Vector3(-17.6f, 13.3f, 9f);
	}

	public virtual void Update()
	{
		if (flag)
		{
			// Returning here also freezes gravity and every timer while the game is paused.
			if (playerControl.pause)
			{
				return;
			}
			// px and py hold the player's x and z, and mx and my hold this object's x and z; Look,
			// CheckPos, CheckRayHit and DistInPlayer read them, so they must be refreshed first.
			px = player.transform.position.x;
			py = player.transform.position.z;
			mx = transform.position.x;
			my = transform.position.z;
			CharacterController characterController = GetComponent<CharacterController>();
			if (characterController.isGrounded)
			{
				// Rebuilt only while grounded, so in the air the old heading is kept while gravity
				// keeps lowering y. The vector is scaled by speed twice: with speed 3 and x_speed
				// 0.6 the local vector becomes (1.8, 0, 9).
				moveDirection = new Vector3(x_speed, 0f, speed);
				moveDirection = transform.TransformDirection(moveDirection);
				moveDirection *= speed;
			}
			TimerPos();
			if (DistInPlayer())
			{
				CheckPos();
				if (!rndmFlag)
				{
					Look();
				}
				if (rndmFlag)
				{
					RandomMove();
				}
			}
			else
			{
				Look();
			}
			moveDirection.y -= gravity * Time.deltaTime;
			characterController.Move(moveDirection * Time.deltaTime);
			// Falling below y -24 counts as lost, and the enemy respawns at a random point.
			if (!(transform.position.y >= -24f))
			{
				transform.position = RPOS[UnityEngine.Random.Range(0, 4)];
			}
		}
		else
		{
			timer_rndm += Time.deltaTime;
			if (!(timer_rndm < 10f))
			{
				// The first pass finds the greatest distance. The second pass teleports to the
				// first point that matches it, and the match is exact because it uses the same
				// expression.
				float farthest = 0f;
				foreach (Vector3 point in RPOS)
				{
					if (Vector3.Distance(point, player.transform.position) > farthest)
					{
						farthest = Vector3.Distance(point, player.transform.position);
					}
				}
				foreach (Vector3 point in RPOS)
				{
					if (Vector3.Distance(point, player.transform.position) == farthest)
					{
						transform.position = point;
						flag = true;
						return;
					}
				}
			}
		}
	}

	public virtual void Look()
	{
		rad = transform.eulerAngles.y;
		if (!(rad <= 180f))
		{
			rad -= 360f;
		}
		// The yaw is first moved into (-180, 180] and then converted to radians.
		rad = rad / 180f * 3.1415925f;
		// lx is the player's offset along the enemy's local right axis, and the turn is
		// proportional to it. Facing yaw 0 with the player 5 units toward +x gives lx 5, so the
		// enemy turns 4 degrees this frame.
		lx = (px - mx) * Mathf.Cos(-rad) + (py - my) * Mathf.Sin(-rad);
		transform.Rotate(0f, lx * 0.8f, 0f);
	}

	public virtual void TimerPos()
	{
		// T only grows in CheckPos while the enemy is stuck; once it reaches 5, the enemy jumps to
		// a random spawn point.
		if (!(T < 5f))
		{
			transform.position = RPOS[UnityEngine.Random.Range(0, 4)];
			T = 0f;
		}
	}

	public virtual void CheckPos()
	{
		timer_chkPos += Time.deltaTime;
		if (!(timer_chkPos < 0.2f))
		{
			// This is the horizontal distance covered since old_pos, checked every 0.2 seconds.
			float moved = Mathf.Sqrt((old_pos.x - mx) * (old_pos.x - mx) + (old_pos.z - my) * (old_pos.z - my));
			timer_chkPos = 0f;
			Debug.Log(moved);
			Debug.DrawLine(old_pos, new Vector3(old_pos.x, old_pos.y + 1f, old_pos.z));
			// A clear view of the player ends wandering. The stuck test runs afterwards, so a
			// stuck enemy still restarts wandering.
			if (!CheckRayHit())
			{
				rndmFlag = false;
				timer_rndm = 0f;
				rndm_time = 2f;
				x_speed = 0f;
			}
			if (moved < 0.4f)
			{
				rndmFlag = true;
				T += Time.deltaTime;
			}
			else
			{
				// old_pos only advances after enough movement, so slow creeping is measured from
				// the same spot.
				old_pos = transform.position;
			}
		}
	}

	public virtual void SetPos(string name)
	{
		// The enemy is only relocated when the player is more than 30 units away horizontally; any
		// other name leaves it where it is.
		if (!(Mathf.Sqrt((px - mx) * (px - mx) + (py - my) * (py - my)) <= 30f))
		{
			if (name == "gasoline")
			{
				transform.position = new Vector3(13.86f, 4f, 48.16f);
			}
			else if (name == "oil")
			{
				transform.position = new Vector3(6.82f, 1.99f, -41.84f);
			}
			else if (name == "plug")
			{
				transform.position = new Vector3(8.2f, 11.75f, -36.48f);
			}
		}
	}

	public virtual void RandomMove()
	{
		timer_rndm += Time.deltaTime;
		// The switch interval grows by 2 after each switch, so starting from 2 the side flips
		// after 2, then 4, then 6 seconds.
		if (!(timer_rndm < rndm_time))
		{
			rndm_time += 2f;
			timer_rndm = 0f;
			if (left)
			{
				left = false;
			}
			else
			{
				left = true;
			}
		}
		Ray ray = new Ray(transform.position, transform.forward);
		RaycastHit hitInfo = default(RaycastHit);
		// An obstacle within 2 units ahead turns the enemy 0.8 degrees per frame toward the
		// current side.
		if (Physics.Raycast(ray, out hitInfo, 2f))
		{
			if (left)
			{
				transform.Rotate(0f, 0.8f, 0f);
			}
			else
			{
				transform.Rotate(0f, -0.8f, 0f);
			}
		}
		// Update reads x_speed when it rebuilds moveDirection, so the sidestep takes effect on the
		// next grounded frame.
		if (left)
		{
			x_speed = -0.6f;
		}
		else
		{
			x_speed = 0.6f;
		}
	}

	public virtual bool CheckRayHit()
	{
		Ray ray = new Ray(transform.position, player.transform.position - transform.position);
		float dist = Mathf.Sqrt((px - mx) * (px - mx) + (py - my) * (py - my));
		bool result;
		// Both tests use absolute distances: within 1.08 horizontally and under 0.79 vertically
		// counts as catching the player.
		if (!(dist > 1.08f) && !(Mathf.Sqrt((player.transform.position.y - transform.position.y) * (player.transform.position.y - transform.position.y)) >= 0.79f))
		{
			Application.LoadLevel("GameOver");
			result = false;
		}
		else
		{
			RaycastHit hitInfo = default(RaycastHit);
			// The ray length is the horizontal distance to the player.
			bool hit = Physics.Raycast(ray, out hitInfo, dist);
			// True when the first hit lies at least 1 unit short of the player, meaning the view
			// is blocked; with no hit the view is clear.
			result = hit && dist - Mathf.Sqrt((mx - hitInfo.point.x) * (mx - hitInfo.point.x) + (my - hitInfo.point.z) * (my - hitInfo.point.z)) >= 1f;
		}
		return result;
	}

	public virtual bool DistInPlayer()
	{
		bool result;
		// Besides giving the answer, being out of range resets wandering, so the enemy steers
		// straight at the player when it returns.
		if (!(Mathf.Sqrt((px - mx) * (px - mx) + (py - my) * (py - my)) <= 30f))
		{
			rndmFlag = false;
			rndm_time = 2f;
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}
}
