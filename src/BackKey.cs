/*
 * Handles the Escape key while EnableBackKey is true: the first press unbinds the billing service
 * and shows an interstitial, quitting at once if none is ready, or quitting once it has opened.
 */
using UnityEngine;

public class BackKey : MonoBehaviour
{
    private bool mBackKey = false;

    /// <summary>
    /// バックキー有効
    /// </summary>
    public static bool EnableBackKey = false;

	// Use this for initialization
	void Start ()
	{
        DontDestroyOnLoad(this);

        AdmobManager.Instance.RequestInterstitial();
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (!EnableBackKey)
            return;

	    if (Input.GetKeyUp(KeyCode.Escape) && (!mBackKey))
        {
            mBackKey = true;

	        GoogleIAB.unbindService();
            
            if (!AdmobManager.Instance.ShowInterstitial())
            {
                Application.Quit();
            }
        }

        // Checked every frame, so the app quits on the frame after the interstitial reports it
        // opened.
        if(AdmobManager.Instance.IsOpened)
        {
            Application.Quit();
        }
	}
}
