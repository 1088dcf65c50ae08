/*
 * Passes ApplyDamage to Vitality; on the hit that kills, it adds a kill, lowers
 * GameSystem.EnemyNum and destroys the enemy. Hits on a dead enemy are ignored, so each kill is
 * counted once.
 */
using UnityEngine;

/// <summary>
/// 敵
/// </summary>
[RequireComponent(typeof(Vitality))]
public class Enemy : MonoBehaviour
{
	private Vitality mVitality;

	public bool Dead {
		get{return mVitality.Dead;}
	}

	private void Awake() {
		mVitality = GetComponent<Vitality>();
	}

	// ダメージを受ける
	private void ApplyDamage(float damage) {
		if ( Dead ){
			return;
		}

		mVitality.TakeDamage(damage);

		// 倒された
		if ( Dead ){
			GameSystem.Kills++;
			GameSystem.EnemyNum--;
			Spawner.Destroy(gameObject);
		}
	}
}
