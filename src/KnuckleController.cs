/*
 * Builds the right-hand knuckle at Awake. The equipment number from GameData picks a Resources
 * prefab, which is instantiated, parented to parentTransform or to this object, and placed. Its
 * WeaponKnuckle component is then handed to robotController.knuckle. Numbers outside 0 to 4 fall
 * back to the punch prefab.
 */
using UnityEngine;

public class KnuckleController : MonoBehaviour
{
	[SerializeField] private RobotController robotController;
	[SerializeField] private Transform parentTransform;
	
	private void Awake()
	{
		InitKnucke();
	}
	
	// Use this for initialization
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
	}
	
	private void InitKnucke()
	{
		int equipNo = GameData.GetEquipmentWeaponR();
		string loadPrefabName = "Prefabs/Knuckles/KnucklePunch";
		Vector3 translate = Vector3.zero;
		Vector3 rotate = Vector3.zero;
		
		// Every case uses the same offset and rotation and only the prefab path differs, so moving
		// one knuckle means giving its case its own values.
		switch (equipNo)
		{
		case 0:		// punch
			loadPrefabName = "Prefabs/Knuckles/KnucklePunch";
			translate = new Vector3(-0.417f, -0.046f, 0.024f);
			rotate = new Vector3(0, 270, 180);
			break;
		case 1:		// spike
			loadPrefabName = "Prefabs/Knuckles/KnuckleSpike";
			translate = new Vector3(-0.417f, -0.046f, 0.024f);
			rotate = new Vector3(0, 270, 180);
			break;
		case 2:		// claw
			loadPrefabName = "Prefabs/Knuckles/KnuckleClaw";
			translate = new Vector3(-0.417f, -0.046f, 0.024f);
			rotate = new Vector3(0, 270, 180);
			break;
		case 3:		// drill
			loadPrefabName = "Prefabs/Knuckles/KnuckleDrill";
			translate = new Vector3(-0.417f, -0.046f, 0.024f);
			rotate = new Vector3(0, 270, 180);
			break;
		case 4:		// saw
			loadPrefabName = "Prefabs/Knuckles/KnuckleSaw";
			translate = new Vector3(-0.417f, -0.046f, 0.024f);
			rotate = new Vector3(0, 270, 180);
			break;
		default:	// punch
			loadPrefabName = "Prefabs/Knuckles/KnucklePunch";
			translate = new Vector3(-0.417f, -0.046f, 0.024f);
			rotate = new Vector3(0, 270, 180);
			break;
		}
		
		GameObject knuckle = Instantiate(Resources.Load(loadPrefabName)) as GameObject;
		if (parentTransform == null)
		{
			knuckle.transform.parent = transform;
		}
		else
		{
			knuckle.transform.parent = parentTransform;
		}
		// Set after parenting so the offset applies in the parent's local space; the rotation
		// turns 270 degrees about y and 180 about z.
		knuckle.transform.localPosition = translate;
		knuckle.transform.localRotation = Quaternion.Euler(rotate);
		
		robotController.knuckle = knuckle.GetComponent<WeaponKnuckle>();
	}
}
