/*
 * Gives a bullet a velocity, set by InitVelocity from Pitch, that gravity bends. Move adds half
 * the frame's gravity before the position step and half after, so each step uses the velocity at
 * mid-frame.
 */
using UnityEngine;

/// <summary>
/// グレネード弾(重力で落ちる)
/// </summary>
public class GrenadeBullet : Bullet
{
	public float initSpeed = 12f;
	private float mPitch;

	// 発射角(度)
	public float Pitch {
		get{return mPitch;}
		set{mPitch = value;}
	}

	// 向いている方向に発射角で投げる
	public void InitVelocity() {
		Vector3 forward = transform.rotation * Vector3.forward;
		forward.y = 0;
		float rad = mPitch * Mathf.Deg2Rad;
		// InitVelocity replaces the Awake velocity and must be called after Pitch is set; pitch 30
		// gives 12·cos30 ≈ 10.39 horizontal and 6 vertical.
		mVelocity = forward.normalized * (initSpeed * Mathf.Cos(rad)) + Vector3.up * (initSpeed * Mathf.Sin(rad));
	}

	protected override void Move() {
		Vector3 fall = Physics.gravity * Time.deltaTime;
		mVelocity = mVelocity + fall * 0.5f;
		base.Move();
		mVelocity = mVelocity + fall * 0.5f;
	}
}
