/*
 * Drives the game without a screen. The constructor registers both scenes with Engine, loads
 * Splash, ends its animation at once, and steps fixed 1/60 s frames until the Main builder has
 * run. Execute then splits each typed line into a command word and one argument, and maps it to
 * engine touches, button or toggle clicks, frame waits, or a printout of what is active. Find
 * resolves slash-separated name paths for Click. All game time passes through Engine.Frame in
 * FrameSeconds steps, so "wait 1" runs 60 frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

namespace Host
{
    /// <summary>
    /// One run of the game: registers the scenes, shows the splash until Main has loaded, then
    /// takes typed commands: click PATH, hold X, release, wait SECONDS, show and quit.
    /// </summary>
    public class Session
    {
        const float FrameSeconds = 1f / 60f;
        bool mainLoaded;

        public Session(bool launchedFromNotification)
        {
            // Show formats numbers through interpolation with the current culture, so this keeps
            // decimal points as dots whatever the machine's culture is.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Engine.Register("Splash", () => SplashScene.Build());
            Engine.Register("Main", () =>
            {
                MainScene.Build();
                // The flag is set inside the builder, so the loop below stops on the frame in
                // which Main is built.
                mainLoaded = true;
            });
            Engine.Load("Splash");
            // The splash animation ends at once.
            foreach (var root in Engine.Roots)
                root.GetComponent<SplashScript>()?.SplashComplete();
            // At most 600 frames, ten seconds of game time. If Main has not loaded by then, the
            // session carries on anyway.
            for (int frame = 0; !mainLoaded && frame < 600; frame++)
                Engine.Frame(FrameSeconds);
            // Because it comes after the frame loop, this runs once Main has loaded, unless the
            // 600-frame limit ran out first.
            if (launchedFromNotification)
                NPBinding.NotificationService.LaunchedWithLocalNotification();
        }

        /// <summary>Runs one typed command; false once the session should end.</summary>
        public bool Execute(string line)
        {
            // Null separators split on whitespace, and the count of 2 keeps the rest of the line
            // as one argument. For example, "click Canvas/Play Button" gives "click" and
            // "Canvas/Play Button".
            string[] words = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "quit":
                    return false;
                case "click":
                    Click(argument);
                    break;
                // A hold or wait whose argument does not parse as a float falls through to default
                // and prints the usage line.
                case "hold" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float x):
                    Engine.Touch(true, x);
                    break;
                case "release":
                    Engine.Touch(false, 0f);
                    break;
                case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                    Wait(seconds);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line.Trim() + " (click PATH, hold X, release, wait SECONDS, show, quit)");
                    break;
            }
            return true;
        }

        public void Wait(float seconds)
        {
            // Rounds to the nearest whole frame: 0.5 s gives 30 frames, while 0.005 s gives 0.3,
            // which rounds to 0. Waits shorter than half a frame therefore do nothing.
            int frames = (int)Math.Round(seconds / FrameSeconds);
            for (int i = 0; i < frames; i++)
                Engine.Frame(FrameSeconds);
        }

        /// <summary>The object at a path of names from the scene's root down; an active one first.</summary>
        public static GameObject Find(string path)
        {
            var found = new List<GameObject>();
            // Each level must match the part at its depth, or the branch ends. Every matching
            // child is followed, so duplicate names can yield several matches.
            void Walk(GameObject go, string[] names, int depth)
            {
                if (go.name != names[depth]) return;
                if (depth == names.Length - 1) found.Add(go);
                else foreach (Transform child in go.transform) Walk(child.gameObject, names, depth + 1);
            }
            string[] parts = path.Split('/');
            foreach (var root in Engine.Roots)
                Walk(root, parts, 0);
            // Takes the first active match in walk order, then the first inactive one, and gives
            // null when nothing matched.
            return found.FirstOrDefault(go => go.activeInHierarchy) ?? found.FirstOrDefault();
        }

        void Click(string path)
        {
            var go = Find(path);
            var button = go?.GetComponent<Button>();
            var toggle = go?.GetComponent<Toggle>();
            // The checks run in this order, and only the first one that fails is printed.
            if (go == null) Console.WriteLine($"{path}: no such object");
            else if (button == null && toggle == null) Console.WriteLine($"{path}: not a button or toggle");
            else if (!go.activeInHierarchy) Console.WriteLine($"{path}: not active, nothing done");
            else if (button != null && !button.interactable || toggle != null && !toggle.interactable)
                Console.WriteLine($"{path}: not interactable, nothing done");
            else
            {
                try
                {
                    // An object with both a Button and a Toggle gets only the button's click.
                    // Listener exceptions are printed, so the session keeps running.
                    if (button != null) button.onClick.Invoke();
                    else toggle.isOn = !toggle.isOn;
                }
                catch (Exception e) { Console.WriteLine("[exception] " + e); }
            }
        }

        /// <summary>
        /// Prints each active text, slider, button and toggle with its path, then each picture that is
        /// no widget's own, and each sprite in the camera's view with its name and place.
        /// </summary>
        void Show()
        {
            var view = Camera.main;
            // The screen's top-right corner in world space, minus the camera position, gives the
            // half-size of the view. The added 0.5 lets sprites whose centre lies up to half a
            // unit outside still be listed.
            Vector3 corner = view.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f)) - view.transform.position;
            float halfWidth = corner.x + 0.5f, halfHeight = corner.y + 0.5f;
            void Walk(GameObject go, string path)
            {
                // An inactive object ends its branch, so nothing under a hidden parent is printed.
                if (!go.activeInHierarchy) return;
                path = path == null ? go.name : path + "/" + go.name;
                var text = go.GetComponent<Text>();
                if (text != null) Console.WriteLine($"{path}: {text.text}");
                var slider = go.GetComponent<Slider>();
                if (slider != null) Console.WriteLine($"{path}: {slider.value:0.##}/{slider.maxValue:0.##}");
                var button = go.GetComponent<Button>();
                if (button != null) Console.WriteLine($"{path} [button]" + (button.interactable ? "" : " (not interactable)"));
                var toggle = go.GetComponent<Toggle>();
                if (toggle != null) Console.WriteLine($"{path} [toggle {(toggle.isOn ? "on" : "off")}]" + (toggle.interactable ? "" : " (not interactable)"));
                // An Image on the same object as a Button is treated as that button's own picture
                // and not listed.
                if (go.GetComponent<Image>() != null && button == null) Console.WriteLine($"{path} [picture]");
                var sprite = go.GetComponent<SpriteRenderer>();
                Vector3 at = go.transform.position, fromView = at - view.transform.position;
                if (sprite != null && Math.Abs(fromView.x) <= halfWidth && Math.Abs(fromView.y) <= halfHeight)
                    Console.WriteLine($"{path} [sprite{(sprite.sprite == null ? "" : " " + sprite.sprite.name)}] at ({at.x:0.0;-0.0;0.0}, {at.y:0.0;-0.0;0.0})");
                foreach (Transform child in go.transform)
                    Walk(child.gameObject, path);
            }
            foreach (var root in Engine.Roots)
                Walk(root, null);
        }
    }
}
