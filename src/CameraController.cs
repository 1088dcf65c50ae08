/*
 * Keeps the camera at a fixed offset from CharacterTransform each frame, 10 up and 6 back by
 * default, and stays put until that transform is set.
 */
using UnityEngine;

/// <summary>
/// キャラクターを追うカメラ
/// </summary>
public class CameraController : MonoBehaviour
{
	[SerializeField] private Vector3 offset = new Vector3(0, 10, -6);
	private Transform mCharacterTransform;

	public Transform CharacterTransform {
		get{return mCharacterTransform;}
		set{mCharacterTransform = value;}
	}

	private void Update() {
		if ( mCharacterTransform != null ){
			transform.position = mCharacterTransform.position + offset;
		}
	}
}
