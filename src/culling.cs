/*
 * Replaces scene objects tagged nearObj with stored positions at startup, then spawns prefab
 * copies only around a moving point. Start sorts each tagged object by its exact name into one of
 * twelve groups, records its position (and, for BanA and BanB, its rotation) and destroys it.
 * Every sixteenth frame while flag is set, Update measures each stored point against myPos. It
 * instantiates the group's prefab at any point that has come within MAX_DIST and has no copy
 * marked yet, and it clears the mark of points that have left the range. It then calls searchInst
 * so that far-off objects carrying the nearObj tag are destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class culling : MonoBehaviour
{
	/// <summary>
	/// Update does nothing while this is false, and its frame count does not advance either.
	/// </summary>
	public bool flag;

	/// <summary>
	/// Chooses the point that distances are measured from: this object's own position when false,
	/// the bike object's position when true.
	/// </summary>
	public bool bikemode;

	/// <summary>
	/// Refreshed on each sixteen-frame pass and then read by searchInst, so searchInst depends on
	/// Update having set it first.
	/// </summary>
	public Vector3 myPos;

	public float dist;

	/// <summary>
	/// Frame counter. Update returns early until it reaches 16, runs one pass and resets it to 0,
	/// so the work happens once per 16 Update calls while flag is set.
	/// </summary>
	public int cnt;

	/// <summary>
	/// Radius of the spawn zone. Distances at or above it count as out of range in Update.
	/// </summary>
	public int MAX_DIST;

	public GameObject bike;

	/// <summary>
	/// Each group uses four matching members: a position array, a bool array marking which points
	/// currently have a spawned copy, a count of filled slots, and the prefab to instantiate. Start
	/// fills slots 0 to count-1 without resizing, so both arrays must already be at least as long
	/// as the number of same-named objects in the scene.
	/// </summary>
	public Vector3[] tree;

	public bool[] tree_flag;

	public int cnt_tree;

	public GameObject inst_tree;

	public Vector3[] susuki;

	public bool[] susuki_flag;

	public int cnt_susuki;

	public GameObject inst_susuki;

	public Vector3[] shrubA;

	public bool[] shrubA_flag;

	public int cnt_shA;

	public GameObject inst_shrubA;

	public Vector3[] shrubB;

	public bool[] shrubB_flag;

	public int cnt_shB;

	public GameObject inst_shrubB;

	public Vector3[] shrubC;

	public bool[] shrubC_flag;

	public int cnt_shC;

	public GameObject inst_shrubC;

	public Vector3[] shrubD;

	public bool[] shrubD_flag;

	public int cnt_shD;

	public GameObject inst_shrubD;

	public Vector3[] shrubE;

	public bool[] shrubE_flag;

	public int cnt_shE;

	public GameObject inst_shrubE;

	public Vector3[] shrubF;

	public bool[] shrubF_flag;

	public int cnt_shF;

	public GameObject inst_shrubF;

	public Vector3[] BanA;

	/// <summary>
	/// Parallel to BanA: slot i holds the rotation of the object recorded at BanA slot i, and
	/// Update reuses it instead of a random yaw.
	/// </summary>
	public Quaternion[] BanARot;

	public bool[] BanA_flag;

	public int cnt_BanA;

	public GameObject inst_BanA;

	public Vector3[] BanB;

	public Quaternion[] BanBRot;

	public bool[] BanB_flag;

	public int cnt_BanB;

	public GameObject inst_BanB;

	public Vector3[] BG_treeA;

	public bool[] BG_treeA_flag;

	public int cnt_BG_treeA;

	public GameObject inst_BG_treeA;

	public Vector3[] BG_treeB;

	public bool[] BG_treeB_flag;

	public int cnt_BG_treeB;

	public GameObject inst_BG_treeB;

	public virtual void Start()
	{
		// Only active objects carrying the nearObj tag are found, so inactive ones are never
		// recorded.
		GameObject[] objects = GameObject.FindGameObjectsWithTag("nearObj");
		for (int index = 0; index < objects.Length; index++)
		{
			// Matching is on the exact object name. Any other name, including one with an added
			// suffix, falls through every case and the object stays in the scene unrecorded.
			switch (objects[index].name)
			{
			case "shrubA":
				shrubA[this.cnt_shA] = objects[index].gameObject.transform.position;
				this.cnt_shA++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "shrubB":
				shrubB[this.cnt_shB] = objects[index].gameObject.transform.position;
				this.cnt_shB++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "shrubC":
				shrubC[this.cnt_shC] = objects[index].gameObject.transform.position;
				this.cnt_shC++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "shrubD":
				shrubD[this.cnt_shD] = objects[index].gameObject.transform.position;
				this.cnt_shD++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "shrubE":
				shrubE[this.cnt_shE] = objects[index].gameObject.transform.position;
				this.cnt_shE++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "shrubF":
				shrubF[this.cnt_shF] = objects[index].gameObject.transform.position;
				this.cnt_shF++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "banbooA":
				// The count is incremented only after both arrays are written, so position and
				// rotation share the same slot index.
				BanA[this.cnt_BanA] = objects[index].gameObject.transform.position;
				BanARot[this.cnt_BanA] = objects[index].gameObject.transform.rotation;
				this.cnt_BanA++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "banbooB":
				BanB[this.cnt_BanB] = objects[index].gameObject.transform.position;
				BanBRot[this.cnt_BanB] = objects[index].gameObject.transform.rotation;
				this.cnt_BanB++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "BG_treeA":
				BG_treeA[this.cnt_BG_treeA] = objects[index].gameObject.transform.position;
				this.cnt_BG_treeA++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "susuki":
				susuki[this.cnt_susuki] = objects[index].gameObject.transform.position;
				this.cnt_susuki++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "tree_sugi_hi":
				tree[this.cnt_tree] = objects[index].gameObject.transform.position;
				this.cnt_tree++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			case "BG_treeB":
				BG_treeB[this.cnt_BG_treeB] = objects[index].gameObject.transform.position;
				this.cnt_BG_treeB++;
				UnityEngine.Object.Destroy(objects[index]);
				break;
			}
		}
	}

	public virtual void Update()
	{
        if (!(this.flag))
        {
            return;
        }
        this.cnt++;
        if (this.cnt < 16)
        {
            return;
        }
        if (!(this.bikemode))
        {
            this.myPos = base.transform.position;
        }
        else
        {
            this.myPos = this.bike.transform.position;
        }
        this.dist = 0f;
        for (int i = 0; i < this.cnt_shA; i++)
        {
            this.dist = Vector3.Distance(this.myPos, this.shrubA[i]);
            // A point exactly MAX_DIST away counts as out of range and loses its mark. Clearing
            // the mark does not remove a spawned copy; that is left to searchInst.
            if (this.dist >= this.MAX_DIST)
            {
                this.shrubA_flag[i] = false;
            }
            else if (!(this.shrubA_flag[i]))
            {
                // The mark stops a second copy at the same point while the point stays in range,
                // and a point that leaves and comes back gets a new copy. Random.Range with int
                // arguments excludes the upper bound, so the yaw is a whole number from 0 to 358,
                // while the x rotation is fixed at 270.
                UnityEngine.Object.Instantiate(this.inst_shrubA, this.shrubA[i], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.shrubA_flag[i] = true;
            }
        }
        // The remaining groups repeat the same test. Only the arrays, the prefab and, for BanA and
        // BanB, the rotation source differ.
        for (int j = 0; j < this.cnt_shB; j++)
        {
            this.dist = Vector3.Distance(this.myPos, this.shrubB[j]);
            if (this.dist >= this.MAX_DIST)
            {
                this.shrubB_flag[j] = false;
            }
            else if (!(this.shrubB_flag[j]))
            {
                UnityEngine.Object.Instantiate(this.inst_shrubB, this.shrubB[j], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.shrubB_flag[j] = true;
            }
        }
        for (int k = 0; k < this.cnt_shC; k++)
        {
            this.dist = Vector3.Distance(this.myPos, this.shrubC[k]);
            if (this.dist >= this.MAX_DIST)
            {
                this.shrubC_flag[k] = false;
            }
            else if (!(this.shrubC_flag[k]))
            {
                UnityEngine.Object.Instantiate(this.inst_shrubC, this.shrubC[k], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.shrubC_flag[k] = true;
            }
        }
        for (int l = 0; l < this.cnt_shD; l++)
        {
            this.dist = Vector3.Distance(this.myPos, this.shrubD[l]);
            if (this.dist >= this.MAX_DIST)
            {
                this.shrubD_flag[l] = false;
            }
            else if (!(this.shrubD_flag[l]))
            {
                UnityEngine.Object.Instantiate(this.inst_shrubD, this.shrubD[l], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.shrubD_flag[l] = true;
            }
        }
        for (int m = 0; m < this.cnt_shE; m++)
        {
            this.dist = Vector3.Distance(this.myPos, this.shrubE[m]);
            if (this.dist >= this.MAX_DIST)
            {
                this.shrubE_flag[m] = false;
            }
            else if (!(this.shrubE_flag[m]))
            {
                UnityEngine.Object.Instantiate(this.inst_shrubE, this.shrubE[m], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.shrubE_flag[m] = true;
            }
        }
        for (int n = 0; n < this.cnt_shF; n++)
        {
            this.dist = Vector3.Distance(this.myPos, this.shrubF[n]);
            if (this.dist >= this.MAX_DIST)
            {
                this.shrubF_flag[n] = false;
            }
            else if (!(this.shrubF_flag[n]))
            {
                UnityEngine.Object.Instantiate(this.inst_shrubF, this.shrubF[n], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.shrubF_flag[n] = true;
            }
        }
        for (int o = 0; o < this.cnt_BanA; o++)
        {
            this.dist = Vector3.Distance(this.myPos, this.BanA[o]);
            if (this.dist >= this.MAX_DIST)
            {
                this.BanA_flag[o] = false;
            }
            else if (!(this.BanA_flag[o]))
            {
                // Uses the recorded rotation rather than a random one, so these copies keep the
                // orientation of the objects that Start removed.
                UnityEngine.Object.Instantiate(this.inst_BanA, this.BanA[o], this.BanARot[o]);
                this.BanA_flag[o] = true;
            }
        }
        for (int p = 0; p < this.cnt_BanB; p++)
        {
            this.dist = Vector3.Distance(this.myPos, this.BanB[p]);
            if (this.dist >= this.MAX_DIST)
            {
                this.BanB_flag[p] = false;
            }
            else if (!(this.BanB_flag[p]))
            {
                UnityEngine.Object.Instantiate(this.inst_BanB, this.BanB[p], this.BanBRot[p]);
                this.BanB_flag[p] = true;
            }
        }
        for (int q = 0; q < this.cnt_BG_treeA; q++)
        {
            this.dist = Vector3.Distance(this.myPos, this.BG_treeA[q]);
            if (this.dist >= this.MAX_DIST)
            {
                this.BG_treeA_flag[q] = false;
            }
            else if (!(this.BG_treeA_flag[q]))
            {
                UnityEngine.Object.Instantiate(this.inst_BG_treeA, this.BG_treeA[q], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.BG_treeA_flag[q] = true;
            }
        }
        for (int r = 0; r < this.cnt_BG_treeB; r++)
        {
            this.dist = Vector3.Distance(this.myPos, this.BG_treeB[r]);
            if (this.dist >= this.MAX_DIST)
            {
                this.BG_treeB_flag[r] = false;
            }
            else if (!(this.BG_treeB_flag[r]))
            {
                UnityEngine.Object.Instantiate(this.inst_BG_treeB, this.BG_treeB[r], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.BG_treeB_flag[r] = true;
            }
        }
        for (int s = 0; s < this.cnt_susuki; s++)
        {
            this.dist = Vector3.Distance(this.myPos, this.susuki[s]);
            if (this.dist >= this.MAX_DIST)
            {
                this.susuki_flag[s] = false;
            }
            else if (!(this.susuki_flag[s]))
            {
                UnityEngine.Object.Instantiate(this.inst_susuki, this.susuki[s], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.susuki_flag[s] = true;
            }
        }
        for (int t = 0; t < this.cnt_tree; t++)
        {
            this.dist = Vector3.Distance(this.myPos, this.tree[t]);
            if (this.dist >= this.MAX_DIST)
            {
                this.tree_flag[t] = false;
            }
            else if (!(this.tree_flag[t]))
            {
                UnityEngine.Object.Instantiate(this.inst_tree, this.tree[t], Quaternion.Euler(270f, UnityEngine.Random.Range(0, 359), 0f));
                this.tree_flag[t] = true;
            }
        }
        // Runs after the spawning loops and before the counter reset. It removes any object now
        // tagged nearObj that lies beyond MAX_DIST from myPos, whichever code created it.
        this.searchInst("nearObj");
        this.cnt = 0;
	}

	/// <summary>
	/// Destroys every active object with the given tag whose distance from myPos is greater than
	/// MAX_DIST. An object exactly at MAX_DIST is kept here, although Update treats that distance
	/// as out of range.
	/// </summary>
	public virtual void searchInst(string TAG)
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag(TAG);
		for (int index = 0; index < objects.Length; index++)
		{
			if (!(Vector3.Distance(this.myPos, objects[index].transform.position) <= this.MAX_DIST))
			{
				UnityEngine.Object.Destroy(objects[index]);
			}
		}
	}
}
