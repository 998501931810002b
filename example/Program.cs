// Starts the game: dotnet run --project example -- [seconds] [data folder]
using System;
using System.Globalization;

public static class Program
{
    public static void Main(string[] args)
    {
        // Reads the first argument with the invariant culture, so "12.5" parses the same on any
        // system locale; a non-numeric argument throws here, and with no arguments the game runs
        // for 20 seconds.
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 20f;
        string folder = args.Length > 1 ? args[1] : "./savedata";
        Host.Echo = true;
        Host.SetDataFolder(folder);
        Scenes.Register();
        Host.LoadScene(0);
        Host.Run(seconds, 0.1f);
        // LevelManager and ObjectivesManager exist only once Main is built, so if loading hasn't
        // reached Main yet, only the scene name is printed.
        if (Host.ActiveScene != "Main")
        {
            Console.WriteLine("Scene: " + Host.ActiveScene + " after " + seconds + " s");
            return;
        }
        var lm = LevelManager.Instance;
        Console.WriteLine("Main: coins " + lm.Coins + ", gems " + lm.Gems + ", chainsaws " + lm.ChainsawCount + ", level " + lm.LevelNo
            + ", XP " + lm.CurrentXP + ", happiness " + lm.Happiness);
        Console.WriteLine("Buildings " + lm.BuildingsRoot.transform.childCount + ", wild trees " + lm.TreesRoot.transform.childCount
            + ", objective " + (ObjectivesManager.Instance.ObjectiveNo + 1) + ", data folder " + folder);
    }
}
