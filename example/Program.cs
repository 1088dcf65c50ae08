// The example: does the engine's part for the game's scripts (see Levels), one typed command a line:
//   load LEVEL | down X Z | hold X Z | up X Z | key Escape | send OBJECT MESSAGE [ARG] | wait SECONDS | config
// and prints what the game logs and, after each command, one line of what a player would see.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads commands from standard input until it ends, echoes each with "&gt; " and prints the line
/// Execute returns.
/// </summary>
public static class Example
{
    public static void Main()
    {
        // Prefabs and level builders must exist before the first load.
        Levels.Register();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines and lines starting with # are skipped without an echo.
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(Execute(line));
        }
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same in every locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>runs one command and the frames it takes; gives the status line</summary>
    public static string Execute(string line)
    {
        // Split on single spaces, so every argument sits at a fixed index.
        string[] words = line.Trim().Split(' ');
        switch (words[0])
        {
            case "load":
                // One frame runs after loading so the new scene's objects are set up before the
                // status is read.
                Application.LoadLevel(words[1]);
                Host.Step();
                break;
            case "down":
            case "hold":
            case "up":
                // X and Z become a point with y 0.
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
                    // The optional fourth word becomes a bool when it reads true or false in any
                    // case, otherwise a float; "send Enemy0 ApplyDamage 10" passes 10f.
                    arg = bool.TryParse(words[3], out flag) ? (object)flag : Number(words[3]);
                }
                GameObject target = GameObject.Find(words[1]);
                // An unknown object ends the command with no frame run and no status.
                if (target == null) return "no object " + words[1] + " in the scene";
                target.SendMessage(words[2], arg);
                Host.Step();
                break;
            case "wait":
                // wait advances time itself, so no extra Step follows.
                Host.Wait(Number(words[1]));
                break;
            case "config":
                ConnectionUtil.SetBuildVersion(Share.CLIENT_BUILD_VERSION);
                Console.WriteLine("domain " + ConnectionUtil.GetDomain() + ", config " + JsonUtil.GetSerialize(ConfigUtil.Instance));
                break;
            default:
                // Unknown commands get no status line.
                return "unknown command: " + line;
        }
        return Status();
    }

    /// <summary>
    /// Gives "-" for no asset, else the part after the last slash: Sounds/Se/GunShotgun gives
    /// GunShotgun.
    /// </summary>
    static string Name(UnityEngine.Object asset) { return asset == null ? "-" : System.IO.Path.GetFileName(asset.name); }

    public static string Status()
    {
        string status = "[" + Application.loadedLevelName + "]";
        SceneGame scene = (SceneGame)UnityEngine.Object.FindObjectOfType(typeof(SceneGame));
        if (scene != null)
        {
            // The current state is read from SceneGame's private mGameState by reflection and
            // shown by its type name, e.g. GameMainState.
            object current = typeof(SceneGame).GetField("mGameState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scene);
            status += " state " + current.GetType().Name;
        }
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            Vitality vitality = player.GetComponent<Vitality>();
            RobotController robot = player.GetComponent<RobotController>();
            // The weapon shown is the gun while EnableGun is true, otherwise the knuckle.
            status += string.Format(", HP {0}/{1}, enemies {2}, cartridge {3}/{4}, robot {5} {6}, weapon {7}",
                vitality.HP, vitality.MaxHP, GameObject.FindGameObjectsWithTag("Enemy").Length, robot.gun.CartridgeCurrent, robot.gun.CartridgeMax,
                player.name, Name(player.GetComponentsInChildren<SkinnedMeshRenderer>()[0].material.mainTexture),
                robot.EnableGun ? robot.gun.name : robot.knuckle.name);
        }
        if (UnityEngine.Object.FindObjectOfType(typeof(SceneMenu)) != null)
        {
            UISprite medal = GameObject.Find("SpriteRanking").GetComponent<UISprite>();
            // GameObject.Find only finds active objects, so the panel reads shop once PanelTitle
            // is inactive or gone; the medal shows none while its sprite is disabled.
            status += string.Format(" panel {0}, coins {1}, level {2} medal {3}", GameObject.Find("PanelTitle") != null ? "title" : "shop",
                Levels.CoinLabel.text, GameObject.Find("LabelSelectedLevel").GetComponent<UILabel>().text ?? "-", medal.enabled ? medal.spriteName ?? "-" : "none");
        }
        GameObject sound = GameObject.Find("SoundManagerSingleton");
        AudioSource bgm = sound == null ? null : sound.GetComponent<AudioSource>();
        // The music name appears only while it plays, and ", quit" is appended once Host records a
        // quit request.
        return status + string.Format(", money {0}, bgm {1}, se {2}{3}", GameData.Money, bgm != null && bgm.isPlaying ? Name(bgm.clip) : "-",
            Name(Host.LastSound), Host.QuitRequested ? ", quit" : string.Empty);
    }
}
