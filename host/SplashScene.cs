using UnityEngine;

namespace Host
{
    /// <summary>The Splash scene: the splash script, which loads Main once its animation has ended.</summary>
    static class SplashScene
    {
        public static SplashScript Build()
        {
            var splash = Host.Build.Script<SplashScript>("Splash");
            splash.animDuration = 2f;
            return splash;
        }
    }
}
