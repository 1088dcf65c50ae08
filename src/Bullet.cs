/*
 * Moves a projectile each frame along the velocity fixed in Awake, tests the segment it covered
 * with Physics.Linecast, and deals damage by sending ApplyDamage to the collider it hits. A hit is
 * recorded in one frame and reported to hitObjectSignals from the next frame on, every frame,
 * until a receiver's OnSignal deactivates and destroys the bullet. A bullet that hits nothing is
 * removed after lifeTime seconds.
 */
using UnityEngine;

/// <summary>
/// 弾
/// </summary>
public class Bullet : MonoBehaviour
{
	public enum HitObjectTag
	{
		None,
		Enemy,
		Player,
		Wall,
	};

	public float speed = 30f;
	public float damage = 10f;
	public float lifeTime = 2f;
	public bool enemyUse;
	public SignalSender hitObjectSignals = new SignalSender();

	protected Vector3 mVelocity;
	private float mLifeTime;
	private HitObjectTag mHitObject = HitObjectTag.None;
	private readonly int LAYER_ENEMY    = 9;
	private readonly int LAYER_PLAYER   = 10;
	private readonly int LAYER_PARTICLE = 11;

	public bool EnemyUse {
		get{return enemyUse;}
	}

	public HitObjectTag HitObject {
		get{return mHitObject;}
	}

	private void Awake() {
		// The velocity is taken from the rotation once, so turning the bullet later does not
		// change its path; at speed 30 it covers 30 units per second.
		mVelocity = transform.rotation * Vector3.forward * speed;
		mLifeTime = lifeTime;
	}

	private void Update() {
		// 当たった次のフレームで通知する(命中チェックのため)
		if ( mHitObject != HitObjectTag.None ){
			hitObjectSignals.SendSignals(this);
			return;
		}

		mLifeTime -= Time.deltaTime;
		if ( mLifeTime <= 0 ){
			gameObject.SetActive(false);
			Spawner.Destroy(gameObject);
			return;
		}

		Vector3 from = transform.position;
		Move();

		// 味方と演出以外に当たる
		RaycastHit hit;
		// The mask drops the shooter's own side and the particle layer; a player bullet (enemyUse
		// false) ignores layers 10 and 11.
		int layerMask = ~((1 << (enemyUse ? LAYER_ENEMY : LAYER_PLAYER)) | (1 << LAYER_PARTICLE));
		if ( Physics.Linecast(from, transform.position, out hit, layerMask) ){
			string tag = hit.transform.gameObject.tag;
			if ( tag == "Enemy" && !enemyUse ){
				mHitObject = HitObjectTag.Enemy;
				hit.collider.SendMessage("ApplyDamage", damage);
			}
			else if ( tag == "Player" && enemyUse ){
				mHitObject = HitObjectTag.Player;
				hit.collider.SendMessage("ApplyDamage", damage);
			}
			else{
				mHitObject = HitObjectTag.Wall;
			}
		}
	}

	protected virtual void Move() {
		transform.position = transform.position + mVelocity * Time.deltaTime;
	}

	private void OnSignal() {
		gameObject.SetActive(false);
		Spawner.Destroy(gameObject);
	}
}
