/*
 * Checks game rules that the job tests could hide. Each test starts a Launch, which is disposed at
 * the end of its using scope, either on a fresh save or on a folder seeded through SaveFolderWith.
 * It then sets Data fields or calls FrameworkManager directly. It reads the results back through
 * Saved for stored values, Text or Show for the screen, and Printed for log lines. Data must be
 * set before the framework call that reads it.
 */
using System.Linq;
using Xunit;
using static Tests.Launch;

namespace Tests
{
    /// <summary>The rules the jobs rest on, where a fault would hide from the job tests.</summary>
    public class RuleTests
    {
        /// <summary>
        /// The expression body runs on every access, so each use finds the FrameworkManager of the
        /// current game.
        /// </summary>
        static FrameworkManager Framework => Find("FrameworkManager").GetComponent<FrameworkManager>();

        [Fact]
        public void WinStars_OneForFinishing_OneFor70PercentHealth_OneFor90PercentDestroyed_LevelKeepsItsBest()
        {
            using var game = new Launch();
            Data.playerCarTotalHealthUtitility = 20;
            Data.totalEnemyGenerated = 10;
            // With total health 20, a health of 13 is 65% and misses the health star, while 14 is
            // 70% and earns it. With 10 enemies, 8 destroyed is 80% and 9 is 90%, so only 9 earns
            // that star. The last case earns 1 star but keeps the stored best of 3.
            var cases = new[] { (health: 13, destroyed: 8, stars: 1, best: 1), (14, 8, 2, 2), (13, 9, 2, 2), (14, 9, 3, 3), (13, 8, 1, 3) };
            foreach (var (health, destroyed, stars, best) in cases)
            {
                Data.playerCarHealthUtility = health;
                Data.totalEnemyDestroyed = destroyed;
                Framework.InstantLevelWin();
                Framework.LevelWin();
                // Splitting on the star path gives one more piece than there are shown stars.
                Assert.Equal(stars, game.Show().Split("WinGamePopup/star").Length - 1);
                Assert.Equal(best, (int)game.Saved("levelStarsArray")[0]);
                // Only the first level is ever won here, so the total equals that level's best.
                Assert.Equal(best, (int)game.Saved("totalStarsWin"));
            }
            // Winning the first level unlocks the second.
            Assert.False((bool)game.Saved("levelLockArray")[1]);
        }

        [Fact]
        public void PlayNextLevel_CrossesIntoTheNextChapter_AndReplaysTheLastLevel()
        {
            using var game = new Launch();
            // Level 14 is the last of a 15-level chapter, so the next play moves to chapter 1,
            // level 0, total 15. Analytics counts from one and reports 16.
            Data.chapterIndex = 0;
            Data.levelIndex = 14;
            Data.totalLevelIndex = 14;
            Framework.PlayNextLevel();
            Assert.Contains("[analytics] level_start {level: 16}", game.Printed);
            Assert.Equal((1, 0, 15), (Data.chapterIndex, Data.levelIndex, Data.totalLevelIndex));

            // Chapter 4, level 14 is total 74, the last of 75 levels, so the indices stay put and
            // level 75 is started again.
            Data.chapterIndex = 4;
            Data.levelIndex = 14;
            Data.totalLevelIndex = 74;
            Framework.PlayNextLevel();
            Assert.Contains("[analytics] level_start {level: 75}", game.Printed);
            Assert.Equal((4, 14, 74), (Data.chapterIndex, Data.levelIndex, Data.totalLevelIndex));
        }

