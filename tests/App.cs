// Test helper: a fresh start of the app, as a player's phone would give it: the engine emptied,
// the game's statics as at launch, PlayerPrefs in a file of the test's own, and the menu built.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class App
{
    public static StringWriter Screen;
    public static Player Player;

    public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"); }

    public static void Launch(string prefs = null, bool build = true)
    {
        EngineHost.Reset();
        foreach (Type type in typeof(GameMenu).Assembly.GetTypes().Where(t => !t.Name.StartsWith("<") && !t.IsGenericTypeDefinition))
        {
            FieldInfo[] fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral).ToArray();
            if (fields.Any(f => f.IsInitOnly)) continue;
            foreach (FieldInfo f in fields) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer == null) continue;
            DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
        PlayerPrefs.FilePath = prefs ?? NewPrefs();
        EngineHost.EchoLog = false;
        Screen = new StringWriter();
        Player = new Player(Screen);
        if (!build) return;
        Scenes.Register();
        EngineHost.LoadLevel(0);
        EngineHost.Step();
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Player.Run(c);
    }

    public static GameObject Find(string name) { return Player.FindAny(name); }

    /// <summary>Starts a game from the menu; with the tutorial done, past the challenge panel.</summary>
    public static void Game(bool tutorialDone = true)
    {
        if (tutorialDone) PlayerPrefs.SetInt("leHelper", 10);
        Do("tap GameMenu.StartGame 1", "wait 0.1");
        if (tutorialDone) Do("tap GameManager.ContinueChallanges");
    }

    /// <summary>Waits for the shoot button, then shoots with the aim bar at that value.</summary>
    public static void Shoot(float aim)
    {
        for (int i = 0; i < 1000 && !On("ShootButton"); i++) EngineHost.Step();
        Find("AimBarValue").GetComponent<UnityEngine.UI.Scrollbar>().value = aim;
        Do("tap GameManager.Shooting false", "wait 0.2");
    }

    public static void Die()
    {
        for (int i = 0; i < 10 && Text("Health") != "0"; i++) Shoot(0.95f);
        Do("wait 0.1");
    }

    public static string Text(string name) { return Find(name).GetComponent<UnityEngine.UI.Text>().text; }
    public static bool On(string name) { return Find(name).activeInHierarchy; }
    public static bool Logged(string part) { return EngineHost.Log.Any(l => l.Contains(part)); }
}
