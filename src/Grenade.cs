/*
 * Fires one grenade per call and aims it at the touched point by setting its launch pitch from the
 * start point, target, gravity and launch speed; among the shown guns, only this Fire uses the
 * target argument.
 */
using UnityEngine;

public class Grenade : WeaponGun
{
	private void Awake() {
		base.Awake();
		
		InitGunLevelAndCartridge(3);
	}
	
	public override void Beat() {
	}
	
	public override void Fire(Vector3 target) {
		if (BulletPrefab != null){
			PlayShootSe();
			
			SpawnMuzzleFlashEffect( spawnPoint.transform );
			
			GameObject bullet = Spawner.Spawn(BulletPrefab, spawnPointBullet.position, spawnPointBullet.rotation);
			GrenadeBullet grenadeBullet = bullet.GetComponent<GrenadeBullet>();
			if ( grenadeBullet != null ){
				// Runs only when the spawned object has a GrenadeBullet; otherwise no pitch is set
				// and the bullet keeps spawnPointBullet's rotation.
				grenadeBullet.Pitch = UtilSystem.CalcPitch(spawnPointBullet.position, target, Physics.gravity, grenadeBullet.initSpeed);
				grenadeBullet.InitVelocity();
			}
			
			mBulletList.Add( bullet );
			
			// 弾のヒットイベントを登録
			Bullet bulletScript = bullet.GetComponent<Bullet>();
			ReceiverItem receiverItem = new ReceiverItem();
			receiverItem.receiver = bullet;
			receiverItem.action = "OnSignal";
			bulletScript.hitObjectSignals.receiversList.Clear();
			bulletScript.hitObjectSignals.receiversList.Add( receiverItem );
		}
	}
}
