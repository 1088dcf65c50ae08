// The example: does the engine's part for the game's scripts (see Levels), one typed command a line:
//   load LEVEL | down X Z | hold X Z | up X Z | key Escape | send OBJECT MESSAGE [ARG] | wait SECONDS | config
// and prints what the game logs and, after each command, one line of what a player would see.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Example
{
    public static void Main()
    {
        Levels.Register();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(Execute(line));
        }
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>runs one command and the frames it takes; gives the status line</summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(' ');
        switch (words[0])
        {
            case "load":
                Application.LoadLevel(words[1]);
                Host.Step();
                break;
            case "down":
            case "hold":
            case "up":
                Host.Touch(words[0], new Vector3(Number(words[1]), 0, Number(words[2])));
                Host.Step();
                break;
            case "key":
                Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                Host.Step();
                break;
            case "send":
                object arg = null;
                if (words.Length > 3)
                {
                    bool flag;
                    arg = bool.TryParse(words[3], out flag) ? (object)flag : Number(words[3]);
                }
                GameObject.Find(words[1]).SendMessage(words[2], arg);
                Host.Step();
                break;
            case "wait":
                Host.Wait(Number(words[1]));
                break;
            case "config":
                ConnectionUtil.SetBuildVersion(Share.CLIENT_BUILD_VERSION);
                Console.WriteLine("domain " + ConnectionUtil.GetDomain() + ", config " + JsonUtil.GetSerialize(ConfigUtil.Instance));
                break;
            default:
                return "unknown command: " + line;
        }
        return Status();
    }

    public static string Status()
    {
        string state = "-";
        SceneGame scene = (SceneGame)UnityEngine.Object.FindObjectOfType(typeof(SceneGame));
        if (scene != null)
        {
            object current = typeof(SceneGame).GetField("mGameState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scene);
            state = current.GetType().Name;
        }
        string hp = "-", cartridge = "-";
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            Vitality vitality = player.GetComponent<Vitality>();
            hp = vitality.HP + "/" + vitality.MaxHP;
            WeaponGun gun = player.GetComponent<RobotController>().gun;
            cartridge = gun.CartridgeCurrent + "/" + gun.CartridgeMax;
        }
        return string.Format("[{0}] state {1}, HP {2}, enemies {3}, cartridge {4}, money {5}{6}",
            Application.loadedLevelName, state, hp, GameObject.FindGameObjectsWithTag("Enemy").Length, cartridge,
            GameData.Money, Host.QuitRequested ? ", quit" : string.Empty);
    }
}
