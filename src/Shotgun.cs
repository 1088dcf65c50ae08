/*
 * Fires bulletNum pellets per call, each turned by a random yaw within plus or minus coneAngle
 * from spawnPointBullet's rotation. Every pellet then gets one shared receiver list naming all
 * pellets of the shot.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shotgun : WeaponGun {
	
	[SerializeField] private int bulletNum = 40;
	
	private void Awake() {
		base.Awake();
		
		InitGunLevelAndCartridge(2);
	}
	
	public override void Beat() {
	}

	public override void Fire(Vector3 target) {
		if (BulletPrefab != null) {
			// 弾を追加
			List<ReceiverItem>	receiverItemList = new List<ReceiverItem>();
			
			PlayShootSe();
			
			SpawnMuzzleFlashEffect( spawnPoint.transform );
			
			for ( int i = 0; i < bulletNum; i++ ){
				Quaternion randomRotation = Quaternion.Euler(0, Random.Range(-coneAngle, coneAngle), 0);
				GameObject bullet = Spawner.Spawn(BulletPrefab, spawnPointBullet.position, spawnPointBullet.rotation * randomRotation);
				
				mBulletList.Add( bullet );
				
				// 弾のヒットイベントを登録
				Bullet bulletScript = bullet.GetComponent<Bullet>();
				ReceiverItem receiverItem = new ReceiverItem();
				receiverItem.receiver = bullet;
				receiverItem.action = "OnSignal";
				receiverItemList.Add( receiverItem );
			}
			
			// Update clears mBulletList before Fire, so this loop covers only this shot's pellets;
			// all of them get the same list instance, so any pellet's hit signal reaches every
			// pellet.
			foreach( GameObject bulletObject in mBulletList ){
				Bullet bulletScript = bulletObject.GetComponent<Bullet>();
				bulletScript.hitObjectSignals.receiversList.Clear();
				bulletScript.hitObjectSignals.receiversList = receiverItemList;
			}
		}
	}
}
