/*
 * A persistent MonoBehaviour that receives rewarded-video results and schedules delayed
 * full-screen ads and video-icon display through named coroutines. Each frame it polls for a tap
 * on the native video icon; a hit requests video "14" and sets upgradeVideoCallback, which adds
 * 2500 soft currency and saves when a result of 1 arrives. Coroutines are started and stopped by
 * name, so each string passed to StopCoroutine must match the coroutine's method name.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdVedioCallBack : MonoBehaviour
{

	private Action<bool> callback;

	private static AdVedioCallBack mInstance;

	private float normalDelay = 0.2f;

	private float overDelay = 2.0f;

	private float IconDelay = 0.1f;

	private float IconDelayAfterVideo = 2.1f;

	public static AdVedioCallBack Instance
	{
		get { return mInstance; }
	}

	void Awake()
	{
		Debug.Log("+++AdVedioCallBack Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void handleResult(string result)
	{
		Debug.Log ("+++AdVedioCallBack handleResult: " + result + " callback Name== " + (callback != null ? callback.Method.Name : "null"));
		// The callback's method name is the only marker of a pending upgrade reward; the icon is
		// shown again at once and any delayed re-show is cancelled before the result is checked.
		if(callback != null && callback.Method.Name == "upgradeVideoCallback")
			videoIconHandle ();
		if (string.IsNullOrEmpty(result) == false)
		{
			// result must parse as an integer; 1 means success, which fires the callback once and
			// clears it.
			if (int.Parse(result) == 1)
			{
				Debug.Log ("+++AdVedioCallBack");
				if (callback != null)
				{
					callback(true);
					callback = null;
				}
			}
		}
		
	}

	public void SetCallback(Action<bool> action)
	{
		callback = action;
	}

	IEnumerator delayNomal(string index)
	{
		
		Debug.Log ("+++ Ready To Show Nomal Delay");
		yield return new WaitForSeconds (normalDelay);
		Adunion4Unity.Instance.FullScreenAndroid(index);
	}

	IEnumerator delayOver()
	{
		
		Debug.Log ("+++ Ready To Show Over Delay");
		yield return new WaitForSeconds (overDelay);
		Adunion4Unity.Instance.FullScreenAndroid("15");
	}

	IEnumerator delayVideoIcon()
	{

		Debug.Log ("+++ Ready To Show VideoIcon Delay");
		yield return new WaitForSeconds (IconDelay);
		Adunion4Unity.Instance.ShowVideoIcon ();
	}

	public void showIconDelay()
	{
		StartCoroutine("delayVideoIcon");
	}


	IEnumerator delayVideoIconAfterVideo()
	{

		Debug.Log ("+++ Ready To Show VideoIcon Delay AfterVideo");
		yield return new WaitForSeconds (IconDelayAfterVideo);
		Adunion4Unity.Instance.ShowVideoIcon ();
	}

	public void showIconDelayAfterVideo()
	{
		StartCoroutine("delayVideoIconAfterVideo");
	}
	public void StopIconDelayAfterVideo()
	{
		StopCoroutine("delayVideoIconAfterVideo");
	}

	public void showDelayFull(string index)
	{
		// Stops any pending delayNomal so only the latest requested ad is shown, 0.2 seconds
		// later.
		StopCoroutine("delayNomal");
		StartCoroutine("delayNomal",index); 
	}

	public void showDelayOver()
	{
		StartCoroutine("delayOver"); 
	}


	void Update(){
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Adunion4Unity.Instance.ShowVideoAd("14");
            SetCallback(upgradeVideoCallback);
        }
            
	}

	public void videoIconHandle(){
		StopCoroutine ("delayVideoIconAfterVideo");
		Adunion4Unity.Instance.ShowVideoIcon ();
	}

	public void upgradeVideoCallback(bool fake){
		App.User.SoftCurrency += 2500;
		App.SaveGame ();
	}

	public void canclePauseAd(){
		Debug.Log ("+++ CanclePauseAd");
		StopCoroutine("showPauseAd");
	}
	public void ExecutePauseAd(){
		StartCoroutine("showPauseAd");
	}

	IEnumerator showPauseAd()
	{
		Debug.Log ("+++ Start Pause Counter");
		// The realtime wait keeps the 5-second countdown running while Time.timeScale is 0.
		yield return new WaitForSecondsRealtime(5.0f);
		Adunion4Unity.Instance.FullScreenAndroid("11");
	}
		
	void OnApplicationFocus(bool hasFocus)
	{
		if (!hasFocus) {
			Debug.Log ("+++ OnApplicationFocus.NotFocus");
			Adunion4Unity.Instance.HiddenVideoIcon ();
			
		} else {
			Debug.Log ("+++ OnApplicationFocus.ReFocus");
			// On regaining focus, the icon returns after 2.1 seconds only while the upgrade menu
			// is open and an upgrade reward is still pending.
			if ( Adunion4Unity.Instance.isInUpgradeMenu && callback != null && callback.Method.Name == "upgradeVideoCallback") {
				showIconDelayAfterVideo ();
			}
		}

	}

}
