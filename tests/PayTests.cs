/*
 * Checks how Adunion4Unity.Pay maps each SKU to a billing id, and how AdPayCallback turns the
 * SDK's queued "paid,id,sku" answer into pay, pack and subscription callbacks. Tests set
 * UnityPayNovAccept.answerPaid to choose the answer and run one Engine.Frame so that it is
 * delivered.
 */
using System;
using pay.unity;
using UnityEngine;
using Xunit;

public class PayTests : HostTest
{
	[Fact]
	public void PayBySkuChargesTheIdTheCodeGivesIt()
	{
		// Each row pairs a SKU suffix with the expected SDK log of kind and id; the weekly
		// subscription goes through offerCharge, the rest through doCharge.
		string[][] charges =
		{
			new[] { "softcurrencypack7", "charge 6" },
			new[] { "hardcurrencypack1", "charge 7" },
			new[] { "starterpack", "charge 14" },
			new[] { "midgamepack", "charge 15" },
			new[] { "endgamepack", "charge 16" },
			new[] { "weeklysubscription5", "offer charge 17" },
			new[] { "monthlysubscription5", "charge 18" },
			new[] { "yearlysubscription5", "charge 19" },
		};
		foreach (string[] charge in charges)
		{
			ads.Pay(Sku + charge[0]);
			Assert.Contains("billing SDK: " + charge[1] + " " + Sku + charge[0], Log);
		}
		ads.Pay(3);
		ads.Pay(4, "sku");
		// Pay with an id alone charges with an empty SKU, so the log line ends right after the id
		// and its space.
		Assert.Contains("billing SDK: charge 3 " + Environment.NewLine, Log);
		Assert.Contains("billing SDK: charge 4 sku", Log);
	}

	[Fact]
	public void UnknownSkuHasNoPriceAndChargesNothing()
	{
		Assert.Equal("", ads.GetPrice(Sku + "goldpack"));
		ads.Pay(Sku + "goldpack");
		Assert.DoesNotContain("billing SDK", Log);
	}

	[Fact]
	public void UnpaidAnswerCallsNoCallback()
	{
		// Every callback throws, so the test passes only if an unpaid answer reaches none of them.
		AdPayCallback.Instance.SetCallback(paid => throw new InvalidOperationException());
		AdPayCallback.Instance.SetCallback1(() => throw new InvalidOperationException());
		AdPayCallback.Instance.SetCallback2((sku, expiry) => throw new InvalidOperationException());
		ads.Pay(Sku + "starterpack");
		ads.Pay(Sku + "monthlysubscription5");
		Engine.Frame(0.02f);
		Assert.Contains("+++AdPayCallback handleResult: 0,14,", Log);
		Assert.Contains("+++AdPayCallback handleResult: 0,18,", Log);
	}

	[Fact]
	public void PaidPackCallsThePayAndPackCallbacksOnce()
	{
		UnityPayNovAccept.answerPaid = true;
		int paid = 0, packs = 0;
		AdPayCallback.Instance.SetCallback(ok => paid += ok ? 1 : 100);
		AdPayCallback.Instance.SetCallback1(() => packs++);
		AdPayCallback.Instance.SetCallback2((sku, expiry) => throw new InvalidOperationException());
		ads.Pay(Sku + "midgamepack");
		// The same pack is bought twice, yet each callback must fire exactly once, and not before
		// the frame.
		ads.Pay(Sku + "midgamepack");
		Assert.Equal(0, paid);
		Engine.Frame(0.02f);
		Assert.Equal(1, paid);
		Assert.Equal(1, packs);
	}

	[Theory]
	[InlineData("weeklysubscription5", 0, 7)]
	[InlineData("monthlysubscription5", 1, 0)]
	[InlineData("yearlysubscription5", 12, 0)]
	public void PaidSubscriptionGivesItsSkuAndExpiry(string name, int months, int days)
	{
		UnityPayNovAccept.answerPaid = true;
		string subscribed = null;
		DateTime expires = default;
		AdPayCallback.Instance.SetCallback1(() => throw new InvalidOperationException());
		AdPayCallback.Instance.SetCallback2((sku, expiry) => { subscribed = sku; expires = expiry; });
		DateTime now = DateTime.UtcNow;
		ads.Pay(Sku + name);
		Engine.Frame(0.02f);
		Assert.Equal(Sku + name, subscribed);
		// The expiry must fall between the time before Pay and the time after the frame, each
		// shifted by the row's months and days: weekly 7 days, monthly 1 month, yearly 12 months.
		Assert.InRange(expires, now.AddMonths(months).AddDays(days), DateTime.UtcNow.AddMonths(months).AddDays(days));
	}

	[Fact]
	public void PricesAndSubscriptionsAreTheListedOnes()
	{
		Assert.Equal("$114.99", ads.GetPrice(Sku + "softcurrencypack6"));
		Assert.Equal("$15.99", ads.GetPrice(Sku + "hardcurrencypack7"));
		Assert.Equal("$4.99", ads.GetPrice(Sku + "weeklysubscription5"));
		Assert.True(ads.IsSubscriptionPay(Sku + "weeklysubscription5"));
		Assert.True(ads.IsSubscriptionPay(Sku + "monthlysubscription5"));
		Assert.True(ads.IsSubscriptionPay(Sku + "yearlysubscription5"));
		Assert.False(ads.IsSubscriptionPay(Sku + "endgamepack"));
	}
}
