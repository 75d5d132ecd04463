/*
 * Runs the title screen as a state machine held in mode. Mode 0 slides the three menu buttons in,
 * and mode 1 animates whichever button is hovered and handles clicks. Modes 8 and 9 fade to black
 * and swap the music, mode 3 is the picture-gallery menu, and mode 4 shows one picture. Update
 * changes state and fade, and OnGUI draws from the same fields every frame. Unlock flags for 13
 * pictures are read once in Start from the saved OMAKE string.
 */
using UnityEngine;

public class Title_main : MonoBehaviour {
	public GUIStyle moji2;
	public GUIStyle moji;	//ゲームスタートなどのフォント

	/// <summary>
	/// Shared timer: it times the mode 0 slide-in and the 0.1 s frame step of the hovered button;
	/// only one button can be hovered at a time because their bands don't overlap.
	/// </summary>
	private float time;
	private int mode;
	private float textPos;
	/// <summary>
	/// Vertical offset into a five-frame strip texture, each frame 0.2 tall; 0.8 is the idle frame
	/// and hovering cycles the others.
	/// </summary>
	private float texCoordStPos;
	private float texCoordEnPos;
	private float texCoordOmPos;

	public int mposX;
	public int mposY;
	public int SW;	//フォント調整用の画面幅
	public int SH;	//フォント調整用の画面高さ
	/// <summary>
	/// 0 is fully visible and 1 is fully black; it drives the overlay alpha and, through 1 - fade,
	/// the music volume.
	/// </summary>
	public float fade;
	/// <summary>
	/// Arrow alphas in the picture view: 1 when hovered, 0.5 otherwise.
	/// </summary>
	public float Lfade;
	public float Rfade;
	public bool returnKey;
	public bool enterKey;

	public Texture titleTex;
	public Texture faceTex;
	public Texture startTex;
	public Texture endTex;
	public Texture omakeTex;
	public Texture fadeTex;
	public Texture selectTex;
	public Texture buttonTex;
	public Texture Pictures;

	public AudioClip bgm;
	public AudioClip BGM_caffe;
	public AudioClip SE_enter;
	public AudioClip SE_return;

	public bool[] omakeFlag;
	public int selectNum;

	public virtual void Start (){
		Application.targetFrameRate = 60;

		if(!PlayerPrefs.HasKey("OMAKE")){
			// Thirteen characters, one per picture, where '0' means locked.
			PlayerPrefs.SetString("OMAKE", "0000000000000");
			Debug.Log(PlayerPrefs.GetString("OMAKE"));
		}

		omakeFlag = new bool[13];

		mode = 0;
		textPos = -10;
		texCoordStPos = 0.8f;
		texCoordEnPos = 0.8f;
		texCoordOmPos = 0.8f;

		this.gameObject.GetComponent<AudioSource>().clip = bgm;
		this.gameObject.GetComponent<AudioSource>().loop = true;


		SW = Screen.width;
		SH = Screen.height;

		Lfade = 0.8f;
		Rfade = 0.8f;

		// Scales labels with screen width; for example, a width of 1280 gives size 40.
		moji2.fontSize = SW/32;

		string omakeData = PlayerPrefs.GetString("OMAKE");
		
		for(int i=0; i<13; i++){
			// Any character other than '0' unlocks its picture; only the first 13 characters are
			// read.
			if(omakeData[i] == '0'){
				omakeFlag[i] = false;
			}
			else{
				omakeFlag[i] = true;
			}
		}
	}

