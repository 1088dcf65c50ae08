/*
 * Keeps the Enemy-tagged objects found at start and drops each one once it is destroyed or dead;
 * Clear turns true when none remain. In survival mode the checker's object destroys itself
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageClearChecker : MonoBehaviour
{
	public bool Clear { get { return mEnemyObjectList.Count <= 0; } }
	private List<GameObject> mEnemyObjectList;
	
	void Start ()
	{
		if (GameSystem.IsSurvivalMode) {
			Destroy(this.gameObject);
		}
		else {
			mEnemyObjectList = new List<GameObject>(GameObject.FindGameObjectsWithTag("Enemy"));
		}
	}

    void Update()
    {
      if (null == mEnemyObjectList)
      {
        return;
      }

      int i = 0;
      // i moves on only past live enemies, because each removal shifts the next item into slot i.
      while (i < mEnemyObjectList.Count)
      {
        GameObject enemyObject = mEnemyObjectList[i];
        if (null == enemyObject)
        {
          mEnemyObjectList.Remove(enemyObject);
          continue;
        }

        if (false == enemyObject.GetComponent<Enemy>().Dead)
        {
          i++;
          continue;
        }

        mEnemyObjectList.Remove(enemyObject);
      }
    }

	void DebugDetroyAllEnemy ()
	{
	}
}
