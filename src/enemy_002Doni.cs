/*
 * Drives an enemy that chases the Player-tagged object while flag is set and the game is not
 * paused. Each frame Update caches both flat positions and asks CheckRayHit whether the view to
 * the player is blocked. It then either turns toward the player with Look or steers around walls
 * with Move_AI before moving through its CharacterController. CheckRayHit also loads the GameOver
 * scene on contact, and after 240 seconds of activity the enemy reports "oni" to the player and
 * destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_002Doni : MonoBehaviour
{
	public bool flag;

	public GameObject target;

	public float speed;

	public int cnt;

	public float Rot;

	/// <summary>
	/// Number of wall-blocked turning frames before Rot changes sign. Start sets it to 20, and
	/// Move_AI redraws it after each flip.
	/// </summary>
	public int CNT;

	private Vector3 moveDirection;

	private float rad;

	private float lx;

	private float px;

	private float py;

	private float mx;

	private float my;

	public AudioClip voice;

	public float timer;

	public enemy_002Doni()
	{
		this.Rot = -2.2f;
		this.moveDirection = Vector3.zero;
	}

	public virtual void Start()
	{
		this.target = GameObject.FindGameObjectWithTag("Player");
		base.gameObject.GetComponent<AudioSource>().clip = this.voice;
		this.CNT = 20;
	}

	public virtual void Update()
	{
        if (!(playerControl.pause) && this.flag)
        {
            this.px = this.target.transform.position.x;
            this.py = this.target.transform.position.z;
            this.mx = base.transform.position.x;
            this.my = base.transform.position.z;
            this.timer += Time.deltaTime;
            // Destroy takes effect at the end of the frame, so the rest of this Update still runs
            // once.
            if (this.timer >= 240f)
            {
                this.target.SendMessage("CheckEnemyFlag", "oni");
                UnityEngine.Object.Destroy(base.gameObject);
            }
            CharacterController characterController = base.GetComponent<CharacterController>();
            // Horizontal velocity is rebuilt only while grounded. In the air the previous value is
            // kept, and the fall of 8 per second keeps adding up.
            if (characterController.isGrounded)
            {
                this.moveDirection = base.transform.TransformDirection(new Vector3(0f, 0f, 1f));
                this.moveDirection *= this.speed;
            }
            this.moveDirection.y -= 8f * Time.deltaTime;
            if (!this.CheckRayHit())
            {
                this.Look();
                this.cnt = 0;
            }
            else
            {
                this.Move_AI();
            }
            characterController.Move(this.moveDirection * Time.deltaTime);
        }
	}

	public virtual void On()
	{
        // A call while active switches the enemy off without touching its audio, animation or
        // position.
        if (this.flag)
        {
            this.flag = false;
            return;
        }
        this.flag = true;
        base.gameObject.GetComponent<AudioSource>().Play();
        base.GetComponent<Animation>().Play();
        base.gameObject.transform.position = new Vector3(-59.8f, 8.4f, 66.7f);
	}

	public virtual void Look()
	{
		this.rad = base.transform.eulerAngles.y;
        if (this.rad > 180f)
        {
            this.rad -= 360f;
        }
        this.rad = this.rad / 180f * 3.1415925f;
        // Projects the offset to the player onto the enemy's local right axis, giving a signed
        // sideways distance that is used directly as degrees of turn. For example, yaw 0 with the
        // player 2 units along +x and 5 along +z gives lx 2, so the enemy turns 2 degrees right
        // this frame, and the turn shrinks as it lines up.
        this.lx = (this.px - this.mx) * Mathf.Cos(-this.rad) + (this.py - this.my) * Mathf.Sin(-this.rad);
        base.transform.Rotate(0f, this.lx, 0f);
    }

	public virtual void Move_AI()
	{
		Ray ray = new Ray(base.transform.position, base.transform.forward);
		Ray ray2 = new Ray(base.transform.position, -base.transform.right);
		Ray ray3 = new Ray(base.transform.position, base.transform.right);
		RaycastHit raycastHit = default(RaycastHit);

		// Mask 1 limits the wall rays to layer 0.
		int layerMask = 1;
		bool hitFront = Physics.Raycast(ray, out raycastHit, 2f, layerMask);
		bool hitLeft = Physics.Raycast(ray2, out raycastHit, 1.4f, layerMask);
		bool hitRight = Physics.Raycast(ray3, out raycastHit, 1.4f, layerMask);
		if (hitFront && hitLeft && !hitRight)
		{
			base.transform.Rotate(0f, 2.2f, 0f);
		}
		if (hitFront && hitRight && !hitLeft)
		{
			base.transform.Rotate(0f, -2.2f, 0f);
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
		// Random.Range with ints excludes 70, so the next limit is between 20 and 69 frames.
		if (this.cnt >= this.CNT)
		{
			this.Rot *= -1f;
			this.cnt = 0;
			this.CNT = UnityEngine.Random.Range(20, 70);
		}
	}

	public virtual bool CheckRayHit()
	{
		Ray ray = new Ray(base.transform.position, this.target.transform.position - base.transform.position);
		float dist = Mathf.Sqrt((this.px - this.mx) * (this.px - this.mx) + (this.py - this.my) * (this.py - this.my));
		bool result;
		if ((dist <= 1.15f) && (Mathf.Sqrt((this.target.transform.position.y - base.transform.position.y) * (this.target.transform.position.y - base.transform.position.y)) < 0.8f))
		{
			UnityEngine.Application.LoadLevel("GameOver");
			result = false;
		}
		else
		{
			RaycastHit raycastHit = default(RaycastHit);
			bool rayHit = Physics.Raycast(ray, out raycastHit, dist);
			// Visibility means the ray hits nothing or the hit lies within 1 unit of the player's
			// flat distance.
			if (!rayHit || dist - Mathf.Sqrt((mx - raycastHit.point.x) * (mx - raycastHit.point.x) + (my - raycastHit.point.z) * (my - raycastHit.point.z)) < 1.0)
			{
				result = false;
			}
			else
			{
				result = true;
			}
		}
		return result;
	}
}
