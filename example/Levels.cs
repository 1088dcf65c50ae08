// The engine's part for the example and the tests, no game logic: the prefabs and blank assets
// the scripts load, and per level name the objects each scene's scripts look up
// (the scenes themselves are not written).
using System;
using UnityEngine;

/// <summary>
/// Filled once by Register: it creates the effect, bullet, gun, knuckle, robot and enemy prefabs
/// through Host.Prefab callbacks, and maps each level name in Host.Levels to a method that creates
/// the objects that scene's scripts look up.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Layers for enemies, the player and walls; Bullet keeps its own copies of 9 and 10 for its
    /// linecast mask, so both places must change together.
    /// </summary>
    public const int LAYER_ENEMY = 9;
    public const int LAYER_PLAYER = 10;
    public const int LAYER_WALL = 12;
    /// <summary>
    /// Number of level buttons Menu creates, Button_Level0 to Button_Level9.
    /// </summary>
    public const int LEVEL_BUTTONS = 10;

    /// <summary>
    /// Read inside later prefab callbacks: sEffect serves as muzzle flash, knuckle hit effect and
    /// death effect, and Register assigns both before registering the prefabs that use them.
    /// </summary>
    static GameObject sEffect;
    static GameObject sSpawnEffect;
    /// <summary>
    /// The nine enemy prefabs, Enemy00 to Enemy08, handed to the survival spawner.
    /// </summary>
    static GameObject[] sEnemies = new GameObject[9];
    /// <summary>the menu's coin label, in the shop's panel</summary>
    public static UILabel CoinLabel;

    public static void Register()
    {
        // Returns at once when any level name is registered, so a second call keeps the first
        // prefabs and builders.
        if (Host.Levels.Count > 0) return;
        // One blank texture per machine and colour, 5 by 3; machine 2 with colour 1 gives
        // Models/Robots/Player02/Textures/TexturePlayer02_01.
        for (int machine = 0; machine < 5; machine++)
        {
            for (int color = 0; color < 3; color++)
            {
                Host.Register(string.Format("Models/Robots/Player0{0}/Textures/TexturePlayer0{0}_0{1}", machine, color), new Texture());
            }
        }
        sEffect = Host.Prefab("Prefabs/Effects/Effect", go => { });
        // The spawn effect carries a ParticleSystem lasting 0.5 seconds.
        sSpawnEffect = Host.Prefab("Prefabs/Effects/EnemySpawn", go => go.AddComponent<ParticleSystem>().duration = 0.5f);
        GameObject bullet = Host.Prefab("Prefabs/Bullets/Bullet", go => go.AddComponent<Bullet>());
        GameObject shell = Host.Prefab("Prefabs/Bullets/GrenadeBullet", go => go.AddComponent<GrenadeBullet>());

        // The Vector3 is the gun's mount rotation in Euler degrees, from which Gun derives the
        // bullet spawn point's rotation; only the two gatlings fire in bursts.
        Gun<Gatling>("GunGatling", bullet, new Vector3(0, 270, 90), true);
        Gun<TwinGatling>("GunTwinGatling", bullet, new Vector3(0, 270, 90), true);
        Gun<Shotgun>("GunShotgun", bullet, new Vector3(0, 270, 0), false);
        Gun<Grenade>("GunGrenade", shell, new Vector3(356.2496f, 263.2693f, 359.7517f), false);
        Gun<Railgun>("GunRailgun", bullet, new Vector3(0, 270, 0), false);
        Knuckle<Punch>("KnucklePunch");
        Knuckle<Spike>("KnuckleSpike");
        Knuckle<Punch>("KnuckleClaw");
        Knuckle<Punch>("KnuckleDrill");
        Knuckle<Saw>("KnuckleSaw");
        // Robot prefabs Player00 to Player04, matching the five texture folders above.
        for (int i = 0; i < 5; i++) Robot("Player0" + i);
        for (int i = 0; i < sEnemies.Length; i++)
        {
            // Enemy i gets 30 + 10 * i HP, so Enemy00 has 30 and Enemy08 has 110; hp is declared
            // in the loop body so each callback captures its own value, while the for loop's i is
            // one variable shared by every closure.
            int hp = 30 + 10 * i;
            sEnemies[i] = Host.Prefab("Prefabs/Enemies/Enemy0" + i, go => Enemy(go, hp));
        }

        // All fifty stage names use the same Stage builder; D2 pads the number, so 7 becomes
        // level_07.
        for (int no = 1; no <= 50; no++) Host.Levels[string.Format("level_{0:D2}", no)] = Stage;
        Host.Levels["survival"] = Survival;
        Host.Levels["SceneGame"] = SceneGame;
        Host.Levels["SceneMenu"] = Menu;
        // Installed as Host's per-frame hook, which produces the knuckle contact messages.
        Host.OnFrame = TriggerContacts;
    }

    /// <summary>
    /// Creates an empty named object under parent; scripts find these sub-objects by name.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // the spawn points face the robot's front once the gun is mounted
    static void Gun<T>(string name, GameObject bullet, Vector3 mount, bool burst) where T : WeaponGun
    {
        // Registers Prefabs/Guns/<name> with a weapon component of type T and its named spawn
        // points.
        Host.Prefab("Prefabs/Guns/" + name, go =>
        {
            T gun = go.AddComponent<T>();
            gun.bulletPrefab = bullet;
            gun.burst = burst;
            // Five cartridge capacities, from 30 to 70.
            gun.cartridgeMaxLevel = new int[] { 30, 40, 50, 60, 70 };
            gun.muzzleFlashEffectPrefab = sEffect;
            // The shot sound is loaded by the gun's own name, e.g. Sounds/Se/GunShotgun.
            gun.shootSe = (AudioClip)Resources.Load("Sounds/Se/" + name, typeof(AudioClip));
            gun.spawnPoint = Child(go, "SpawnPoint").transform;
            gun.spawnPointBullet = Child(go, "SpawnPointBullet").transform;
            // The inverse cancels the mount rotation; for mount (0, 270, 0) it is a 90° turn about
            // Y.
            gun.spawnPointBullet.localRotation = Quaternion.Inverse(Quaternion.Euler(mount));
            // The twin gatling's second barrel gets its own spawn points with the same bullet
            // rotation.
            if (gun is TwinGatling twin)
            {
                twin.spawnPoint01 = Child(go, "SpawnPoint01").transform;
                twin.spawnPoint01Bullet = Child(go, "SpawnPoint01Bullet").transform;
                twin.spawnPoint01Bullet.localRotation = gun.spawnPointBullet.localRotation;
            }
        });
    }

    static void Knuckle<T>(string name) where T : WeaponKnuckle
    {
        Host.Prefab("Prefabs/Knuckles/" + name, go =>
        {
            // Knuckles sit on the player layer, start with initPower 30 and carry a collider of
            // radius 1, which TriggerContacts measures against enemy colliders.
            go.layer = LAYER_PLAYER;
            T knuckle = go.AddComponent<T>();
            knuckle.initPower = 30;
            knuckle.hitEffectPrefab = sEffect;
            knuckle.hitSe = (AudioClip)Resources.Load("Sounds/Se/" + name, typeof(AudioClip));
            go.AddComponent<Collider>().radius = 1.0f;
        });
    }

    /// <summary>
    /// Registers Prefabs/Robots/&lt;name&gt;, tagged Player as GameMainState, Status and
    /// TriggerContacts expect, with gun and knuckle controllers wired to its RobotController.
    /// </summary>
    static void Robot(string name)
    {
        Host.Prefab("Prefabs/Robots/" + name, go =>
        {
            go.tag = "Player";
            go.layer = LAYER_PLAYER;
            RobotController robot = go.AddComponent<RobotController>();
            // Host.Set writes fields by name; the Vitality read here is expected to come from
            // RobotController's RequireComponent, since nothing above adds it.
            Host.Set(go.GetComponent<Vitality>(), "maxHP", 100f);
            Host.Set(go.GetComponent<Vitality>(), "DeadEffectPrefab", sEffect);
            go.AddComponent<Collider>();
            Host.Set(go.AddComponent<GunController>(), "robotController", robot);
            Host.Set(go.AddComponent<KnuckleController>(), "robotController", robot);
            // Status reads the robot's texture from the first SkinnedMeshRenderer among its
            // children, which is this Body.
            Child(go, "Body").AddComponent<SkinnedMeshRenderer>();
        });
    }

    /// <summary>
    /// Turns go into an enemy: Enemy tag and layer, the Enemy component, maxHP hp and the shared
    /// death effect, with Vitality expected from Enemy's RequireComponent.
    /// </summary>
    static void Enemy(GameObject go, float hp)
    {
        go.tag = "Enemy";
        go.layer = LAYER_ENEMY;
        go.AddComponent<Enemy>();
        Host.Set(go.GetComponent<Vitality>(), "maxHP", hp);
        Host.Set(go.GetComponent<Vitality>(), "DeadEffectPrefab", sEffect);
        go.AddComponent<Collider>();
    }

    static void StageStart()
    {
        // Stage and survival scenes both get the start controller and a marker tagged
        // StartPosition.
        new GameObject("StageStart").AddComponent<SceneStageStart>();
        GameObject start = new GameObject("StartPosition") { tag = "StartPosition" };
        start.AddComponent<StageStartPosition>();
    }

    // a stage: its start, the start marker and two enemies ahead, the first within the knuckle's reach
    static void Stage()
    {
        StageStart();
        Vector3[] positions = { new Vector3(0, 0, 1.2f), new Vector3(4, 0, 6) };
        for (int i = 0; i < positions.Length; i++)
        {
            GameObject enemy = new GameObject("Enemy" + i);
            // Stage enemies have 30 HP whatever the level number.
            Enemy(enemy, 30);
            enemy.transform.position = positions[i];
        }
    }

    static void Survival()
    {
        StageStart();
        SurvivalEnemySpawner spawner = new GameObject("SurvivalEnemySpawner").AddComponent<SurvivalEnemySpawner>();
        var points = new System.Collections.Generic.List<Transform>();
        for (int i = 0; i < 12; i++)
        {
            Transform point = new GameObject("SpawnPoint" + i).transform;
            // Twelve spawn points on a circle of radius 10, 30° apart; i = 3 gives sin 90° = 1 and
            // cos 90° = 0, so (10, 0, 0).
            point.position = new Vector3(10 * (float)Math.Sin(i * Math.PI / 6), 0, 10 * (float)Math.Cos(i * Math.PI / 6));
            points.Add(point);
        }
        Host.Set(spawner, "enemySpawnPoints", points);
        // The spawner gets a new list holding all nine enemy prefabs.
        Host.Set(spawner, "enemyPrefabs", new System.Collections.Generic.List<GameObject>(sEnemies));
        Host.Set(spawner, "enemySpawnEffectPrefab", sSpawnEffect);
    }

    static void SceneGame()
    {
        SceneGame scene = new GameObject("SceneGame").AddComponent<SceneGame>();
        scene.fade = new GameObject("Fade").AddComponent<SceneFade>();
        GameObject camera = new GameObject("MainCamera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        scene.cameraController = camera.AddComponent<CameraController>();
        scene.particleCameraController = new GameObject("ParticleCamera").AddComponent<CameraController>();
        Host.Set(scene, "mClearChecker", new GameObject("StageClearChecker").AddComponent<StageClearChecker>());
        // Empty objects looked up by name; GamePauseState and GameResultState call SetActive on
        // what GameObject.Find returns for PanelPause and PanelResult, so those must exist.
        foreach (string name in new[] { "ImageButtonGameCenter", "ImageButtonChallenge", "PanelConfirmChallenge", "PanelResult", "PanelPause" })
        {
            new GameObject(name);
        }
    }

    static void Menu()
    {
        new GameObject("SceneMenu").AddComponent<SceneMenu>();
        new GameObject("BackKey").AddComponent<BackKey>();
        new GameObject("WwwGameObject").AddComponent<WwwGameObject>();
        new GameObject("PanelTitle");
        // The coin label sits under PanelShop and is kept in CoinLabel so Status can read it.
        CoinLabel = Child(new GameObject("PanelShop"), "LabelCoin").AddComponent<UILabel>();
        new GameObject("LabelSelectedLevel").AddComponent<UILabel>();
        new GameObject("SpriteRanking").AddComponent<UISprite>();
        GameObject panel = new GameObject("PanelLevels");
        SelectLevelCursor cursor = panel.AddComponent<SelectLevelCursor>();
        for (int no = 0; no < LEVEL_BUTTONS; no++)
        {
            GameObject button = Child(panel, "Button_Level" + no);
            button.AddComponent<SelectLevel>();
            Child(button, "LabelLevel").AddComponent<UILabel>();
            Child(button, "SpriteLevelSeat").AddComponent<UISprite>();
            GameObject seat = Child(button, "SpriteLevelSeatSelected");
            seat.AddComponent<UISprite>();
            seat.AddComponent<Renderer>();
            Child(button, "SpriteRankingMedal").AddComponent<UISprite>();
            // The first level button becomes the cursor's initial selection.
            if (no == 0) Host.Set(cursor, "mSelectedLevel", button);
        }
        // Five buttons each for choosing machine, gun and knuckle.
        for (int no = 0; no < 5; no++)
        {
            new GameObject("Button_Machine" + no).AddComponent<SelectEquipMachine>();
            new GameObject("Button_WeaponL" + no).AddComponent<SelectEquipWeaponGun>();
            new GameObject("Button_WeaponR" + no).AddComponent<SelectEquipWeaponKnuckle>();
        }
    }

    // the physics engine's trigger contacts: the robot's knuckle touching an enemy
    static void TriggerContacts()
    {
        // Returns when there is no Player or its RobotController has no knuckle set.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        WeaponKnuckle weapon = player == null ? null : player.GetComponent<RobotController>().knuckle;
        if (weapon == null) return;
        GameObject knuckle = weapon.gameObject;
        Collider trigger = knuckle.GetComponent<Collider>();
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Collider other = enemy.GetComponent<Collider>();
            // Contact is a sphere overlap: the centres are at most the sum of both radii apart, so
            // radii 1 and 0.5 touch up to 1.5 apart.
            if (Vector3.Distance(knuckle.transform.position, enemy.transform.position) <= trigger.radius + other.radius)
            {
                // Sent on every frame of overlap, not only on first contact, as OnTriggerStay is.
                knuckle.SendMessage("OnTriggerStay", other);
            }
        }
    }
}
