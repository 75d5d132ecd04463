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
    // Drift per second; Update scales it by each frame's deltaTime.
    X = Random.Range(-0.04f,0.04f);
    Y = Random.Range(-0.04f,0.04f);
    camPos = Camera.main.transform.position;
    }
// Update is called once per frame
	public virtual void Update () {
    time+=Time.deltaTime;
    Vector3 v = transform.position;
    v.x = transform.position.x + X*Time.deltaTime;
    transform.position = v;
    v = transform.position;
    v.y += 0.2f * Time.deltaTime;
    transform.position = v;
    v = transform.position;
    v.z = transform.position.z + Y*Time.deltaTime;
    transform.position = v;
    v = transform.localScale;
    // The sprite widens in proportion to its drift speed: |X| * 256 per second.
    v.x = transform.localScale.x + Mathf.Sqrt(X*X)*256*Time.deltaTime;
    transform.localScale = v;
    v = transform.localScale;
    v.y = transform.localScale.y + Mathf.Sqrt(Y*Y)*256*Time.deltaTime;
    transform.localScale = v;
    transform.LookAt(camPos);
    // LIMIT is 0 by default, which destroys the puff on its first Update unless it is set.
    if(time >= LIMIT){
    Destroy(this.gameObject); 
    }
	}
}
