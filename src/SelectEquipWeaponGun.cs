/*
 * Equips and saves the purchased left weapon whose number is parsed from this object's name when
 * it is clicked.
 */
using UnityEngine;

public class SelectEquipWeaponGun : MonoBehaviour
{
	int mNo;
	
	void Start()
	{
		// Without "WeaponL" in the name, mNo keeps its default of 0.
		if(this.gameObject.name.Contains("WeaponL"))
		{
			string[] tokens=this.gameObject.name.Split('_');
			
			mNo=int.Parse(tokens[1].Replace("WeaponL", string.Empty));
		}
	}
	
	void OnClick()
	{
		if(GameData.PurchasedWeaponL(mNo))
		{
			GameData.SetEquipmentWeaponL(mNo);
			GameData.Save();
		}	
	}
}
