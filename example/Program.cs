using System;

/// <summary>
/// Plays the Unity player: opens its window, loads the scene from the data folder given, then runs
/// one frame for each line typed on standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: dotnet run --project example -- DATA_FOLDER");
            return 1;
        }
        PlayerScene.OpenPlayerWindow();
        var scene = new PlayerScene(args[0]);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            scene.Input(line);
        }
        return 0;
    }
}
