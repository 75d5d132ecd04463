/*
 * Every 60th frame, turns the map object on when the Player-tagged object is closer than MAX_DIST
 * to where this object stood at Start, and off otherwise, including at exactly MAX_DIST.
 */
using System;
using UnityEngine;

[Serializable]
public class culling_checker : MonoBehaviour
{
	public GameObject map;

	public GameObject Player;

	public bool flag;

	public int cnt;

	public Vector3 pos;

	public float MAX_DIST;

	public virtual void Start()
	{
		this.Player = GameObject.FindGameObjectWithTag("Player");
		this.pos = base.transform.position;
	}

	public virtual void Update()
	{
		this.cnt++;
		if (this.cnt >= 60)
		{
			this.cnt = 0;
			if (!(this.GetDist() >= this.MAX_DIST))
			{
				this.map.SetActive(true);
				return;
			}
			this.map.SetActive(false);
		}
	}

	public virtual float GetDist()
	{
		return Vector3.Distance(this.pos, this.Player.transform.position);
	}
}
