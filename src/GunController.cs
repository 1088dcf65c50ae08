/*
 * Builds the left-hand gun at Awake. The equipment number from GameData picks a Resources prefab
 * path plus a local offset and Euler rotation. The prefab is then instantiated, parented and
 * placed, and its WeaponGun component is handed to robotController.gun. Numbers outside 0 to 4
 * fall back to the gatling set, and each number matches the index the chosen gun passes to
 * InitGunLevelAndCartridge.
 */
using UnityEngine;

public class GunController : MonoBehaviour {
	[SerializeField] private RobotController robotController;
	[SerializeField] private Transform parentTransform;
	
	private void Awake() {
		InitGun();
	}

	// Use this for initialization
	private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
	
	private void InitGun() {
		int equipNo = GameData.GetEquipmentWeaponL();
		string loadPrefabName = "Prefabs/Guns/GunGatling";
		Vector3 translate = Vector3.zero;
		Vector3 rotate = Vector3.zero;
		
		switch(equipNo){
		case 0:		// gatling
			loadPrefabName = "Prefabs/Guns/GunGatling";
			translate = new Vector3(0.059f, 0.004f, -0.292f);
			rotate = new Vector3(0, 270, 90);
			break;
		case 1:		// twin gatling
			loadPrefabName = "Prefabs/Guns/GunTwinGatling";
			translate = new Vector3(0.02127791f, 0.003178351f, -0.1004296f);
			rotate = new Vector3(0, 270, 90);
			break;
		case 2:		// shotgun
			loadPrefabName = "Prefabs/Guns/GunShotgun";
			translate = new Vector3(-0.214525f, -0.01119077f, -0.01750774f);
			rotate = new Vector3(0, 270, 0);
			break;
		case 3:		// grenade
			loadPrefabName = "Prefabs/Guns/GunGrenade";
			translate = new Vector3(-0.2395065f, 0.0266572f, -0.03415788f);
			rotate = new Vector3(356.2496f, 263.2693f, 359.7517f);
			break;
		case 4:		// railgun
			loadPrefabName = "Prefabs/Guns/GunRailgun";
			translate = new Vector3(-0.2226443f, -0.01021051f, -0.01868031f);
			rotate = new Vector3(0, 270, 0);
			break;
		default:	// gatling
			loadPrefabName = "Prefabs/Guns/GunGatling";
			translate = new Vector3(0.059f, 0.004f, -0.292f);
			rotate = new Vector3(0, 270, 90);
			break;
		}

		GameObject gun = Instantiate(Resources.Load(loadPrefabName)) as GameObject;
		// With no parentTransform assigned, the gun hangs under this object instead.
		if ( parentTransform == null ){
			gun.transform.parent = transform;
		}
		else{
			gun.transform.parent = parentTransform;
		}
		// Local values are set after parenting, so the offset and rotation are measured in the
		// parent's space whatever world pose the parent has.
		gun.transform.localPosition = translate;
		gun.transform.localRotation = Quaternion.Euler(rotate);
		
		robotController.gun = gun.GetComponent<WeaponGun>();
	}
}
