/*
 * Fades a UISprite's alpha: FadeIn goes from 1 to 0 and FadeOut from 0 to 1 over the given
 * seconds. Update interpolates by elapsed time clamped to the duration, so the alpha holds its end
 * value afterwards; halfway through a 1-second fade-out it is 0.5. Update changes nothing before a
 * fade or with a duration of 0, and IsReady becomes true in Start.
 */
using UnityEngine;

/// <summary>
/// シーンのフェード(スプライトの透明度)
/// </summary>
[RequireComponent(typeof(UISprite))]
public class SceneFade : MonoBehaviour
{
	private bool mReady;
	private Color mColor;
	private float mFrom;
	private float mTo;
	private float mTime;
	private float mDuration;

	public bool IsReady {
		get{return mReady;}
	}

	private void Start() {
		mReady = true;
	}

	public void FadeIn(Color color, float time) {
		Fade(color, 1.0f, 0.0f, time);
	}

	public void FadeOut(Color color, float time) {
		Fade(color, 0.0f, 1.0f, time);
	}

	private void Fade(Color color, float from, float to, float time) {
		mColor = color;
		mFrom = from;
		mTo = to;
		mTime = 0;
		mDuration = time;
	}

	private void Update() {
		if ( mDuration <= 0 ){
			return;
		}

		mTime += Time.deltaTime;
		mColor.a = mFrom + (mTo - mFrom) * Mathf.Clamp01(mTime / mDuration);
		GetComponent<UISprite>().color = mColor;
	}
}
