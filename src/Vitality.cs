/*
 * Tracks hit points between zero and maxHP. HP starts full at Awake, TakeDamage lowers it and
 * floors it at zero, and both repair methods raise it and cap it at maxHP.
 */
using UnityEngine;

public class Vitality : MonoBehaviour {
	[SerializeField] private float maxHP;
	[SerializeField] private GameObject DeadEffectPrefab;
	private float mHP;
	
	public float MaxHP {
		get { return maxHP; }
	}
	
	public float HP {
		get { return mHP; }
	}
	
	public bool Dead {
		get { return mHP <= 0; }
	}
	
	public float CurrentHPRate {
		get { return mHP / maxHP; }
	}
	
	private void Awake() {
		mHP = maxHP;
	}
	
	public void TakeDamage(float damage) {
		mHP -= damage;
		mHP = Mathf.Max(0, mHP);
		
		// Every call that leaves HP at zero spawns the effect, including damage to an already dead
		// object.
		if (mHP <= 0 && DeadEffectPrefab != null){
			Spawner.Spawn(DeadEffectPrefab, gameObject.transform.position, gameObject.transform.rotation);
		}
	}
	
	public void RepairValue(float val) {
		mHP += val;
		mHP = Mathf.Min(mHP, maxHP);
	}
	
	public void RepairRate(float rate) {
		float repairVal = rate * maxHP;
		mHP += repairVal;
		mHP = Mathf.Min(mHP, maxHP);
	}
}
