// The host's part as the game would play it: Engine.Frame stands in for Unity's player loop.
using System;
using UnityEngine;

Adunion4Unity ads = Adunion4Unity.Instance;
ads.ShowFullScreenAd("1");
Engine.Frame(2f);

AdVedioCallBack.Instance.SetCallback(watched => Console.WriteLine("video reward: " + watched));
ads.ShowVideoAd("14");
Engine.Frame(0.1f);

foreach (string sku in args)
{
	Console.WriteLine(sku + " costs " + ads.GetPrice(sku));
	ads.Pay(sku);
	Engine.Frame(0.1f);
}
