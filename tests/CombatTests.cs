/*
 * Drives a stage with Play's scripted commands and checks the results through each enemy's
 * Vitality HP and the shot and beat counters in GameSystem. The commands are touches (down, hold,
 * up) at x and z, waits in seconds, and messages sent by name. StartWith, or Play.Booted and
 * Play.Stage, prepares each test that needs a stage, and the weapon choice is written to GameData
 * before Play.Stage is called. The grenade test needs no stage: it checks UtilSystem.CalcPitch
 * against the ballistic formula. Enemies are looked up afresh each time, since a destroyed one is
 * no longer found.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// Touches in a stage after the count-down, damage, and the survival spawner.
public class CombatTests
{
    static GameObject Enemy(int no) { return GameObject.Find("Enemy" + no); }

    /// <summary>
    /// Writes the gun's level (1) and both equipment slots before Play.Stage, the order the tests
    /// rely on for the robot to carry them.
    /// </summary>
    static void StartWith(int gun, int knuckle)
    {
        Play.Booted();
        GameData.SetWeaponLData(gun, 1);
        GameData.SetEquipmentWeaponL(gun);
        GameData.SetEquipmentWeaponR(knuckle);
        Play.Stage();
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EachGunFiresAtTheTouchedPointAndHits(int gun)
    {
        StartWith(gun, 0);
        // Moves the enemy under the touch point, which the commands below give as x -3, z 7.
        GameObject.Find("Enemy0").transform.position = new Vector3(-3, 0, 7);
        Play.Do("down -3 7", "hold -3 7", "wait 1.5", "up -3 7", "wait 0.5");
        // 30 is an enemy's starting HP, as the untouched Enemy1 shows. The hit enemy is either
        // destroyed, so Find gives null, or has less.
        Assert.True(Enemy(0) == null || Enemy(0).GetComponent<Vitality>().HP < 30);
        Assert.Equal(30, Enemy(1).GetComponent<Vitality>().HP);
        Assert.True(GameSystem.ShootNum > 0);
        // One cartridge per shot: 4 shots from a full gun leave CartridgeMax minus 4.
        Assert.Equal(Play.Robot.gun.CartridgeMax - GameSystem.ShootNum, Play.Robot.gun.CartridgeCurrent);
        Assert.InRange(GameSystem.ShootHitNum, 1, GameSystem.ShootNum);
    }

    [Fact]
    public void CartridgeComesFromTheLevelAndAnEmptyOneStopsWithTheAimSound()
    {
        Play.Booted();
        GameData.SetWeaponLData(0, 3);
        Play.Stage();
        WeaponGun gun = Play.Robot.gun;
        Assert.Equal(50, gun.CartridgeMax);
        // Sets the private round count to 1 by reflection, so the first shot empties the gun and
        // the hold has to stop there.
        typeof(WeaponGun).GetField("mCartridgeCurrent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gun, 1);
        Play.Do("down 9 9", "hold 9 9", "wait 0.5");
        Assert.Equal(1, GameSystem.ShootNum);
        Assert.False(gun.firing);
        Assert.Equal("Sounds/Se/SeAim01", Host.LastSound.name);
        gun.Reload();
        Assert.Equal(50, gun.CartridgeCurrent);
    }

    [Fact]
    public void GrenadePitchLandsOnTheTarget()
    {
        Vector3 from = new Vector3(0, 1, 0), to = new Vector3(3, 0, 8);
        // CalcPitch gives degrees, which are turned to radians for the trigonometry below.
        float pitch = UtilSystem.CalcPitch(from, to, Physics.gravity, 12f) * Mathf.Deg2Rad;
        float flat = Vector3.Distance(new Vector3(0, 0, 0), new Vector3(3, 0, 8));
        // Time of flight is the flat distance over the horizontal speed: sqrt(3² + 8²) ≈ 8.544,
        // divided by 12·cos(pitch).
        float t = flat / (12f * Mathf.Cos(pitch));
        // The height at that time, starting from 1 and falling at 9.81, must be 0 to two decimals,
        // so the shot lands on the target.
        Assert.Equal(0.0f, 1 + 12f * Mathf.Sin(pitch) * t - 9.81f * t * t / 2, 2);
        // At speed 12 the longest flat reach is 144 / 9.81 ≈ 14.7. A target 100 away is out of
        // range, so the pitch of longest reach, 45 degrees, is expected.
        Assert.Equal(45.0f, UtilSystem.CalcPitch(from, new Vector3(0, 0, 100), Physics.gravity, 12f));
    }

    [Theory]
    [InlineData(false, 60)]
    [InlineData(true, 90)]
    public void KnuckleBeatsAnEnemyInLineOfSightOncePerBeat(bool wall, int hp)
    {
        StartWith(0, 1);
        Play.Do("send SceneGame OnClickWeaponChange");
        Assert.False(Play.Robot.EnableGun);
        GameObject enemy = Enemy(0);
        enemy.transform.position = new Vector3(0, 0, 1.2f);
        // Raises the private HP to 90 so that one hit leaves the enemy alive, at 60.
        Host.Set(enemy.GetComponent<Vitality>(), "mHP", 90f);
        if (wall)
        {
            // A wall-layer block of radius 0.2 at z 0.6 sits between the origin and the enemy at z
            // 1.2.
            GameObject block = new GameObject("Wall") { layer = Levels.LAYER_WALL };
            block.AddComponent<Collider>().radius = 0.2f;
            block.transform.position = new Vector3(0, 0.5f, 0.6f);
        }
        Play.Do("down 0 1.2", "up 0 1.2", "wait 1");
        Assert.Equal(1, GameSystem.BeatNum);
        // One beat per touch either way. The wall only stops the hit, so HP stays at 90 with it
        // and falls to 60 without.
        Assert.Equal(wall ? 0 : 1, GameSystem.BeatHitNum);
        Assert.Equal(hp, enemy.GetComponent<Vitality>().HP);
    }

    [Fact]
    public void KnuckleHitsOnlyTheOtherSide()
    {
        StartWith(0, 0);
        MethodInfo hit = typeof(Punch).GetMethod("Hit", BindingFlags.Instance | BindingFlags.NonPublic);
        Punch punch = new GameObject("EnemyPunch").AddComponent<Punch>();
        Collider player = Play.Robot.GetComponent<Collider>();
        // The player's own knuckle striking the player does nothing, and HP stays at 100.
        hit.Invoke(Play.Robot.knuckle, new object[] { player });
        Assert.Equal(100, Play.Robot.GetComponent<Vitality>().HP);
        punch.enemyUse = true;
        // An enemy-side punch of power 25 takes the player from 100 to 75 and leaves the enemy at
        // 30.
        Host.Set(punch, "mPower", 25f);
        hit.Invoke(punch, new object[] { player });
        hit.Invoke(punch, new object[] { Enemy(0).GetComponent<Collider>() });
        Assert.Equal(75, Play.Robot.GetComponent<Vitality>().HP);
        Assert.Equal(30, Enemy(0).GetComponent<Vitality>().HP);
    }

    [Fact]
    public void VitalityTakesDamageToZeroWithTheDeadEffectAndRepairsToTheMax()
    {
        StartWith(0, 0);
        Vitality vitality = Play.Robot.GetComponent<Vitality>();
        // 60 damage takes HP from 100 to 40. RepairValue adds a flat 30, giving 70. RepairRate 0.5
        // would pass 100, so HP stops at the max.
        Play.Robot.SendMessage("ApplyDamage", 60f);
        Assert.Equal(40, vitality.HP);
        vitality.RepairValue(30);
        Assert.Equal(70, vitality.HP);
        vitality.RepairRate(0.5f);
        Assert.Equal(100, vitality.HP);
        Assert.Null(GameObject.Find("Effect"));
        // 500 damage clamps HP at 0 and creates the dead effect, which was absent before.
        vitality.TakeDamage(500);
        Assert.NotNull(GameObject.Find("Effect"));
        Assert.Equal(0, vitality.HP);
        Assert.True(vitality.Dead);
    }

    [Fact]
    public void SurvivalStartsWithFiveAndRefillsEachKillWithTheSpawnEffect()
    {
        Play.Booted();
        Play.Stage(start: "OnClickSurvivalButton");
        Assert.Null(GameObject.Find("StageClearChecker"));
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(5, enemies.Length);
        enemies[0].SendMessage("ApplyDamage", 100f);
        // One kill counts 1 and drops the live count to 4 before the refill.
        Assert.Equal(1, GameSystem.Kills);
        Assert.Equal(4, GameSystem.EnemyNum);
        // The spawn effect is up at 0.2 s and gone by 0.8 s, when the fifth enemy is back.
        Play.Do("wait 0.2");
        Assert.NotNull(GameObject.Find("EnemySpawn"));
        Play.Do("wait 0.6");
        Assert.Null(GameObject.Find("EnemySpawn"));
        enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(5, enemies.Length);
        Assert.Equal(5, GameSystem.EnemyNum);
        // FindGameObjectsWithTag walks objects in creation order, so index 4 is the newly spawned
        // enemy.
        Assert.Contains(enemies[4].name, new[] { "Enemy00", "Enemy01" });
        Assert.Equal("GameMainState", Play.State);
    }

    [Fact]
    public void SurvivalSpawnsTheLastEnemyOnceTheKillsAreHigh()
    {
        Play.Booted();
        Play.Stage(start: "OnClickSurvivalButton");
        // The kill count is set high. Twenty rounds of killing every enemy and waiting 3 s give
        // Enemy08 many chances to appear.
        GameSystem.Kills = 70;
        var names = new System.Collections.Generic.HashSet<string>();
        for (int round = 0; round < 20; round++)
        {
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) enemy.SendMessage("ApplyDamage", 1000f);
            Play.Do("wait 3");
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) names.Add(enemy.name);
        }
        Assert.Contains("Enemy08", names);
    }
}
