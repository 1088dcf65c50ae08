using System.IO;
using System.Reflection;
using UnityEngine;

// Starts the game as the example does: its level builders and commands, on a fresh run.
static class Play
{
    const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;

    /// <summary>a new run of the program: the scene, the boot and the singletons are gone; the save data stays if kept</summary>
    public static void NewRun(bool keepSave = false)
    {
        Levels.Register();
        Host.Reset();
        PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "game-tests.prefs");
        if (!keepSave) PlayerPrefs.DeleteAll();
        typeof(PlayerPrefs).GetField("sValues", Static).SetValue(null, null);
        typeof(GameData).GetField("mIsBoot", Static).SetValue(null, false);
        typeof(AdmobManager).GetField("instance", Static).SetValue(null, null);
        SceneMenu.SetStateTitle();
        GameSystem.IsSurvivalMode = false;
        BackKey.EnableBackKey = false;
        GoogleIAB.bound = true;
    }

    /// <summary>a new run whose save data has the tutorial ended</summary>
    public static void Booted()
    {
        NewRun();
        GameData.Init();
        GameData.IsTutorialEnded = true;
        GameSystem.InitData();
    }

    public static string Do(params string[] lines)
    {
        string status = null;
        foreach (string line in lines) status = Example.Execute(line);
        return status;
    }

    /// <summary>starts a play from the menu (the selected level's stage or survival), waits for the fade and the count-down</summary>
    public static void Stage(int level = 0, string start = "OnClickStageButton")
    {
        Do("load SceneMenu", "send Button_Level" + level + " OnSelect true", "send SceneMenu " + start, "wait 5.5");
    }

    public static RobotController Robot
    {
        get { return GameObject.FindGameObjectWithTag("Player").GetComponent<RobotController>(); }
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public static string State { get { return Field<object>(Object.FindObjectOfType(typeof(SceneGame)), "mGameState").GetType().Name; } }
}
