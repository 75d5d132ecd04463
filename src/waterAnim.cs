/*
 * Animates a material's normal map while flag is set, swapping in texture/ocean/1 to 48 in order,
 * one every 8 frames. It unloads the previous texture each time and wraps back to 1 after 48.
 */
using UnityEngine;

[System.Serializable]
public class waterAnim : MonoBehaviour {
	public bool flag;
	public int num;
	private int cnt;
	public Texture texture;
	// Use this for initialization
	public virtual void  Start (){
		texture = Resources.Load ("texture/ocean/"+num, typeof(Texture)) as Texture;
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		if (flag) {
			JpgAnimation ();
		}
	}

	public virtual void  JpgAnimation (){
		if (cnt >= 8) {
			if(num > 48){
				num = 1;
			}

			string s = "texture/ocean/"+num;
			Resources.UnloadAsset (texture);
			texture = Resources.Load (s, typeof(Texture)) as Texture;
			GetComponent<Renderer>().material.SetTexture ("_BumpMap", texture);
			
			cnt = 0;
			num++;
		}
		cnt++;
	}
}
