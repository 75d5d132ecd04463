// The game's scenes, built in code with the objects, names, tags and Inspector values that the
// scripts look for (the scene files themselves are not part of this code).
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Maps scene names to builders that Engine.Load runs on freshly cleared object lists. Calling
    /// this again replaces the same entries.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["title"] = () => Audio(Add<Title_main>(Obj("title", 0, 0, 0)).gameObject);
        // The game-over and ending music start while the scene is being built, before any script's
        // Start.
        Engine.scenes["GameOver"] = () => Audio(Add<gameOver>(Obj("gameOver", 0, 0, 0)).gameObject, "BGM_gameOver").Play();
        Engine.scenes["clear"] = () => Audio(Add<clear>(Obj("clear", 0, 0, 0)).gameObject);
        Engine.scenes["ending"] = () =>
        {
            getPos camera = Add<getPos>(Obj("Main Camera", 0, 0, 0, "MainCamera"));
            camera.pauseTime = 3;
            Add<Camera>(camera.gameObject);
            Audio(camera.gameObject, "BGM_endroll").Play();
        };
        Engine.scenes["stage"] = Stage;
        Engine.scenes["joystick"] = JoystickScene;
    }

    static GameObject Obj(string name, float x, float y, float z, string tag = "Untagged")
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    // Like the Inspector: every sound and picture slot holds an asset named as the slot.
    static T Add<T>(GameObject g) where T : Component, new()
    {
        // Only public fields that are still null after the script's own initialisers and are typed
        // AudioClip or Texture get filled, each with a new asset named after the field.
        T c = g.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
            if (f.GetValue(c) == null && (f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Texture)))
            {
                UnityEngine.Object asset = f.FieldType == typeof(Texture) ? new Texture() : new AudioClip();
                asset.name = f.Name;
                f.SetValue(c, asset);
            }
        return c;
    }

    static AudioSource Audio(GameObject g, string clip = null)
    {
        AudioSource a = g.AddComponent<AudioSource>();
        if (clip != null) a.clip = new AudioClip { name = clip };
        return a;
    }

    static BoxCollider Box(GameObject g, float sx, float sy, float sz, bool trigger = false)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = new Vector3(sx, sy, sz);
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>
    /// Every body is 2 high with radius 0.4. Centred on an object at y -12, it reaches down to -13,
    /// the top of the ground.
    /// </summary>
    static CharacterController Body(GameObject g)
    {
        CharacterController c = g.AddComponent<CharacterController>();
        c.radius = 0.4f;
        c.height = 2;
        return c;
    }

    /// <summary>
    /// Takes the object off Engine.objects, so frames never start or update its scripts, while the
    /// caller's reference still serves as a template.
    /// </summary>
    static GameObject Prefab(GameObject g)
    {
        Engine.objects.Remove(g);
        return g;
    }

    /// <summary>
    /// Units are screen pixels from the bottom left. Engine.Press counts a press as inside when it
    /// lies within half of sizeDelta of anchoredPosition.
    /// </summary>
    static RectTransform Area(GameObject g, float x, float y, float w, float h)
    {
        RectTransform r = g.AddComponent<RectTransform>();
        r.anchoredPosition = new Vector2(x, y);
        r.sizeDelta = new Vector2(w, h);
        return r;
    }

    /// <summary>
    /// The touch area is a full-height column from x to x + w, and the background is a 200 by 200
    /// box centred at height 160. For the stage's stick (x 0, w 512), the area is the left half of
    /// the 1024-wide screen, and a press at (356, 160) gives input ((356 - 256) / 100, 0) = (1, 0).
    /// </summary>
    static T Stick<T>(string name, float x, float w) where T : Joystick, new()
    {
        GameObject g = Obj(name, 0, 0, 0);
        Area(g, x + w / 2, 384, w, 768);
        T j = Add<T>(g);
        j.background = Area(Obj(name + "_background", 0, 0, 0), x + w / 2, 160, 200, 200);
        return j;
    }

    static void Stage()
    {
        // The ground's top is at y -13. The wood and glass floors, 0.4 thick at -13.1, rise to
        // -12.9 and differ only in position and tag.
        Box(Obj("ground", 0, -14, 0, "SE_conc"), 500, 2, 600);
        Box(Obj("floor_wood", 0, -13.1f, 8, "SE_wood"), 6, 0.4f, 4);
        Box(Obj("floor_glass", 0, -13.1f, 14, "SE_glass"), 6, 0.4f, 4);

        // The light PL is parented to this camera and, further down, the camera to the player, so
        // both move with the player.
        GameObject camera = Obj("PlayerCam", 0, -11.2f, 0, "MainCamera");
        Add<Camera>(camera);
        Add<Light>(Obj("PL", 0, -11.2f, 0)).transform.parent = camera.transform;
        FixedJoystick stick = Stick<FixedJoystick>("FixedJoystick", 0, 512);

        GameObject player = Obj("Player", 0, -12, 0, "Player");
        Body(player);
        Audio(player);
        playerControl control = Add<playerControl>(player);
        control.speed = 3;
        control.gravity = 20;
        control.moji.fontSize = 16;
        control.PL = GameObject.Find("PL");
        control.CAM = camera;
        control.joystick = stick;
        control.faceFlag = control.manFlag = control.oniFlag = control.tonnelFlag = control.dogHumanFlag = true;
        Add<floorSensor>(player).player = player;
        camera.transform.parent = player.transform;
        Add<MobileFPSController>(player).cameraTransform = camera.transform;

        // Items and their pick-up triggers, in a row east of the start.
        string[] items = { "item_battery", "item_plug", "item_tire", "item_OIL", "item_gasoline" };
        // Items stand at x 4, 8 … 20, and the 13 omake triggers, named "0" to "12", stand at x -4,
        // -7 … -40. All are 1 by 2 by 1 triggers at y -12.
        for (int i = 0; i < items.Length; i++) Box(Obj(items[i], 4 + 4 * i, -12, 0, "item"), 1, 2, 1, true);
        for (int i = 0; i < 13; i++) Box(Obj("" + i, -4 - 3 * i, -12, 0, "omake"), 1, 2, 1, true);
        Box(Obj("Maize_In_Out", 0, -12, -57, "sensor"), 8, 4, 1, true);
        Box(Obj("Maize_Sound_In", 0, -12, -68, "sensor"), 8, 4, 1, true);
        Box(Obj("Water_In_Out", -54, -12, 30, "sensor"), 1, 4, 8, true);
        Box(Obj("Water_Sound_In", -60, -12, 64, "sensor"), 8, 4, 1, true);
        Box(Obj("Water_Sound_Out", 0.2f, -12, 40, "sensor"), 1, 4, 8, true);
        Box(Obj("monster_Dog_human_AddBOX", 12, -12, 4, "sensor"), 4, 4, 1, true);

        // The enemies, each with what its script reaches for.
        AI_yoshie face = Add<AI_yoshie>(Obj("enemy_face", -30, -12, -30));
        // enemy_face gets a body but no AudioSource, and enemy_man stands at y -8 with neither.
        // The other three get a body, an AudioSource and Animation in the loop below.
        face.speed = 1.6f;
        face.gravity = 9.8f;
        Body(face.gameObject);
        Add<enemy_man>(Obj("enemy_man", 10, -8, 30));
        enemy_002Doni oni = Add<enemy_002Doni>(Obj("enemy_oni", -60, -12, 60));
        oni.speed = 2.5f;
        enemy_tonnel tonnel = Add<enemy_tonnel>(Obj("enemy_tonnel", -45, -12, 85));
        tonnel.speed = 2;
        enemy_dog_human dog = Add<enemy_dog_human>(Obj("enemy_dog_human", 12, -12, -40));
        dog.speed = 3.7f;
        foreach (Component e in new Component[] { oni, tonnel, dog })
        {
            Body(e.gameObject);
            Audio(e.gameObject);
            Add<Animation>(e.gameObject);
        }
        control.enemy_face = face.gameObject;
        control.enemy_man = GameObject.Find("enemy_man");
        control.enemy_oni = oni.gameObject;
        control.enemy_tonnel = tonnel.gameObject;
        control.enemy_dog_human = dog.gameObject;

        // The tunnel cutscene trigger is tagged door, and its camera starts disabled.
        GameObject cutscene = Obj("event_tonnel", -10, -12, 12, "door");
        Box(cutscene, 4, 4, 4, true);
        Add<event_tonnel>(cutscene).enemy = tonnel.gameObject;
        Add<Camera>(Obj("event_cam_tonnel", -45, -10, 80)).enabled = false;

        // yoshida's battery is a template kept off the object list, with the same name and tag as
        // the live item at x 4.
        GameObject battery = Prefab(Obj("item_battery", 0, 0, 0, "item"));
        Box(battery, 1, 2, 1, true);
        yoshidaAI yoshida = Add<yoshidaAI>(Obj("yoshida", -47.5f, -12, -26.4f));
        yoshida.item = battery;
        Body(yoshida.gameObject);
        // yoshida_san shares its parent's position and carries the sound and animation.
        GameObject san = Obj("yoshida_san", -47.5f, -12, -26.4f);
        san.transform.parent = yoshida.transform;
        Audio(san);
        Add<Animation>(san);
        Add<yoshida_animation>(san);

        door_program door = Add<door_program>(Obj("door", 1, -12, -1));
        // The door starts turned 90 degrees about y, the same as close_rot.
        door.transform.eulerAngles = new Vector3(0, 90, 0);
        door.open_rot = 180;
        door.close_rot = 90;
        Audio(door.gameObject);

        culling_checker checker = Add<culling_checker>(Obj("culling_checker", 0, -12, 30));
        checker.map = Obj("map", 0, -12, 30);
        checker.MAX_DIST = 20;
        Add<Bilboad>(Obj("billboard", 5, -11, 5));
        waterAnim water = Add<waterAnim>(Obj("water", -20, -13, -20));
        water.flag = true;
        water.num = 1;
        water.gameObject.AddComponent<Renderer>();
        Add<smoke>(Obj("smoke", 3, -11, 3)).LIMIT = 3;
        Add<smokeJene>(Obj("smokeJene", 3, -12, 3)).smoke = Prefab(Obj("smoke", 0, 0, 0));

        // Scenery that culling streams: one of each kind near the start and one far away.
        culling streaming = Add<culling>(player);
        streaming.flag = true;
        streaming.MAX_DIST = 30;
        string[,] kinds = { { "tree_sugi_hi", "tree" }, { "susuki", "susuki" }, { "shrubA", "shrubA" }, { "shrubB", "shrubB" },
            { "shrubC", "shrubC" }, { "shrubD", "shrubD" }, { "shrubE", "shrubE" }, { "shrubF", "shrubF" },
            { "banbooA", "BanA" }, { "banbooB", "BanB" }, { "BG_treeA", "BG_treeA" }, { "BG_treeB", "BG_treeB" } };
        // Each of the 12 kinds gets a copy near the start at x k - 6, z -5 and one far off at x
        // -100, z 3k. Then culling's fields for that kind are set by reflection: two-slot Vector3
        // and flag arrays, a Quaternion array named with Rot added for the Ban kinds, and inst_
        // plus the name holding a template. For banbooA these are BanA, BanA_flag, BanARot and
        // inst_BanA. Each must be a public field of culling, or GetField gives null and SetValue
        // throws.
        for (int k = 0; k < kinds.GetLength(0); k++)
        {
            Obj(kinds[k, 0], k - 6, -12, -5, "nearObj");
            Obj(kinds[k, 0], -100, -12, 3 * k, "nearObj");
            string field = kinds[k, 1];
            typeof(culling).GetField(field).SetValue(streaming, new Vector3[2]);
            typeof(culling).GetField(field + "_flag").SetValue(streaming, new bool[2]);
            if (field.StartsWith("Ban")) typeof(culling).GetField(field + "Rot").SetValue(streaming, new Quaternion[2]);
            typeof(culling).GetField("inst_" + field).SetValue(streaming, Prefab(Obj(kinds[k, 0], 0, 0, 0, "nearObj")));
        }

        // The way out: the bike model, its trigger, and the ride on a walled road at y 0.
        control.bikeObj = Obj("bikeObj", 24, 0.5f, 12);
        Box(Obj("bike_trigger", 24, -12, 0, "bike"), 2, 4, 2, true);
        // The road's top is at y 0, it is 4 wide about x 24, and it runs from z 10 to 230. The
        // walls' inner faces at x 22 and 26 meet its edges.
        Box(Obj("road", 24, -0.5f, 120), 4, 1, 220);
        Box(Obj("wall_left", 21.75f, 1, 120), 0.5f, 2, 220);
        Box(Obj("wall_right", 26.25f, 1, 120), 0.5f, 2, 220);
        Box(Obj("invisibleWall_tonnelA", 24, 1, 40), 4, 2, 0.5f);
        GameObject bike = Obj("bike", 24, 0.43f, 12);
        motorBike ride = Add<motorBike>(bike);
        ride.front = Obj("front", 24, 0.51f, 13.6f);
        ride.back = Obj("back", 24, 0.51f, 10.8f);
        foreach (GameObject wheel in new[] { ride.front, ride.back })
        {
            // The wheels get Rigidbodies without gravity and box colliders.
            wheel.AddComponent<Rigidbody>().useGravity = false;
            Box(wheel, 0.3f, 1, 1);
        }
        ray_hit feelers = Add<ray_hit>(ride.front);
        feelers.flag = true;
        // ray_hit, the lamp, the spot light and the bike camera all start disabled.
        feelers.enabled = false;
        ride.lamp = Obj("lamp", 24, 1, 13);
        ride.lamp.AddComponent<Light>().enabled = false;
        ride.lamp.GetComponent<Light>().intensity = 2;
        ride.spotLight = Obj("spotLight", 24, 1, 13);
        ride.spotLight.AddComponent<Light>().enabled = false;
        ride.mater = Obj("mater", 24, 1, 12);
        Add<Camera>(Obj("bike_cam", 24, 2, 9)).enabled = false;
        foreach (string child in new[] { "lamp", "spotLight", "mater", "bike_cam" }) GameObject.Find(child).transform.parent = bike.transform;
        ride.joystick = stick;
        Audio(bike, "engine").loop = true;
        // Engine.Frame starts scripts only on active objects, so motorBike does not start until a
        // script activates the bike.
        bike.SetActive(false);
        control.bike = bike;
        streaming.bike = bike;
    }

    /// <summary>
    /// Sticks 340, 344 and 340 wide at x 0, 340 and 684 cover the 1024-wide screen; only
    /// VariableJoystick drives the ball.
    /// </summary>
    static void JoystickScene()
    {
        Box(Obj("floor", 0, -1, 0), 100, 2, 100);
        GameObject ball = Obj("ball", 0, 0.5f, 0);
        Box(ball, 1, 1, 1);
        JoystickPlayerExample example = Add<JoystickPlayerExample>(ball);
        example.rb = ball.AddComponent<Rigidbody>();
        example.speed = 10;
        example.variableJoystick = Stick<VariableJoystick>("VariableJoystick", 0, 340);
        Stick<FloatingJoystick>("FloatingJoystick", 340, 344);
        Stick<DynamicJoystick>("DynamicJoystick", 684, 340);
    }
}
