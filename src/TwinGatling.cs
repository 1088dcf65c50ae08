/*
 * Fires two bullets per call, one from spawnPointBullet and one from spawnPoint01Bullet, with one
 * sound and one muzzle flash at spawnPoint. Each bullet's hit receivers list both bullets, so a
 * hit by either one signals the pair.
 */
using UnityEngine;

public class TwinGatling : WeaponGun {
	public Transform spawnPoint01;
	public Transform spawnPoint01Bullet;
	
	private void Awake(){
		base.Awake();
		
		// Index 1 matches the twin gatling equipment number in GunController.
		InitGunLevelAndCartridge(1);
	}
	
	public override void Beat() {
	}
	
	public override void Fire(Vector3 target) {
		if (BulletPrefab != null) {
			PlayShootSe();
			
			SpawnMuzzleFlashEffect( spawnPoint.transform );
			
			GameObject bullet = Spawner.Spawn(BulletPrefab, spawnPointBullet.position, spawnPointBullet.rotation);
			GameObject bullet00 = Spawner.Spawn(BulletPrefab, spawnPoint01Bullet.position, spawnPoint01Bullet.rotation);
			
			mBulletList.Add( bullet );
			mBulletList.Add( bullet00 );
			
			// 弾のヒットイベントを登録
			Bullet bulletScript = bullet.GetComponent<Bullet>();
			Bullet bulletScript00 = bullet00.GetComponent<Bullet>();
			ReceiverItem receiverItem 	= new ReceiverItem();
			ReceiverItem receiverItem00 = new ReceiverItem();
			receiverItem.receiver	= bullet;
			receiverItem.action 	= "OnSignal";
			receiverItem.delay 		= 0;
			receiverItem00.receiver	= bullet00;
			receiverItem00.action 	= "OnSignal";
			receiverItem00.delay 	= 0;			
			// Clearing first leaves exactly these two receivers on each bullet, whatever the
			// prefab's list held.
			bulletScript.hitObjectSignals.receiversList.Clear();
			bulletScript.hitObjectSignals.receiversList.Add( receiverItem );
			bulletScript.hitObjectSignals.receiversList.Add( receiverItem00 );
			bulletScript00.hitObjectSignals.receiversList.Clear();
			bulletScript00.hitObjectSignals.receiversList.Add( receiverItem );
			bulletScript00.hitObjectSignals.receiversList.Add( receiverItem00 );
		}
	}
}
