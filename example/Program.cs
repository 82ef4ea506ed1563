// The example's start: builds the menu and reads the player's commands, one a line, from standard
// input (see Player for the commands).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        EngineHost.EchoLog = false;
        Scenes.Register();
        EngineHost.LoadLevel(0);
        EngineHost.Step();
        Player player = new Player(Console.Out);
        Console.WriteLine("Menu ready. Commands: tap [Object/]Type.Method [arg], key <name>, type <text>, net off|on, wait <seconds>, show, quit");
        string line;
        while ((line = Console.ReadLine()) != null && player.Run(line)) { }
    }
}
