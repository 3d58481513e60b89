using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh launch of the game, as a new process would start it: the scripts' and stand-ins'
    /// static fields back at their initial values, a save folder of its own, and what it prints
    /// captured.
    /// </summary>
    public sealed class Launch : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;
        public readonly string SaveFolder;
        public readonly Session Session;

        /// <summary>Every static field of the game, the stand-ins and the host, as it was before anything ran.</summary>
        static readonly List<(FieldInfo, object)> initial = new List<(FieldInfo, object)>();

        static Launch()
        {
            foreach (var assembly in new[] { typeof(Data).Assembly, typeof(GameObject).Assembly, typeof(Session).Assembly })
                foreach (var type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                    foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsLiteral && !field.IsInitOnly)
                            initial.Add((field, Fresh(field.GetValue(null))));
        }

        /// <summary>A new copy of a value: collections copied, other objects made anew.</summary>
        static object Fresh(object value)
        {
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate) return value;
            if (value is Array array) return array.Clone();
            var type = value.GetType();
            if (value is IEnumerable && type.IsGenericType)
                return Activator.CreateInstance(type, value);
            return Activator.CreateInstance(type, true);
        }

        /// <summary>A new save folder holding what write saves into it.</summary>
        public static string SaveFolderWith(Action write)
        {
            string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
            write();
            return folder;
        }

        public Launch(string saveFolder = null, bool notification = false, int seed = 1)
        {
            foreach (var (field, value) in initial)
                field.SetValue(null, Fresh(value));
            UnityEngine.Random.InitState(seed);
            SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", SaveFolder);
            Console.SetOut(output);
            Session = new Session(notification);
        }

        /// <summary>Runs typed commands and returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            int start = output.GetStringBuilder().Length;
            foreach (var command in commands)
                Session.Execute(command);
            return output.ToString().Substring(start);
        }

        public string Printed => output.ToString();

        public string Show() => Do("show");

        public static GameObject Find(string path) => Session.Find(path);

        public static string Text(string path) => Find(path).GetComponent<Text>().text;

        public static bool Shown(string path) => Find(path)?.activeInHierarchy == true;

        /// <summary>The value saved under a key.</summary>
        public JsonNode Saved(string key) => JsonNode.Parse(File.ReadAllText(Path.Combine(SaveFolder, "SaveFile.es3")))[key]["value"];

        /// <summary>Plays in steps of 0.05 s until the condition holds; false if it never does.</summary>
        public bool WaitUntil(Func<bool> condition, float seconds)
        {
            for (float waited = 0; waited < seconds; waited += 0.05f)
            {
                if (condition()) return true;
                Session.Wait(0.05f);
            }
            return condition();
        }

        /// <summary>Takes the first day's reward, closes the language popup and buys the three first upgrades.</summary>
        public void Ready() => Do("click DailyReward/day1/claim", "click LanguagePopup/closeButton",
            "click MainMenuScreen/carHealthUpgradeButton", "click MainMenuScreen/carFrontGunUpgradeButton",
            "click MainMenuScreen/carSideGunUpgradeButton");

        public string StartLevel(int chapter, int level) =>
            Do("click MainMenuScreen/play", $"click ChapterScreen/chapter{chapter}", $"click LevelScreen/level{level}");

        public void Dispose()
        {
            Console.SetOut(console);
            Assert.DoesNotContain("[exception]", output.ToString());
        }
    }
}
