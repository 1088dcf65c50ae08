/*
 * Keeps a survival stage at five enemies. Start places five enemies, and once the player is found,
 * Update compares GameSystem.EnemyNum with that cap. It then starts a coroutine that spawns the
 * shortfall one at a time, each after an optional effect. mSpawning allows one batch at a time,
 * and the range of enemy types widens as Kills grows.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class SurvivalEnemySpawner : MonoBehaviour
{
	[SerializeField] private List<Transform> enemySpawnPoints = null;
	[SerializeField] private List<GameObject> enemyPrefabs = null;
	[SerializeField] private GameObject enemySpawnEffectPrefab = null;
	[SerializeField] private float enemySpawnEffectOffsetY = 0.0f;
    
    private readonly int ENEMY_MAX = 5;
    private readonly int ENEMY_BIT00 = 0;
    private readonly int ENEMY_BIT01 = 1;
    private readonly int ENEMY_GATLING_SPA = 2;
    private readonly int ENEMY_GRENADE_SPA = 3;
    private readonly int ENEMY_RAILGUN_SPA = 4;
    private readonly int ENEMY_ROBOT00 = 5;
    private readonly int ENEMY_ROBOT01 = 6;
    private readonly int ENEMY_ROBOT02 = 7;
    private readonly int ENEMY_ROBOT03 = 8;

	private List<GameObject> mEnemyList;
	private Transform mPlayerTransform;
	private bool mSpawning = false;

    void Awake()
    {
      mEnemyList = new List<GameObject>();
    }
	void Start()
	{
	    // Needs at least 11 spawn points and two prefabs; EnemyNum is set to the cap directly.
	    mEnemyList.Add(Spawner.Spawn(enemyPrefabs[ENEMY_BIT00], enemySpawnPoints[2].position, enemySpawnPoints[2].rotation));
	    mEnemyList.Add(Spawner.Spawn(enemyPrefabs[ENEMY_BIT01], enemySpawnPoints[4].position, enemySpawnPoints[4].rotation));
	    mEnemyList.Add(Spawner.Spawn(enemyPrefabs[ENEMY_BIT00], enemySpawnPoints[6].position, enemySpawnPoints[6].rotation));
	    mEnemyList.Add(Spawner.Spawn(enemyPrefabs[ENEMY_BIT01], enemySpawnPoints[8].position, enemySpawnPoints[8].rotation));
	    mEnemyList.Add(Spawner.Spawn(enemyPrefabs[ENEMY_BIT00], enemySpawnPoints[10].position, enemySpawnPoints[10].rotation));
        GameSystem.EnemyNum = ENEMY_MAX;

        StartCoroutine("SearchPlayer");
	}

	void Update()
	{
		// Nothing respawns until SearchPlayer has found the Player-tagged object.
		if(mPlayerTransform == null)
		{
			return;
		}
		
        if (false == mSpawning)
        {
          if (GameSystem.EnemyNum < ENEMY_MAX)
          {
            int spawnNum = ENEMY_MAX - GameSystem.EnemyNum;
            int[] spawnPoints = SearchSpawnPoint(spawnNum);
            // The batch settings go into one dictionary because StartCoroutine by name passes a
            // single argument.
            Dictionary<string, int> enemyTypes = new Dictionary<string, int>();
            enemyTypes.Add("SpawnNum", spawnNum);

            for (int i = 0; i < spawnNum; i++)
            {
              
              // Types 0 to enemyLevel - 1 are drawn, where enemyLevel is 2 + Kills/10, capped at
              // the prefab count. Example: 25 kills gives 2 + 2 = 4, so types 0–3.
              int enemyLevel  = Mathf.Min(enemyPrefabs.Count, ENEMY_GATLING_SPA + (GameSystem.Kills / 10));
              int type        = Random.Range(0, enemyLevel);
              enemyTypes.Add("SpawnPoint" + i, spawnPoints[i]);
              enemyTypes.Add("EnemyPrefab" + i, type);
            }

            mSpawning = true;
            StartCoroutine("SpawnEnemy", enemyTypes);
          }
        }
	}

	private int[] SearchSpawnPoint(int spawnNum)
	{
		int[] spawnPointNum = new int[spawnNum];

        for ( int i = 0; i < spawnPointNum.Length; i++ )
        {
            // Each point is drawn on its own, so one batch can use the same point twice.
            spawnPointNum[i] = Random.Range(0, enemySpawnPoints.Count);
        }

		return spawnPointNum;
	}

	private IEnumerator SpawnEnemy(Dictionary<string, int> values)
	{
		int spawnNum = values["SpawnNum"];
		
		for(int i = 0; i < spawnNum; ++i)
		{

			Transform spawnPoint = enemySpawnPoints[values["SpawnPoint"+i]];
			GameObject spawnEffect = null;
			
			if(enemySpawnEffectPrefab != null)
			{
				ParticleSystem partSys = enemySpawnEffectPrefab.GetComponent<ParticleSystem>();
				Vector3 effectPos = spawnPoint.position;
				// The effect's height is set to the offset itself, not added to the spawn point's
				// height.
				effectPos.y = enemySpawnEffectOffsetY;

				spawnEffect = Spawner.Spawn( enemySpawnEffectPrefab, effectPos, spawnPoint.rotation  );
				
				// The enemy appears 0.1 seconds before the effect prefab's particle duration ends.
				yield return new WaitForSeconds( partSys.duration - 0.1f );
			}
			
			Spawner.Spawn( enemyPrefabs[values["EnemyPrefab"+i]], spawnPoint.position, spawnPoint.rotation  );
            // EnemyNum grows as each enemy appears, and mSpawning stays true until the whole batch
            // is done, so Update cannot start another batch meanwhile.
            GameSystem.EnemyNum++;

            yield return new WaitForSeconds(Time.deltaTime);

			if(spawnEffect != null)
			{
				Spawner.Destroy( spawnEffect );
			}
		}

        mSpawning = false;
	}

    private IEnumerator SearchPlayer()
    {
		// Checks every 0.1 seconds until a Player-tagged object exists.
		while(mPlayerTransform == null)
		{
			GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
			
			if(playerObj != null)
			{
				mPlayerTransform = playerObj.transform;
			}
			
			yield return new WaitForSeconds(0.1f);
		}
    }
}
