/*
 * Runs melee beats. Touch signals named OnStartBeat and OnStopBeat start and end a beat, and
 * Update acts only while the robot's gun is disabled, ending the beat once the robot stops
 * beating. During a beat, the trigger callbacks pass each target to the subclass Hit at most once.
 * A target is passed on only during the robot's damage frames, and only when a linecast from the
 * robot first meets an enemy-layer object. mPower comes from initPower at Awake.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(TriggerOnTouch))]
public abstract class WeaponKnuckle : WeaponBeat {
	protected Collider mCollider;
	protected float mPower;
	protected bool mBeating;
	public float initPower;
	public GameObject hitEffectPrefab;
	public AudioClip beatSe;
	public AudioClip hitSe;
	
	private RobotController mRobotController;
	private TriggerOnTouch mTriggerOnTouch;
	/// <summary>
	/// Holds the colliders already damaged during the current beat, so OnTriggerStay does not hit
	/// the same target on every physics step.
	/// </summary>
	private List<GameObject> mBeatingList;
	/// <summary>
	/// Makes one beat add at most one to BeatHitNum, however many targets it damages.
	/// </summary>
	private bool mHit;
	private readonly int LAYER_ENEMY    = 9;
	private readonly int LAYER_PLAYER   = 10;
	private readonly int LAYER_PARTICLE = 11;
	private readonly int LAYER_WALL 	= 12;
		
	protected abstract void Hit (Collider collider);
	
	public bool Beating {
		get{return mBeating;}
	}
	
	private void Awake() {
		mBeatingList = new List<GameObject>();
		mPower = initPower;
		mHit = false;
	}
	
	// Use this for initialization
	private void Start() {
		mRobotController = FindObjectOfType(typeof(RobotController)) as RobotController;
		mTriggerOnTouch = gameObject.GetComponent<TriggerOnTouch>();
		
		ReceiverItem receiverItemStart = new ReceiverItem();
		ReceiverItem receiverItemStop = new ReceiverItem();
		GameObject[] objectsArray = GameObject.FindGameObjectsWithTag("Player");
		
		// 本体にイベントを登録
		if (objectsArray.Length > 0)
		{
			receiverItemStart.receiver = objectsArray[0];
			receiverItemStart.action = "OnStartBeat";
			receiverItemStop.receiver = objectsArray[0];
			receiverItemStop.action = "OnStopBeat";
			mTriggerOnTouch.mouseDownSignals.receiversList.Add(receiverItemStart);
			mTriggerOnTouch.mouseUpSignals.receiversList.Add(receiverItemStop);
		}
	}
	
	// Update is called once per frame
	private void Update () {
		if ( mRobotController == null ){
			mRobotController = FindObjectOfType(typeof(RobotController)) as RobotController;
		}
		
		// 殴りは銃が使用不可でないと出来ない
		if ( !mRobotController.EnableGun ){
			// Uses the same start and pause guards as the gun's Update, but only while EnableGun
			// is false.
			if ( !GameSystem.GameStart && !GameSystem.Pause ){
				return;
			}
			
			// 1度のビートの間はビートのキャンセルは出来ない
			if ( !mBeating && !mRobotController.Moving ){
				if ( !GameSystem.GameStart || GameSystem.Pause ){
					return;
				}
				
				// チュートリアルが終わるまで撃てない
				if ( !GameData.IsTutorialEnded && !GameSystem.IsEnableTutorialBeat() ){
					return;
				}
				
				mTriggerOnTouch.CheckMouseDown();
			}
			// ビート中でもビートの終わりで終了できるように
			else if ( mBeating && !mRobotController.Beating ){
				// Once the robot's beat motion ends, the trigger is reset and a new press can
				// start the next beat.
				mTriggerOnTouch.ResetTrigger();
				mBeating = false;
			}
		}
	}
	
	private bool IsHitEnemy(Vector3 pos, Collider targetCol) {
		bool ret = false;
		RaycastHit hitObj;
		// プレイヤーを含まないレイヤーマスクを設定
		int includePlayerLayerMask = 1 << LAYER_PLAYER;
		// Inverting gives a mask of every layer except 10 (LAYER_PLAYER), so objects on that layer
		// never block the line.
		includePlayerLayerMask = ~includePlayerLayerMask;

		// 射線判定が通るかどうか
		// 胸元の高さに射線の原点を設定(少しめりこまないと射線上にヒット判定が出来ないので)
		Vector3 vFromPos = pos;
		vFromPos.y += 0.5f;
		Vector3 vToPos = targetCol.gameObject.transform.position;
		vToPos.y += 0.5f;
		
		// 敵にヒットしているかをチェック
		if ( targetCol.gameObject.layer == LAYER_ENEMY ){
			// 敵のコライダーのローカルでのレイの当たった場所、当たったかどうかをチェック
		    bool isHitRay = Physics.Linecast(vFromPos, vToPos, out hitObj, includePlayerLayerMask);
			// Linecast reports the first collider on the line, so this is true when any
			// enemy-layer object is nearest, not necessarily targetCol; for example, a layer 12
			// wall in front gives false.
			if ( isHitRay && hitObj.transform.gameObject.layer == LAYER_ENEMY ){
				ret = true;
			}
		}
		
		return ret;
	}

	// ヒットチェック開始
	private void OnTriggerEnter (Collider other) {
		// Damages a target at most once per beat, only during the robot's damage frames and with a
		// clear line to it; OnTriggerStay repeats this test so targets already inside the trigger
		// when the damage frames start are still hit.
		if (mBeating && mRobotController.IsDamageFrameBeat() && IsHitEnemy(mRobotController.transform.position, other) && !mBeatingList.Contains(other.gameObject)) {
			// ダメージを伝えるメソッド
			mBeatingList.Add(other.gameObject);
			Hit(other);
			
			// 当たったかどうかのチェック
			if ( !mHit ){
				mHit = true;
				// ゲーム結果
				GameSystem.BeatHitNum++;
			}
		}
	}
	
	// ヒットチェック(ヒットした箇所を常に当たり判定に置いてチェックし続ける)
	private void OnTriggerStay (Collider other) {
		if (mBeating && mRobotController.IsDamageFrameBeat() && IsHitEnemy(mRobotController.transform.position, other) && !mBeatingList.Contains(other.gameObject)) {
			// ダメージを伝えるメソッド
			mBeatingList.Add(other.gameObject);
			Hit(other);
			
			// 当たったかどうかのチェック
			if ( !mHit ){
				mHit = true;
				// ゲーム結果
				GameSystem.BeatHitNum++;
			}
		}
	}
	
	public void OnStartBeat() {
		// ストップ中は発認しない
		if ( Time.timeScale == 0 ){
			return;
		}
		
		// ヒットチェックリセット
		mHit = false;
		
		// ゲーム結果
		GameSystem.BeatNum++;

		mBeating = true;
		// Clearing here lets targets hit in the previous beat be hit again.
		mBeatingList.Clear();
		
		// 通知音
		if (beatSe != null)
		{
			SoundManagerSingleton.Instance.PlaySe(beatSe);
		}
	}
	
	public void OnStopBeat() {
		mHit = false;
		mBeating = false;
		mBeatingList.Clear();
	}
	
	protected void SpawnHitEffect(Transform spawnTransform){
		if ( hitEffectPrefab != null ){
			Spawner.Spawn(hitEffectPrefab, spawnTransform.position, spawnTransform.rotation);
		}
	}
}
