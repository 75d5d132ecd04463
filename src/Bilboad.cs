/*
 * Turns this object to face the object named PlayerCam every frame; the camera is looked up once
 * in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class Bilboad : MonoBehaviour
{
	public GameObject cam;

	public virtual void Start()
	{
		cam = GameObject.Find("PlayerCam");
	}

	public virtual void Update()
	{
		transform.LookAt(cam.transform.position);
	}
}
