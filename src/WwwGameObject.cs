using UnityEngine;

public class WwwGameObject : MonoBehaviour {
	void Start () {
		Debug.Log ("sss");
	}
	
	// Update is called once per frame
	void Update () {

	}
}
