// The scenes, built in code in place of the engine's scene files. Missing art is a blank placeholder:
// textures, clips and materials are empty named objects.
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["menu"] = Menu;
        // Registers level_1 through level_8, each built by Level with its own number.
        for (int n = 1; n <= 8; n++)
        {
            // A for loop's variable is shared by every iteration, so without this copy each lambda
            // would see the final value 9 and build level 9.
            int level = n;
            Engine.Scenes["level_" + n] = () => Level(level);
        }
    }

    /// <summary>
    /// Placeholder assets carry only a name, which is what the screen output prints.
    /// </summary>
    static Texture2D Tex(string name) => new Texture2D { name = name };
    static AudioClip Clip(string name) => new AudioClip { name = name };
    static Material Mat(string name) => new Material { name = name };

    static GameObject Obj(string name, Vector3 position, Vector3 scale, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        // The parent is set before localPosition, so the position is taken relative to the parent.
        if (parent != null) g.transform.parent = parent;
        g.transform.localPosition = position;
        g.transform.localScale = scale;
        return g;
    }

    // A visible box: a renderer and a collider.
    static GameObject Box(string name, Vector3 position, Vector3 scale, Transform parent = null)
    {
        GameObject g = Obj(name, position, scale, parent);
        g.AddComponent<Renderer>();
        g.AddComponent<BoxCollider>();
        return g;
    }

    static GUITexture Gui(string name, string texture, Rect inset, float z = 1, Transform parent = null)
    {
        // A zero scale leaves the pixelInset rectangle as the texture's only on-screen size. z
        // sets the order: the engine hands a click to the enabled texture with the highest z.
        GUITexture t = Obj(name, new Vector3(0, 0, z), Vector3.zero, parent).AddComponent<GUITexture>();
        t.texture = Tex(texture);
        t.pixelInset = inset;
        return t;
    }

    static GUITexture FullScreen(string name, float z, Transform parent = null) => Gui(name, name, new Rect(0, 0, 960, 640), z, parent);

    static GUITexture[] Doors()
    {
        // The top and bottom halves of the 960×640 screen at z 5, both hidden at first.
        GUITexture top = Gui("top door", "door_top", new Rect(0, 320, 960, 320), 5);
        GUITexture bottom = Gui("bottom door", "door_bottom", new Rect(0, 0, 960, 320), 5);
        top.enabled = bottom.enabled = false;
        return new[] { top, bottom };
    }

    static void Help()
    {
        Help help = Gui("Help", "help_normal", new Rect(20, 560, 64, 64)).gameObject.AddComponent<Help>();
        // The texture already on the button is kept as the normal image, so the glow image can be
        // swapped back.
        help.texture_helpNormal = (Texture2D)help.guiTexture.texture;
        help.texture_helpGlow = Tex("help_glow");
        help.sfx_btn = Clip("click");
        help.gameObject.AddComponent<AudioSource>();
    }

    static void Menu()
    {
        GUITexture[] doors = Doors();
        MainMenu menu = Gui("Play", "play_normal", new Rect(380, 280, 200, 90)).gameObject.AddComponent<MainMenu>();
        menu.texture_playNormal = (Texture2D)menu.guiTexture.texture;
        menu.texture_playGlow = Tex("play_glow");
        // At z 6 the load screen sits above the doors and starts hidden.
        menu.loadScreen = FullScreen("load screen", 6);
        menu.loadScreen.enabled = false;
        menu.gui_topDoor = doors[0];
        menu.gui_buttomDoor = doors[1];
        menu.sfx_btn = Clip("click");

        MusicPlayingScript music = new GameObject("MusicPlayingScript").AddComponent<MusicPlayingScript>();
        music.bgMusic = Clip("menu_music");
        music.buttonSound = Clip("button");
        music.cashSpentSound = Clip("cash");

        MusicPlayer player = new GameObject("MusicPlayer").AddComponent<MusicPlayer>();
        player.bgMusic = Clip("game_music");
        player.sound_Shoot = Clip("shoot");
        player.sound_metal1 = Clip("metal1");
        player.sound_metal2 = Clip("metal2");
        player.sound_wall = Clip("wall");
        player.sound_headShot = Clip("head_shot");
        player.sound_Blast = new[] { Clip("blast1"), Clip("blast2") };

        // Every Monitor screen is a child of the Monitor object at z 0, so all of them lie below
        // the buttons and doors.
        Monitor monitor = new GameObject("Monitor").AddComponent<Monitor>();
        Transform m = monitor.transform;
        monitor.loadingBg = FullScreen("loadingBg", 0, m).transform;
        monitor.blackBg = FullScreen("blackBg", 0, m).transform;
        monitor.responseAlert = FullScreen("responseAlert", 0, m).transform;
        monitor.responseAlert222 = FullScreen("responseAlert222", 0, m).transform;
        monitor.responseAlert333 = FullScreen("responseAlert333", 0, m).transform;
        monitor.gameplayInterface = FullScreen("gameplayInterface", 0, m).transform;
        monitor.pauseMenu = FullScreen("pauseMenu", 0, m).transform;
        monitor.gameWinMenu = FullScreen("gameWinMenu", 0, m).transform;
        monitor.gameLooseMenu = FullScreen("gameLooseMenu", 0, m).transform;
        monitor.wrongWay = FullScreen("wrongWay", 0, m).transform;
        monitor.leftFrame = Obj("left frame", Vector3.zero, Vector3.one, m).transform;
        monitor.rightFrame = Obj("right frame", Vector3.zero, Vector3.one, m).transform;

        new GameObject("LiveScript").AddComponent<LiveScript>();
        GameObject speech = new GameObject("GoogleTextToSpeech");
        speech.AddComponent<AudioSource>();
        speech.AddComponent<GoogleTextToSpeech>();
        new GameObject("LaunchAd").AddComponent<LaunchAd>();
        Gui("GameCenterButton", "leaderboards", new Rect(820, 20, 120, 60)).gameObject.AddComponent<GameCenterButton>();
        Help();
    }

    // A ground enemy (type 1 or 2) or the sniper (type 0), kept out of the scene as a prefab.
    static Transform EnemyPrefab(int type)
    {
        // Prefab names are "sniper", "enemy1" or "enemy2". The ragdoll name below is built from
        // this name.
        GameObject e = Engine.Prefab(type == 0 ? "sniper" : "enemy" + type);
        e.transform.localScale = new Vector3(1, 2, 1);
        // The 180° turn makes the enemy face -z, toward the player near z 0; enemies stand at z 14
        // and beyond.
        e.transform.localRotation = Quaternion.Euler(0, 180, 0);
        e.AddComponent<Renderer>();
        e.AddComponent<CapsuleCollider>();
        Enemy enemy = e.AddComponent<Enemy>();
        enemy.enmType = type;
        enemy.animator = e.AddComponent<Animator>();
        enemy.agent = e.AddComponent<NavMeshAgent>();
        enemy.agent.speed = 6;
        GameObject head = Box("head", new Vector3(0, 0.7f, 0), new Vector3(0.6f, 0.3f, 0.6f), e.transform);
        head.AddComponent<HeadShot>();
        // HeadParent.parent points at the enemy root, and Instantiate remaps it to each clone's
        // root. This is how SendCollisionDetails finds the Enemy to kill on a head shot.
        head.AddComponent<HeadParent>().parent = e.transform;
        enemy.gun = Obj("gun", new Vector3(-0.4f, 0.1f, 0.6f), new Vector3(0.2f, 0.1f, 0.6f), e.transform).transform;
        enemy.gun.gameObject.AddComponent<Renderer>();
        // Only type 2 gets a neck box.
        if (type == 2) enemy.neckForType2 = Box("neck", new Vector3(0, 0.52f, 0), new Vector3(0.5f, 0.05f, 0.5f), e.transform).transform;

        GameObject shot = Engine.Prefab("enemy bullet");
        shot.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        // Each enemy type gets its own bullet prefab. The trigger collider makes the engine send
        // OnTriggerEnter to PlayerHarming when the bullet overlaps something, and the Rigidbody
        // carries the velocity that Enemy.Update sets.
        shot.tag = "1";
        shot.AddComponent<Renderer>();
        shot.AddComponent<BoxCollider>().isTrigger = true;
        shot.AddComponent<Rigidbody>();
        PlayerHarming harming = shot.AddComponent<PlayerHarming>();
        harming.coverEffect = Engine.Prefab("protector effect").transform;
        harming.sound_bullet = Clip("bullet");
        enemy.bullet = shot.transform;

        GameObject body = Engine.Prefab(e.name + " ragdoll");
        body.AddComponent<BoxCollider>();
        Ragdoll ragdoll = body.AddComponent<Ragdoll>();
        ragdoll.mainPart = Box("body", Vector3.zero, new Vector3(1, 2, 1), body.transform).transform;
        ragdoll.head = Box("head", new Vector3(0, 1.4f, 0), new Vector3(0.6f, 0.6f, 0.6f), body.transform).transform;
        // The body weighs five times as much as the head, so the same push throws the head
        // further.
        ragdoll.mainPart.gameObject.AddComponent<Rigidbody>().mass = 10;
        ragdoll.head.gameObject.AddComponent<Rigidbody>().mass = 2;
        enemy.ragdoll = body.transform;

        // Only the sniper gets a laser: type 0 fires through RotateLaser rather than through
        // bullets.
        if (type == 0)
        {
            GameObject laser = Obj("laser", new Vector3(0, 0.3f, 0.6f), new Vector3(1, 0.5f, 1), e.transform);
            RotateLaser rotate = laser.AddComponent<RotateLaser>();
            rotate.parent = e.transform;
            // The chained assignment gives the line renderer the same red material that
            // RotateLaser keeps as laserRedMat.
            laser.AddComponent<LineRenderer>().material = rotate.laserRedMat = Mat("laser_red");
            rotate.laserBlueMat = Mat("laser_blue");
            rotate.laserEffect = Engine.Prefab("laser effect").transform;
            rotate.sound_SnipperShot = Clip("sniper_shot");
            GameObject round = Obj("round laser", new Vector3(0, 0, 0.5f), Vector3.one, laser.transform);
            round.AddComponent<Renderer>();
            round.AddComponent<LookToCamera>();
            rotate.roundLaser = round.transform;
        }
        return e.transform;
    }

    static void Level(int level)
    {
        // The player starts at x -3, the first cover position, which matches coverIndex's default
        // of 0.
        GameObject plr = Box("player", new Vector3(-3, 0, 0), Vector3.one);
        plr.tag = "shooterPlr";
        GamePlay game = plr.AddComponent<GamePlay>();
        game.audioSource = plr.AddComponent<AudioSource>();

        // As a child of the player, the camera moves with each cover move.
        GameObject cam = Obj("Main Camera", new Vector3(0.6f, 1.2f, -2.5f), Vector3.one, plr.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        ShooterGameCamera aim = cam.AddComponent<ShooterGameCamera>();
        cam.AddComponent<PerFrameRaycast>();

        // There are only two positions, so the player is always at one end and exactly one move
        // button is shown after each move.
        game.coverPositions = new[] { Obj("cover position 1", new Vector3(-3, 0, 0), Vector3.one).transform, Obj("cover position 2", new Vector3(3, 0, 0), Vector3.one).transform };
        game.muzzle = Obj("muzzle", new Vector3(0.3f, 0.35f, 0.7f), Vector3.one, plr.transform).transform;
        GameObject flash = Obj("muzzle flash", Vector3.zero, Vector3.one, game.muzzle);
        flash.AddComponent<Renderer>();
        flash.AddComponent<MuzzleFlashAnimate>();
        game.muzzleFlash = flash.transform;

        // The player bullet has a Rigidbody for the velocity GamePlay sets, and no trigger, unlike
        // the enemy bullet.
        GameObject bullet = Engine.Prefab("player bullet");
        bullet.tag = "1";
        bullet.transform.localScale = new Vector3(0.1f, 0.1f, 1.2f);
        bullet.AddComponent<Renderer>();
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<PlayerBulletCollision>();
        game.playerBullet = bullet.transform;

        GameObject ragdoll = Engine.Prefab("player ragdoll");
        GameObject fallen = Box("body", Vector3.zero, Vector3.one, ragdoll.transform);
        fallen.AddComponent<Rigidbody>();
        ragdoll.AddComponent<PlayerRagdoll>().target = fallen.transform;
        game.playerRagdoll = ragdoll.transform;

        foreach (float x in new[] { -3f, 3f })
        {
            // A cover block stands 1.2 units in front of each of the two player positions.
            PlayerCoverPointHealth cover = Box("player cover", new Vector3(x, -0.4f, 1.2f), new Vector3(1.6f, 1.2f, 0.4f)).AddComponent<PlayerCoverPointHealth>();
            cover.effect = Engine.Prefab("cover hit effect").transform;
            cover.smokeEffect = Engine.Prefab("cover smoke").transform;
        }
        // A long low bar in front of both covers, tagged "protector".
        Box("protector", new Vector3(0, -0.75f, 1.7f), new Vector3(8, 0.5f, 0.2f)).tag = "protector";

        FireBullets fire = Gui("FireBullets", "fire_normal", new Rect(800, 40, 120, 120)).gameObject.AddComponent<FireBullets>();
        fire.texture_rightNormal = (Texture2D)fire.guiTexture.texture;
        fire.texture_rightGlow = Tex("fire_glow");
        // FireBullets gets the camera script so it can set angleH and angleV from touch drags.
        fire.cameraRotation = aim;
        game.leftButton = Gui("LeftClick", "left", new Rect(20, 400, 100, 100));
        game.leftButton.gameObject.AddComponent<LeftClick>();
        game.rightButton = Gui("RightClick", "right", new Rect(840, 400, 100, 100));
        game.rightButton.gameObject.AddComponent<RightClick>();
        PauseGame pause = Gui("PauseGame", "pause_normal", new Rect(880, 560, 64, 64)).gameObject.AddComponent<PauseGame>();
        pause.texture_pauseNormal = (Texture2D)pause.guiTexture.texture;
        pause.texture_pauseGlow = Tex("pause_glow");
        pause.sfx_btn = Clip("click");
        game.pauseButton = pause.transform;
        ResumeTheGame resume = Gui("ResumeTheGame", "resume_normal", new Rect(380, 340, 200, 80)).gameObject.AddComponent<ResumeTheGame>();
        resume.texture_resumeNor = (Texture2D)resume.guiTexture.texture;
        resume.texture_resumeGlow = Tex("resume_glow");
        cm restart = Gui("cm", "restart_normal", new Rect(380, 240, 200, 80)).gameObject.AddComponent<cm>();
        restart.texture_resumeNor = (Texture2D)restart.guiTexture.texture;
        restart.texture_resumeGlow = Tex("restart_glow");
        // A second pair of doors made for this scene and handed to cm.
        GUITexture[] doors = Doors();
        restart.gui_topDoor = doors[0];
        restart.gui_buttomDoor = doors[1];
        Help();

        GUIText info = Obj("txt_Info", Vector3.zero, Vector3.one).AddComponent<GUIText>();
        GUITexture hint = Gui("indicator", "hint", new Rect(430, 300, 100, 60), 2);
        hint.gameObject.AddComponent<WobbleEffect>();
        // The indicator starts inactive; GamePlay activates it once through oneTimeFlag.
        hint.gameObject.SetActive(false);
        game.indicator = hint.transform;
        game.botInformation = Gui("bot information", "bot_information", new Rect(280, 170, 400, 300), 3);
        game.botInformation.enabled = false;
        // At z 10 the instruction screen lies above every other texture in the level and takes the
        // first clicks.
        FullScreen("InstructionScreen", 10).gameObject.AddComponent<InstructionScreen>();
        GUIText label = Obj("Label", Vector3.zero, Vector3.one).AddComponent<GUIText>();
        label.text = "Level " + level;
        label.pixelOffset = new Vector2(480, 320);
        label.gameObject.AddComponent<Label>();

        EnemyManager manager = new GameObject("EnemyManager").AddComponent<EnemyManager>();
        manager.level = level;
        // The enemy total grows by two per level: 6 on level 1, 20 on level 8.
        manager.totalEnm = 4 + 2 * level;
        manager.txt_Info = info;
        // Enemies appear far off at z 40 and run in to their cover points.
        manager.enmSpnPointArray = new[] { Obj("spawn point 1", new Vector3(-8, 0, 40), Vector3.one).transform, Obj("spawn point 2", new Vector3(8, 0, 40), Vector3.one).transform };
        // Four ground cover points at z 14, each with a damageable block two units in front at z
        // 12.
        float[] xs = { -4.5f, -1.5f, 1.5f, 4.5f };
        manager.enmCoverPtArray = new Transform[xs.Length];
        for (int i = 0; i < xs.Length; i++)
        {
            manager.enmCoverPtArray[i] = Obj("enemy cover point", new Vector3(xs[i], 0, 14), Vector3.one).transform;
            // The "empty" tag marks a point as free; Enemy.Die sets it back when its enemy dies.
            manager.enmCoverPtArray[i].tag = "empty";
            EnemyCoverPointHealth block = Box("enemy cover", new Vector3(xs[i], -0.5f, 12), new Vector3(1.5f, 1, 0.5f)).AddComponent<EnemyCoverPointHealth>();
            block.hitEffect = Engine.Prefab("enemy cover hit effect").transform;
            block.smokeEffect = Engine.Prefab("enemy cover smoke").transform;
        }
        // Two raised points, 6 units high, tagged "empty" like the ground points.
        manager.topEnmCoverPtArray = new[] { Obj("top cover point", new Vector3(-5, 6, 25), Vector3.one).transform, Obj("top cover point", new Vector3(5, 6, 25), Vector3.one).transform };
        foreach (Transform t in manager.topEnmCoverPtArray) t.tag = "empty";
        // The ground types 1 and 2 go in the array, and the sniper is kept apart in snipperEnemy.
        manager.enemyPrefabArray = new[] { EnemyPrefab(1), EnemyPrefab(2) };
        manager.snipperEnemy = EnemyPrefab(0);
        GameObject bot = Engine.Prefab("bot");
        bot.AddComponent<Renderer>();
        bot.AddComponent<BoxCollider>();
        bot.AddComponent<Bots>();
        manager.botsPrefabArray = new[] { bot.transform };
    }
}
