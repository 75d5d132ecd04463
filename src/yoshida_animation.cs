/*
 * Plays sounds on one AudioSource: Start sets a looping clip without playing it, Walk swaps in and
 * plays the looping walk clip, and Open layers a one-shot on top.
 */
using UnityEngine;

[System.Serializable]
public class yoshida_animation : MonoBehaviour {
	public AudioClip SE_locker;
	public AudioClip SE_walk1;
	public AudioClip SE_open;

	public virtual void  Start (){
		GetComponent<AudioSource>().clip = SE_locker;
		GetComponent<AudioSource>().loop = true;
	}
	public virtual void  Walk (){
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().clip = SE_walk1;
		GetComponent<AudioSource>().Play ();
	}
	public virtual void Open (){
		GetComponent<AudioSource>().PlayOneShot (SE_open);
	}
}
