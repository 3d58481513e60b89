using System;
using System.IO;
using System.Linq;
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

        public Launch(string saveFolder = null, bool notification = false, int seed = 1)
        {
            foreach (var assembly in new[] { typeof(Data).Assembly, typeof(GameObject).Assembly, typeof(Session).Assembly })
                foreach (var type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
                    type.TypeInitializer?.Invoke(null, null);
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

        public string Saved => File.ReadAllText(Path.Combine(SaveFolder, "SaveFile.es3"));

        public void Dispose()
        {
            Console.SetOut(console);
            Assert.DoesNotContain("[exception]", output.ToString());
        }
    }
}
