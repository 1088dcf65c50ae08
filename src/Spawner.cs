using UnityEngine;

/// <summary>
/// オブジェクトの生成と破棄
/// </summary>
public static class Spawner
{
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		return Object.Instantiate(prefab, position, rotation) as GameObject;
	}

	public static void Destroy(GameObject obj)
	{
		Object.Destroy(obj);
	}
}
