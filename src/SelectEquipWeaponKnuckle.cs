/*
 * Equips and saves the purchased right weapon whose number is parsed from this object's name when
 * it is clicked.
 */
using UnityEngine;

public class SelectEquipWeaponKnuckle : MonoBehaviour
{
	int mNo;
	
	void Start()
	{
		if(this.gameObject.name.Contains("WeaponR"))
		{
			string[] tokens=this.gameObject.name.Split('_');
			
			// For example, "Slot_WeaponR2" gives the token "WeaponR2", which parses to 2.
			mNo=int.Parse(tokens[1].Replace("WeaponR", string.Empty));
		}
	}
	
	void OnClick()
	{
		if(GameData.PurchasedWeaponR(mNo))
		{
			GameData.SetEquipmentWeaponR(mNo);
			GameData.Save();
		}	
	}
}
