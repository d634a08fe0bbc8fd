/*
 * A lazily created bridge between the game and two native Android classes, one for ads and one for
 * payments, reached through AndroidJavaClass static calls with the current Unity activity. The
 * first access to Instance loads both classes, initializes them and creates the AdVedioCallBack
 * and AdPayCallback objects that receive results, so their Instance properties are set once Init
 * returns. Full-screen ads pass through AdVedioCallBack delays before reaching FullScreenAndroid,
 * and product names are mapped to numeric pay ids before the native charge call. Shared flags
 * track whether the mask view and the video icon are showing.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class Adunion4Unity
{

	private static Adunion4Unity mInstance;
	private readonly string AndroidAdClassName = "com.sdkUnityAccept.UnityApiNovAccept";
	private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
	private readonly string AndroidPayClassName = "pay.unity.UnityPayNovAccept";

	private AndroidJavaClass mAndroidAdClass;
	private AndroidJavaClass mAndroidPayClass;
	private AndroidJavaObject mMaskView;
	AndroidJavaObject mActivity;
	AndroidJavaObject mWindow;

	private bool isShowMask;
	private bool isShowVideoIcon;
	public bool isInUpgradeMenu;
    public bool isLastDialogDelivery;
    public int inUpgradePopupCount;
	public bool isInEnergyMenu;

	private Stack<string> _names = new Stack<string>();
	public bool isFirstFullAd = true;

	public static Adunion4Unity Instance
	{
		get
		{
			// mInstance is assigned before Init runs, so any access to Instance during Init reuses
			// this object instead of building another.
			if (mInstance == null)
			{
				mInstance = new Adunion4Unity();
				mInstance.Init();
			}
			return mInstance;
		}
	}
		
	private void Init()
	{	
		if(mAndroidAdClass == null)
			mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
		if (mAndroidPayClass == null)
			mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);

		if (mActivity == null)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
			{
				mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
		if(mAndroidAdClass != null && mActivity != null)
			mAndroidAdClass.CallStatic("init",mActivity);
		if (mAndroidPayClass != null && mActivity != null)
			mAndroidPayClass.CallStatic("onCreate", mActivity);
		
		
		if(mWindow == null && mActivity != null)
			mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
		
		
	    // AddComponent runs Awake at once, which sets each callback's static Instance and keeps
	    // its object across scene loads; each object's name is handed to its native class before
	    // the component is added.
	    GameObject adGameObj = new GameObject ();
		adGameObj.name = "AdVedioCallBack";
		SetHandleName (adGameObj.name);
		adGameObj.AddComponent<AdVedioCallBack> ();
		GameObject payObj = new GameObject ();
		payObj.name = "PayCallback";
		if(mAndroidPayClass != null)
			mAndroidPayClass.CallStatic ("setHandleName", payObj.name);
		payObj.AddComponent<AdPayCallback> ();
		
	}

	void SetHandleName(String name)
	{
		mAndroidAdClass.CallStatic ("setHandleName", mActivity, name);
	}

	public void ShowBanner(string position)
	{
	}
	
	public void CloseBanner()
	{
	}



    public void ShowFullScreenAd(string type)
    {
		// The first full-screen request ignores type and shows ad "15" after 2 seconds; every
		// later request shows the given type after 0.2 seconds.
		if (isFirstFullAd) {
			AdVedioCallBack.Instance.showDelayOver ();
			isFirstFullAd = false;
			return;
		} 
		AdVedioCallBack.Instance.showDelayFull (type);


    }

    public void FullScreenAndroid(string type)
    {
        Debug.Log("+++ ShowFullScreenAd: " + type);
        mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
    }

    public void ShowVideoAd(string type)
	{
        // The argument is overwritten, so every video request passes "14" to the native side.
        type = "14";
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type);
	}

	public void MoreGame ()
	{
	}
	public void ExitGame()
	{
		if (mAndroidAdClass != null)
		{
			Debug.Log("+++ ExitGame: ");
			mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");

		}
	}

	public void ShowMaskLogo() 
	{
		// The flag keeps repeated calls from queuing more tasks; view changes are posted with
		// runOnUiThread because calls from Unity arrive off the Android UI thread.
		if (!isShowMask) 
		{
			isShowMask = true;
			mActivity.Call ("runOnUiThread", new AndroidJavaRunnable (ShowMask));		
		}
	}

	void ShowMask(){
		// The mask view is created on first use by either ShowMask or HideMask and is reused after
		// that.
		if(mMaskView == null )mMaskView = new  AndroidJavaObject("com.lt.simpleimage.SimpleView",mActivity);
		if (mMaskView != null) 			
			mMaskView.Call ("Show", mWindow);
	}
	void HideMask() {			
		if(mMaskView == null )mMaskView = new  AndroidJavaObject("com.lt.simpleimage.SimpleView",mActivity);
		if (mMaskView != null)
			mMaskView.Call ("Hide", mWindow);
	}

	public void CloseMaskLogo()
	{
		if (isShowMask) 
		{	
			isShowMask = false;		
			mActivity.Call ("runOnUiThread", new AndroidJavaRunnable (HideMask));			
		}
	}
	/// <summary>
	/// Does nothing when the pay class was not loaded; this form sends only the id.
	/// </summary>
	public void Pay(int payid)
	{
		if(mAndroidPayClass != null)
		{
			Debug.Log("+++ pay id: " + payid);
			mAndroidPayClass.CallStatic("doCharge", payid);
		}
	}

	public void Pay(int payid,string payStr)
	{
		if(mAndroidPayClass != null)
		{
			Debug.Log("+++ pay id: " + payid);
			mAndroidPayClass.CallStatic("doCharge", payid, payStr);
		}
	}

	public void CheckSubscription(string sku,Action<string, DateTime> action)
	{

	}

	/// <summary>
	/// Only the three subscription product names return true; AdPayCallback uses this to choose
	/// callback2 over callback1.
	/// </summary>
	public bool IsSubscriptionPay(string name)
	{

		if (name == "com.zalnoro.sniper3d.weeklysubscription5" || name == "com.zalnoro.sniper3d.monthlysubscription5" || name == "com.zalnoro.sniper3d.yearlysubscription5" ){
			return true;
		}
		return false;
	}

	public string GetPrice(string sku)
	{
		Debug.Log("+++ GetPrice: " + sku);
		string str = "";
		// Unknown product names fall through every branch and return an empty string.
		if(sku == "com.zalnoro.sniper3d.softcurrencypack1"){
			str = "$5.49";
		}else if(sku == "com.zalnoro.sniper3d.softcurrencypack2"){
			str = "$10.99";
		}else if(sku == "com.zalnoro.sniper3d.softcurrencypack3"){
			str = "$22.99";
		}else if(sku == "com.zalnoro.sniper3d.softcurrencypack4"){
			str = "$33.99";
		}else if(sku == "com.zalnoro.sniper3d.softcurrencypack5"){
			str = "$54.99";
		}else if(sku == "com.zalnoro.sniper3d.softcurrencypack6"){
			str = "$114.99";
		}else if(sku == "com.zalnoro.sniper3d.hardcurrencypack1"){
			str = "$5.49";
		}else if(sku == "com.zalnoro.sniper3d.hardcurrencypack2"){
			str = "$10.99";
		}else if(sku == "com.zalnoro.sniper3d.hardcurrencypack3"){
			str = "$22.99";
		}else if(sku == "com.zalnoro.sniper3d.hardcurrencypack4"){
			str = "$33.99";
		}else if(sku == "com.zalnoro.sniper3d.hardcurrencypack5"){
			str = "$54.99";
		}else if(sku == "com.zalnoro.sniper3d.hardcurrencypack6"){
			str = "$114.99";
		}else if(sku == "com.zalnoro.sniper3d.starterpack"){
			str = "$5.49";
		}else if(sku == "com.zalnoro.sniper3d.midgamepack"){
			str = "$10.99";
		}else if(sku == "com.zalnoro.sniper3d.endgamepack"){
			str = "$64.99";
		}else if(sku == "com.zalnoro.sniper3d.hardcurrencypack7"){
			str = "$15.99";
		}else if(sku == "com.zalnoro.sniper3d.softcurrencypack7"){
			str = "$15.99";
		}else if(sku == "com.zalnoro.sniper3d.yearlysubscription5"){
			str = "$64.99";
		}else if(sku == "com.zalnoro.sniper3d.monthlysubscription5"){
			str = "$12.99";
		}else if(sku == "com.zalnoro.sniper3d.weeklysubscription5"){
			str = "$4.99";
		}
		return str;
	}

	public void Pay(string name)
	{
		if(name.Contains("com.zalnoro.sniper3d.softcurrencypack")){
			// Only the final character is parsed: softcurrencypack3 gives id 3 - 1 = 2, and
			// hardcurrencypack3 gives 3 + 6 = 9.
			int id = int.Parse(name.Substring(name.Length-1)) - 1;
			Pay(id, name);
		}else if(name.Contains("com.zalnoro.sniper3d.hardcurrencypack")){
			int id = int.Parse(name.Substring(name.Length-1)) + 6;
			Pay(id, name);
		}else if(name == "com.zalnoro.sniper3d.starterpack") {
			Pay(14, name);
		}else if(name == "com.zalnoro.sniper3d.midgamepack") {
			Pay(15, name);
		}else if(name == "com.zalnoro.sniper3d.endgamepack") {
			Pay(16, name);
		}else if (name == "com.zalnoro.sniper3d.weeklysubscription5") {
            if (mAndroidPayClass == null) {
                return;
            }

            Debug.Log("+++ offerCharge");
            mAndroidPayClass.CallStatic("offerCharge", 17, name);
        } else if(name == "com.zalnoro.sniper3d.monthlysubscription5") {
			Pay(18, name);
		}else if(name == "com.zalnoro.sniper3d.yearlysubscription5") {
			Pay(19, name);
		}
	}
		
	public void OnClickAd(string name) {}

	public void OnPressAd(string name) {}

	public void GoBackAd(string oname) {}

	public void Toast(string msg)
	{
		Debug.Log("+++ Show Toast:" + msg);
		mAndroidAdClass.CallStatic("showAlertDialog", msg);
	}

	public void ShowVideoRewardDlg(int gold)
	{

		string msg = string.Format("Congratulations! Get a double rewards, Gold: {0}", gold);
		Toast(msg);
	}

	public void ShowVideoIcon(string imgName,string position, int x, int y, int w, int h, bool animation)
	{
		// Setting the flag is what lets CheckInVideoIconArea start reporting taps; HiddenVideoIcon
		// clears it and cancels a pending delayed re-show.
		isShowVideoIcon = true;
		mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
	}
	public void HiddenVideoIcon()
	{
		isShowVideoIcon = false;
		AdVedioCallBack.Instance.StopIconDelayAfterVideo ();
		mAndroidAdClass.CallStatic("hiddenVideoIcon");
	}

	public void ShowVideoIcon()
	{
		// Uses a fixed image, position code and rectangle of x 73, y 75, width 226 and height 165,
		// with animation on.
		ShowVideoIcon ("doublereward_icon", "14", 73, 75, 226, 165, true);

	}

	public bool CheckInVideoIconArea()
	{
		if (!isShowVideoIcon) 
		{
			return false;
		}
		// Only the first touch in its Began phase counts, so a held finger triggers one check; the
		// native class decides whether the point hits the icon.
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				var mouseX = Input.GetTouch(0).position.x;
				var mouseY = Input.GetTouch(0).position.y;
				bool clicked = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick",mouseX,mouseY);
				Debug.Log("+++ CheckInVideoIconArea : x: " + mouseX + " y: " + mouseY + "flag: " + clicked);
				return clicked;
			}

		}
		return false;
	}



	public string DealText(string s)
	{
		return s;
	}
		

	bool FirstComeInGame()
	{
		return false;
	}

	bool havePassLevel3()
	{
		return true;
	}

	public void sethavePassLevel3()
	{
	}

	public void setNotFirstInExit()
	{
		Debug.Log("+++ Next Start Ads");

	}

	public void showFinishAd()
	{
		Debug.Log("+++ showFinishAd ");
	}
}
