// Stand-in for ScriptHookVDotNet 3's GTA namespace: the game's script host, player and settings.
using System;
using System.Threading;

namespace GTA
{
    public enum Language
    {
        American,
        Russian
    }

    public abstract class Script
    {
        public event EventHandler Tick;

        // The game side calls this once a frame.
        public void RaiseTick()
        {
            Tick?.Invoke(this, EventArgs.Empty);
        }

        public static void Wait(int ms)
        {
            // Sleeps the thread, whereas the real Wait yields to the game instead.
            Thread.Sleep(ms);
        }
    }

    public static class Game
    {
        public static Player Player { get; } = new Player();

        public static bool IsMissionActive { get; set; }

        public static Language Language { get; set; }
    }

    public class Player
    {
        public int Money { get; set; }

        public Wanted Wanted { get; } = new Wanted();
    }

    public class Wanted
    {
        private int pendingLevel;

        public int WantedLevel { get; set; }

        /// <summary>
        /// Ignores the permanent flag; the level applies only at ApplyWantedLevelChangeNow.
        /// </summary>
        public void SetWantedLevel(int level, bool permanent)
        {
            pendingLevel = level;
        }

        public void ApplyWantedLevelChangeNow(bool missionsCanBeStarted)
        {
            WantedLevel = pendingLevel;
        }
    }
}