	public virtual void Update () {
		if(mode == 0){
			fade = 0;
			time += Time.deltaTime;
			// Moves SW/8 pixels per 0.5 s; for example, at SW = 800 that is 200 px per second,
			// starting from -10.
			textPos += (SW/8) * (Time.deltaTime / 0.5f);
			if(time > 0.5f ){
				time = 0;
				mode = 1;
				// Snaps to the exact resting x so the drawn buttons line up with the hit boxes
				// used in mode 1.
				textPos = SW/8;
				this.gameObject.GetComponent<AudioSource>().Play();
			}
		}

		if(mode == 1){
			mposX = (int)Input.mousePosition.x;
			// Mouse y is flipped because input counts from the bottom while GUI rects count from
			// the top.
			mposY = (int)(Screen.height - Input.mousePosition.y);
			// The hit box matches the 200 x 40 start button drawn at SH*0.7 once textPos rests at
			// SW/8.
			if(mposX > SW/8 && mposX < SW/8+200 && mposY > SH*0.7f && mposY < SH*0.7f+40){
				time +=  Time.deltaTime;
				// Cycles 0, 0.2, 0.4, 0.6 and back to 0, so the idle frame 0.8 shows only when the
				// button is not hovered.
				if(texCoordStPos > 0.6f){
					texCoordStPos = 0;
				}
				if(time >= 0.1f){
					texCoordStPos += 0.2f;
					time = 0;
				}
				if(Input.GetMouseButtonDown(0)) {
					time = 0;
					Application.LoadLevel("stage");
					return;
				}
			}
			else{
				texCoordStPos = 0.8f;
			}
			if(mposX > SW/8 && mposX < SW/8+200 && mposY > SH*0.8f && mposY < SH*0.8f+40){
				time +=  Time.deltaTime;
				if(texCoordEnPos > 0.6f){
					texCoordEnPos = 0;
				}
				if(time >= 0.1f){
					texCoordEnPos += 0.2f;
					time = 0;
				}
				if(Input.GetMouseButtonDown(0)) {
					time = 0;
					Application.Quit();
				}
			}
			else{
				texCoordEnPos = 0.8f;
			}
			if(mposX > SW/8 && mposX < SW/8+200 && mposY > SH*0.9f && mposY < SH*0.9f+40){
				time +=  Time.deltaTime;
				// Runs the other way: it steps down 0.2 each 0.1 s and wraps to 0.6 once it drops
				// below zero.
				if(texCoordOmPos < 0){
					texCoordOmPos = 0.6f;
				}
				if(time >= 0.1f){
					texCoordOmPos -= 0.2f;
					time = 0;
				}
				if(Input.GetMouseButtonDown(0)) {
					time = 0;
					// Mode 8 fades out and then enters the gallery menu, mode 3.
					mode = 8;
					return;
				}
			}
			else{
				texCoordOmPos = 0.8f;
			}
		}

		if(mode == 3){
			// Here mode already equals the target, so this call only brings fade back to 0.
			Fade(3, null);
			mposX = (int)Input.mousePosition.x;
			mposY = (int)(Screen.height - Input.mousePosition.y);
			if(mposX < SW/6 && mposY < SH/20){
				returnKey = true;
				if(Input.GetMouseButtonDown(0)) {
					mode = 9;
					fade = 0;
					time = 0;
					// Restarts the slide from 0 once mode 9 has faded back to mode 0.
					textPos = 0;

					GetComponent<AudioSource>().PlayOneShot(SE_return);
				}
			}
			else{
				returnKey = false;
			}
			if(mposX > SW/8 && mposX < SW/8+SW/6 && mposY > SH*0.8f && mposY < SH*0.8f+SH/20){
				enterKey = true;
				if(Input.GetMouseButtonDown(0)) {
					mode = 4;
					moji.fontSize = SW/20;


					GetComponent<AudioSource>().PlayOneShot(SE_enter);
					fade = 0;

					// Picture files are numbered from 1, so index 0 loads texture/picture/1;
					// locked entries show a shared placeholder.
					if(omakeFlag[selectNum] == true){
						string s = "texture/picture/" + (selectNum+1);
					
						// Unloads the texture currently shown before the reference is replaced.
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load(s, typeof(Texture)) as Texture;
					}
					else{
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load("texture/non_picture", typeof(Texture)) as Texture;
					}
				}
			}
			else{
				enterKey = false;
			}
		}

		if(mode == 4){
			mposX = (int)Input.mousePosition.x;
			mposY = (int)(Screen.height - Input.mousePosition.y);
			if(mposX < SW/6 && mposY < SH/20){
				returnKey = true;
				if(Input.GetMouseButtonDown(0)) {
					mode = 3;
					// Returns to the menu without a fade, because fade is simply cleared.
					fade = 0;

					GetComponent<AudioSource>().PlayOneShot(SE_enter);
				}
			}
			else{
				returnKey = false;
			}

			if(mposX < SW/16 && mposY > SH/2-SH/8 && mposY < SH/2+SH/8){
				Lfade = 1;
				if(Input.GetMouseButtonDown(0)) {
					GetComponent<AudioSource>().PlayOneShot(SE_enter);
					// Wraps left from the first of the 13 pictures to the last.
					if(selectNum == 0){
						selectNum = 12;
					}
					else{
						selectNum--;
					}
					
					if(omakeFlag[selectNum] == true){
						string s = "texture/picture/" + (selectNum+1);
						
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load(s, typeof(Texture)) as Texture;
					}
					else{
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load("texture/non_picture", typeof(Texture)) as Texture;
					}

				}
			}
			else{
				Lfade = 0.5f;
			}
			if(mposX > SW-SW/16 && mposY > SH/2-SH/8 && mposY < SH/2+SH/8){
				Rfade = 1;
				if(Input.GetMouseButtonDown(0)) {
					GetComponent<AudioSource>().PlayOneShot(SE_enter);
					// Wraps right from the last picture back to the first.
					if(selectNum == 12){
						selectNum = 0;
					}
					else{
						selectNum++;
					}
					
					if(omakeFlag[selectNum] == true){
						string s = "texture/picture/" + (selectNum+1);
						
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load(s, typeof(Texture)) as Texture;
					}
					else{
						Resources.UnloadAsset(Pictures);
						Pictures = Resources.Load("texture/non_picture", typeof(Texture)) as Texture;
					}
				}
			}
			else{
				Rfade = 0.5f;
			}
		}


		if(mode == 8){
			// Fades to black, then starts the other music and switches to mode 3.
			Fade(3, BGM_caffe);
		}
		if(mode == 9){
			Fade(0, bgm);
		}

		//オーディオボリュームの設定
		GetComponent<AudioSource>().volume = 1-this.fade;
	}

