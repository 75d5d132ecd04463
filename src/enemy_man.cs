/*
 * Turns to face the Player-tagged object during its first second of activity, then moves along its
 * own forward axis at 10 units per second. After 6 seconds it reports "man" to the player and
 * destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_man : MonoBehaviour
{
	public GameObject player;

	public float time;

	public bool flag;

	public virtual void Start()
	{
		this.player = GameObject.FindGameObjectWithTag("Player");
		this.time = 0f;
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
		this.time += Time.deltaTime;
		if (this.time < 1f)
		{
			base.transform.LookAt(this.player.transform.position);
		}
		if (!(this.time <= 1f))
		{
			base.transform.Translate(new Vector3(0f, 0f, 10f) * Time.deltaTime);
		}
		if (this.time >= 6f)
		{
			this.player.SendMessage("CheckEnemyFlag", "man");
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public virtual void On(bool f)
	{
		this.flag = f;
	}
}
