/*
 * Holds a smoke object and a counter; Start and Update are empty.
 */
using UnityEngine;
[System.Serializable]
public class smokeJene : MonoBehaviour {
    
    public GameObject smoke;
    public float cnt;
    public virtual void Start (){
    }
public virtual void Update () {
}

}
