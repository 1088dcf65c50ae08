/*
 * Base for guns and knuckles, holding the side flag, the level and an abstract Beat.
 */
using UnityEngine;

public abstract class WeaponBeat : MonoBehaviour {
	public bool enemyUse;
	private int mLevel;
	
	public int Level {
		get{return mLevel;}
		set{mLevel = value;}
	}
	
	public abstract void Beat();
}
