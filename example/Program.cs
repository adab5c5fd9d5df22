/*
 * Drives the Fixer service from the command line. The first two arguments set the wanted level and
 * the money, and later ones set flags or a call count. Each call dials, ticks and prints the new
 * state.
 */
using System;
using System.Text;
using GTA;
using iFruitAddon2;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Game.Player.Wanted.WantedLevel = int.Parse(args[0]);
        Game.Player.Money = int.Parse(args[1]);
        int calls = 1;
        for (int i = 2; i < args.Length; i++)
        {
            if (args[i] == "mission")
            {
                Game.IsMissionActive = true;
            }
            else if (args[i] == "russian")
            {
                Game.Language = Language.Russian;
            }
            else
            {
                // Any argument that is not a flag is parsed as the call count, and a later one
                // overrides an earlier one.
                calls = int.Parse(args[i]);
            }
        }

        LesterService lester = new LesterService();
        for (int i = 0; i < calls; i++)
        {
            CustomiFruit.Call("Fixer");
            lester.RaiseTick();
            Console.WriteLine("Wanted level " + Game.Player.Wanted.WantedLevel + ", money " + Game.Player.Money);
        }
    }
}
