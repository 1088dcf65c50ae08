using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シグナル送信(受け手ごとに遅延して送る)
/// </summary>
[System.Serializable]
public class SignalSender
{
	public List<ReceiverItem> receiversList = new List<ReceiverItem>();

	public void SendSignals(MonoBehaviour sender)
	{
		foreach (ReceiverItem item in receiversList)
		{
			if (item.delay <= 0)
			{
				item.receiver.SendMessage(item.action);
			}
			else
			{
				sender.StartCoroutine(item.SendWithDelay());
			}
		}
	}
}
