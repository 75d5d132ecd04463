/*
 * Swings a door about its y axis in 4-degree steps per frame, first to open_rot after On is called
 * and later back to close_rot. On sets open, move and flag together and plays the opening clip.
 * Update then turns toward open_rot until it is within about 1 degree and snaps to it. The open
 * door then waits until the player's distance on x and z exceeds 1.8, plays the closing clip and
 * swings to close_rot, where Update stops itself by clearing flag.
 */
using System;
using UnityEngine;

[Serializable]
public class door_program : MonoBehaviour
{
	public bool open;

	public bool move;

	public float open_rot;

	public float close_rot;

	public GameObject player;

	public bool flag;

	/// <summary>
	/// When true, flag is cleared as soon as the door is fully open, so it stays open and never
	/// runs the closing branch.
	/// </summary>
	public bool ones;

	public AudioClip SE_open;

	public AudioClip SE_close;

	public virtual void Start()
	{
		this.open = false;
		this.player = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void Update()
	{
        if (!this.flag)
        {
            return;
        }
        Vector3 eulerAngles;
        if (this.open)
        {
            if (!this.move)
            {
                return;
            }
            if (base.transform.eulerAngles.y >= this.open_rot)
            {
                eulerAngles = base.transform.eulerAngles;
                eulerAngles.y -= 4f;
                base.transform.eulerAngles = eulerAngles;
            }
            else
            {
                eulerAngles = base.transform.eulerAngles;
                eulerAngles.y += 4f;
                base.transform.eulerAngles = eulerAngles;
            }
            // Compares the absolute values of the target and current yaw. With open_rot 90 and yaw
            // starting at 0, yaw steps through 4, 8 and on to 88 (difference 2, keep going), then
            // 92 (difference -2), which stops the swing and snaps yaw to 90.
            if (Mathf.Sqrt(this.open_rot * this.open_rot) - Mathf.Sqrt(base.transform.eulerAngles.y * base.transform.eulerAngles.y) <= 1f)
            {
                this.move = false;
                // Clearing open while flag stays set hands the following frames to the closing
                // branch below.
                this.open = false;
                eulerAngles = base.transform.eulerAngles;
                eulerAngles.y = this.open_rot;
                base.transform.eulerAngles = eulerAngles;
                if (this.ones)
                {
                    this.flag = false;
                }
            }
            return;
        }
        // The closing clip plays only on the frame move becomes true. While the door is already
        // swinging shut, this test is skipped.
        if (this.GetDist() > 1.8f && !this.move)
        {
            base.GetComponent<AudioSource>().PlayOneShot(this.SE_close);
            this.move = true;
        }
        if (!this.move)
        {
            return;
        }
        if (base.transform.eulerAngles.y >= this.close_rot)
        {
            eulerAngles = base.transform.eulerAngles;
            eulerAngles.y -= 4f;
            base.transform.eulerAngles = eulerAngles;
        }
        else
        {
            eulerAngles = base.transform.eulerAngles;
            eulerAngles.y += 4f;
            base.transform.eulerAngles = eulerAngles;
        }
        // Signed difference, taken the short way round: any yaw not more than 1 degree above
        // close_rot stops the swing and snaps it to close_rot, also when it wraps past zero.
        if (Mathf.DeltaAngle(this.close_rot, base.transform.eulerAngles.y) <= 1f)
        {
            this.move = false;
            eulerAngles = base.transform.eulerAngles;
            eulerAngles.y = this.close_rot;
            base.transform.eulerAngles = eulerAngles;
            this.flag = false;
        }
	}

	public virtual void On()
	{
		this.open = true;
		this.move = true;
		this.flag = true;
		base.GetComponent<AudioSource>().PlayOneShot(this.SE_open);
	}

	public virtual float GetDist()
	{
		return Mathf.Sqrt((base.transform.position.x - this.player.transform.position.x) * (base.transform.position.x - this.player.transform.position.x) + (base.transform.position.z - this.player.transform.position.z) * (base.transform.position.z - this.player.transform.position.z));
	}
}