        [Fact]
        public void FirstRunSave_OnlyLevelOneOpen_DefaultsSaved_LaunchesCounted()
        {
            // Keeping the folder lets a second launch read the same save, which raises the start
            // count to 2.
            string folder;
            using (var game = new Launch())
            {
                folder = game.SaveFolder;
                var locks = game.Saved("levelLockArray").AsArray().Select(n => (bool)n).ToList();
                Assert.Equal(75, locks.Count);
                Assert.False(locks[0]);
                Assert.All(locks.Skip(1), Assert.True);
                Assert.All(game.Saved("levelStarsArray").AsArray(), n => Assert.Equal(0, (int)n));
                Assert.Equal(1, (int)game.Saved("gameStartCount"));
                Assert.Equal(LocalizationLanguage.ENGLISH, (int)game.Saved("language"));
                Assert.Equal(15000, (int)game.Saved("currency1"));
                Assert.Equal(10, (int)game.Saved("currency2"));
                Assert.Equal(0, (int)game.Saved("totalStarsWin"));
                foreach (var key in new[] { "carHealthPower", "carFrontGunPower", "carSideGunPower" })
                    Assert.Equal(0, (int)game.Saved(key));
                foreach (var key in new[] { "adsBuy", "musicBuy", "royalPackBuy" })
                    Assert.False((bool)game.Saved(key));
                Assert.Equal(new[] { false, false, true, true, true }, game.Saved("musicLocks").AsArray().Select(n => (bool)n));
            }
            using (var second = new Launch(folder))
                Assert.Equal(2, (int)second.Saved("gameStartCount"));
        }

        [Fact]
        public void UpgradePrice_FollowsTheTableAtEachLevel_MaxAtTen()
        {
            // Indexed by the current upgrade level, this gives the price of the next step. Level
            // 10 has no entry and shows MAX.
            int[] prices = { 5000, 15000, 30000, 40000, 50000, 70000, 90000, 120000, 150000, 200000 };
            for (int level = 0; level <= 10; level++)
            {
                // Copying the loop variable gives the lambda a fixed value for this pass.
                int power = level;
                var folder = SaveFolderWith(() =>
                {
                    ES3.Save("carHealthPower", power);
                    ES3.Save("carFrontGunPower", power);
                    ES3.Save("carSideGunPower", power);
                });
                using var game = new Launch(folder);
                string expected = level < 10 ? prices[level].ToString() : "MAX";
                foreach (var upgrade in new[] { "carHealth", "carFrontGun", "carSideGun" })
                {
                    Assert.Equal(expected, Text($"MainMenuScreen/{upgrade}UpgradePrice"));
                    Assert.Equal($"{level}/10", Text($"MainMenuScreen/{upgrade}UpgradeValue"));
                }
            }
        }

        [Fact]
        public void JeepOnTheRoadAtALevelsEnd_LeavesEveryLaneFreeForTheNext_AHurtJeepsBarDrains()
        {
            // An all-false lock array opens all 75 levels.
            using var game = new Launch(SaveFolderWith(() => ES3.Save("levelLockArray", new bool[75])));
            game.Ready();
            game.StartLevel(1, 8);
            Assert.True(game.WaitUntil(() => Find("CarGame/Enemies").transform.Cast<UnityEngine.Transform>().Any(t => t.GetComponent<EnemyJeep>() != null), 120));
            // A jeep on the road holds at least one spawn lane.
            Assert.Contains(true, Data.enemySpawnPointLock);
            Framework.RestartLevel();
            game.Do("wait 0.1");
            // Restarting frees every lane before the next level spawns.
            Assert.DoesNotContain(true, Data.enemySpawnPointLock);
            game.Do("hold 540");
            Assert.True(game.WaitUntil(() => Find("CarGame/Enemies").transform.Cast<UnityEngine.Transform>().Any(t => t.GetComponent<EnemyJeep>()?.healthBarTransform.localPosition.x < 0f), 120));
        }

        [Fact]
        public void Revive_CostsExactlyFiveGems()
        {
            using var game = new Launch();
            // Exactly five gems must be enough for a revive, leaving zero both in the save and on
            // screen.
            Data.currency2 = 5;
            Assert.True(Framework.GemRevive());
            Assert.Equal(0, (int)game.Saved("currency2"));
            Assert.Equal("0", Text("MainMenuScreen/currency2Text"));
        }
    }
}
