// Stand-in for ScriptHookVDotNet 3's GTA.UI namespace: writes what the game would show.
using System;

namespace GTA.UI
{
    public static class Screen
    {
        /// <summary>
        /// Ignores duration, which the real call uses to time the subtitle.
        /// </summary>
        public static void ShowSubtitle(string message, int duration)
        {
            Console.WriteLine("Subtitle: " + message);
        }

        public static void ShowHelpText(string helpText, int duration)
        {
            Console.WriteLine("Help: " + helpText);
        }
    }

    public static class Notification
    {
        public static void PostTicker(string message, bool isImportant, bool cacheMessage)
        {
            Console.WriteLine("Ticker: " + message);
        }
    }
}
