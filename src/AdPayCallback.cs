/*
 * Receives purchase results as comma-separated strings and routes each success to callbacks that
 * the game set earlier through the three setters. The Action<bool> callback fires on any success
 * and is then cleared. After that, subscription purchases go to callback2 with a computed expiry
 * time, and other purchases go to callback1, which is also cleared.
 */
using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
	private Action<bool> callback;

	private Action callback1;

	private Action<string, DateTime> callback2 = null;

	private static AdPayCallback mInstance;

	public static AdPayCallback Instance
	{
		get { return mInstance; }
	}

	void Awake()
	{
		Debug.Log("+++AdPayCallback Awake: ");
		mInstance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void handleResult(string result)
	{
		Debug.Log("+++AdPayCallback handleResult: " + result);
		if (!string.IsNullOrEmpty(result))
		{
			// The expected layout is status, pay id, product name; only a status of "1" is acted
			// on.
			string[] fields = result.Split(',');
			if (fields[0].Equals("1"))
			{
				Debug.Log("+++AdPayCallback payid : " + fields[1]);
				Debug.Log("+++AdPayCallback payStr : " + fields[2]);
				if (callback != null)
				{
					callback(true);
					callback = null;
				}
				if (Adunion4Unity.Instance.IsSubscriptionPay(fields[2]))
				{
					if (callback2 != null)
					{
						// Expiry is measured from now in UTC: the weekly product yields UtcNow
						// plus 7 days, and the monthly one yields UtcNow plus one calendar month.
						DateTime currDate = DateTime.UtcNow;
						DateTime date = currDate;
						if(fields[2] == "com.zalnoro.sniper3d.weeklysubscription5"){
							date = currDate.AddDays(7);
						}else if(fields[2] == "com.zalnoro.sniper3d.monthlysubscription5"){
							date = currDate.AddMonths(1);
						}else if(fields[2] == "com.zalnoro.sniper3d.yearlysubscription5"){
							date = currDate.AddYears(1);
						}
						Debug.Log("+++ DateTime: " + date);
						callback2(fields[2], date);
					}
				}
				else
				{
					if (callback1 != null)
					{
						callback1();
						callback1 = null;
					}
				}
			}
		}
	}

	public void SetCallback(Action<bool> action)
	{
		callback = action;
	}

	public void SetCallback1(Action action)
	{
		callback1 = action;
	}

	public void SetCallback2(Action<string, DateTime> action)
	{
		callback2 = action;
	}

	public void LogDataTime(DateTime dt)
	{
	}
	
	public void LogBool(bool t)
	{
	}

	public DateTime GetUtcTime()
	{

		return DateTime.UtcNow;
	}
}
