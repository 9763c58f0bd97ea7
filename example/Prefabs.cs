/*
 * Create first tells 2D physics which layer pairs never collide. It then builds the prefab sets in
 * dependency order: level parts and player first, then the other prefab classes, then the services
 * whose factory table points at prefabs from all of them, then the screens. Last come the game
 * modes and the Resources assets that reference those prefabs. The public helpers are shared with
 * the other prefab classes, which call them through using static or the Prefabs prefix.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The game's prefabs and assets as the editor would save them, built in code with blank art, and
/// registered with the host where the game loads them from Resources.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// These layer numbers are shifted into masks elsewhere. For example, 1 &lt;&lt; GroundLayer is
    /// 256, and adding PlatformLayer gives 256 | 32768 = 33024.
    /// </summary>
    public const int GroundLayer = 8;
    public const int NonCollidingLayer = 9;
    public const int PlayerLayer = 10;
    public const int ClimbingLayer = 11;
    public const int EnemyLayer = 12;
    public const int PlatformLayer = 15;

    /// <summary>
    /// All of these are null until Create has run.
    /// </summary>
    public static GameObject Services, Cheats, EmptyMode, LevelMode, Player, Camera, Kid, Facemask, Checkpoint;
    public static GameObject Floor, LevelUI, PauseMenu, ScoreDisplay, FlyingTime, DeathEffect, Projectile;
    public static GameObject Menu, Intro, Outro, GameOver;
    public static AudioMixer Mixer;

    /// <summary>
    /// Builds every prefab set and registers the Resources assets; the leaderboard URLs point at leaderboardUrl.
    /// </summary>
    public static void Create(string leaderboardUrl = "http://127.0.0.1:5080/")
    {
        // Pairs are symmetric. NonCollidingLayer ignores layer 0 (Unity's Default layer), itself,
        // the player, climbing and enemy layers. A player on ClimbingLayer passes through
        // PlatformLayer.
        foreach (var (a, b) in new[] { (NonCollidingLayer, 0), (NonCollidingLayer, NonCollidingLayer), (NonCollidingLayer, PlayerLayer), (NonCollidingLayer, ClimbingLayer), (NonCollidingLayer, EnemyLayer), (ClimbingLayer, PlatformLayer) })
        {
            Physics2D.IgnoreLayerCollision(a, b);
        }
        // The mixer is created before the services and screens, which both take it as a field.
        Mixer = new AudioMixer { name = "Mixer" };
        // Level parts go first because the Kid, Projectile, ScoreDisplay and Camera made there are
        // read by the player, boss, services and game mode.
        CreateLevelParts();
        // The player must exist before WorldPrefabs.Create, which reads the Player prefab's
        // settings by reflection.
        CreatePlayer();
        EnemyPrefabs.Create();
        ItemPrefabs.Create();
        WorldPrefabs.Create();
        BossPrefabs.Create();
        LeaderboardPrefabs.Create();
        // Services come after every prefab class, since the factory table references Toss, Bubbles
        // and Virus from them.
        CreateServices(leaderboardUrl);
        CreateScreens();

        EmptyMode = Host.Prefab("EmptyGameMode", null, typeof(EmptyGameMode));
        LevelMode = Host.Prefab("LevelGameMode");
        // The player and camera prefabs, ScoreDisplay and an empty level prefab array are handed
        // to the level mode, so this runs after all of them exist.
        Add<LevelGameMode>(LevelMode, "playerPrefab", Player, "cameraPrefab", Camera, "levelPrefabs", new GameObject[0],
            "timerDuration", 100f, "gameOverScene", "GameOver", "nextScene", "Outro", "scoreDisplayerPrefab", ScoreDisplay);

        var info = ScriptableObject.CreateInstance<GameInstanceInfo>();
        info.GameInstanceTypeName = "CovidGameInstance";
        info.StartSceneName = "MainMenu";
        info.DefaultGameMode = EmptyMode;
        // Paths are relative to the Resources root. Services and Cheats are registered as instance
        // objects next to the info asset.
        Host.Asset("Core/GameInstanceInfo", info);
        Host.Asset("Core/GameInstanceObjects/Services", Services);
        Host.Asset("Core/GameInstanceObjects/Cheats", Cheats);
        foreach (string scene in new[] { "MainMenu", "Intro", "Level1", "Outro", "Leaderboard", "GameOver" })
        {
            var sceneInfo = ScriptableObject.CreateInstance<SceneInfo>();
            sceneInfo.SceneName = scene;
            // Only names starting with "Level", here just Level1, get the level mode. MainMenu,
            // Intro, Outro, Leaderboard and GameOver use the empty mode.
            sceneInfo.GameMode = scene.StartsWith("Level") ? LevelMode : EmptyMode;
            Host.Asset("Core/SceneInfos/" + scene, sceneInfo);
        }
    }

    /// <summary>
    /// Adds a component and sets its serialized fields from name/value pairs.
    /// </summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        // Fields come as pairs, so i steps by two. An odd count makes fields[i + 1] throw
        // IndexOutOfRangeException after the earlier pairs are set, and a non-string name throws
        // InvalidCastException. Calling Add(go) with no pairs just adds the component.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Host.SetField(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    /// <summary>
    /// A child prefab object with its local position and components.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] components)
    {
        GameObject child = Host.Prefab(name, parent.transform, components);
        // The position is set after creation, so it is relative to the parent passed to
        // Host.Prefab.
        child.transform.localPosition = localPosition;
        return child;
    }

    public static Sprite Art(string name)
    {
        // Each sprite is a 1 × 1 rectangle of Unity's white texture with a centred pivot, named so
        // it can be told apart.
        Sprite sprite = Sprite.Create(Texture2D.whiteTexture, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    public static Sprite[] Arts(string name, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Names get the index appended. For example, Arts("Face", 3) gives Face0, Face1 and
            // Face2.
            sprites[i] = Art(name + i);
        }
        return sprites;
    }

    public static SpriteAnimation Animation(string name, int frames, bool loop)
    {
        var animation = ScriptableObject.CreateInstance<SpriteAnimation>();
        animation.name = name;
        // Animation("BossWalk", 2, true) yields frames BossWalk0 and BossWalk1, looping.
        animation.Frames = Arts(name, frames);
        animation.Loop = loop;
        return animation;
    }

    public static AudioClip Clip(string name, float seconds)
    {
        // The clip is mono at 44100 Hz and not streamed, with seconds × 44100 samples. For
        // example, 0.5 s gives 22050 samples; the int cast truncates any fraction.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static Material Blank(string name)
    {
        // The cast chooses the Material-copying constructor overload, since a bare null would also
        // match the Shader one.
        return new Material((Material)null) { name = name };
    }

    /// <summary>
    /// A solid or trigger box; a body when bodyType is given.
    /// </summary>
    public static BoxCollider2D Box(GameObject go, Vector2 size, Vector2 offset, bool trigger = false, RigidbodyType2D? bodyType = null)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.offset = offset;
        box.isTrigger = trigger;
        // With no body type the object gets only the collider. Otherwise a Rigidbody2D of that
        // type is added with gravity scale 2, which callers such as Projectile may override
        // afterwards.
        if (bodyType != null)
        {
            var body = go.AddComponent<Rigidbody2D>();
            body.bodyType = bodyType.Value;
            body.gravityScale = 2;
        }
        return box;
    }

    /// <summary>
    /// An object that draws animated sprites.
    /// </summary>
    public static SpriteAnimator Animated(GameObject go)
    {
        go.AddComponent<SpriteRenderer>();
        // The renderer is added first, and the animator is returned so callers can pass it
        // straight into a field.
        return go.AddComponent<SpriteAnimator>();
    }

    public static TMP_Text Text(GameObject parent, string name, Vector3 localPosition)
    {
        // TextMeshProUGUI derives from TMP_Text, so the lookup finds the component just added.
        return Child(parent, name, localPosition, typeof(RectTransform), typeof(TextMeshProUGUI)).GetComponent<TMP_Text>();
    }

    private static PlayerAnimationGroup Animations(string size)
    {
        var group = new PlayerAnimationGroup();
        // Reflection visits every public field of PlayerAnimationGroup. Each gets a two-frame
        // animation named size plus field name. Only the five listed names play once; for example
        // "Small" + "Jump" gives a non-looping SmallJump.
        foreach (var field in typeof(PlayerAnimationGroup).GetFields())
        {
            bool once = field.Name is "Die" or "Growing" or "Shrinking" or "Jump" or "CrouchJump";
            field.SetValue(group, Animation(size + field.Name, 2, !once));
        }
        return group;
    }

    private static void CreatePlayer()
    {
        var settings = ScriptableObject.CreateInstance<PlayerSettings>();
        // The small and big colliders share a width. The big one is twice as tall, with its offset
        // at half its height, so both stand on the pivot.
        settings.SmallSizeColliderSize = new Vector2(0.8f, 1);
        settings.SmallSizeColliderOffset = new Vector2(0, 0.5f);
        settings.BigSizeColliderSize = new Vector2(0.8f, 2);
        settings.BigSizeColliderOffset = new Vector2(0, 1);
        settings.SpeedToSlide = 3;
        settings.NormalLayer = PlayerLayer;
        settings.ClimbingLayer = ClimbingLayer;
        // The three forms get their own animation sets under the prefixes Small, Big and Suit.
        settings.AnimationsSmall = Animations("Small");
        settings.AnimationsBig = Animations("Big");
        settings.AnimationsFireFlower = Animations("Suit");
        settings.standingPickup = Arts("StandingPickup", 3);
        settings.slidePickup = Arts("SlidePickup", 3);

        Player = Host.Prefab("Player");
        Player.layer = PlayerLayer;
        Animated(Player);
        var body = Player.AddComponent<Rigidbody2D>();
        body.gravityScale = 2;
        var capsule = Player.AddComponent<CapsuleCollider2D>();
        // The player prefab starts with the small collider size and offset from the settings.
        capsule.size = settings.SmallSizeColliderSize;
        capsule.offset = settings.SmallSizeColliderOffset;
        GameObject burst = Child(Player, "Burst", new Vector3(0, 0.5f, 0), typeof(ParticleSystem));
        GameObject splash = Child(Player, "Splash", Vector3.zero, typeof(ParticleSystem), typeof(ParticleSystemRenderer));
        // Splash's particle system and renderer feed the ParticleEffectComponent. Burst's system
        // is wired separately below as the checkpoint-trigger particles.
        Add<ParticleEffectComponent>(Player, "particleSystem", splash.GetComponent<ParticleSystem>(), "particleSystemRenderer", splash.GetComponent<ParticleSystemRenderer>());
        GameObject muzzle = Child(Player, "Muzzle", new Vector3(0.6f, 1, 0));
        GameObject aim = Child(Player, "Aim", new Vector3(1.6f, 1, 0));
        // << binds tighter than |, so this is 256 | 32768 = 33024: ground and platforms both count
        // as floor for jumping and movement.
        int ground = 1 << GroundLayer | 1 << PlatformLayer;
        // The component arguments are built before Player is added, so Player finds its components
        // already on the object.
        Add<Player>(Player,
            "jumpingComponent", Add<JumpingComponent>(Player, "jumpBaseVelocity", 9f, "jumpCd", 0.1f, "collisionLayer", (LayerMask)ground),
            "movementComponent", Add<MovementComponent>(Player, "moveMaxSpeed", 4f, "collisionLayer", (LayerMask)ground),
            "climbingComponent", Add<ClimbingComponent>(Player, "climbingSpeed", 3f, "horizontalSpeed", 1f),
            "pickupComponent", Add<PickupComponent>(Player, "offsetPickup", new Vector2(0, 1), "offsetPickupBig", new Vector2(0, 2)),
            "shootingComponent", Add<ShootingComponent>(Player, "effectToSpawn", SpawnableObjects.Player_Projectle, "spawnLocation", muzzle.transform, "direction", aim.transform, "cooldown", 0.3f, "force", 500f),
            "checkpointTriggerComponent", Add<ParticleSystemComponent>(Player, "particleSystem", burst.GetComponent<ParticleSystem>()),
            "settings", settings,
            "moveInputName", "Horizontal", "jumpInputName", "Jump", "jump2InputName", "Jump2", "verticalInputName", "Vertical", "shootingInputName", "Fire1");
    }

    private static void CreateLevelParts()
    {
        Floor = Host.Prefab("Floor");
        Floor.layer = GroundLayer;
        // The floor is 60 wide and offset down 0.5, so its top surface lies at the floor object's
        // y.
        Box(Floor, new Vector2(60, 1), new Vector2(0, -0.5f));

        Kid = Host.Prefab("Kid");
        Kid.layer = EnemyLayer;
        Animated(Kid);
        Box(Kid, new Vector2(0.8f, 1), new Vector2(0, 0), false, RigidbodyType2D.Dynamic);
        // Only the kid's MovementComponent sets moveVelocity, to -100.
        Add<Kid>(Kid, "stateMachineName", "Kid", "scoreToAdd", 10, "activationRange", 15f, "layerMask", (LayerMask)(1 << GroundLayer),
            "movementComponent", Add<MovementComponent>(Kid, "moveVelocity", -100f, "moveMaxSpeed", 1.5f),
            "an_Walk", Animation("KidWalk", 2, true), "an_Knockout", Animation("KidKnockout", 2, false),
            "an_fall", Animation("KidFall", 2, false), "an_cry", Animation("KidCry", 2, true));

        Facemask = Host.Prefab("Facemask");
        Animated(Facemask);
        // Offset by one times 0.3, the 0.6-wide trigger's bottom-left corner sits on the pivot.
        Box(Facemask, new Vector2(0.6f, 0.6f), Vector2.one * 0.3f, true);
        Add<PlayerStateChangerItem>(Facemask, "targetState", PlayerState.Facemask, "pickup", PickupObject.Mask, "scoreAmount", 5);

        Checkpoint = Host.Prefab("Checkpoint");
        // The 3-tall checkpoint trigger is offset up 1.5 so it stands on the pivot.
        Box(Checkpoint, new Vector2(1, 3), new Vector2(0, 1.5f), true);
        Child(Checkpoint, "Spray", new Vector3(0, 2, 0), typeof(ParticleSystem));
        Add<Checkpoint>(Checkpoint, "timeToAdd", 10f,
            "foregroundRenderer", Child(Checkpoint, "Foreground", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>(),
            "backgroundRenderer", Child(Checkpoint, "Background", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>(),
            "foregroundDisabled", Art("FlagDown"), "backgroundDisabled", Art("PoleDown"),
            "foregroundEnabled", Art("FlagUp"), "backgroundEnabled", Art("PoleUp"));

        Camera = Host.Prefab("Camera", null, typeof(Camera));
        Add<CameraBehaviour>(Camera, "beginSideboundDistance", 1f, "horizontalCorrectionSpeed", 3f, "verticalCorrectionSpeed", 3f,
            "leftboundLimit", 2f, "leftboundStay", -1f, "leftboundTransition", -3f,
            "rightboundLimit", -2f, "rightboundStay", 1f, "rightboundTransition", 3f, "globalMinimum", -2f);

        ScoreDisplay = Host.Prefab("ScoreDisplay");
        // The score popup destroys itself after one second through Selfdestruct.
        Add<ScoreDisplayer>(ScoreDisplay, "scoreText", Text(ScoreDisplay, "Score", Vector3.up), "biggestScale", 2f, "scaleIncreasePer10", 0.1f);
        Add<Selfdestruct>(ScoreDisplay, "destructAfterSeconds", 1f);

        FlyingTime = Host.Prefab("FlyingTime", null, typeof(RectTransform), typeof(TextMeshProUGUI));
        Add<TimeAddPopUp>(FlyingTime, "flySpeed", 100f);

        DeathEffect = Host.Prefab("DeathEffect", null, typeof(ParticleSystem));
        Add<Selfdestruct>(DeathEffect, "destructAfterSeconds", 1f);

        Projectile = Host.Prefab("Projectile");
        Animated(Projectile);
        // Box gives the projectile gravity scale 2. It is reset to 0 here through the Rigidbody2D
        // that Box added.
        Box(Projectile, new Vector2(0.3f, 0.3f), new Vector2(0, 0), false, RigidbodyType2D.Dynamic).GetComponent<Rigidbody2D>().gravityScale = 0;
        Add<PlayerProjectile>(Projectile, "destroyDelay", 2f,
            "animations", new[] { Animation("Bottle", 2, true) }, "animationsFinished", new[] { Animation("Splash", 2, false) });

        // Life is a separate root prefab that LevelUI takes as lifePrefab, not a child of LevelUI.
        GameObject life = Host.Prefab("Life", null, typeof(RectTransform), typeof(Image));
        LevelUI = Host.Prefab("LevelUI", null, typeof(RectTransform));
        GameObject header = Child(LevelUI, "TimeHeader", new Vector3(100, 1000), typeof(RectTransform), typeof(Animator), typeof(Image));
        // Only the header's Animator component is disabled; the header object stays active.
        header.GetComponent<Animator>().enabled = false;
        GameObject stopwatch = Child(LevelUI, "Stopwatch", new Vector3(200, 1000), typeof(RectTransform), typeof(Image));
        GameObject firstTime = Child(LevelUI, "FirstTime", new Vector3(960, 540), typeof(RectTransform));
        // Stopwatch and FirstTime are handed to LevelUI already inactive.
        stopwatch.SetActive(false);
        firstTime.SetActive(false);
        Add<LevelUI>(LevelUI, "timeHeader", header, "timeText", Text(header, "Time", Vector3.zero),
            "scoreText", Text(LevelUI, "Score", new Vector3(1800, 1000)),
            "livesParentTop", Child(LevelUI, "LivesTop", new Vector3(900, 1000), typeof(RectTransform)).transform,
            "livesParentBot", Child(LevelUI, "LivesBottom", new Vector3(900, 950), typeof(RectTransform)).transform,
            "lifePrefab", life, "stopwatch", stopwatch, "firstTimeObjects", firstTime);

        PauseMenu = Host.Prefab("PauseMenu", null, typeof(RectTransform));
        // The pause panel object is built by Child inline as the objectInPause argument.
        Add<PauseMenuHandler>(PauseMenu, "objectInPause", Child(PauseMenu, "PausePanel", Vector3.zero, typeof(RectTransform)),
            "pauseInputName", "Cancel", "mainMenuSceneName", "MainMenu");
    }

    private static void CreateServices(string leaderboardUrl)
    {
        Services = Host.Prefab("Services");
        Add<GameInfo>(Services, "startingLives", 3, "defaultTimerDuration", 100f, "scorePerSecLeft", 1, "scorePerHealth", 10,
            "allowDebug", true, "damagerMaterial", Blank("Damager"));
        // Every PlayableSounds value gets a half-second clip named after the value.
        var sounds = Array.ConvertAll((PlayableSounds[])Enum.GetValues(typeof(PlayableSounds)),
            s => new SoundLibrary.DefinitionInfo { Type = s, Clip = Clip(s.ToString(), 0.5f) });
        // The range slice drops the first definition, so the first PlayableSounds value has no
        // entry in the library.
        Add<SoundLibrary>(Services, "definitions", sounds[1..], "mixer", Mixer, "sfxGroup", new AudioMixerGroup { name = "SFX" });
        Add<TextLibrary>(Services, "definitions", new[]
        {
            new TextLibrary.TextBlock { Type = TextType.MainMenu_Play, GermanText = "Spielen", EnglishText = "Play" },
            new TextLibrary.TextBlock { Type = TextType.IntroContinue, GermanText = "Weiter", EnglishText = "Continue" },
            new TextLibrary.TextBlock { Type = TextType.PauseMenu_Paused, GermanText = "Pausiert", EnglishText = "Paused" },
        });
        // Both enemy projectile kinds map to the same Toss prefab.
        Add<UtilityFactory>(Services, "definitions", new[]
        {
            new UtilityFactory.DefinitionPair { Type = SpawnableObjects.Kid, Prefab = Kid },
            new UtilityFactory.DefinitionPair { Type = SpawnableObjects.Item_Facemask, Prefab = Facemask },
            new UtilityFactory.DefinitionPair { Type = SpawnableObjects.Player_Projectle, Prefab = Projectile },
            new UtilityFactory.DefinitionPair { Type = SpawnableObjects.UI_FlyingTime, Prefab = FlyingTime },
            new UtilityFactory.DefinitionPair { Type = SpawnableObjects.Death_PS, Prefab = DeathEffect },
            new UtilityFactory.DefinitionPair { Type = SpawnableObjects.Prepper_Projectile, Prefab = EnemyPrefabs.Toss },
            new UtilityFactory.DefinitionPair { Type = SpawnableObjects.Tissue_Projectile, Prefab = EnemyPrefabs.Toss },
            new UtilityFactory.DefinitionPair { Type = SpawnableObjects.BubbleEffect, Prefab = ItemPrefabs.Bubbles },
            new UtilityFactory.DefinitionPair { Type = SpawnableObjects.FlyingVirusEnemy, Prefab = BossPrefabs.Virus },
        });
        var database = Add<DatabaseComunicator>(Services);
        // The parts are concatenated with no separator, so leaderboardUrl must end in a slash. For
        // example, base plus "display" must form the display path.
        database.addScoreURL = leaderboardUrl + "addscore?";
        database.highscoreURL = leaderboardUrl + "display";
        database.getRankURL = leaderboardUrl + "rank?";
        // The AudioSource is added to Services inline and passed in as audioSource.
        Add<MusicPlayer>(Services, "audioSource", Services.AddComponent<AudioSource>(),
            "musicIntro", Clip("MusicIntro", 2), "musicLoop", Clip("MusicLoop", 4), "musicOutOfTime", Clip("MusicOutOfTime", 1),
            "musicFast", Clip("MusicFast", 3), "bossPrewarm", Clip("BossPrewarm", 2), "bossIntro", Clip("BossIntro", 2),
            "bossLoop", Clip("BossLoop", 4), "outro", Clip("Outro", 5), "killed", Clip("Killed", 1), "deathMusic", Clip("Death", 3));
        Add<SceneTransitionEffects>(Services, "closureMaterial", Blank("Curtain"), "closureDuration", 0.5f, "openDuration", 0.5f);

        Cheats = Host.Prefab("Cheats", null, typeof(CheatsGUI));
    }

    private static void CreateScreens()
    {
        Menu = Host.Prefab("Menu");
        // GetComponentInChildren(true) also searches inactive children, and it runs when PlayLabel
        // is Menu's only text. The label is thus bound to its own text; adding a text to Menu
        // earlier could change which one is found.
        Add<LocalizedText>(Text(Menu, "PlayLabel", Vector3.zero).gameObject, "text", Menu.GetComponentInChildren<TMP_Text>(true), "textType", TextType.MainMenu_Play);
        GameObject credits = Child(Menu, "Credits", Vector3.zero);
        credits.SetActive(false);
        // Quit is a plain child built inline; Credits was made inactive just before.
        Add<MainManuHandler>(Menu, "sceneToLoad", "Intro", "credits", credits, "quitObject", Child(Menu, "Quit", Vector3.zero));
        GameObject bar = Child(Menu, "SettingsBar", Vector3.zero);
        Add<SettingsBarHandler>(bar, "mixer", Mixer,
            "sfxImage", Child(bar, "SFX", Vector3.zero, typeof(Image)).GetComponent<Image>(),
            "musicImage", Child(bar, "Music", Vector3.zero, typeof(Image)).GetComponent<Image>(),
            "sfxSprites", Arts("SFXLevel", 4), "musicSprites", Arts("MusicLevel", 4),
            "germanButton", Child(bar, "German", Vector3.zero, typeof(Button)).GetComponent<Button>(),
            "englishButton", Child(bar, "English", Vector3.zero, typeof(Button)).GetComponent<Button>());

        Intro = Host.Prefab("Intro");
        // Only the intro sets startTimer. Both screens pass their Continue object as
        // cotinueButton.
        Add<IntroCutsceneHandler>(Intro, "slides", Slides(Intro), "cotinueButton", Child(Intro, "Continue", Vector3.zero, typeof(Button)),
            "sceneToLoad", "Level1", "fadeDuration", 0.2f, "startTimer", true);

        Outro = Host.Prefab("Outro", null, typeof(PlayOutroMusic));
        Add<IntroCutsceneHandler>(Outro, "slides", Slides(Outro), "cotinueButton", Child(Outro, "Continue", Vector3.zero, typeof(Button)),
            "sceneToLoad", "Leaderboard", "fadeDuration", 0.2f);
        // Independently of the slides, the outro loads Leaderboard once 30 seconds have passed.
        Add<LoadSceneAfterTime>(Outro, "SceneToLoad", "Leaderboard", "DelaybeforeLoading", 30f);

        GameOver = Host.Prefab("GameOver");
        Add<GameOverHandler>(GameOver, "sceneName", "MainMenu", "quitButton", Child(GameOver, "Quit", Vector3.zero, typeof(Button)));
    }

    /// <summary>
    /// Two slides of a screen, each a picture with a text.
    /// </summary>
    private static System.Collections.Generic.List<GameObject> Slides(GameObject screen)
    {
        // Slide0 and Slide1 are each an Image with a TMP text child, in slide order.
        var slides = new System.Collections.Generic.List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            GameObject slide = Child(screen, "Slide" + i, Vector3.zero, typeof(RectTransform), typeof(Image));
            Text(slide, "Text", Vector3.zero);
            slides.Add(slide);
        }
        return slides;
    }
}
