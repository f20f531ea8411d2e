/*
 * Starts a scene from one clean state and looks objects up by name. Load clears prefs, every
 * public static GlobalConstant field, the store answer and the ad switches before Engine.Load and
 * one frame. Tests run one at a time, since all of this state is static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes afresh, as the program does, and reads what they show.</summary>
static class Play
{
    static Play() => Scenes.Register();

    public static void Load(string scene)
    {
        PlayerPrefs.DeleteAll();
        foreach (var field in typeof(GlobalConstant).GetFields()) field.SetValue(null, Activator.CreateInstance(field.FieldType));
        Store.AnswerPaidForTests(false);
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Finished;
        AppLovin.ready = Vungle.ready = false;
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>
    /// First throws when no object has the name; of duplicates, only the first is found.
    /// </summary>
    public static GameObject Get(string name) => Engine.objects.First(o => o.name == name);

    public static T Get<T>(string name) => Get(name).GetComponent<T>();

    public static bool Active(string name) => Get(name).activeSelf;

    public static bool Contact(string message, string a, string b)
    {
        bool touched = Engine.Contact(message, Get(a), Get(b));
        Engine.Frame();
        return touched;
    }

    public static string Output(Action action)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(old); }
        return output.ToString();
    }
}
