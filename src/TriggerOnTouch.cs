using UnityEngine;

/// <summary>
/// タッチで使用開始・終了のシグナルを送る
/// </summary>
public class TriggerOnTouch : MonoBehaviour
{
	public SignalSender mouseDownSignals = new SignalSender();
	public SignalSender mouseUpSignals = new SignalSender();

	private bool mTouching;

	// タッチされたら開始を通知
	public void CheckMouseDown()
	{
		if (!mTouching && Input.GetMouseButtonDown(0))
		{
			mTouching = true;
			mouseDownSignals.SendSignals(this);
		}
	}

	// 指が離されたら終了を通知
	public void CheckMouseUp()
	{
		if (mTouching && !Input.GetMouseButton(0))
		{
			ForceSendMouseUpSignal();
		}
	}

	public void ForceSendMouseUpSignal()
	{
		mTouching = false;
		mouseUpSignals.SendSignals(this);
	}

	public void ResetTrigger()
	{
		mTouching = false;
	}
}
