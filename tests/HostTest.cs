using System;
using System.IO;
using pay.unity;
using UnityEngine;
using Xunit;

// The behaviours are shared singletons: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no icon, no pending work and the billing answering unpaid, and reads what is logged after that.
public abstract class HostTest
{
	protected const string Sku = "com.zalnoro.sniper3d.";
	protected readonly Adunion4Unity ads = Adunion4Unity.Instance;
	private readonly StringWriter log = new StringWriter();

	protected HostTest()
	{
		ads.HiddenVideoIcon();
		ads.isInUpgradeMenu = false;
		AdVedioCallBack.Instance.SetCallback(null);
		UnityPayNovAccept.answerPaid = false;
		Engine.Frame(10f);
		Console.SetOut(log);
	}

	protected string Log
	{
		get { return log.ToString(); }
	}

	protected int Count(string text)
	{
		return Log.Split(text).Length - 1;
	}
}
