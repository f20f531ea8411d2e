/*
 * Builds each of the three scenes in code and registers the builders by scene name for
 * Engine.Load. Each builder creates named objects and assigns every script field directly. Obj
 * makes a positioned, tagged object and Add puts one component on a new object. MainMenu and
 * GamePlay both begin with Services because a load removes every object of the previous scene.
 */
using HWRWeaponSystem;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// The three scenes, built as their Inspector wires them. Objects are named after the field that
/// holds them, so that a command can name them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first Engine.Load, which looks the scene up by this exact key.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Intro"] = Intro;
        Engine.scenes["GamePlay"] = GamePlay;
    }

    /// <summary>
    /// Every object stands at height 0, at the x and z given.
    /// </summary>
    static GameObject Obj(string name, bool active = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, 0, z);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, bool active = true) where T : Component, new()
    {
        return Obj(name, active).AddComponent<T>();
    }

    static void Services()
    {
        Obj("MyIAPManager").AddComponent<MyIAPManager>();
        var sound = Add<SoundManger>("SoundManger");
        // Music and effects get separate sources on the same object, so one-shot effects do not
        // replace the music clip.
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.effectSource = sound.gameObject.AddComponent<AudioSource>();
        sound.mainMenuClip = new AudioClip { name = "MainMenuMusic" };
        sound.btnClickClip = new AudioClip { name = "BtnClick" };
        sound.playerHitedClip = new AudioClip { name = "PlayerHited" };
    }

    public static void MainMenu()
    {
        Services();
        var camera = Add<MainMenuCamera>("MainCamera");
        var menu = Add<MainMenu>("MainMenu");
        menu.mainMenu = Obj("mainMenu");
        menu.settingPannel = Obj("settingPannel", false);
        menu.lostDataPannel = Obj("lostDataPannel", false);
        menu.loadingScreen = Obj("loadingScreen", false);
        menu.loadingbar = Add<Image>("loadingbar", false);
        menu.soundBar = Add<Slider>("soundBar");
        menu.soundBar.value = 1;
        menu.systemMemory = Add<Text>("systemMemory");
        // selection and selectionPannel refer to the same shop: its script and its object.
        var shop = menu.selection = Add<ObjectSelection>("selectionPannel", false);
        menu.selectionPannel = shop.gameObject;
        shop.character = new GameObject[4];
        shop.camePosList = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // Characters stand 5 apart on x (0, 5, 10, 15) and start hidden; each camera spot
            // shares its character's x at z = -6.
            shop.character[i] = Obj("Character" + i, false, "Untagged", i * 5);
            shop.camePosList[i] = Obj("CameraSpot" + i, true, "Untagged", i * 5, -6).transform;
        }
        // Prices go by character index, so character 0 costs nothing and character 3 costs 3000.
        shop.price = new[] { 0, 1000, 2000, 3000 };
        shop.mainMenuCamera = camera;
        camera.target = shop.camePosList[0];
        shop.BtnNext = Obj("BtnNext", false);
        shop.BtnPrevious = Obj("BtnPrevious", false);
        shop.errorPannel = Obj("errorPannel", false);
        shop.buyButton = Obj("buyButton", false);
        shop.pricePannel = Obj("pricePannel", false);
        shop.priceText = Add<Text>("priceText");
        shop.selectButton = Obj("selectButton", false);
        shop.loadingPannel = Obj("loadingPannel", false);
        // Named apart from the menu's loadingbar so that each name picks one object.
        shop.loadingbar = Add<Image>("selectionLoadingbar", false);
        shop.totalCoins = Add<Text>("totalCoins");
        shop.AllCharacter = Obj("AllCharacter", false);
        shop.UnloackAllbutton = Obj("UnloackAllbutton");
        shop.BuyText = Add<Text>("BuyText", false);
        shop.UnlockCharacterText = Add<Text>("UnlockCharacterText", false);
    }

    public static void Intro()
    {
        var loader = Add<LevelLoader>("LevelLoader");
        loader.loagingBar = Add<Image>("loagingBar");
        loader.loadingPannel = Obj("loadingPannel", false);
        loader.timeline = Add<PlayableDirector>("timeline");
        loader.SkipButton = Obj("SkipButton");
    }

    public static void GamePlay()
    {
        Services();
        // Its OnEnable sets WeaponSystem.Pool once the load wakes the scene.
        Add<WeaponSystem>("WeaponSystem");
        Add<GamePlayStore>("GamePlayStore").moneyText = Add<Text>("moneyText");
        // The Player tag is what AICharacterControl looks up to run away from.
        var player = Obj("Player", true, "Player");
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<ThirdPersonUserControl>();
        player.AddComponent<ThirdPersonCharacter>();
        var health = player.AddComponent<HealthController>();
        health.bloodparticle = Obj("Blood", false);
        health.particlePos = player.transform;
        var arrow = player.AddComponent<ArrowManager>();
        // The arrow shows from the start, while the bag stays hidden until ArrowManager.BagOn.
        arrow.arrow = Obj("Arrow");
        arrow.bag = Obj("PizzaBag", false);

        var guid = Add<GuidController>("GuidController");
        guid.sentence = Add<Text>("sentence");
        guid.guidPannel = Obj("guidPannel", false);
        guid.mainControl = Obj("mainControl");
        guid.btnContinue = Obj("btnContinue", false);
        guid.btnSkip = Obj("btnSkip", false);
        guid.AdsCounterObj = Obj("AdsCounterObj", false);
        guid.ObjectivePanel = Obj("ObjectivePanel");

        // The car's P_Vehicle tag is how AIPassenger finds its Rigidbody to let the car move
        // again.
        var car = Obj("Car", true, "P_Vehicle", 20);
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        var parts = car.AddComponent<CarComponents>();
        parts.weaponBoxes = Obj("WeaponBoxes", false);
        parts.door2nd = Obj("Door2nd", true, "Untagged", 21, -1).transform;
        parts.sitPoint2 = Obj("Seat2", true, "Untagged", 20, -1).transform;
        parts.handleTrigger2 = Obj("HandleTrigger2", false);
        var passenger = Add<AIPassenger>("Passenger");
        // Placed 3 units along x from the rear door at (21, 0, -1).
        passenger.transform.position = new Vector3(24, 0, -1);
        // While disabled, the passenger gets no Start or Update from Engine.Frame until something
        // enables it.
        passenger.enabled = false;
        var fade = Add<FadeInFadeOut>("Fade");
        fade.fadeImage = fade.gameObject.AddComponent<Image>();
        // Fully transparent to begin with; FadeInFadeOut's target alpha also starts at 0, so the
        // screen stays clear until FadeIn.
        fade.fadeImage.color = new Color(0, 0, 0, 0);

        // Each tagged object gets a collider at the origin, so enter, stay and exit commands can
        // bring it into contact with the player or car.
        foreach (var (name, tag) in new[] { ("EnemyFist", "EnemyfightingOrgan"), ("PlayerFist", "fightingOrgan"), ("HealthBag", "healthBag"), ("Coin", "money"), ("GunShop", "GunShopingPoint") })
        {
            Obj(name, true, tag).AddComponent<SphereCollider>();
        }

        // Only Point1 starts active; the nextPoint fields chain 1 to 2 to 3 to 4 and on to the gun
        // shop.
        GuideText point1 = Point("Point1", true, guid), point2 = Point("Point2", false, guid);
        GuideText point3 = Point("Point3", false, guid), point4 = Point("Point4", false, guid);
        point1.sentenceList = new[] { "Welcome to the city.", "Take the pizza bag and drive to the passenger." };
        point1.isMoneyRecieve = true;
        point1.isPizzaShop = true;
        point1.nextPoint = new[] { point2.gameObject };
        point2.isPassengerPoint = true;
        point2.aiPassenger = passenger;
        point2.nextPoint = new[] { point3.gameObject };
        point3.isPassengerDrop = true;
        point3.isFadeScreen = true;
        point3.fadeInOut = fade;
        point3.nextPoint = new[] { point4.gameObject };
        point4.isWeaoponPickUpPoint = true;
        point4.isFadeScreen = true;
        point4.fadeInOut = fade;
        point4.isArrowHide = true;
        // GunShop must already exist, so this lookup has to stay after the loop that creates it.
        point4.nextPoint = new[] { GameObject.Find("GunShop") };
        arrow.target = point1.transform;

        for (int i = 1; i <= 3; i++)
        {
            var walker = Obj("Pedestrian" + i, true, "Untagged", i * 3, 5);
            walker.AddComponent<CapsuleCollider>();
            walker.AddComponent<NavMeshAgent>();
            walker.AddComponent<Animator>();
            walker.AddComponent<AICharacterControl>();
            walker.AddComponent<NavmeshController>();
        }
        Add<NearObjectController>("Crowd").areaCenterPoint = player.transform;
        var head = Add<LookAtHead>("Head");
        // Raised to y = 2 at z = 8, with the player as its target.
        head.transform.position = new Vector3(0, 2, 8);
        head.target = player.transform;
        Add<MoveBetweenPoints>("Mover");
    }

    static GuideText Point(string name, bool active, GuidController guid)
    {
        // x comes from the digits after "Point": Point3 gives 3 × 10 = 30, at z = 10; a name
        // without a number there makes int.Parse throw.
        var point = Obj(name, active, "Untagged", int.Parse(name.Substring(5)) * 10, 10);
        point.AddComponent<SphereCollider>();
        var guide = point.AddComponent<GuideText>();
        // The particle starts active or hidden together with its point.
        guide.particle = Obj(name + "Particle", active);
        guide.mapIcon = point.AddComponent<bl_MiniMapItem>();
        guide.guidController = guid;
        return guide;
    }
}
