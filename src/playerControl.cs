/*
 * Drives the player as a small state machine on mode: 1 is normal play with movement, footsteps
 * and a light whose power drains, 2 switches the light off and returns to 1 with death set, 4
 * plays a short face animation before loading the GameOver scene, and 3 hands control to the bike
 * and disables this script. Trigger callbacks collect batteries and four bike items, save
 * collected omake entries to PlayerPrefs, and choose a music zone in Smode, which BGM reads each
 * unpaused frame. OnGUI draws the item, power and battery display and, once all four items and
 * exit are set, switches mode to 3.
 */
using UnityEngine;

[System.Serializable]
public class playerControl : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared by every instance. The P key toggles it in Update. While it is true,
    /// movement, power drain and the b_time countdown are skipped.
    /// </summary>
    [System.NonSerialized]
    public static bool pause;
    public int mode;
    public bool death;

    public GameObject PL;
    public GameObject CAM;
    public GameObject Emp;

    /// <summary>
    /// One flag per collectable, indexed by the collected object's name parsed as an integer, and
    /// saved as the OMAKE PlayerPrefs string.
    /// </summary>
    public bool[] omakeFlag;
    /// <summary>
    /// Rebuilds the 13 flags from the saved OMAKE string, one character each, where '0' means false
    /// and any other character true. It then fills power to 120, resets the counters, enters mode 1
    /// and starts looping the forest music. SH and SW hold half the screen height and width in
    /// pixels, and the GUI layout is built from them.
    /// </summary>
    public virtual void Start () {
    omakeFlag = new bool[13];
    string omakeData = PlayerPrefs.GetString("OMAKE");
    for (int i = 0; i < 13; i++){
    if(omakeData[i] == '0'){
    omakeFlag[i] = false;
    }else{
    omakeFlag[i] = true;
    }
    }  
 
 

        powerMAX = 120;
        power = powerMAX;
        battery = 0;
        TIME = 0;
        mode = 1;
        stepTime = 0.3f;
        SH = Screen.height/2;
        SW = Screen.width/2;

        GetComponent<AudioSource>().clip = BGM_forest;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();        
    }
    

    public GameObject enemy_face;
    public bool faceFlag;

    public GameObject enemy_man;
    public bool manFlag;

    public GameObject enemy_oni;
    public bool oniFlag;

    public GameObject enemy_tonnel;
    public bool tonnelFlag;

    public GameObject enemy_dog_human;
    public bool dogHumanFlag;

    public GameObject bike;
    public GameObject bikeObj;
    

    /// <summary>
    /// Seconds of light left on the current battery. Update subtracts one per elapsed second. At
    /// zero it either uses a spare from battery and refills to powerMAX, or, with no spare, starts
    /// the death sequence.
    /// </summary>
    public int power;
    public int powerMAX;
    public int battery;

    public float speed;
    public float rot_speed;
    public float gravity;

    public float x;
    public float y;

    public int SH;
    public int SW;

    /// <summary>
    /// timer counts up while there is forward or back input, and a footstep plays each time it
    /// reaches stepTime. In mode 4 it is reused as the shrinking size counter for the face image.
    /// </summary>
    public float stepTime;
    public float timer;
    public string floorType;

    public float TIME;
    /// <summary>
    /// Reused in each phase: the one-second power tick in mode 1, the 22-second delay after death,
    /// and the delays in modes 3 and 4.
    /// </summary>
    public float time;
    /// <summary>
    /// Seconds the bike status text stays on screen. Touching the bike sets it to 6, and Update
    /// counts it down to zero.
    /// </summary>
    public float b_time;

    public bool oil;
    public bool gasoline;
    public bool plug;
    public bool tire;

    public bool exit;

    public AudioClip SE_conc;
    public AudioClip SE_glass;
    public AudioClip SE_wood;
    public AudioClip SE_get_battery;
    public AudioClip SE_get_item;
    public AudioClip SE_door1;
    public AudioClip SE_door_plug1;
    public AudioClip SE_door_locker;

    public AudioClip BGM_forest;
    public AudioClip BGM_cave;
    public AudioClip BGM_waterLand;
    public AudioClip SE_omake;
 
    public float volume;
    /// <summary>
    /// Music zone, set when leaving sensors and read by BGM: 0 forest, 1 forest fading with z, 2
    /// cave, 3 forest fading with z, 4 water land.
    /// </summary>
    public int Smode;

    //*****gui*****
    public GUIStyle moji;
    public Texture batteryTex;
    public Texture faceTex;
    public Texture itemsTex;
    public Texture checkTex;
    //*****gui*****
    
    private Vector3 moveDirection;
    private bool moveforward;
    /// <summary>
    /// Joystick axes copied in by StartMoveForward. A nonzero value replaces the keyboard axis in
    /// Update.
    /// </summary>
    private float mobileVertical;
    private float mobileHorizontal;


    private float verticalInput;
    private float horizontalInput;
    private bool rotatingD;
    private bool rotatingA;
    public FixedJoystick joystick;
    
    public virtual void Update () {
        if(pause == false){
            if(Input.GetKeyDown(KeyCode.P)){
            pause = true;}
        BGM();

        if(mode == 1){
            // The joystick is read before the keyboard axes, so this frame's stick value overrides
            // them below.
            StartMoveForward(); // dual analog
            TIME += Time.deltaTime;
            CharacterController controller = GetComponent<CharacterController>();
            // Direction is rebuilt only on the ground. In the air the previous horizontal motion
            // carries on and only gravity changes it.
            if(controller.isGrounded){
                //input
                verticalInput = Input.GetAxis("Vertical");
                horizontalInput = Input.GetAxis("Horizontal");
                if(mobileVertical != 0){
                verticalInput = mobileVertical;
                }
                if(mobileHorizontal != 0){
                horizontalInput = mobileHorizontal;
                }
                moveDirection = new Vector3(horizontalInput, 0, verticalInput); 
                // Converts local input to world axes so forward follows the player's facing, then
                // scales it to speed units per second.
                moveDirection = transform.TransformDirection(moveDirection);
                moveDirection *= speed;
            }
            // Only forward/back input advances the footstep timer, so pure strafing plays no
            // steps.
            if(verticalInput != 0){
                timer += Time.deltaTime;
                if(timer >= stepTime){timer = 0;SE(floorType);}
            }
            // Holding A ramps rot_speed down at 6 per second toward -2, first snapping any
            // positive value to zero so reversing is immediate; D mirrors this upward. Both held
            // cancels to zero. Neither held decays it by 20% per frame, so 2 becomes 1.6, then
            // 1.28.
            if(rotatingA && rot_speed>-2){
                if(rot_speed > 0){rot_speed = 0;}
                rot_speed -= 6*Time.deltaTime;
            }
            if(rotatingD && rot_speed<2){
                if(rot_speed < 0){rot_speed = 0;}
                rot_speed += 6*Time.deltaTime;
            }
            if(rotatingA && rotatingD){
                rot_speed = 0;
            }
            if(!rotatingA && !rotatingD){
                rot_speed *= 0.8f;
            }
            // rot_speed is applied as degrees per frame about the local z axis.
            transform.Rotate(0, 0, rot_speed); 
            // Gravity accumulates into the vertical speed. A grounded frame rebuilds moveDirection
            // from input, which discards the accumulated fall.
            moveDirection.y -= gravity * Time.deltaTime;
            // Falling below y -24 moves the player to y 38 with vertical speed cleared. The return
            // skips the move, the power drain, the b_time countdown and the mode checks for this
            // frame.
            if(transform.position.y < -24){
                Vector3 pos = transform.position;
                pos.y = 38;
                transform.position = pos;
                moveDirection.y = 0;
                return;
            }   else{
            controller.Move(moveDirection * Time.deltaTime);
            time += Time.deltaTime;
                // power
                if(death == false){
                    // Drains one power per second while alive. time is reset to 0 rather than
                    // reduced, so leftover fractions are dropped.
                    if(time >= 1){
                        power--;time = 0;
                    }
                    // On empty power, a spare battery refills power to powerMAX. Without one, mode
                    // 2 lets the block below turn the light off and set death in this same frame.
                    if(power == 0){
                        if(battery != 0){
                            battery--;
                            power = powerMAX;
                            time = 0;
                        }
                        else{
                            mode = 2;
                            time = 0;
                        }            
                    }
                }else{
                    // After 22 seconds dead, mode 4 begins, and timer starts at the full screen
                    // height (SH*2) for the face animation.
                    if(time >= 22){
                        mode = 4;time = 0;
                        timer = SH*2;
                    }
                }
            }
        }

        if(b_time > 0){
            b_time -= Time.deltaTime;
        }else{
            b_time = 0;
        }
        }
         else if(Input.GetKeyDown(KeyCode.P)){ 
         pause = false;}
        // These mode checks sit outside the pause test, so they still run while paused.
        if(mode == 2){
            PL.GetComponent<Light>().enabled = false;
            mode = 1;
            death = true;
        }
        if(mode == 4){
            time += Time.deltaTime;
            // timer falls by one screen height every 0.5 s. Over the 0.8 s before GameOver loads,
            // SH 300 takes it from 600 to about -360.
            timer -=SH*2 * (Time.deltaTime/0.5f);
            if(time >= 0.8f){
                Application.LoadLevel("GameOver");
            }
        }

        if(mode == 3){
            time += Time.deltaTime;
            // After one second the bike is activated and started, the tunnel wall and two enemies
            // are removed, culling switches to bike mode and this camera is turned off. The player
            // is then raised and the bike lowered. Disabling the script stops Update entirely.
            if(time >= 1){
                bike.SetActive(true);
                bike.SendMessage("On");
                Destroy(GameObject.Find("invisibleWall_tonnelA"));
                Destroy(enemy_face);
                Destroy(enemy_oni);
                oniFlag = false;faceFlag = false;

                GetComponent<culling>().bikemode = true;
                CAM.GetComponent<Camera>().enabled = false;
                mode = 0;
                Vector3 pos = transform.position;
                pos.y = 6.0f;
                transform.position = pos;
                Vector3 bikePos = bikeObj.transform.position;
                bikePos.y = -2.0f;
                bikeObj.transform.position = bikePos;
                GetComponent<AudioSource>().Stop();
                enabled = false;
            }
        }
    
    }

    /// <summary>
    /// Plays a one-shot clip chosen by name, each at its own volume. Unrecognised names play
    /// nothing.
    /// </summary>
    public virtual void SE(string name){
        switch(name){
            case "SE_conc":
                GetComponent<AudioSource>().PlayOneShot(SE_conc,0.2f);
            break;
            case "SE_wood":
                GetComponent<AudioSource>().PlayOneShot(SE_wood,0.4f);
            break;
            case "SE_glass":
                GetComponent<AudioSource>().PlayOneShot(SE_glass,0.2f);
            break;

            case "SE_get_battery":
                GetComponent<AudioSource>().PlayOneShot(SE_get_battery,0.5f);
            break;
            case "SE_get_item":
                GetComponent<AudioSource>().PlayOneShot(SE_get_item,0.5f);
            break;
            
            case "SE_door1":
                GetComponent<AudioSource>().PlayOneShot(SE_door1,0.8f);
            break;
            case "SE_door_plug1":
                GetComponent<AudioSource>().PlayOneShot(SE_door_plug1,0.4f);
            break;
            case "SE_door_locker":
                // The locker door plays its own clip at a lower volume.
                GetComponent<AudioSource>().PlayOneShot(SE_door_locker,0.6f);
            break;

            default :break;
        }

    }

    /// <summary>
    /// Stores the floor sound name that Update's footstep timer passes to SE.
    /// </summary>
    public virtual void COL(string name){
        floorType = name;
    }
   
    /// <summary>
    /// Branches on the other collider's tag. Items are further matched by exact object name,
    /// including the cloned battery.
    /// </summary>
    public virtual void OnTriggerEnter(Collider col){
        switch(col.tag){
                    case "item":{
                // A battery adds a spare. If the player is dead, it revives them with the light on
                // and power 1, so within a second power reaches 0 and the battery just collected
                // is used to refill to powerMAX.
                if(col.gameObject.name == "item_battery" || col.gameObject.name == "item_battery(Clone)"){
                    battery++;
                    if(death){
                        death = false;
                        PL.GetComponent<Light>().enabled = true;
                        power = 1; 
                    }
                    Destroy(col.gameObject);
                    SE("SE_get_battery");
                }
                if(col.gameObject.name == "item_plug"){
                    plug = true;
                    Destroy(col.gameObject);
                    // Taking the plug or the oil tells enemy_face to reposition, naming the item.
                    // The tire and the gasoline wake the dog-human and oni enemies instead.
                    enemy_face.SendMessage("SetPos","plug");
                    SE("SE_get_item");
                }
                if(col.gameObject.name == "item_tire"){
                    tire = true;
                    Destroy(col.gameObject);
                    SE("SE_get_item");
                    enemy_dog_human.SendMessage("On");
                }
                if(col.gameObject.name == "item_OIL"){
                    oil = true;
                    Destroy(col.gameObject);
                    enemy_face.SendMessage("SetPos","oil");
                    SE("SE_get_item");
                }
                if(col.gameObject.name == "item_gasoline"){
                    gasoline = true;
                    Destroy(col.gameObject);
                    enemy_oni.SendMessage("On");
                    SE("SE_get_item");
                }
                    break;
            }
            case "bike":
                // Shows the bike status text for 6 seconds. OnGUI may start mode 3 from it.
                b_time = 6.0f;
                break;
            case "door":col.gameObject.SendMessage("Open");break;
            case "omake":{
                // The object's name is parsed as its index, then all 13 flags are written back as
                // characters, so flags 0 and 2 set give 1010000000000.
                int value = UnityScript.Lang.UnityBuiltins.parseInt(col.gameObject.name);
                omakeFlag[value] = true;
                string omakeData = null;
                for(int i = 0; i < 13; i++){
                    omakeData += (omakeFlag[i])?"1":"0";
                }
                PlayerPrefs.SetString("OMAKE",omakeData);
                Debug.Log(PlayerPrefs.GetString("OMAKE"));
                Destroy(col.gameObject);
                GetComponent<AudioSource>().PlayOneShot(SE_omake);
                break;
            }
        }
        
        
    }

    /// <summary>
    /// Each sensor picks the music zone from the side of a fixed coordinate the player leaves on.
    /// Leaving Maize_In_Out at z -50 gives 0; at z -60 it gives 1.
    /// </summary>
    public virtual void OnTriggerExit(Collider c){
        if(c.tag == "sensor"){
            switch(c.gameObject.name){
                case "Maize_In_Out":
                if(transform.position.z > -57 ){
                    Smode = 0;
                }else{
                    Smode = 1;
                }
                break;
                case "Maize_Sound_In":
                if(transform.position.z > -68){
                    Smode = 1;
                }else{
                    Smode = 2;
                }
                break;
                case "Water_In_Out":
                if(transform.position.x > -54){
                    Smode = 0;
                }else{
                    Smode = 3;
                }
                break;
                case "Water_Sound_In":
                if(transform.position.z < 64){
                    Smode = 3;
                }else{
                    Smode = 4;
                }
                break;
                case "Water_Sound_Out":
                if(transform.position.x > 0.2f){
                    Smode = 0;
                }else{
                    Smode = 4;
                }
                break;
                
                case "monster_Dog_human_AddBOX":
                // The marker is used up only when the tire has been taken, dogHumanFlag is still
                // set and the enemy is more than 20 units away. Then the enemy is sent ReBoot.
                if(tire && dogHumanFlag){
                    
                    if(Vector3.Distance(transform.position,enemy_dog_human.transform.position) > 20 ){
                        enemy_dog_human.SendMessage("ReBoot");
                        Destroy(c.gameObject);
                    }
                }
                break;
                default :break;
            }
        }
        

   }

    /// <summary>
    /// The clip is swapped and restarted only when the zone's clip differs from the current one, so
    /// the track plays on across frames. Zones 0, 1 and 3 share the forest clip and differ only in
    /// volume.
    /// </summary>
    public virtual void BGM(){
        if(Smode == 0){
            if(GetComponent<AudioSource>().clip != BGM_forest){
                GetComponent<AudioSource>().clip = BGM_forest;
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().Play();
            }
            return;
        }
        if(Smode == 1){
            if(GetComponent<AudioSource>().clip != BGM_forest){
                GetComponent<AudioSource>().clip = BGM_forest;
                GetComponent<AudioSource>().Play();
            }
            // Volume fades with z between the sensor lines: z -68 gives 0, z -57 gives 1, z -62.5
            // gives 0.5.
            volume  = (68 + transform.position.z)/11;
            GetComponent<AudioSource>().volume = volume;
        }
        if(Smode == 2){
            if(GetComponent<AudioSource>().clip != BGM_cave){
                GetComponent<AudioSource>().clip = BGM_cave;
                GetComponent<AudioSource>().volume = 0.8f;
                GetComponent<AudioSource>().Play();
            }
        }
        if(Smode == 3){
            if(GetComponent<AudioSource>().clip != BGM_forest){
                GetComponent<AudioSource>().clip = BGM_forest;
                GetComponent<AudioSource>().Play();
            }
            // z 64 gives 0, z 24 gives 1, and z 44 gives 0.5.
            volume = (64 -transform.position.z)/40;
            GetComponent<AudioSource>().volume = volume;
        }
        if(Smode == 4){
            if(GetComponent<AudioSource>().clip != BGM_waterLand){
                GetComponent<AudioSource>().clip = BGM_waterLand;
                GetComponent<AudioSource>().volume = 1;
                GetComponent<AudioSource>().Play();
            }
        }
    }


    /// <summary>
    /// Maps a door name to its opening sound. Both plug doors share one clip, and other names play
    /// nothing.
    /// </summary>
    public virtual void DoorCheck(string nam){
        switch(nam){
            case "door_oil":
                SE("SE_door1");
                break;
            case "door_plugA":
                SE("SE_door_plug1");
                break;
            case "door_plugB":
                SE("SE_door_plug1");
                break;

        }
    }

    /// <summary>
    /// Item icons are quarter-width slices of itemsTex, SH*0.2 pixels square, drawn along the
    /// bottom edge. Missing items get checkTex drawn over them.
    /// </summary>
    public virtual void OnGUI(){
        if(mode == 1){
            bool[] found = {tire,gasoline,oil,plug};
            float[] iconU = {0.0f,0.25f,0.5f,0.75f};
            for(int i = 0; i < 4;i++){
                if(found[i] == true){
                    GUI.DrawTextureWithTexCoords(new Rect(10 + i*SH*0.2f, SH*1.8f, SH*0.2f,SH*0.2f),itemsTex,new Rect(iconU[i],0.0f,0.25f,1.0f));
                }
                if(found[i] == false){
                    GUI.DrawTextureWithTexCoords(new Rect(10 + i*SH*0.2f, SH*1.8f, SH*0.2f,SH*0.2f),itemsTex,new Rect(iconU[i],0.0f,0.25f,1.0f));
                    GUI.DrawTexture(new Rect(10 + i*SH*0.2f, SH*1.8f, SH*0.2f,SH*0.2f),checkTex);
                }
            }
        }
        // The current battery icon uses a quarter of batteryTex chosen by power band: below 40, 40
        // to 79, and 80 and above.
        if(power < 40){
            GUI.DrawTextureWithTexCoords(new Rect(5,5,40,40),batteryTex,new Rect(0,0.5f,0.5f,0.5f));
        }
        if(power >= 40 && power < 80){
            GUI.DrawTextureWithTexCoords(new Rect(5,5,40,40),batteryTex,new Rect(0.5f,0.5f,0.5f,0.5f));
        }
        if(power >= 80){
            GUI.DrawTextureWithTexCoords(new Rect(5,5,40,40),batteryTex,new Rect(0,0,0.5f,0.5f));
        }
        if(battery != 0){
            
            // One spare icon per battery, 32 pixels apart, starting at x 60.
            for(int j = 0;j < battery ;j++){
                 GUI.DrawTextureWithTexCoords(new Rect(60+j*32,8,32,32),batteryTex,new Rect(0.5f,0,0.5f,0.5f));
            }
        }
        // While b_time runs, one status line shows per bike item. With all four items, a closed
        // exit shows a message. An open exit switches to mode 3 and clears both timers, which ends
        // this display.
        if(b_time != 0){
            if(oil == false){GUI.Label(new Rect(5,50,300,16),"・オイルが不足している -Oil is insufficient",moji);}
            else{GUI.Label(new Rect(5,50,300,16),"・オイル充填完了！ -Oil is OK!",moji);}
            if(gasoline == false){GUI.Label(new Rect(5,70,300,16),"・ガソリンも無い... -gasoline is empty...:(",moji);}
            else{GUI.Label(new Rect(5,70,300,16),"・レギュラー満タン、入りました！ -gasoline is full!",moji);}
            if(plug == false){GUI.Label(new Rect(5,90,300,16),"・スパークプラグがイカレてる！ -spark plug is broken...",moji);}
            else{GUI.Label(new Rect(5,90,300,16),"・取換え完了！ -Replaced it!",moji);}
            if(tire == false){GUI.Label(new Rect(5,110,300,16),"・タイヤがパンクしている！！ -Tire is punctured!!taiyaha  ",moji);}
            else{GUI.Label(new Rect(5,110,300,16),"・訳の分からないタイヤと交換した -I have replaced the tire.",moji);}
            if(oil && gasoline && plug && tire){
                if(exit == false){
                // The font size is raised only for these two labels and set back to 16 afterward.
                moji.fontSize = 32;
                GUI.Label(new Rect(200,380,400,40),"まだ脱出ルートを確保していない！",moji);
                GUI.Label(new Rect(200,420,400,40),"You don't still open a fence door!",moji);
                moji.fontSize = 16;
                }else{
                    mode = 3;
                    b_time = 0;
                    time = 0;
                }
            }     
        }
        // The face grows as timer falls: its side is SH*2-timer, centred on SW, with its top at
        // timer*0.6.
        if(mode == 4){GUI.DrawTexture(new Rect(SW-(SH*2-timer)/2,timer*0.6f,SH*2-timer,SH*2-timer),faceTex);}

    }

    /// <summary>
    /// Sets exit, which OnGUI requires before switching to the bike.
    /// </summary>
    public virtual void OpenExit(){
        exit = true;
    }
    /// <summary>
    /// Clears the named enemy's flag. dogHumanFlag also gates the ReBoot in OnTriggerExit.
    /// </summary>
    public virtual void CheckEnemyFlag(string nam){
        switch(nam){
            case "oni":
                oniFlag = false;
                break;
            case "face":
                faceFlag = false;
                break;
            case "tonnel":
                tonnelFlag = false;
                break;
            case "man":
                manFlag = false;
                break;
            case "dogHuman":
                dogHumanFlag = false;
                break;

        }
    }
    //////////////////////// dual analog functions /////////////////////
     public void StartMoveForward(){
    // Copies the joystick axes, zero when centred, for Update to use in place of keyboard input.
    float v = joystick.Vertical;
    float h = joystick.Horizontal;
    if(v != 0){
    mobileVertical = v;
    }else{
    mobileVertical = 0;
    }
    if(h != 0){
    
    mobileHorizontal = h;
    }else{
    mobileHorizontal = 0;
    }
    }
}
