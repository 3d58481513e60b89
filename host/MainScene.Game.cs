/*
 * Builds the chapter and level selection screens and the car game in code. Each script is created
 * with Script, given hand-set tuning values and references, and then passed to Widgets to fill its
 * remaining fields. Screens hangs five chapter buttons and one button per level slot under
 * inactive screens and links them to the menu and framework. Game sets up the car game with its
 * enemy spawner, road miles counter, HUD screen and power drone, and Levels computes each level's
 * settings from its index. Both read shared MainScene fields such as road, dialogue, framework,
 * prefabs, menu and updateText, so those must exist first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.Build;

namespace Host
{
    partial class MainScene
    {
        void Screens()
        {
            // The screen starts inactive, so every child added below stays hidden until the screen
            // itself is shown.
            chapters = Script<ChapterScreen>("ChapterScreen", active: false);
            var c = chapters.gameObject;
            chapters.roadMove = road;
            chapters.dialogue = dialogue;
            chapters.chapter = new List<ChapterScreen.Chapter>();
            // Five chapters. Each chapter button holds a lock image, a progress slider whose
            // maximum is the number of levels in a chapter, and a progress label.
            for (int i = 1; i <= 5; i++)
            {
                var button = Button(c, "chapter" + i);
                chapters.chapter.Add(new ChapterScreen.Chapter
                {
                    chapterButton = button,
                    lockObj = Image(button.gameObject, "lock").gameObject,
                    slider = Slider(button.gameObject, "slider", Data.levelsPerChapter),
                    progressValue = Label(button.gameObject, "progressValue"),
                });
            }
            // One parent per chapter button for the shade labels below; the indexes 0 to 4 rely on
            // the loop above making exactly five chapters.
            GameObject[] shade = chapters.chapter.ConvertAll(ch => ch.chapterButton.gameObject).ToArray();
            updateText.shade1 = Label(shade[0], "shade1");
            updateText.shadeVS1 = Label(shade[0], "shadeVS1");
            updateText.shadeDialogue1 = Label(shade[0], "shadeDialogue1");
            updateText.shadeProgress1 = Label(shade[0], "shadeProgress1");
            updateText.shade2 = Label(shade[1], "shade2");
            updateText.shadeVS2 = Label(shade[1], "shadeVS2");
            updateText.shadeDialogue2 = Label(shade[1], "shadeDialogue2");
            updateText.shadeProgress2 = Label(shade[1], "shadeProgress2");
            updateText.shade3 = Label(shade[2], "shade3");
            updateText.shadeVS3 = Label(shade[2], "shadeVS3");
            updateText.shadeDialogue3 = Label(shade[2], "shadeDialogue3");
            updateText.shadeProgress3 = Label(shade[2], "shadeProgress3");
            updateText.shade4 = Label(shade[3], "shade4");
            updateText.shadeVS4 = Label(shade[3], "shadeVS4");
            updateText.shadeDialogue4 = Label(shade[3], "shadeDialogue4");
            updateText.shadeProgress4 = Label(shade[3], "shadeProgress4");
            updateText.shade5 = Label(shade[4], "shade5");
            updateText.shadeVS5 = Label(shade[4], "shadeVS5");
            updateText.shadeDialogue5 = Label(shade[4], "shadeDialogue5");
            updateText.shadeProgress5 = Label(shade[4], "shadeProgress5");
            chapters.handAnimDuration = 0.5f;
            chapters.handAnimLoops = -1;
            // The click-to-play object starts hidden, and its label and hand image are placed
            // under it so they show and hide with it.
            chapters.clickToPlayObj = Obj("clickToPlay", c, active: false);
            updateText.clickToPlay = Label(chapters.clickToPlayObj, "clickToPlay");
            chapters.handImage = Image(chapters.clickToPlayObj, "hand");
            // Runs after every hand-set field so it fills only what is still null; calling it
            // earlier would create children for clickToPlayObj and handImage that the lines above
            // then replace.
            Widgets(chapters);

            // The car and tank are children of the chapter screen, so they are active only while
            // that screen is.
            var chapterCar = Script<ChapterCarAnimation>("ChapterCar", c);
            chapterCar.carInitialPos = new Vector3(-1, -3, 0);
            chapterCar.carStartRotationAngle = 5f;
            chapterCar.carEndRotationAngle = -5f;
            chapterCar.rotateAnimDuration = 1f;
            chapterCar.noOfLoops = -1;
            chapterCar.gunMoveSpeed = 0.1f;
            chapterCar.gunMoveLength = 0.5f;
            Widgets(chapterCar);
            var chapterTank = Script<ChapterTankAnimation>("ChapterTank", c);
            chapterTank.tankIntialPos = new Vector3(1, 3, 0);
            chapterTank.tankFinalPos = new Vector3(1, 2.5f, 0);
            chapterTank.tankMoveAnimDuration = 1.5f;
            chapterTank.moveNoOfLoops = -1;
            chapterTank.tankTurretStartRotationAngle = 20f;
            chapterTank.tankTurretEndRotationAngle = -20f;
            chapterTank.rotateAnimDuration = 1f;
            chapterTank.rotationNoOfLoops = -1;
            Widgets(chapterTank);

            levels = Script<LevelScreen>("LevelScreen", active: false);
            levels.roadMove = road;
            levels.roadRightMove = roadRight;
            levels.roadLeftMove = roadLeft;
            levels.dialogue = dialogue;
            levels.chapterScreen = chapters;
            levels.frameworkManager = framework;
            levels.level = new List<LevelScreen.Level>();
            // One button per level slot within a chapter, not per level overall; each has three
            // stars that start hidden and a lock image.
            for (int i = 1; i <= Data.levelsPerChapter; i++)
            {
                var button = Button(levels.gameObject, "level" + i);
                var stars = new List<GameObject>();
                for (int k = 1; k <= 3; k++)
                    stars.Add(Image(button.gameObject, "star" + k, active: false).gameObject);
                levels.level.Add(new LevelScreen.Level { levelButton = button, lockObj = Image(button.gameObject, "lock").gameObject, fillStars = stars });
            }
            Widgets(levels);
            // The screens and the menu point at each other, so all of them must exist before these
            // references are set.
            chapters.levelScreen = levels;
            chapters.mainMenuScreen = menu;
            menu.chapterScreen = chapters;
            framework.levelScreen = levels;
        }

        void Game()
        {
            // Created inactive with the CarGame tag; the enemy parent, hold-to-play object,
            // spawner and miles counter below are its children.
            carGame = Script<CarGame>("CarGame", active: false, tag: "CarGame");
            var g = carGame.gameObject;
            carGame.roadMove = road;
            carGame.roadRightMove = roadRight;
            carGame.roadLeftMove = roadLeft;
            carGame.playerDialogue = playerDialogue;
            carGame.enemyDialogue = enemyDialogue;
            carGame.gameSpawnPoint = spawnPoints;
            carGame.particleSpawner = particles;
            carGame.playerCarPrefab = prefabs.playerCar;
            carGame.playerSpawnPosition = new Vector3(0, -7, 0);
            carGame.levelWinDelay = 1.5f;
            carGame.destroyPlayerCarOnWinDuration = 2.5f;
            carGame.destroyCarsOnLoseDuration = 1f;
            // This one transform is shared: the spawner below gets the same object as its enemy
            // parent.
            carGame.enemyParentTransform = Obj("Enemies", g).transform;
            carGame.powerTruckThreshold = 3;
            carGame.longTruckThreshold = 7;
            carGame.jeepThreshold = 5;
            carGame.megaMissileThreshold = 6;
            carGame.timeSlowDownValue = 0.25f;
            carGame.enemySpawnerDurationOnGameStart = 2f;
            carGame.holdToPlay = Obj("holdToPlay", g, active: false);
            updateText.holdToPlay = Label(carGame.holdToPlay, "holdToPlay");
            // The settings for every level are computed once here by Levels.
            carGame.levelArray = Levels();

            var spawner = carGame.enemyCarSpawner = Script<EnemyCarSpawner>("EnemyCarSpawner", g);
            spawner.spawnerRate = 2f;
            spawner.enemyCarParent = carGame.enemyParentTransform;
            spawner.enemyMegaMissilePrefab = prefabs.megaMissile;
            spawner.enemyBuggyPrefab = prefabs.buggies;
            spawner.enemyJeepPrefab = prefabs.jeeps;
            spawner.enemyLongTruckPrefab = prefabs.longTrucks;
            spawner.enemyPowerTruckPrefab = prefabs.powerTrucks;
            spawner.enemyApcPrefab = prefabs.apcs;
            spawner.enemyTankPrefab = prefabs.tanks;
            // Each of the three point sets takes five values; the boss set spans -1.2 to 1.2,
            // narrower than the -2 to 2 of the other two.
            spawner.spawnPointTransform = Points(spawner.gameObject, "spawnPoint", 6f, -2, -1, 0, 1, 2);
            spawner.megaMissileSpawnerTransform = Points(spawner.gameObject, "megaMissilePoint", 6.5f, -2, -1, 0, 1, 2);
            spawner.enemyBossTransforms = Points(spawner.gameObject, "bossPoint", 2.5f, -1.2f, -0.6f, 0, 0.6f, 1.2f);

            var miles = carGame.roadMiles = Script<RoadMiles>("RoadMiles", g);
            miles.carGame = carGame;
            miles.spawnerRate = 3f;
            miles.initialPos = new Vector3(2.6f, 6f, 0);
            miles.finalPos = new Vector3(2.6f, -6f, 0);
            // The counter starts at finalPos, not initialPos; it is a child of the car game, which
            // sits at the origin, so this is also its world position.
            miles.transform.localPosition = miles.finalPos;
            miles.rb2d = miles.gameObject.AddComponent<Rigidbody2D>();
            miles.countDownObj = Obj("countDown", g, active: false);
            miles.countDownSprite = miles.countDownObj.AddComponent<SpriteRenderer>();
            miles.countDownIndex = 3;
            miles.countDownSpeed = 0.5f;
            miles.countDownRate = 1f;
            // The single-digit and double-digit displays start hidden; the double one holds
            // separate tens and ones renderers.
            miles.singleNo = Obj("singleNo", miles.gameObject, active: false);
            miles.singleNoSprite = miles.singleNo.AddComponent<SpriteRenderer>();
            miles.doubleNo = Obj("doubleNo", miles.gameObject, active: false);
            miles.doubleNoSprite1 = Obj("tens", miles.doubleNo).AddComponent<SpriteRenderer>();
            miles.doubleNoSprite2 = Obj("ones", miles.doubleNo).AddComponent<SpriteRenderer>();
            // Both lists hold four entries, with velocities rising by 0.5 and thresholds by 8.
            miles.milesVelocityList = new List<float> { 4f, 4.5f, 5f, 5.5f };
            miles.levelThreshhold = new List<int> { 0, 8, 16, 24 };
            miles.noList = new List<Sprite>();
            // Ten sprites named 0 to 9, so each digit's value is also its index in the list.
            for (int i = 0; i < 10; i++)
                miles.noList.Add(new Sprite(i.ToString()));

            gameScreen = Script<GameScreen>("GameScreen", active: false);
            gameScreen.healthImage = new List<Image>();
            for (int i = 1; i <= 3; i++)
                gameScreen.healthImage.Add(Image(gameScreen.gameObject, "healthImage" + i));
            gameScreen.mainCamera = mainCamera;
            gameScreen.shakeDuration = 0.3f;
            gameScreen.shakeStrength = 0.1f;
            // The damage overlay starts hidden and has its own Image, apart from the health
            // images.
            gameScreen.playerDamageImageObject = Obj("playerDamage", gameScreen.gameObject, active: false);
            gameScreen.playerDamageImage = gameScreen.playerDamageImageObject.AddComponent<Image>();
            gameScreen.damageFadeDuration = 0.1f;
            gameScreen.damageScreenDuration = 0.3f;
            gameScreen.bulletDamageFadeDuration = 0.05f;
            gameScreen.bulletDamageScreenDuration = 0.15f;
            Widgets(gameScreen);
            carGame.gameScreen = gameScreen;
            carGame.frameworkManager = framework;
            gameManager.carGame = carGame;

            // The drone has no parent and starts at initialPos, the same point as the player's
            // spawn position.
            var drone = Script<PowerDrone>("PowerDrone", tag: "PlayerCarPowerDrone");
            drone.initialPos = new Vector3(0, -7, 0);
            drone.finalPos = new Vector3(0, 7, 0);
            drone.animDuration = 4f;
            drone.transform.localPosition = drone.initialPos;
            Draw(drone.gameObject, "powerDrone");
            Widgets(drone);
            // The spawner is a child of the drone, 0.5 above it, so it moves with the drone; its
            // missile parent is a separate root object, so anything placed under that parent does
            // not.
            var missiles = Script<PowerMissileSpawner>("PowerMissileSpawner", drone.gameObject);
            missiles.transform.localPosition = new Vector3(0, 0.5f, 0);
            missiles.missilePrefab = prefabs.powerMissile;
            missiles.missileParentTransform = Obj("PowerMissiles").transform;
            missiles.destroyMissileAfterSecond = 2f;
            missiles.missileVelocity = 8f;
            missiles.fireRate = 0.3f;
            Widgets(missiles);
        }

        /// <summary>
        /// 75 levels, 15 a chapter: more miles, tougher enemies and bosses further on; an APC on odd
        /// levels and a tank on even ones.
        /// </summary>
        static CarGame.LevelSettings[] Levels()
        {
            // The array length comes from Data.totalNoOfLevels, and levels are grouped by
            // Data.levelsPerChapter.
            var levels = new CarGame.LevelSettings[Data.totalNoOfLevels];
            for (int i = 0; i < levels.Length; i++)
            {
                // Both values are zero-based: with 15 levels a chapter, index 22 gives chapter 1
                // and level 7.
                int chapter = i / Data.levelsPerChapter, level = i % Data.levelsPerChapter;
                // For index 22: miles 4+7+2 = 13, enemy health 1+1+7/5 = 3, boss value 2 because
                // level 7 is odd, boss drone 1 because 7 is under 10, no mega missile because 7 is
                // under 8, and boss health 40+70+50 = 160. The last of 75 indexes gives 26 miles,
                // enemy health 7 and boss health 380.
                levels[i] = new CarGame.LevelSettings
                {
                    miles = 4 + level + 2 * chapter,
                    enemyHealth = 1 + chapter + level / 5,
                    enemyBoss = level % 2 == 0 ? 1 : 2,
                    enemyBossIndex = 0,
                    enemyBossDrone = level < 5 ? 0 : level < 10 ? 1 : 2,
                    enemyBossMegaMissile = level >= 8,
                    enemyBossHealth = 40 + 10 * level + 50 * chapter,
                };
            }
            return levels;
        }
    }
}
