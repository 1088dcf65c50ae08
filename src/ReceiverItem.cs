/*
 * Defines one signal target: SendWithDelay, run as a coroutine, waits delay seconds and then sends
 * action, OnSignal by default, to receiver.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// シグナルの受け手
/// </summary>
[System.Serializable]
public class ReceiverItem
{
	public GameObject receiver;
	public string action = "OnSignal";
	public float delay;

	// 遅らせて送る
	public IEnumerator SendWithDelay()
	{
		yield return new WaitForSeconds(delay);
		receiver.SendMessage(action);
	}
}