	//このメソッドは毎フレーム再描画される
	public virtual void OnGUI (){
		// Mode 8 keeps drawing the title while the overlay darkens it.
		if(mode == 0 || mode == 1 || mode == 8){

			GUI.DrawTexture(new Rect(0, 0, this.SW, this.SH), titleTex);
			// The texcoord rect picks one 0.2-high frame of the strip at the current offset.
			GUI.DrawTextureWithTexCoords(new Rect(this.textPos, this.SH*0.7f, 200, 40), startTex, new Rect(0, texCoordStPos, 1, 0.2f));
			GUI.DrawTextureWithTexCoords(new Rect(this.textPos, this.SH*0.8f, 200, 40), endTex, new Rect(0, texCoordEnPos, 1, 0.2f));
			GUI.DrawTextureWithTexCoords(new Rect(this.textPos, this.SH*0.9f, 200, 40), omakeTex, new Rect(0, texCoordOmPos, 1, 0.2f));
		}
		if(mode == 3){
			GUI.Label(new Rect(this.SW*0.6f, this.SH*0.95f, this.SW/2, this.SH), "music by http://dova-s.jp/", moji2);
			if(returnKey){
				GUI.DrawTexture(new Rect(0, 0, this.SW/6, this.SH/20), selectTex);
			}
			if(enterKey){
				GUI.DrawTexture(new Rect(SW/8, this.SH*0.8f, this.SW/6, this.SH/20), selectTex);
			}
			GUI.Label(new Rect(this.SW/80, 0, this.SW/8, this.SH/10), "return title", moji2);
			GUI.Label(new Rect(this.SW/8, this.SH*0.8f, this.SW/6, this.SH/20), "OPEN FILE", moji2);
		}
		if(mode == 4){
			GUI.DrawTexture(new Rect(0, 0, this.SW, this.SH), Pictures);
			// Shows the picture's own number, so the first picture reads "No,1".
			GUI.Label(new Rect(this.SW/10, 0, this.SW/10, this.SH/20), "No,"+(selectNum+1), moji);

			if(returnKey){
				GUI.DrawTexture(new Rect(0, 0, this.SW/10, this.SH/20), selectTex);
			}
			GUI.Label(new Rect(this.SW/80, 0, this.SW/8, this.SH/10), "close", moji2);
			
			// Tints only the arrow with its hover alpha, then restores opaque white.
			GUI.color = new Vector4(1, 1, 1 , Lfade);
			// The arrow texture holds both arrows side by side; the left half is drawn here and
			// the right half at the right edge.
			GUI.DrawTextureWithTexCoords(new Rect(0, SH/2-SH/8, SW/16, SH/4), buttonTex, new Rect(0, 0, 0.5f, 1));
			GUI.color = new Vector4(1, 1, 1 , 1);
			
			GUI.color = new Vector4(1, 1, 1 , Rfade);
			GUI.DrawTextureWithTexCoords(new Rect(SW-SW/16, SH/2-SH/8, SW/16, SH/4), buttonTex, new Rect(0.5f, 0, 0.5f, 1));
			GUI.color = new Vector4(1, 1, 1 , 1);

		}

		
		//フェード用
		GUI.color = new Vector4(0,0,0,fade);
		// Drawn last so the black overlay covers everything else at alpha fade.
		GUI.DrawTexture(new Rect(0,0,SW,SH), fadeTex);
		GUI.color = new Vector4(0,0,0,1);
	}

	/// <summary>
	/// Moves fade by one unit per second. While mode differs from go, fade rises to 1, is clamped,
	/// plays BGM on the source and sets mode to go. Once mode equals go, fade falls to 0 and stops
	/// there.
	/// </summary>
	public virtual void Fade(int go, AudioClip BGM){
		if(mode != go){
			if( fade < 1){	//フェード用
				fade += Time.deltaTime;
				GetComponent<AudioSource>().volume = 1-fade; // ←音のフェードアウト
				if(fade >= 1){
					fade = 1;
					GetComponent<AudioSource>().clip = BGM;
					GetComponent<AudioSource>().Play();
					mode = go;
					return;
				}
			}
		}
		else{
			if(fade > 0 ){	//フェード用
				fade -= Time.deltaTime;
				// After this call Update sets volume to 1 - fade, so that is the volume each frame
				// ends with.
				GetComponent<AudioSource>().volume = fade; // ←音のフェードアウト
				if(fade <= 0){
					fade = 0;
				}
			}
		}

	}

}
