/*
 * Sends the player COL with a touched collider's tag whenever that tag differs from its floorType.
 */
using System;
using UnityEngine;

[Serializable]
public class floorSensor : MonoBehaviour
{
	public GameObject player;

	public virtual void OnCollisionStay(Collision col)
	{
		if (this.player.GetComponent<playerControl>().floorType != col.collider.tag)
		{
			this.player.SendMessage("COL", col.collider.tag);
		}
	}
}
