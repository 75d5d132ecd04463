using UnityEngine;
[System.Serializable]
public class smoke : MonoBehaviour {

	public float time = 0.0f;
    public float X = 0.0f;
    public float Y = 0.0f;
    public int LIMIT = 0;
    public Vector3 camPos;
	
    public virtual void Start() {
    time = 0;
    // Drift is scaled by the first frame's deltaTime and then applied per frame, so the drift
    // speed depends on frame rate.
    X = Random.Range(-0.04f,0.04f)*Time.deltaTime;
    Y = Random.Range(-0.04f,0.04f)*Time.deltaTime;
    camPos = Camera.main.transform.position;
    }
// Update is called once per frame
	public virtual void Update () {
    time+=Time.deltaTime;
    Vector3 v = transform.position;
    v.x = transform.position.x + X;
    transform.position = v;
    v = transform.position;
    v.y += 0.2f * Time.deltaTime;
    transform.position = v;
    v = transform.position;
    v.z = transform.position.z + Y;
    transform.position = v;
    v = transform.localScale;
    // The sprite widens in proportion to its drift speed: |X| * 256 per frame.
    v.x = transform.localScale.x + Mathf.Sqrt(X*X)*256;
    transform.localScale = v;
    v = transform.localScale;
    v.y = transform.localScale.y + Mathf.Sqrt(Y*Y)*256;
    transform.localScale = v;
    transform.LookAt(camPos);
    // LIMIT is 0 by default, which destroys the puff on its first Update unless it is set.
    if(time >= LIMIT){
    Destroy(this.gameObject); 
    }
	}
}
