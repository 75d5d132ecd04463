/*
 * Runs a short cutscene. Open takes control from the player (mode 0), switches to the event camera
 * and sends On to the enemy. Five seconds later Update restores the player camera and mode 1, then
 * removes this object.
 */
using System;
using UnityEngine;

[Serializable]
public class event_tonnel : MonoBehaviour
{
	public bool flag;

	public Camera mainCam;

	public Camera eventCam;

	public GameObject player;

	public GameObject enemy;

	public playerControl other;

	public float time;

	public virtual void Start()
	{
		this.player = GameObject.FindGameObjectWithTag("Player");
		this.mainCam = GameObject.Find("PlayerCam").GetComponent<Camera>();
		this.eventCam = GameObject.Find("event_cam_tonnel").GetComponent<Camera>();
		this.other = this.player.GetComponent<playerControl>();
	}

	public virtual void Open()
	{
		this.other.mode = 0;
		this.flag = true;
		this.mainCam.enabled = false;
		this.eventCam.enabled = true;
		this.enemy.SendMessage("On");
	}

	public virtual void Update()
	{
		if (this.flag)
		{
			this.time += Time.deltaTime;
			if (this.time >= 5f)
			{
				this.mainCam.enabled = true;
				this.eventCam.enabled = false;
				// Destroy takes effect at the end of the frame, so the mode reset below still
				// runs.
				UnityEngine.Object.Destroy(base.gameObject);
				this.other.mode = 1;
			}
		}
	}
}
