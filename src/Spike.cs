/*
 * Handles a spike hit. When enemyUse is false it hurts Enemy-tagged colliders, and when it is true
 * it hurts Player-tagged ones. Each hit spawns the effect at the spike itself, plays hitSe and
 * sends mPower as ApplyDamage.
 */
using UnityEngine;


public class Spike : WeaponKnuckle
{
	public override void Beat()
	{
	}
	
	protected override void Hit(Collider collider)
	{
		string tag = collider.gameObject.tag;
		
		// 敵から見た場合
		if (tag == "Enemy" && !enemyUse)
		{
			SpawnHitEffect(gameObject.transform);
			
			if (hitSe != null){
				SoundManagerSingleton.Instance.PlaySe(hitSe);
			}
			
			collider.SendMessage("ApplyDamage", mPower);
		}
		// プレイヤーから見た場合
		else if( tag == "Player" && enemyUse ){
			SpawnHitEffect(gameObject.transform);
			if (hitSe != null){
				SoundManagerSingleton.Instance.PlaySe(hitSe);
			}
			collider.SendMessage("ApplyDamage", mPower);
		}
	}
}
