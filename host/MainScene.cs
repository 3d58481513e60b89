/*
 * Builds the whole Main scene in one pass and wires the built scripts to one another. Make creates
 * the core managers, the camera and the shared Prefabs, then runs Services, Roads, Menu, Screens,
 * Game, Popups and Link in that order. Each step stores what it builds in the fields below so
 * later steps can read it. The order matters: Menu reads road, dialogue, particles and
 * spawnPoints, so Roads and Services must run first, and Services reads prefabs, which exists
 * before any step runs. The billing product list is set last, once every object exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using static Host.Build;

namespace Host
{
    /// <summary>
    /// Builds the Main scene from the game's scripts: FrameworkManager first, then the menu, the
    /// screens, the game, the popups and the prefabs, linked as the scripts expect, with plain
    /// tuning values and blank named art and sound.
    /// </summary>
    partial class MainScene
    {
        /// <summary>
        /// These fields outlast the individual steps of Make so one step can hand its objects to
        /// another; updateText, for example, collects labels from many widgets that Menu builds.
        /// </summary>
        Prefabs prefabs;
        FrameworkManager framework;
        GameManager gameManager;
        UpdateText updateText;
        AudioService audioService;
        Camera mainCamera;
        GameSpawnPoint spawnPoints;
        ParticleSpawner particles;
        PowerSpawner powerSpawner;
        CanvasPowerSpawner canvasPowers;
        Currency currency;
        DialogueScript dialogue, playerDialogue, enemyDialogue;
        HeyzapManager heyzap;
        IAPService iap;
        RoadMove road, roadRight, roadLeft;
        MainMenuScreen menu;
        MusicPlayer musicPlayer;
        MusicPlayerService musicService;
        ChapterScreen chapters;
        LevelScreen levels;
        CarGame carGame;
        GameScreen gameScreen;
        DailyRewardService daily;
        LanguagePopup languagePopup;
        ShopPopup shop;
        LoseGamePopup lose;
        WinGamePopup win;
        SpinnerPopup spinnerPopup;
        InstagramPopup instagram;
        FacebookPopup facebook;
        SharePopup share;
        RatePopup rate;
        CommonPopup common;
        Social social;
        Spinner spinner;
        ShareScreenshotScript screenshot;

        /// <summary>
        /// A new instance on every call, so no field carries over from an earlier build.
        /// </summary>
        public static void Build() => new MainScene().Make();

        void Make()
        {
            // FrameworkManager comes first because Menu later sets its language and
            // mainMenuScreen, and that step needs the object to exist.
            framework = Script<FrameworkManager>("FrameworkManager");
            gameManager = Script<GameManager>("GameManager");
            updateText = Script<UpdateText>("UpdateText");
            audioService = Script<AudioService>("AudioService");
            // The sound service gets its own AudioSource on its own object, separate from the one
            // Menu adds to the music service.
            audioService.sfxAudioSource = audioService.gameObject.AddComponent<AudioSource>();
            audioService.soundVolume = 1f;
            // A 2 s clip; the play button's listener, added at the end of Menu, plays it.
            audioService.gameStartLaugh = new AudioClip("laugh", 2f);
            // The "MainCamera" tag is the one Unity's Camera.main looks up. At z -10 the camera
            // sits in front of the z 0 positions used here, and the roads at z 1 are further back.
            mainCamera = Script<Camera>("MainCamera", tag: "MainCamera");
            mainCamera.transform.localPosition = new Vector3(0, 0, -10);
            // Constructed before Services because Services hands prefabs.cashSingle and the other
            // pickups to the power spawner; the constructor builds every shot, car, enemy, boss
            // and pickup up front.
            prefabs = new Prefabs();

            Services();
            Roads();
            Menu();
            Screens();
            Game();
            Popups();
            Link();
            // Six products, each pairing an identifier with a display price string, set after
            // every object in the scene has been built and linked.
            NPSettings.Billing.Products = new[]
            {
                new BillingProduct { ProductIdentifier = "no_ads", LocalizedPrice = "$1.99" },
                new BillingProduct { ProductIdentifier = "currency_1_pack", LocalizedPrice = "$0.99" },
                new BillingProduct { ProductIdentifier = "currency_2_pack", LocalizedPrice = "$2.99" },
                new BillingProduct { ProductIdentifier = "music_pack", LocalizedPrice = "$0.99" },
                new BillingProduct { ProductIdentifier = "mega_pack", LocalizedPrice = "$4.99" },
                new BillingProduct { ProductIdentifier = "royal_pack", LocalizedPrice = "$9.99" },
            };
        }

        /// <summary>
        /// All three dialogues share openLimit 0 and the 0.3 s open, 2.5 s stay and 0.3 s close
        /// timings; only closeLimit comes from the caller. The object starts inactive, and Widgets
        /// hands back the same DialogueScript.
        /// </summary>
        static DialogueScript Dialogue(string name, float closeLimit)
        {
            var d = Script<DialogueScript>(name, active: false);
            d.openLimit = 0f;
            d.closeLimit = closeLimit;
            d.openDuration = 0.3f;
            d.stayDuration = 2.5f;
            d.closeDuration = 0.3f;
            return Widgets(d);
        }

        /// <summary>
        /// Creates one child of parent per x value, all at the same y, named with a 1-based suffix.
        /// Example: Points(p, "roadMarker", 0f, -1.5f, -0.5f, 0.5f, 1.5f) yields roadMarker1 at
        /// (-1.5, 0) through roadMarker4 at (1.5, 0). An empty xs gives an empty list.
        /// </summary>
        static List<Transform> Points(GameObject parent, string name, float y, params float[] xs)
        {
            var points = new List<Transform>();
            for (int i = 0; i < xs.Length; i++)
                points.Add(Obj(name + (i + 1), parent, xs[i], y).transform);
            return points;
        }

        /// <summary>
        /// Builds the spawn points, the particle spawner, the power spawner with its road edges,
        /// the canvas powers, the currency display, the three dialogues and the IAPService, which
        /// shares the general dialogue.
        /// </summary>
        void Services()
        {
            spawnPoints = Script<GameSpawnPoint>("GameSpawnPoint");
            spawnPoints.mainMenuParticlePoint = Obj("mainMenuParticlePoint", spawnPoints.gameObject, 0, -1).transform;
            // The right and left points mirror each other at x 1.5 and -1.5; point1 sits at y -2
            // and point2 at y 0.
            spawnPoints.rightPoint1 = Obj("rightPoint1", spawnPoints.gameObject, 1.5f, -2).transform;
            spawnPoints.leftPoint1 = Obj("leftPoint1", spawnPoints.gameObject, -1.5f, -2).transform;
            spawnPoints.rightPoint2 = Obj("rightPoint2", spawnPoints.gameObject, 1.5f, 0).transform;
            spawnPoints.leftPoint2 = Obj("leftPoint2", spawnPoints.gameObject, -1.5f, 0).transform;

            particles = Script<ParticleSpawner>("ParticleSpawner", tag: "ParticleSpawner");
            // Its y of -3.5 matches the player car's playerCarRestPosition in Prefabs.
            particles.startLevelPoint = Obj("startLevelPoint", particles.gameObject, 0, -3.5f).transform;
            // These come from the static Prefabs.Particle, so they need no Prefabs instance.
            particles.playerYellowEmberPrefab = Prefabs.Particle("playerYellowEmber");
            particles.blueSmokeBrustPrefab = Prefabs.Particle("blueSmokeBrust");
            particles.yellowSmokeBrustPrefab = Prefabs.Particle("yellowSmokeBrust");
            particles.redSmokeBrustPrefab = Prefabs.Particle("redSmokeBrust");
            particles.greenSmokeBrustPrefab = Prefabs.Particle("greenSmokeBrust");
            particles.blueEmberPrefab = Prefabs.Particle("blueEmber");
            particles.yellowEmberPrefab = Prefabs.Particle("yellowEmber");
            particles.smallBlueBlastPrefab = Prefabs.Particle("smallBlueBlast");
            particles.smallYellowBlastPrefab = Prefabs.Particle("smallYellowBlast");
            particles.bigBlueBlastPrefab = Prefabs.Particle("bigBlueBlast");
            particles.bigYellowBlastPrefab = Prefabs.Particle("bigYellowBlast");
            particles.plasmaBlastPrefab = Prefabs.Particle("plasmaBlast");

            powerSpawner = Script<PowerSpawner>("PowerSpawner", tag: "PowerSpawner");
            // Five spawn points at y 6, from x -2 to 2 one unit apart; the four road markers at y
            // 0 fall halfway between them, from -1.5 to 1.5.
            powerSpawner.spawnPointsTransform = Points(powerSpawner.gameObject, "spawnPoint", 6f, -2, -1, 0, 1, 2);
            powerSpawner.roadMarkersTransform = Points(powerSpawner.gameObject, "roadMarker", 0f, -1.5f, -0.5f, 0.5f, 1.5f);
            // The pickups come from the Prefabs instance made in Make, which is why that instance
            // must exist before Services runs.
            powerSpawner.cashSinglePrefab = prefabs.cashSingle;
            powerSpawner.cashPowerPrefab = prefabs.cashPower;
            powerSpawner.dronePowerPrefab = prefabs.dronePower;
            powerSpawner.mediPowerPrefab = prefabs.mediPower;
            powerSpawner.superPowerPrefab = prefabs.superPower;
            // The road's edges: circles so large that their rims are straight lines on screen.
            Obj("RoadMarkerLeft", powerSpawner.gameObject, -102.6f, 0, tag: "RoadMarkerLeft").AddComponent<Collider2D>().radius = 100f;
            // Centre 102.6 minus radius 100 puts this circle's rim at x 2.6, mirroring the left
            // rim at -2.6. The player car's leftLimit and rightLimit of ±2.2 lie 0.4 inside these
            // rims.
            Obj("RoadMarkerRight", powerSpawner.gameObject, 102.6f, 0, tag: "RoadMarkerRight").AddComponent<Collider2D>().radius = 100f;
            // Centre -106.5 plus radius 100 puts this circle's top rim at y -6.5.
            Obj("RoadMarkerBottom", powerSpawner.gameObject, 0, -106.5f, tag: "RoadMarkerBottom").AddComponent<Collider2D>().radius = 100f;

            // CanvasPowers parents its copies under canvasPowers.gameObject, so this field must be
            // set before the three calls below.
            canvasPowers = Script<CanvasPowerSpawner>("CanvasPowerSpawner");
            // Six cash copies, but only three each of the thumb and the like.
            canvasPowers.imageSingleCashPrefab = CanvasPowers("cash", 6);
            canvasPowers.facebookThumbPrefab = CanvasPowers("facebookThumb", 3);
            canvasPowers.instagramLikePrefab = CanvasPowers("instagramLike", 3);

            currency = Script<Currency>("Currency");
            // The icons shake for 1.5 s at strength 0.3, and an added amount is applied over 1 s.
            currency.iconShakeDuration = 1.5f;
            currency.iconShakeStrength = 0.3f;
            currency.currencyAddDuration = 1f;
            // Each currency group is an inactive container holding its label and its icon as
            // children.
            currency.currency1Obj = Obj("currency1Obj", currency.gameObject, active: false);
            currency.currency1 = Label(currency.currency1Obj, "currency1");
            currency.currency1IconTransform = Obj("currency1Icon", currency.currency1Obj).transform;
            currency.currency2Obj = Obj("currency2Obj", currency.gameObject, active: false);
            currency.currency2 = Label(currency.currency2Obj, "currency2");
            currency.currency2IconTransform = Obj("currency2Icon", currency.currency2Obj).transform;

            // The general dialogue goes to IAPService here, and to the menu car and the menu
            // later. playerDialogue's closeLimit is -6, the mirror of the other two.
            dialogue = Dialogue("Dialogue", 6f);
            playerDialogue = Dialogue("PlayerDialogue", -6f);
            enemyDialogue = Dialogue("EnemyDialogue", 6f);
            heyzap = Script<HeyzapManager>("HeyzapManager");
            iap = Script<IAPService>("IAPService");
            iap.dialogue = dialogue;
        }

        /// <summary>
        /// Builds count inactive CanvasPower copies named name1 to nameN, each with its own
        /// Rigidbody2D and the same three force and three torque choices; a count of 0 gives an
        /// empty list.
        /// </summary>
        List<CanvasPower> CanvasPowers(string name, int count)
        {
            var list = new List<CanvasPower>();
            for (int i = 0; i < count; i++)
            {
                var power = Script<CanvasPower>(name + (i + 1), canvasPowers.gameObject, active: false);
                power.rb2d = power.gameObject.AddComponent<Rigidbody2D>();
                power.scaleDuration = 1.5f;
                power.forceList = new List<float> { 50f, 80f, 110f };
                power.torqueList = new List<float> { 20f, 40f, 60f };
                list.Add(power);
            }
            return list;
        }

        /// <summary>
        /// Three road strips side by side at x -3, 0 and 3, all at z 1, behind the z 0 positions
        /// used elsewhere. The local Road function captures roads, so every strip is parented to
        /// the one Roads object.
        /// </summary>
        void Roads()
        {
            var roads = Obj("Roads");
            RoadMove Road(string name, float x)
            {
                var r = Script<RoadMove>(name, roads);
                r.transform.localPosition = new Vector3(x, 0, 1);
                r.quadRenderer = r.gameObject.AddComponent<Renderer>();
                r.speedForUI = 0.2f;
                // Four speeds from 0.5 to 0.8 in steps of 0.1, separate from the 0.2 speedForUI.
                r.roadSpeed = new List<float> { 0.5f, 0.6f, 0.7f, 0.8f };
                return r;
            }
            road = Road("road", 0f);
            roadRight = Road("roadRight", 3f);
            roadLeft = Road("roadLeft", -3f);
        }

        /// <summary>
        /// Builds the animated car that Menu shows. It shares dialogue, particles and spawnPoints,
        /// so Services must have run first. It enters from y -7 to the view position at y -1 in 0.8
        /// s and leaves to y 8 in 0.5 s.
        /// </summary>
        CarAnimation Car(string name, GameObject parent)
        {
            var car = Script<CarAnimation>(name, parent);
            car.dialogue = dialogue;
            car.particleSpawner = particles;
            car.gameSpawnPoint = spawnPoints;
            car.carInDuration = 0.8f;
            car.carOutDuration = 0.5f;
            car.carInitialPos = new Vector3(0, -7, 0);
            car.carViewPos = new Vector3(0, -1, 0);
            car.carFinalPos = new Vector3(0, 8, 0);
            car.carRotationAngle = -5f;
            car.rotateAnimDuration = 1f;
            // -1, the same value this build gives handAnimLoops, textLoopNo and glowAnimLoops.
            car.noOfLoops = -1;
            // The weapons and the vinyl are children of body rather than of the car root, so they
            // move and rotate with the body. The side weapons sit at x ±0.35 and the front weapon
            // 0.5 up.
            car.carTransform = Obj("body", car.gameObject).transform;
            car.frontWeaponTransform = Obj("frontWeapon", car.carTransform.gameObject, 0, 0.5f).transform;
            car.rightWeaponTransform = Obj("rightWeapon", car.carTransform.gameObject, 0.35f, 0).transform;
            car.leftWeaponTransform = Obj("leftWeapon", car.carTransform.gameObject, -0.35f, 0).transform;
            car.gunMoveSpeed = 0.1f;
            car.gunMoveLength = 0.5f;
            // The vinyl grows from 1 to 1.3 over 0.2 s.
            car.vinylDefaultSize = 1f;
            car.vinylAnimSize = 1.3f;
            car.vinylAnimDuration = 0.2f;
            car.vinylTransform = Obj("vinyl", car.carTransform.gameObject).transform;
            return car;
        }

        /// <summary>
        /// Builds the main menu: the display car, the stat bars, the hand hints, the buttons, and
        /// the language, social, spinner and music widgets. It registers each text label with
        /// updateText as it goes, then creates the music service, hooks two button listeners, and
        /// gives the menu to FrameworkManager and GameManager.
        /// </summary>
        void Menu()
        {
            menu = Script<MainMenuScreen>("MainMenuScreen");
            var m = menu.gameObject;
            menu.roadMove = road;
            menu.roadRightMove = roadRight;
            menu.roadLeftMove = roadLeft;
            menu.carAnimation = Car("MenuCar", m);
            menu.carHealthBar = Slider(m, "carHealthBar", 10);
            menu.carFrontGunBar = Slider(m, "carFrontGunBar", 10);
            menu.carSideGunBar = Slider(m, "carSideGunBar", 10);
            menu.handAnimDuration = 0.5f;
            menu.handAnimLoops = -1;
            menu.dialogue = dialogue;
            // Each hand hint starts inactive, and the menu keeps both the Image and its
            // GameObject.
            menu.healthHandImage = Image(m, "healthHand", active: false);
            menu.healthHandImageObj = menu.healthHandImage.gameObject;
            menu.frontGunHandImage = Image(m, "frontGunHand", active: false);
            menu.frontGunHandImageObj = menu.frontGunHandImage.gameObject;
            menu.sideGunHandImage = Image(m, "sideGunHand", active: false);
            menu.sideGunHandImageObj = menu.sideGunHandImage.gameObject;
            menu.shop = Button(m, "shop");
            // The label is a child of its button: the menu holds the button, while updateText
            // holds the text inside it. The same pattern repeats for every button below.
            updateText.shop = Label(menu.shop.gameObject, "shop");
            menu.play = Button(m, "play");
            updateText.playText = Label(menu.play.gameObject, "playText");
            Widgets(menu);
            updateText.health = Label(m, "health");
            updateText.machineGun = Label(m, "machineGun");
            updateText.armGun = Label(m, "armGun");
            var weapon = Script<MainScreenWeaponAnimaton>("weaponIcon", m);
            weapon.gunMoveSpeed = 0.1f;
            weapon.gunMoveLength = 0.5f;

            var language = Script<Language>("Language", m);
            language.languageButton = Button(language.gameObject, "languageButton");
            updateText.language = Label(language.languageButton.gameObject, "language");
            // FrameworkManager reaches the language widget through this field.
            framework.language = language;

            social = Script<Social>("Social", m);
            social.social = Button(social.gameObject, "social");
            updateText.social = Label(social.social.gameObject, "social");
            social.animDuration = 0.3f;
            social.panelOpenedPosX = 0f;
            social.panelClosedPosX = -3f;
            // The panel is created at x -3, equal to panelClosedPosX, so it starts in the closed
            // position; the open position is x 0 and the move takes 0.3 s.
            var panel = Obj("panel", social.gameObject, -3f, 0);
            social.panelTransform = panel.transform;
            social.instagram = Button(panel, "instagram");
            social.facebook = Button(panel, "facebook");
            social.cameraButton = Button(panel, "cameraButton");
            social.rate = Button(panel, "rate");

            spinner = Script<Spinner>("Spinner", m);
            spinner.spinnerButton = Button(spinner.gameObject, "spinnerButton");
            updateText.fortune = Label(spinner.spinnerButton.gameObject, "fortune");
            spinner.rotateSpeed = 90f;
            Widgets(spinner);

            var moreGames = Script<MoreGames>("MoreGames", m);
            moreGames.link = "https://example.com/more-games";
            moreGames.moreGame = Button(moreGames.gameObject, "moreGame");
            updateText.moreGames = Label(moreGames.moreGame.gameObject, "moreGames");

            musicPlayer = Script<MusicPlayer>("MusicPlayer", m);
            // The name text runs from 1.5 to -1.5, a span of 3 units over 4 s, with a loop count
            // of -1.
            musicPlayer.textStartLimit = 1.5f;
            musicPlayer.textEndLimit = -1.5f;
            musicPlayer.textAnimDuration = 4f;
            musicPlayer.textLoopNo = -1;
            musicPlayer.musicNameText = Label(musicPlayer.gameObject, "musicNameText");
            musicPlayer.nameTextTransform = musicPlayer.musicNameText.transform;
            musicPlayer.playSprite = new Sprite("play");
            musicPlayer.pauseSprite = new Sprite("pause");
            // musicLock is the GameObject of an inactive image, and the buy button is placed under
            // it rather than under the player.
            musicPlayer.musicLock = Image(musicPlayer.gameObject, "musicLock", active: false).gameObject;
            musicPlayer.buyMusic = Button(musicPlayer.musicLock, "buyMusic");
            updateText.unlock = Label(musicPlayer.buyMusic.gameObject, "unlock");
            musicPlayer.repeatMusic = Obj("repeatMusic", musicPlayer.gameObject).AddComponent<Toggle>();
            updateText.repeat = Label(musicPlayer.repeatMusic.gameObject, "repeat");
            musicPlayer.glowAnimDuration = 0.5f;
            musicPlayer.glowAnimLoops = -1;
            Widgets(musicPlayer);

            musicService = Script<MusicPlayerService>("MusicPlayerService");
            musicService.musicPlayer = musicPlayer;
            // Music plays through its own AudioSource, apart from the sound service's.
            musicService.musicAudioSource = musicService.gameObject.AddComponent<AudioSource>();
            // Index-aligned with the five tracks below: false for the first two and true for the
            // other three.
            musicService.lockStatus = new[] { false, false, true, true, true };
            musicService.music = new List<MusicPlayerService.Music>();
            for (int i = 0; i < 5; i++)
                musicService.music.Add(new MusicPlayerService.Music { audioClip = new AudioClip("music_" + (i + 1), 90f + 15f * i) });
            // The player and the service each hold a reference to the other.
            musicPlayer.musicPlayerService = musicService;

            // common is not set anywhere in Menu. The lambda reads the field only when the button
            // is clicked, after Make has run all its steps.
            menu.setting.onClick.AddListener(() => common.ShowView());
            // The method group binds to audioService now, which works because Make creates that
            // service before Menu runs.
            menu.play.onClick.AddListener(audioService.PlayGameStartLaugh);
            // Both managers get the same menu instance.
            framework.mainMenuScreen = menu;
            gameManager.mainMenuScreen = menu;
        }
    }
}
