using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// Drives the example's scene as a player would, through the host's commands.
static class Play
{
    /// <summary>A fresh scene; prefs cleared first unless kept (a restart).</summary>
    public static GameCtrl Start(bool keepPrefs = false)
    {
        if (!keepPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        Host.Build();
        return Singleton<GameCtrl>.Instance;
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Do(params string[] lines)
    {
        return Out(() =>
        {
            foreach (string line in lines)
            {
                Host.Run(line);
            }
        });
    }

    public static string Out(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return output.ToString();
    }

    public static string Text(string name, int nth = 1)
    {
        return Host.Find(name, nth).GetComponent<Text>().text;
    }

    public static bool Shown(string name, int nth = 1)
    {
        return Host.Find(name, nth) != null;
    }

    public static LevelItem Item(int levelId)
    {
        return Singleton<GameCtrl>.Instance.levelPanel.gridTsf.GetChild(levelId - 1).GetComponent<LevelItem>();
    }

    /// <summary>From the start screen into a level, its guide closed.</summary>
    public static void Level(int levelId)
    {
        Do("click button_start", "click button " + levelId);
        if (Shown("closeGuideBtn"))
        {
            Do("click closeGuideBtn");
        }
    }
}
