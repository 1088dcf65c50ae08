/*
 * Turns the player robot toward the touched ground point while moving is enabled and relays fire
 * and beat messages to its gun and knuckle. Starting a beat sets a countdown of beatTime seconds,
 * and IsDamageFrameBeat holds only between damageFrameStart and damageFrameEnd after the start.
 * Damage goes to Vitality, and Resurrect restores it to full.
 */
using UnityEngine;

/// <summary>
/// プレイヤーのロボット
/// </summary>
[RequireComponent(typeof(Vitality))]
public class RobotController : MonoBehaviour
{
	public WeaponGun gun;
	public WeaponKnuckle knuckle;
	public float beatTime = 0.6f;
	public float damageFrameStart = 0.1f;
	public float damageFrameEnd = 0.4f;

	private Vitality mVitality;
	private bool mEnableGun = true;
	private bool mEnableMove;
	private bool mMoving;
	private float mBeatTime;

	// true:銃 false:ナックル
	public bool EnableGun {
		get{return mEnableGun;}
		set{mEnableGun = value;}
	}

	public bool EnableMove {
		get{return mEnableMove;}
		set{mEnableMove = value;}
	}

	public bool Moving {
		get{return mMoving;}
	}

	// ビート中
	public bool Beating {
		get{return mBeatTime > 0;}
	}

	// タッチした地面の位置
	public Vector3 TouchWorldPos {
		get{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			float enter;
			// The plane is horizontal at the robot's height, so the touch point lies level with
			// the robot.
			new Plane(Vector3.up, transform.position).Raycast(ray, out enter);
			return ray.GetPoint(enter);
		}
	}

	// ビートのダメージを与えるフレームかどうか
	public bool IsDamageFrameBeat() {
		float elapsed = beatTime - mBeatTime;
		// With the defaults, 0.25 s after a beat starts mBeatTime is 0.35 and elapsed is 0.25,
		// inside 0.1 to 0.4, so it is true.
		return Beating && elapsed >= damageFrameStart && elapsed <= damageFrameEnd;
	}

	private void Awake() {
		mVitality = GetComponent<Vitality>();
	}

	private void Update() {
		if ( mBeatTime > 0 ){
			mBeatTime -= Time.deltaTime;
		}

		// タッチした方向を向く
		if ( mEnableMove && Input.GetMouseButton(0) ){
			Vector3 direction = TouchWorldPos - transform.position;
			direction.y = 0;
			// Touching the robot's own position gives a zero vector, which is skipped.
			if ( direction.magnitude > 0 ){
				transform.rotation = Quaternion.LookRotation(direction);
			}
		}
	}

	private void ApplyDamage(float damage) {
		mVitality.TakeDamage(damage);
	}

	// 復活
	public void Resurrect() {
		mVitality.RepairRate(1.0f);
	}

	private void OnStartFire() {
		gun.OnStartFire();
	}

	private void OnStopFire() {
		gun.OnStopFire();
	}

	private void OnStartBeat() {
		mBeatTime = beatTime;
		knuckle.OnStartBeat();
	}

	private void OnStopBeat() {
		knuckle.OnStopBeat();
	}
}
