/*
 * Loads stage scenes through Play.Do and checks the robot, the game state, the camera and the
 * music the game builds, plus a line logged while the menu loads. The three arrays are indexed by
 * equipment number: the left weapon picks the gun type, the right weapon the knuckle type, and the
 * machine the model name. For example, entry 1 gives TwinGatling, Spike and Player00.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// A stage starts as the engine loads it; the menu's debug object logs.
public class StageTests
{
    static readonly Type[] Guns = { typeof(Gatling), typeof(TwinGatling), typeof(Shotgun), typeof(Grenade), typeof(Railgun) };
    static readonly Type[] Knuckles = { typeof(Punch), typeof(Spike), typeof(Punch), typeof(Punch), typeof(Saw) };
    static readonly string[] Models = { "Player02", "Player00", "Player03", "Player01", "Player04" };

    [Fact]
    public void FirstStageBootsAndStartsTheGame()
    {
        Play.NewRun();
        // Loading a stage straight from a fresh run still boots the save data. It starts in the
        // count-down state, with GameStart false until the 5.5 s wait.
        Play.Do("load level_01");
        Assert.True(GameData.Boot);
        Assert.Equal("GameCountState", Play.State);
        Assert.False(GameSystem.GameStart);
        Play.Do("wait 5.5");
        // After the count-down, the start marker is hidden, the fade is clear and the game music
        // loops.
        Assert.False(GameObject.Find("StartPosition").GetComponent<Renderer>().enabled);
        Assert.True(GameSystem.GameStart);
        Assert.Equal("GameMainState", Play.State);
        Assert.True(Play.Robot.EnableMove);
        Assert.Equal(0.0f, GameObject.Find("Fade").GetComponent<UISprite>().color.a);
        AudioSource bgm = SoundManagerSingleton.Instance.GetComponent<AudioSource>();
        Assert.Equal("Sounds/Bgm/BgmGame", bgm.clip.name);
        Assert.True(bgm.isPlaying && bgm.loop);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EquippedMachineColourGunAndKnuckleStandAtTheStart(int no)
    {
        Play.Booted();
        GameData.SetEquipmentMachine(no);
        // Colour no % 3 cycles 0, 1, 2, 0, 1 across the five cases.
        GameData.SetEquipmentMachineColor(no, no % 3);
        GameData.SetWeaponLData(no, 1);
        GameData.SetEquipmentWeaponL(no);
        GameData.SetEquipmentWeaponR(no);
        // level_moved builds level_03 and then moves StartPosition to (1, 0, 2), so the position
        // check shows the robot spawns at the marker.
        Host.Levels["level_moved"] = () => { Host.Levels["level_03"](); GameObject.Find("StartPosition").transform.position = new Vector3(1, 0, 2); };
        Play.Do("load level_moved");
        RobotController robot = Play.Robot;
        Assert.Equal(Models[no], robot.name);
        Assert.Equal(new Vector3(1, 0, 2), robot.transform.position);
        // For no 3 the texture name must end in Player01_00: the model name, then "_0", then
        // colour 0.
        Assert.EndsWith(Models[no] + "_0" + (no % 3), robot.GetComponentsInChildren<SkinnedMeshRenderer>()[0].material.mainTexture.name);
        Assert.IsType(Guns[no], robot.gun);
        Assert.IsType(Knuckles[no], robot.knuckle);
        // The game's camera controller follows this robot's transform.
        Assert.Same(robot.transform, Play.Field<CameraController>(UnityEngine.Object.FindObjectOfType(typeof(SceneGame)), "cameraController").CharacterTransform);
    }

    [Fact]
    public void DebugObjectLogsOnStart()
    {
        Play.NewRun();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured only while the menu loads and is restored before the
        // assertion. One logged line must equal "sss" exactly.
        Console.SetOut(output);
        Play.Do("load SceneMenu");
        Console.SetOut(console);
        Assert.Contains("sss", output.ToString().Split(Environment.NewLine));
    }
}
