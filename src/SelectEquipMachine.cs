/*
 * Equips and saves the purchased machine whose number is parsed from this object's name when it is
 * clicked.
 */
using UnityEngine;

public class SelectEquipMachine : MonoBehaviour
{
	int mNo;
	
	void Start()
	{
		string[] tokens=this.gameObject.name.Split('_');
		
		// The second underscore-separated token loses "Machine", so "Btn_Machine3" gives 3.
		mNo=int.Parse(tokens[1].Replace("Machine", string.Empty));
	}
	
	void OnClick()
	{
		if (GameData.PurchasedMachine(mNo)) {
			GameData.SetEquipmentMachine(mNo);
			GameData.Save();
		}	
	}
}
