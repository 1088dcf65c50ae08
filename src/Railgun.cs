/*
 * Fires a single round per call along spawnPointBullet with sound and muzzle flash, and registers
 * the round as its own hit receiver with zero delay; the aim target is not used.
 */
using UnityEngine;

public class Railgun : WeaponGun {
	private void Awake(){
		base.Awake();
		
		// Index 4 matches the railgun equipment number in GunController.
		InitGunLevelAndCartridge(4);
	}
	
	public override void Beat(){
	}
	
	public override void Fire(Vector3 target){
		if ( BulletPrefab != null ){
			PlayShootSe();
			
			SpawnMuzzleFlashEffect( spawnPoint.transform );
			
			GameObject bullet = Spawner.Spawn(BulletPrefab, spawnPointBullet.position, spawnPointBullet.rotation);
			
			mBulletList.Add( bullet );
			
			// 弾のヒットイベントを登録
			Bullet bulletScript 		= bullet.GetComponent<Bullet>();
			ReceiverItem receiverItem 	= new ReceiverItem();
			receiverItem.receiver 	= bullet;
			receiverItem.action 	= "OnSignal";
			receiverItem.delay		= 0;
			bulletScript.hitObjectSignals.receiversList.Clear();
			bulletScript.hitObjectSignals.receiversList.Add( receiverItem );
		}
	}
}
