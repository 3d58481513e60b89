/*
 * Drives the whole game through Launch's text commands (click, wait, hold, release) and checks
 * what it shows, prints and saves, with one test for each feature: launch and daily reward,
 * language, upgrades, chapters, play, winning and losing, shop, social links, spinner, music,
 * screenshot sharing and notifications. Every test starts a fresh game. A test that needs a later
 * launch keeps SaveFolder, opens a new Launch on it and changes saved keys with ES3.Save in
 * between. Billing answers failed until a test calls Billing.MarkProductPaid, and since that mark
 * sits in a static set, it lasts for the rest of the process. The stubbed plugins and services are
 * checked through the bracketed prefixes they print, such as [billing], [ad], [analytics], [audio]
 * and [share].
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;
using static Tests.Launch;

namespace Tests
{
    /// <summary>One test a job the game offers, driven with the host's commands.</summary>
    public class JobTests
    {
        /// <summary>
        /// Splitting on part gives one more piece than there are matches, so "a/star b/star" split
        /// on "/star" gives three pieces and a count of two.
        /// </summary>
        static int Count(string text, string part) => text.Split(part).Length - 1;

        /// <summary>
        /// Reads the Button's own interactable flag, not whether the object is shown, so a visible
        /// but disabled claim button reads false.
        /// </summary>
        static bool Interactable(string path) => Find(path).GetComponent<Button>().interactable;

        [Fact]
        public void Launch_SplashLeadsToMenu_FirstLaunchAsksLanguageAndPaysDayOne()
        {
            string folder;
            using (var game = new Launch())
            {
                folder = game.SaveFolder;
                // The splash is already gone by the time the constructor returns, and the menu,
                // language question and daily reward are all up at once, with day one's currency
                // already counted.
                Assert.DoesNotContain(Engine.Roots, root => root.name == "Splash");
                Assert.True(Shown("MainMenuScreen"));
                Assert.True(Shown("LanguagePopup"));
                Assert.True(Shown("DailyReward"));
                string screen = game.Show();
                Assert.Contains("MainMenuScreen/currency1Text: 15000", screen);
                Assert.Contains("MainMenuScreen/currency2Text: 10", screen);
            }
            // A second launch on the same folder within the day asks no language and pays nothing
            // more, so currency1 stays at 15000.
            using (var again = new Launch(folder))
            {
                Assert.True(Shown("MainMenuScreen"));
                Assert.False(Shown("LanguagePopup"));
                Assert.Contains("MainMenuScreen/currency1Text: 15000", again.Show());
            }
        }

        [Fact]
        public void DailyReward_PaysTheNextDayAfterADay_NothingWithinADay_NoPanelAfterDayFive()
        {
            string folder;
            using (var first = new Launch())
                folder = first.SaveFolder;
            // Moving the last reward time back 25 hours, just over a day, makes the next launch on
            // this folder offer day 2.
            ES3.Save("rewardTime", DateTime.UtcNow.AddHours(-25));
            using (var nextDay = new Launch(folder))
            {
                Assert.True(Shown("DailyReward"));
                // Only the current day's claim button is live: day 1 shows its tick, and day 3
                // stays disabled.
                Assert.True(Interactable("DailyReward/day2/claim"));
                Assert.False(Interactable("DailyReward/day3/claim"));
                Assert.True(Shown("DailyReward/day1/tick"));
                Assert.False(Shown("DailyReward/day2/tick"));
                Assert.Contains("[notification]", nextDay.Printed);
                // currency2 is already 15 (10 from day one plus 5) before the claim is clicked, so
                // the gift is credited when the panel opens and the click only closes it.
                Assert.Equal("15", Text("MainMenuScreen/currency2Text"));
                nextDay.Do("click DailyReward/day2/claim");
                Assert.False(Shown("DailyReward"));
            }
            // A launch straight after is within a day of the last reward: no panel, no new pay and
            // no notification printed.
            using (var sameDay = new Launch(folder))
            {
                Assert.False(Shown("DailyReward"));
                Assert.Equal("15", Text("MainMenuScreen/currency2Text"));
                Assert.DoesNotContain("[notification]", sameDay.Printed);
            }
            // With day five already given and three days passed, no panel opens and currency1 is
            // untouched, though a notification is still scheduled.
            ES3.Save("giftDayNo", 5);
            ES3.Save("rewardTime", DateTime.UtcNow.AddDays(-3));
            using (var afterDayFive = new Launch(folder))
            {
                Assert.False(Shown("DailyReward"));
                Assert.Equal("15000", Text("MainMenuScreen/currency1Text"));
                Assert.Contains("[notification]", afterDayFive.Printed);
            }
        }

        [Fact]
        public void Language_SwitchesTextsMovesTickAndIsKept()
        {
            string folder;
            using (var game = new Launch())
            {
                folder = game.SaveFolder;
                Assert.Equal("PLAY", Text("MainMenuScreen/play/playText"));
                Assert.True(Shown("LanguagePopup/englishButton/tick"));
                // Choosing French relabels the open menu at once, moves the tick and schedules a
                // notification, which prints [notification].
                string printed = game.Do("click LanguagePopup/frenchButton");
                Assert.Equal("JOUER", Text("MainMenuScreen/play/playText"));
                Assert.Equal("LA LANGUE", Text("MainMenuScreen/Language/languageButton/language"));
                Assert.True(Shown("LanguagePopup/frenchButton/tick"));
                Assert.False(Shown("LanguagePopup/englishButton/tick"));
                Assert.Contains("[notification]", printed);
                // The language is saved as its number and compared with the LocalizationLanguage
                // constant.
                Assert.Equal(LocalizationLanguage.FRENCH, (int)game.Saved("language"));
            }
            using (var again = new Launch(folder))
            {
                // The relaunch keeps French without asking again, and reopening the popup from the
                // menu's language button shows French still ticked.
                Assert.False(Shown("LanguagePopup"));
                Assert.Equal("JOUER", Text("MainMenuScreen/play/playText"));
                again.Do("click MainMenuScreen/Language/languageButton");
                Assert.True(Shown("LanguagePopup/frenchButton/tick"));
            }
        }

        [Fact]
        public void CarUpgrades_CostTheirPriceRaiseBarAndPriceAreSaved_ShopWhenShort_MaxAtTen()
        {
            string folder;
            using (var game = new Launch())
            {
                folder = game.SaveFolder;
                // The day-one reward and the language popup are closed first, so that the clicks
                // reach the menu.
                game.Do("click DailyReward/day1/claim", "click LanguagePopup/closeButton");
                // Each of the three powers costs 5000 at level 0, so the starting 15000 buys all
                // three and leaves 0. Each power then reads 1/10, its bar holds 1 and its next
                // price is 15000.
                foreach (var (upgrade, key) in new[] { ("carHealth", "carHealthPower"), ("carFrontGun", "carFrontGunPower"), ("carSideGun", "carSideGunPower") })
                {
                    int before = int.Parse(Text("MainMenuScreen/currency1Text"));
                    game.Do($"click MainMenuScreen/{upgrade}UpgradeButton");
                    Assert.Equal(before - 5000, int.Parse(Text("MainMenuScreen/currency1Text")));
                    Assert.Equal("1/10", Text($"MainMenuScreen/{upgrade}UpgradeValue"));
                    Assert.Equal(1f, Find(upgrade == "carHealth" ? "MainMenuScreen/carHealthBar" : $"MainMenuScreen/{upgrade}Bar").GetComponent<Slider>().value);
                    Assert.Equal("15000", Text($"MainMenuScreen/{upgrade}UpgradePrice"));
                    Assert.Equal(1, (int)game.Saved(key));
                }
                Assert.Equal(0, (int)game.Saved("currency1"));
                Assert.False(Shown("ShopPopup"));
                // With 0 left, the next 15000 upgrade opens the shop instead, and the level stays
                // at 1/10.
                game.Do("click MainMenuScreen/carHealthUpgradeButton");
                Assert.True(Shown("ShopPopup"));
                Assert.Equal("1/10", Text("MainMenuScreen/carHealthUpgradeValue"));
            }
            // At level 9 with 500000, one upgrade reaches 10/10 and costs 200000 (500000 −
            // 300000). The price then reads MAX and the button is disabled.
            ES3.Save("carHealthPower", 9);
            ES3.Save("currency1", 500000);
            using (var rich = new Launch(folder))
            {
                rich.Do("click MainMenuScreen/carHealthUpgradeButton");
                Assert.Equal("10/10", Text("MainMenuScreen/carHealthUpgradeValue"));
                Assert.Equal("MAX", Text("MainMenuScreen/carHealthUpgradePrice"));
                Assert.Equal(300000, (int)rich.Saved("currency1"));
                Assert.Contains("MainMenuScreen/carHealthUpgradeButton [button] (not interactable)", rich.Show());
            }
        }

        [Fact]
        public void ChaptersAndLevels_UpgradesFirst_LockedChapterAndLevelSayWhy_OpenLevelStarts()
        {
            using var game = new Launch();
            // Pressing play before any upgrade shows a dialogue instead of the chapter screen, and
            // the dialogue is gone after 3 seconds.
            game.Do("click DailyReward/day1/claim", "click LanguagePopup/closeButton", "click MainMenuScreen/play");
            Assert.Equal("UPGRADE POWERS", Text("Dialogue/text"));
            Assert.False(Shown("ChapterScreen"));
            game.Do("wait 3");
            Assert.False(Shown("Dialogue"));
            game.Ready();
            // Chapter 2 stays locked until chapter 1 is finished, and it says so instead of
            // opening its levels.
            game.Do("click MainMenuScreen/play", "click ChapterScreen/chapter2");
            Assert.Equal("COMPLETE PREVIOUS SHADE TO UNLOCK", Text("Dialogue/text"));
            Assert.False(Shown("LevelScreen"));
            game.Do("click ChapterScreen/chapter1");
            string levels = game.Show();
            // Only level 1 is open. Level 2 carries a lock picture and answers a click with a
            // dialogue.
            Assert.Contains("LevelScreen/level2/lock [picture]", levels);
            Assert.DoesNotContain("LevelScreen/level1/lock", levels);
            game.Do("click LevelScreen/level2");
            Assert.Equal("COMPLETE PREVIOUS LEVEL TO UNLOCK", Text("Dialogue/text"));
            Assert.False(Shown("CarGame"));
            // Starting level 1 logs level_start, opens the car game with its HUD and closes the
            // level list.
            string printed = game.Do("click LevelScreen/level1");
            Assert.Contains("[analytics] level_start {level: 1}", printed);
            Assert.True(Shown("CarGame"));
            Assert.True(Shown("GameScreen"));
            Assert.False(Shown("LevelScreen"));
        }

        [Fact]
        public void PlayingALevel_HoldSteersAndFires_EnemiesAreHurtKilledAndDrop_CashAndHitsShow_ReleaseSlowsTime()
        {
            using var game = new Launch();
            game.Ready();
            game.StartLevel(1, 1);
            game.Do("wait 1.5");
            var car = GameObject.FindWithTag("PlayerCar");
            // After 1.5 seconds the car sits at its start, (0, -3.5, 0).
            Assert.Equal(new Vector3(0, -3.5f, 0), car.transform.position);
            // A one-second hold with argument 300 moves the car to x -1.25, to two decimals, and
            // spawns front bullets.
            game.Do("hold 300", "wait 1");
            Assert.Equal(-1.25f, car.transform.position.x, 2);
            Assert.Contains(Engine.Roots, o => o.CompareTag("PlayerFrontBullet"));
            var enemies = Find("CarGame/Enemies").transform;
            Transform hurt = null;
            // A buggy counts as hurt once its health bar has moved left of 0 while it is below y
            // 5. The lambda stores the match in hurt.
            Assert.True(game.WaitUntil(() => (hurt = enemies.Cast<Transform>()
                .FirstOrDefault(enemy => enemy.GetComponent<EnemyBuggy>()?.healthBarTransform.localPosition.x < 0f && enemy.position.y < 5f)) != null, 20));
            Vector3 last = hurt.position;
            var seen = enemies.Cast<Transform>().First(enemy => enemy.GetComponent<EnemyBuggy>() != null && enemy.position.y < 5f).position;
            // In the three-section format, a value that rounds to zero is printed by the third
            // section, so -0.04 gives 0.0 rather than -0.0.
            Assert.Contains($"[sprite buggy] at ({seen.x:0.0;-0.0;0.0}, {seen.y:0.0;-0.0;0.0})", game.Show());
            int killsBefore = 0;
            // While the hurt buggy still exists, each check records its position and the kill
            // count. Once it is gone, last is where it died and killsBefore is the count just
            // before.
            Assert.True(game.WaitUntil(() =>
            {
                bool gone = !enemies.Cast<Transform>().Contains(hurt);
                if (!gone) (last, killsBefore) = (hurt.position, Data.totalEnemyDestroyed);
                return gone;
            }, 10));
            // Its removal is a kill: the count rose by exactly one, and a SingleCash pickup lies
            // within 0.5 of its last position.
            Assert.Equal(killsBefore + 1, Data.totalEnemyDestroyed);
            Assert.Contains(Engine.Roots, o => o.CompareTag("SingleCash") && (o.transform.position - last).magnitude < 0.5f);
            Assert.Equal(1f, Time.timeScale);
            // Releasing the hold drops time to a quarter of normal speed and shows the HOLD TO
            // PLAY prompt.
            game.Do("release", "wait 0.1");
            Assert.Equal(0.25f, Time.timeScale);
            Assert.Contains("CarGame/holdToPlay/holdToPlay: HOLD TO PLAY", game.Show());
            // A long hold must then hurt a power truck, earn cash and take damage, with car health
            // under 20, each within 30 seconds.
            game.Do("hold 540");
            Assert.True(game.WaitUntil(() => enemies.Cast<Transform>().Any(enemy => enemy.GetComponent<EnemyPowerTruck>()?.healthBarTransform.localPosition.x < 0f), 30));
            Assert.True(game.WaitUntil(() => Text("GameScreen/cashText") != "0", 30));
            Assert.True(game.WaitUntil(() => Find("GameScreen/carHealthSlider").GetComponent<Slider>().value < 20f, 30));
        }

        [Fact]
        public void Winning_MilesEndInABoss_BeatingItSavesStarsOpensNextLevelAndPays_NextLevel_DoubleCashOnce_TankBarDrains()
        {
            using var game = new Launch();
            game.Ready();
            game.StartLevel(1, 1);
            game.Do("hold 540");
            // Holding through the miles brings the APC boss, announced by EnemyDialogue, and
            // beating it opens the win popup.
            Assert.True(game.WaitUntil(() => Find("CarGame/Enemies/EnemyApc(Clone)") != null, 30));
            Assert.True(Shown("EnemyDialogue"));
            Assert.True(game.WaitUntil(() => Shown("WinGamePopup"), 30));
            Assert.Contains("[analytics] level_complete {level: 1}", game.Printed);
            // Level 1's stars are saved at index 0, between 1 and 3, and the popup shows one star
            // object for each.
            int stars = (int)game.Saved("levelStarsArray")[0];
            Assert.InRange(stars, 1, 3);
            Assert.Equal(stars, Count(game.Show(), "WinGamePopup/star"));
            // Index 1 of the lock array being false means level 2 is now open.
            Assert.False((bool)game.Saved("levelLockArray")[1]);
            int cash = int.Parse(Text("WinGamePopup/gameCashValue"));
            Assert.Equal("100", Text("WinGamePopup/shadeBonusValue"));
            int total = int.Parse(Text("WinGamePopup/totalValue"));
            // The total is run cash plus the 100 shade bonus, and the saved currency1 equals it
            // straight away.
            Assert.Equal(cash + 100, total);
            Assert.Equal(total, (int)game.Saved("currency1"));
            // The currency overlay shows the total by 1.2 seconds and hides 0.5 seconds later.
            game.Do("wait 1.2");
            Assert.Equal(total.ToString(), Text("Currency/currency1Obj/currency1"));
            game.Do("wait 0.5");
            Assert.False(Shown("Currency/currency1Obj"));

            // Double cash adds the total once more, giving 2 × total. The button is then disabled,
            // so a second click pays nothing.
            game.Do("click WinGamePopup/doubleCashButton");
            Assert.Equal(2 * total, (int)game.Saved("currency1"));
            Assert.Contains("not interactable", game.Do("click WinGamePopup/doubleCashButton"));
            Assert.Equal(2 * total, (int)game.Saved("currency1"));

            // Next level starts level 2 straight from the popup, and holding through it reaches
            // the tank boss and hurts it.
            string printed = game.Do("click WinGamePopup/nextLevelButton");
            Assert.Contains("[analytics] level_start {level: 2}", printed);
            Assert.False(Shown("WinGamePopup"));
            Assert.True(Shown("CarGame"));
            game.Do("hold 540");
            Assert.True(game.WaitUntil(() => Find("CarGame/Enemies/EnemyTank(Clone)")?.GetComponent<EnemyTank>().healthBarTransform.localPosition.x < 0f, 60));
        }

        [Fact]
        public void Losing_Revive_ShopWhenShort_Restart_MainMenu_InterstitialUnlessAdsBought()
        {
            // The save opens levels up to index 60 (level 61) and holds 4 of currency2.
            var folder = SaveFolderWith(() =>
            {
                var locks = new bool[75];
                for (int i = 61; i < 75; i++) locks[i] = true;
                ES3.Save("levelLockArray", locks);
                ES3.Save("currency2", 4);
            });
            using var game = new Launch(folder);
            game.Ready();
            // Chapter 5, level 1 is reported as level 61. Left without any hold, the car loses
            // within 200 seconds.
            game.StartLevel(5, 1);
            Assert.True(game.WaitUntil(() => Shown("LoseGamePopup"), 200));
            Assert.Contains("[analytics] level_fail {level: 61}", game.Printed);

            // With only 4 of currency2, the revive opens the shop over the lose popup and takes
            // nothing.
            game.Do("click LoseGamePopup/reviveGemButton");
            Assert.True(Shown("ShopPopup"));
            Assert.True(Shown("LoseGamePopup"));
            Assert.Equal(4, (int)game.Saved("currency2"));
            // Once paid, the pack adds 50 (4 → 54). The revive then costs 5 (54 → 49), closes the
            // popup and puts the car back in play.
            Billing.MarkProductPaid("currency_2_pack");
            game.Do("click ShopPopup/currency2PackButton", "click ShopPopup/closeButton", "wait 1");
            Assert.Equal(54, (int)game.Saved("currency2"));
            game.Do("click LoseGamePopup/reviveGemButton");
            Assert.Equal(49, (int)game.Saved("currency2"));
            Assert.False(Shown("LoseGamePopup"));
            Assert.NotNull(GameObject.FindWithTag("PlayerCar"));

            Assert.True(game.WaitUntil(() => Shown("LoseGamePopup"), 200));
            // Restart shows an interstitial and starts level 61 again.
            string printed = game.Do("click LoseGamePopup/restartButton");
            Assert.Contains("[ad] interstitial", printed);
            Assert.Contains("[analytics] level_start {level: 61}", printed);
            Assert.False(Shown("LoseGamePopup"));

            Assert.True(game.WaitUntil(() => Shown("LoseGamePopup"), 200));
            game.Do("wait 3");
            // Going back to the level list also shows an interstitial and closes the car game.
            printed = game.Do("click LoseGamePopup/backToLevel/backToLevelButton");
            Assert.Contains("[ad] interstitial", printed);
            Assert.True(Shown("LevelScreen"));
            Assert.False(Shown("CarGame"));

            // After no_ads is bought, replaying chapter 5, level 1 and restarting prints no [ad]
            // line at all.
            Billing.MarkProductPaid("no_ads");
            game.Do("click LevelScreen/backButton", "click ChapterScreen/backButton", "click MainMenuScreen/shop",
                "click ShopPopup/noAdsBuy/noAdsButton", "click ShopPopup/closeButton", "wait 1", "click MainMenuScreen/play",
                "click ChapterScreen/chapter5", "click LevelScreen/level1");
            Assert.True(game.WaitUntil(() => Shown("LoseGamePopup"), 200));
            Assert.DoesNotContain("[ad]", game.Do("click LoseGamePopup/restartButton"));
        }

        [Fact]
        public void Shop_ShowsPrices_UnpaidBuyGrantsNothing_PaidBuyGrants_RestoreOnlyLastingItems_FreeVideoPays()
        {
            using var game = new Launch();
            game.Do("click DailyReward/day1/claim", "click LanguagePopup/closeButton", "click MainMenuScreen/shop", "wait 1");
            string screen = game.Show();
            // Each pack's button text carries its price.
            foreach (var price in new[] { "noAdsBuy/noAdsButtonText: $1.99", "currency1PackButtonText: $0.99", "currency2PackButtonText: $2.99",
                "musicPackBuy/musicPackButtonText: $0.99", "megaPackButtonText: $4.99", "royalPackBuy/royalPackButtonText: $9.99" })
                Assert.Contains("ShopPopup/" + price, screen);

            // Before any product is marked paid, billing answers failed: adsBuy stays false, no
            // sold badge appears and currency1 stays at 15000.
            string printed = game.Do("click ShopPopup/noAdsBuy/noAdsButton", "click ShopPopup/currency1PackButton");
            Assert.Contains("[billing] buy no_ads: failed", printed);
            Assert.False((bool)game.Saved("adsBuy"));
            Assert.False(Shown("ShopPopup/noAdsSoldObj"));
            Assert.Equal(15000, (int)game.Saved("currency1"));

            foreach (var id in new[] { "no_ads", "currency_1_pack", "currency_2_pack", "music_pack", "mega_pack", "royal_pack" })
                Billing.MarkProductPaid(id);
            // The first paid pack adds 50000, taking currency1 from 15000 to 65000.
            game.Do("click ShopPopup/currency1PackButton");
            Assert.Equal(65000, (int)game.Saved("currency1"));
            // The purchase's cash rain outlasts the one the shop opened with.
            game.Do("wait 0.9");
            Assert.True(Shown("CanvasPowerSpawner/cash1"));
            // The other five purchases show sold badges on the lasting items. Together they add
            // 300000 to currency1 (65000 → 365000) and 350 to currency2 (10 → 360).
            game.Do("click ShopPopup/noAdsBuy/noAdsButton", "click ShopPopup/musicPackBuy/musicPackButton", "click ShopPopup/royalPackBuy/royalPackButton",
                "click ShopPopup/megaPackButton", "click ShopPopup/currency2PackButton");
            Assert.True((bool)game.Saved("adsBuy"));
            Assert.True(Shown("ShopPopup/noAdsSoldObj"));
            Assert.True(Shown("ShopPopup/royalPackSoldObj"));
            int currency1 = (int)game.Saved("currency1"), currency2 = (int)game.Saved("currency2");
            Assert.Equal(365000, currency1);
            Assert.Equal(360, currency2);

            // The stub's restore reports every paid purchase, currency packs included. Yet only
            // three shop_restore_ lines appear, and both balances stay where they were.
            printed = game.Do("click ShopPopup/restoreButton");
            Assert.Contains("shop_restore_no_ads", printed);
            Assert.Contains("shop_restore_music_pack", printed);
            Assert.Contains("shop_restore_royal_pack", printed);
            Assert.Equal(3, Count(printed, "shop_restore_"));
            Assert.Equal(currency1, (int)game.Saved("currency1"));
            Assert.Equal(currency2, (int)game.Saved("currency2"));

            // A rewarded video pays 1000 of currency1.
            printed = game.Do("click ShopPopup/videoAdsButton");
            Assert.Contains("[ad] rewarded video", printed);
            Assert.Equal(currency1 + 1000, (int)game.Saved("currency1"));
        }

        [Fact]
        public void Social_PanelToggles_LinksPayOnceAfterDelay_SharePaysOnce_RatePaysBoth_LaterAndCloseHide()
        {
            using var game = new Launch();
            game.Do("click DailyReward/day1/claim", "click LanguagePopup/closeButton");
            var panel = Find("MainMenuScreen/Social/panel").transform;
            // The social toggle slides the panel to x 0 and then back to -3, one second each way.
            game.Do("click MainMenuScreen/Social/social", "wait 1");
            Assert.Equal(0f, panel.localPosition.x, 3);
            game.Do("click MainMenuScreen/Social/social", "wait 1");
            Assert.Equal(-3f, panel.localPosition.x, 3);

            // Two yes clicks open the link but pay nothing yet. After 4 seconds exactly 5000
            // arrives (15000 → 20000), and the popup shows claimed.
            string printed = game.Do("click MainMenuScreen/Social/panel/instagram", "wait 1", "click InstagramPopup/yesButton", "click InstagramPopup/yesButton");
            Assert.Contains("[url] https://www.instagram.com/", printed);
            Assert.Equal(15000, (int)game.Saved("currency1"));
            game.Do("wait 4");
            Assert.Equal(20000, (int)game.Saved("currency1"));
            Assert.True(Shown("InstagramPopup/claimed"));

            // Facebook pays once despite two yes clicks with waits, taking currency1 from 20000 to
            // 25000.
            printed = game.Do("click MainMenuScreen/Social/panel/facebook", "wait 1", "click FacebookPopup/yesButton", "wait 4", "click FacebookPopup/yesButton", "wait 4");
            Assert.Contains("[url] https://www.facebook.com/", printed);
            Assert.Equal(25000, (int)game.Saved("currency1"));

            // The sheet is printed on both yes clicks, with the localized notification name as its
            // text, but pays only once (25000 → 30000).
            printed = game.Do("click MainMenuScreen/Social/panel/cameraButton", "wait 1", "click SharePopup/yesButton", "click SharePopup/yesButton");
            Assert.Equal(2, Count(printed, $"[share] {LocalizationService.GetLocalLanguage(LocalizationKey.NAME_OF_NOTIFICATION)} -> https://example.com/game"));
            Assert.Equal(30000, (int)game.Saved("currency1"));

            // Rating pays once: 5000 of currency1 and 10 of currency2.
            printed = game.Do("click MainMenuScreen/Social/panel/rate", "wait 2", "click RatePopup/yesButton", "wait 4", "click RatePopup/yesButton", "wait 4");
            Assert.Contains("[url] https://example.com/store/rate", printed);
            Assert.Equal(35000, (int)game.Saved("currency1"));
            Assert.Equal(20, (int)game.Saved("currency2"));

            // Every social popup hides with either its later button or its close button.
            foreach (var (button, popup) in new[] { ("instagram", "InstagramPopup"), ("facebook", "FacebookPopup"), ("cameraButton", "SharePopup"), ("rate", "RatePopup") })
                foreach (var close in new[] { "laterButton", "closeButton" })
                {
                    game.Do($"click MainMenuScreen/Social/panel/{button}", "wait 1");
                    Assert.True(Shown(popup));
                    game.Do($"click {popup}/{close}", "wait 1");
                    Assert.False(Shown(popup));
                }
        }

        [Fact]
        public void Spinner_FiveStarsSpinPayAndCostFive_FewerDoNotSpin()
        {
            // With five stars saved, opening the spinner shows 5/5, and within 30 seconds it
            // spins, pays and resets the stars to 0.
            var folder = SaveFolderWith(() => ES3.Save("totalStarsWin", 5));
            using (var game = new Launch(folder))
            {
                game.Do("click DailyReward/day1/claim", "click LanguagePopup/closeButton", "click MainMenuScreen/Spinner/spinnerButton");
                Assert.Equal("5/5", Text("SpinnerPopup/starsCompletedNos"));
                string printed = game.Do("wait 30");
                Assert.Contains("spinner_rewarded", printed);
                // The reward is random, so a rise in either currency passes.
                Assert.True((int)game.Saved("currency1") > 15000 || (int)game.Saved("currency2") > 10);
                Assert.Equal(0, (int)game.Saved("totalStarsWin"));
                Assert.Equal("0/5", Text("SpinnerPopup/starsCompletedNos"));
                game.Do("click SpinnerPopup/YeahButton", "wait 1");
                Assert.False(Shown("SpinnerPopup"));
            }
            // With 4 stars nothing spins: no reward event, and the stars and currency1 stay as
            // they were.
            ES3.Save("totalStarsWin", 4);
            using (var fewer = new Launch(folder))
            {
                int currency1 = (int)fewer.Saved("currency1");
                string printed = fewer.Do("click MainMenuScreen/Spinner/spinnerButton", "wait 30");
                Assert.DoesNotContain("spinner_rewarded", printed);
                Assert.Equal(4, (int)fewer.Saved("totalStarsWin"));
                Assert.Equal(currency1, (int)fewer.Saved("currency1"));
            }
        }

        [Fact]
        public void MusicPlayer_PlayPauseNextPreviousRepeat_LockedTracksWait_SpinnerAndShopUnlockThem()
        {
            var folder = SaveFolderWith(() => ES3.Save("totalStarsWin", 5));
            using var game = new Launch(folder);
            game.Do("click DailyReward/day1/claim", "click LanguagePopup/closeButton");
            // Track 1 starts playing on launch.
            Assert.Contains("[audio] music_1", game.Printed);
            const string player = "MainMenuScreen/MusicPlayer/";
            Assert.Contains("[analytics] music_pause", game.Do($"click {player}playNPauseMusic"));
            Assert.Contains("[audio] music_1", game.Do($"click {player}playNPauseMusic"));
            Assert.Contains("[audio] music_2", game.Do($"click {player}nextMusic"));
            Assert.Equal("BRUTAL STRIKE. TRACK 2", Text(player + "musicNameText"));
            Assert.False(Shown(player + "musicLock"));
            // Track 3 is locked, so moving to it shows its name and the lock but plays nothing.
            // Previous then plays track 2 again.
            Assert.DoesNotContain("[audio]", game.Do($"click {player}nextMusic"));
            Assert.Equal("RYTHM OF WILD. TRACK 3", Text(player + "musicNameText"));
            Assert.True(Shown(player + "musicLock"));
            Assert.Contains("[audio] music_2", game.Do($"click {player}prevMusic"));
            Assert.False(Shown(player + "musicLock"));

            // With repeat on, track 2 starts exactly once more within 110 seconds. With it off,
            // the player goes on to track 1.
            game.Do($"click {player}repeatMusic");
            Assert.Equal(1, Count(game.Do("wait 110"), "[audio] music_2"));
            game.Do($"click {player}repeatMusic");
            Assert.Contains("[audio] music_1", game.Do("wait 110"));

            // The spinner's rarest reward, forced by seeding the roll it makes once the fifth star lands.
            game.Do("click MainMenuScreen/Spinner/spinnerButton");
            UnityEngine.Random.InitState(1075);
            Assert.Contains("spinner_music_pack", game.Do("wait 30", "click SpinnerPopup/YeahButton", "wait 1"));
            // After the music pack is bought, tracks 3 and 4 play, and the track after 4 is still
            // locked.
            Billing.MarkProductPaid("music_pack");
            game.Do("click MainMenuScreen/shop", "click ShopPopup/musicPackBuy/musicPackButton", "click ShopPopup/closeButton", "wait 1");
            game.Do($"click {player}playNPauseMusic", $"click {player}nextMusic");
            Assert.Contains("[audio] music_3", game.Do($"click {player}nextMusic"));
            Assert.Contains("[audio] music_4", game.Do($"click {player}nextMusic"));
            Assert.DoesNotContain("[audio]", game.Do($"click {player}nextMusic"));
            Assert.True(Shown(player + "musicLock"));
            game.Do($"click {player}repeatMusic");
            // Only output printed after this point is checked: switching the player service off
            // and on restarts at track 1.
            int printed = game.Printed.Length;
            Find("MusicPlayerService").SetActive(false);
            Find("MusicPlayerService").SetActive(true);
            Assert.Contains("[audio] music_1", game.Printed.Substring(printed));
        }

        [Fact]
        public void MoreGames_OpensItsLink()
        {
            using var game = new Launch();
            // The more-games button opens its link, which prints [url].
            Assert.Contains("[url] https://example.com/more-games", game.Do("click MainMenuScreen/MoreGames/moreGame"));
        }

        [Fact]
        public void Screenshot_PanelShowsAfterAWin_ShareButtonPrintsTheSheet()
        {
            using var game = new Launch();
            game.Ready();
            game.StartLevel(1, 1);
            game.Do("hold 540");
            Assert.True(game.WaitUntil(() => Shown("WinGamePopup"), 60));
            game.Do("click WinGamePopup/screenshotButton", "wait 0.1");
            Assert.True(Shown("ShareScreenshot/panel"));
            // The image size is the screen's, because the stub screenshot is a blank texture of
            // that size.
            Assert.Contains("[share] Look at my win! https://example.com/game [image 1080x1920]", game.Do("click ShareScreenshot/panel/shareButton"));
            game.Do("click ShareScreenshot/panel/closeButton");
            Assert.False(Shown("ShareScreenshot/panel"));
        }

        [Fact]
        public void NoticePopup_OpensFromSettingAndEachButtonClosesIt()
        {
            using var game = new Launch();
            game.Do("click DailyReward/day1/claim", "click LanguagePopup/closeButton");
            // The notice popup opens from the settings button, and each of its three buttons
            // closes it.
            foreach (var button in new[] { "okButton", "closeButton", "overlayCloseButton" })
            {
                game.Do("click MainMenuScreen/setting");
                Assert.True(Shown("CommonPopup"));
                game.Do("click CommonPopup/" + button);
                Assert.False(Shown("CommonPopup"));
            }
        }

        [Fact]
        public void LaunchFromANotification_LogsItsEvent()
        {
            using (var plain = new Launch())
                Assert.DoesNotContain("notification_launch", plain.Printed);
            // Only a launch marked as coming from a notification logs notification_launch.
            using (var fromNotification = new Launch(notification: true))
                Assert.Contains("[analytics] notification_launch", fromNotification.Printed);
        }
    }
}
