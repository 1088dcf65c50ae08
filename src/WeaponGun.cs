/*
 * Drives gun firing frame by frame. Start registers touch signals on TriggerOnTouch, addressed to
 * the first Player-tagged object with actions OnStartFire and OnStopFire, which toggle firing.
 * While firing, Update spaces shots by frequency and spends one cartridge per shot. It also calls
 * the subclass Fire with the robot's touch position and starts CheckHit to count hits. Subclasses
 * must call base Awake, which creates mBulletList, then InitGunLevelAndCartridge, and must add
 * every spawned bullet to mBulletList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(TriggerOnTouch))]
public abstract class WeaponGun : WeaponBeat {
	public GameObject bulletPrefab;
	public Transform spawnPoint;
	public Transform spawnPointBullet;
	
	public bool firing;
	public int[] cartridgeMaxLevel;

	public GameObject muzzleFlashEffectPrefab;
	public AudioClip shootSe;
	
	public float frequency = 10f;
	public float coneAngle = 1.5f;
	public float damagePerSecond = 20f;
	public float forcePerSecond = 20f;
	public float hitSoundVolume = 0.5f;
	public bool burst = true;
	
	protected float lastFireTime = -1f;
	/// <summary>
	/// Holds the bullets spawned by the latest Fire; Update clears it before each shot and CheckHit
	/// copies it.
	/// </summary>
	protected List<GameObject> mBulletList;
	
	private RobotController mRobotController;
	private TriggerOnTouch mTriggerOnTouch;
	private bool mClicked;
	private int mCartridgeMax;
	private int mCartridgeCurrent;
	private bool mTutorialShoot;
	
	public abstract void Fire(Vector3 target);
	
	public GameObject BulletPrefab {
		get {
			return bulletPrefab;
		}
		set {
			bulletPrefab = value;
		}
	}
	
	public int CartridgeMax {
		get{
			return mCartridgeMax;
		}
	}
	
	public int CartridgeCurrent {
		get{
			return mCartridgeCurrent;
		}
	}
	
	protected void Awake() {
		mBulletList = new List<GameObject>();
	}

	// Use this for initialization
	protected void Start() {
		mRobotController = FindObjectOfType(typeof(RobotController)) as RobotController;
		mTriggerOnTouch = gameObject.GetComponent<TriggerOnTouch>();
		
		ReceiverItem receiverItemStart = new ReceiverItem();
		ReceiverItem receiverItemStop = new ReceiverItem();
		GameObject[] objectsArray = GameObject.FindGameObjectsWithTag("Player");
		
		// 本体にイベントを登録
		if (objectsArray.Length > 0)
		{
			receiverItemStart.receiver = objectsArray[0];
			receiverItemStart.action = "OnStartFire";
			receiverItemStop.receiver = objectsArray[0];
			receiverItemStop.action = "OnStopFire";
			mTriggerOnTouch.mouseDownSignals.receiversList.Add(receiverItemStart);
			mTriggerOnTouch.mouseUpSignals.receiversList.Add(receiverItemStop);
		}
		
		mClicked = false;
	}
	
	// Update is called once per frame
	private void Update () {
		if ( mRobotController == null ){
			mRobotController = FindObjectOfType(typeof(RobotController)) as RobotController;
		}
		
		if ( mRobotController.EnableGun ){
			// This returns only when the game has not started and is not paused. The stricter
			// check below applies only before firing begins, so Pause does not halt an ongoing
			// burst here.
			if ( !GameSystem.GameStart && !GameSystem.Pause ){
				return;
			}
			
			// 弾未発射時
			if ( !firing ){
				// 戦闘開始前に撃てない
				if ( !GameSystem.GameStart || GameSystem.Pause ){
					return;
				}
				
				// チュートリアルが終わるまで撃てない
				if ( !GameData.IsTutorialEnded && !GameSystem.IsEnableTutorialShoot() ){
					return;
				}
				
				mTriggerOnTouch.CheckMouseDown();
			}
			// 弾発射時
			else{
				// 弾発射可能時
				if ( Time.time > lastFireTime + 1/frequency )
				{
					// Reached once 1/frequency seconds have passed; the default frequency of 10
					// gives one shot every 0.1 s, and lastFireTime starting at -1 lets the first
					// shot go at once.
					lastFireTime = Time.time;
					mBulletList.Clear();
					
					// 弾数が無ければ発射しない
					if ( mCartridgeCurrent <= 0 ){
						// With an empty cartridge the mouse-up signal is forced and the AIM_01
						// sound plays instead of a shot; lastFireTime is already updated.
						mTriggerOnTouch.ForceSendMouseUpSignal();
						SoundManagerSingleton.Instance.PlaySe(SeManager.SE.AIM_01);
						
						return;
					}
					
					// ゲーム結果
					GameSystem.ShootNum++;
					
					// 銃を撃った記録
					// サバイバルモードのみ
					if ( GameSystem.IsSurvivalMode ){
						GameSystem.IsUseGun = true;
						GameSystem.KillCountNotUseGun = 0;
					}

					// 弾発射
					Fire(mRobotController.TouchWorldPos);
					// CheckHit copies mBulletList when it starts, so the next shot's Clear does
					// not affect it; after Fire, the cartridge count drops by one, so with 1 round
					// left this shot fires and the next attempt goes to the empty branch.
					StartCoroutine("CheckHit");
					
					// 弾数が減る
					mCartridgeCurrent--;
					
					// チュートリアルで撃ったことがあるかチェック
					if ( !GameData.IsTutorialEnded && !mTutorialShoot ){
						mTutorialShoot = true;
						StartCoroutine("WaitTutorialShoot");
					}
					
					// トリガーリセット
					if( !burst )
					{
						// Without burst, the forced mouse-up limits each press to one shot; with
						// burst, firing stops when CheckMouseUp detects the release.
						mTriggerOnTouch.ForceSendMouseUpSignal();
					}
				}
				
				// 指が離されているかを監視
				if (burst)
				{
					mTriggerOnTouch.CheckMouseUp();
				}
			}
		}
	}
	
	/// <summary>
	/// Runs each frame until a bullet of the shot is inactive or a player bullet reports an Enemy
	/// hit. A hit found in the same pass as an inactive bullet still counts, and ShootHitNum rises
	/// at most once per shot.
	/// </summary>
	private IEnumerator CheckHit() {
		bool hit = false;
		bool nothing = false;
		
		List<GameObject> list = new List<GameObject>(mBulletList);
		
		// 弾が発射されているかどうか
		while (!nothing && !hit) {
			foreach (GameObject bulletObject in list){
				// 弾がアクティブでないなら終了する
				if ( !bulletObject.active ){
					nothing = true;
					continue;
				}
				
				// 弾が当たったかどうかのチェック
				Bullet bullet = bulletObject.GetComponent<Bullet>();
				if ( !bullet.EnemyUse && bullet.HitObject == Bullet.HitObjectTag.Enemy ){
					hit = true;
					// ゲーム結果
					GameSystem.ShootHitNum++;
					break;
				}
			}
			
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
	
	public void OnStartFire() {
		// ストップ中は発認しない
		if ( Time.timeScale == 0 ){
			return;
		}
		
		firing = true;
		mClicked = true;
	}
	
	public void OnStopFire() {
		firing = false;
		mClicked = false;
	}
	
	protected void SpawnMuzzleFlashEffect(Transform spawnTransform){
		if ( muzzleFlashEffectPrefab != null ){
			Spawner.Spawn(muzzleFlashEffectPrefab, spawnTransform.position, spawnTransform.rotation);
		}
	}
	
	protected void PlayShootSe(){
		if ( shootSe != null ){
			SoundManagerSingleton.Instance.PlaySe(shootSe);
		}
	}
	
	/// <summary>
	/// Level is 1-based, so level 2 reads cartridgeMaxLevel[1]; the magazine starts full.
	/// </summary>
	protected void InitGunLevelAndCartridge(int gun){
		// 銃のレベル読み込み
		Level = GameData.GetWeaponLData(gun);
		
		// 弾数初期設定
		mCartridgeMax 	 = cartridgeMaxLevel[Level-1];
		mCartridgeCurrent = mCartridgeMax;
	}
	
	// チュートリアル用カートリッジ演出のため少し待つ
	public IEnumerator WaitTutorialShoot() {
		yield return new WaitForSeconds(1.5f);
		GameSystem.TutorialState = GameSystem.TutorialProgressState.Cartridge;
		mTriggerOnTouch.ForceSendMouseUpSignal();
	}
	
	// 弾の装填
	public void Reload(){
		mCartridgeCurrent = mCartridgeMax;
	}
}
