/*
 * Drives a character that chases the player on the ground plane. Each On(true) call advances mode
 * 0 to 1 (a sound starts on the model) and then 1 to 2 (it moves to a fixed spot and walks). In
 * mode 2, Update steers around obstacles with Move_AI while the player is not in line, and
 * otherwise turns toward them with Look. Within 5 units it switches to mode 3, stops and bows. It
 * removes itself and leaves an item 30 s after entering mode 2, or 5 s after the bow.
 */
using UnityEngine;

[System.Serializable]
public class yoshidaAI : MonoBehaviour {
	public int mode;
	public int cnt;
	public float Rot;
	public float speed;
	public float mx, my;
	public float px, py;
	public float lx;
	public float timer;
	private Vector3 moveDirection = Vector3.zero;
	
	public GameObject item;

	public GameObject armature;
	public GameObject player;
	public yoshida_animation other;

	public yoshidaAI(){
		Rot = 2.2f;
	}

	public virtual void  Start (){
		armature = GameObject.Find ("yoshida_san");
		player = GameObject.FindGameObjectWithTag("Player");
		other = armature.GetComponent<yoshida_animation>();
	}
	
	public virtual void  Update (){
		// A shared static pause flag freezes the whole behaviour, including the timer.
		if (playerControl.pause) {
			return;
		}
		// Positions are taken on the ground plane: the y fields store world z.
		mx = this.transform.position.x;
		my = this.transform.position.z;
		px = player.transform.position.x;
		py = player.transform.position.z;

		if (mode != 2 && mode != 3)
						return;

		timer += Time.deltaTime;

		// Destroy takes effect at the end of the frame, so the spawn and the rest of Update still
		// run.
		if (timer >= 30) {
			Destroy(this.gameObject);
			Instantiate (item, this.transform.position, this.transform.localRotation);
		}

		CharacterController cc = GetComponent<CharacterController>();	

		// Horizontal velocity is reset from speed only while grounded; in the air the last
		// direction is kept.
		if (cc.isGrounded) {
			moveDirection = transform.TransformDirection (new Vector3 (0, 0, speed));
		}

		// Gravity builds at 8 units/s² while airborne and is cleared by the grounded reset.
		moveDirection.y -= 8 * Time.deltaTime;

		if (mode == 2) {	
			// True means the ray toward the player did not end at the player, so it avoids walls
			// instead of turning toward them.
			if(CheckRayHit ()){
				Move_AI ();
			}
			else{
				Look ();

				if(Dist ()){
					mode = 3;
					other.GetComponent<Animation>().wrapMode = WrapMode.Once;
					other.GetComponent<Animation>().Play("yoshida_rei");
					speed = 0f;
					other.GetComponent<AudioSource>().Stop();
					// Setting the 30 s timer to 25 removes the character 5 s after the bow starts.
					timer = 25.0f;
				}
			}

		}
		if (mode == 3) {
			Look ();
		}
		cc.Move(moveDirection * Time.deltaTime);

	}
	
	public virtual void  On ( bool flag  ){
		if (flag) {
			if (mode == 0) {
				mode = 1;

				other.gameObject.GetComponent<AudioSource>().Play();
			}
			else if(mode == 1) {
				mode = 2;
				other.GetComponent<AudioSource>().Stop();

				this.transform.position = new Vector3 (-47.5f, 12.0f, -26.4f);
				other.GetComponent<Animation>().wrapMode = WrapMode.Loop;
				other.GetComponent<Animation>().Play("yoshida_walk");
				speed = 1.8f;

				other.Walk();
				other.Open();
			}
		}
	}

	/// <summary>
	/// Casts toward the player up to their ground-plane distance and returns false only when
	/// something is hit within 1 unit of that distance. With no hit, hit.distance stays 0, so dist
	/// 10 gives 10 and true, while a hit at 9.5 gives 0.5 and false.
	/// </summary>
	public virtual bool CheckRayHit(){
		//ray の進行方向に何か無いか確認する
		Ray ray = new Ray(transform.position, player.transform.position - transform.position);
		
		//進行方向に何かあればその情報を hit に格納する
		RaycastHit hit = new RaycastHit();
		
		float dist = Mathf.Sqrt ((px - mx) * (px - mx) + (py - my) * (py - my));
		//ray を飛ばして当たり判定する
		Physics.Raycast (ray, out hit, dist);
		
		if ((dist - hit.distance) < 1f) {
			return(false);
		}
		return(true);
	}

	/// <summary>
	/// Uses feelers of 2.3 forward and 2.0 to each side. Blocked ahead and on one side, it turns
	/// 2.2° away from that side. Blocked ahead with both or neither side blocked, it turns by Rot,
	/// and after 50 such turns Rot flips sign. With nothing ahead, it doesn't turn.
	/// </summary>
	public virtual void  Move_AI (){
		Ray ray = new Ray (transform.position, transform.forward);
		Ray ray2 = new Ray (this.transform.position, -transform.right);
		Ray ray3 = new Ray (this.transform.position, transform.right);
		RaycastHit hit = new RaycastHit ();
		
		bool cast_flag = false;
		bool cast2_flag = false;
		bool cast3_flag = false;

		if (Physics.Raycast (ray, out hit , 2.3f)) {
			cast_flag = true;
		}
		if (Physics.Raycast (ray2, out hit, 2.0f)) {
			cast2_flag = true;
		}
		if (Physics.Raycast (ray3, out hit, 2.0f)) {
			cast3_flag = true;
		}


		if ((cast_flag && cast2_flag) && !cast3_flag) {
			transform.Rotate (0, 2.2f, 0);
		}
		if ((cast_flag && cast3_flag) && !cast2_flag) {
			transform.Rotate (0, -2.2f, 0);
		}
		if (cast_flag && !cast2_flag && !cast3_flag) {	
			transform.Rotate(0,Rot,0);
			cnt++;
		}
		if (cast_flag && cast3_flag && cast2_flag) {
			transform.Rotate(0,Rot,0);
			cnt++;
		}
		if (cnt >= 50) {
			Rot *= -1;
			cnt = 0;
		}
	}

	/// <summary>
	/// lx is the player's offset projected onto the local right axis (cosθ, -sinθ in x, z) and is
	/// used directly as degrees of yaw. A player 3 units to the right turns it 3° this frame, and
	/// the turn shrinks as it lines up.
	/// </summary>
	public virtual void  Look (){
		float theta = transform.eulerAngles.y;
		// Folds the yaw into -180..180 before converting to radians.
		if(theta > 180){
			theta -= 360f;
		}
		theta = theta / 180f*3.1415926f;

		lx = ((px - mx) * Mathf.Cos(-theta) + (py - my) * Mathf.Sin(-theta));
		transform.Rotate (0, lx, 0);
	}

	/// <summary>
	/// True when the ground-plane distance is under 5; offsets of 3 and 4 give exactly 5 and return
	/// false.
	/// </summary>
	public virtual bool Dist (){
		float r = Mathf.Sqrt ((px - mx) * (px - mx) + (py - my) * (py - my));
		if (r >= 5f) {
			return(false);
		}
		return(true);
	}
}
