/*
 * Drives Adunion4Unity and AdVedioCallBack through the stub engine and checks the log for what the
 * ad SDK was asked to do. Time moves only through Engine.Frame, so SDK answers and delayed ads
 * land on a later frame, and touches and focus changes are fed the same way.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdTests : HostTest
{
	[Fact]
	public void StartMakesBothBehavioursAndVideoRewardArrivesOnNextFrame()
	{
		Assert.NotNull(AdPayCallback.Instance);
		int rewards = 0;
		// Watched adds 1 and unwatched adds 100, so a total of 1 proves exactly one call, with
		// true.
		AdVedioCallBack.Instance.SetCallback(watched => rewards += watched ? 1 : 100);
		ads.ShowVideoAd("3");
		Assert.Equal(0, rewards);
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		Assert.Equal(1, rewards);
		// The call asks for type 3, yet the SDK is expected to show video 14.
		Assert.Contains("ad SDK: video 14", Log);
	}

	[Theory]
	[InlineData("")]
	[InlineData("0")]
	public void VideoNotWatchedCallsNothing(string answer)
	{
		// The callback throws, so the test passes only if these answers never reach it.
		AdVedioCallBack.Instance.SetCallback(watched => throw new InvalidOperationException());
		AdVedioCallBack.Instance.handleResult(answer);
	}

	[Fact]
	public void FirstFullScreenAdIs15After2SecondsLaterOnesTheirTypeAfterAFifth()
	{
		ads.isFirstFullAd = true;
		ads.ShowFullScreenAd("3");
		// The first ad waits 2 seconds: nothing at 1.9, then at 2.0 the SDK shows type 15 instead
		// of the 3 asked for.
		Engine.Frame(1.9f);
		Assert.DoesNotContain("full-screen ad", Log);
		Engine.Frame(0.1f);
		Assert.Contains("ad SDK: full-screen ad 15", Log);
		ads.ShowFullScreenAd("4");
		// Later ads keep their type and wait 0.2 seconds: absent at 0.1, shown at 0.2.
		Engine.Frame(0.1f);
		Assert.DoesNotContain("full-screen ad 4", Log);
		Engine.Frame(0.1f);
		Assert.Contains("full-screen ad 4", Log);
		ads.FullScreenAndroid("5");
		Assert.Contains("full-screen ad 5", Log);
	}

	[Fact]
	public void SecondFullScreenCallWithinTheDelayRestartsItSoOneAdShows()
	{
		ads.isFirstFullAd = false;
		ads.ShowFullScreenAd("4");
		Engine.Frame(0.1f);
		// The second call at 0.1 restarts the 0.2 wait, so the ad is due at 0.3: none at 0.25,
		// then exactly one ad, of type 5.
		ads.ShowFullScreenAd("5");
		Engine.Frame(0.15f);
		Assert.DoesNotContain("full-screen ad", Log);
		Engine.Frame(0.05f);
		Assert.Equal(1, Count("full-screen ad"));
		Assert.Contains("full-screen ad 5", Log);
	}

	[Fact]
	public void PauseAdShows11After5Seconds()
	{
		AdVedioCallBack.Instance.ExecutePauseAd();
		Engine.Frame(4.9f);
		Assert.DoesNotContain("full-screen ad", Log);
		Engine.Frame(0.1f);
		Assert.Contains("full-screen ad 11", Log);
	}

	[Fact]
	public void CancelledPauseAdShowsNothing()
	{
		AdVedioCallBack.Instance.ExecutePauseAd();
		Engine.Frame(1f);
		AdVedioCallBack.Instance.canclePauseAd();
		Engine.Frame(5f);
		Assert.DoesNotContain("full-screen ad", Log);
	}

	[Fact]
	public void TouchOnVideoIconRewards2500SavesAndShowsTheIconAgain()
	{
		AdVedioCallBack.Instance.showIconDelay();
		Engine.Frame(0.1f);
		Assert.Contains("video icon doublereward_icon shown", Log);
		long before = App.User.SoftCurrency;
		// The touch at (100, 100) is expected to hit the icon; the reward, the save and the
		// re-shown icon come over the next two frames.
		Engine.Touch(100, 100);
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		Assert.Equal(before + 2500, App.User.SoftCurrency);
		Assert.Equal((before + 2500).ToString(), File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.txt")));
		Assert.Equal(2, Count("video icon doublereward_icon shown"));
	}

	[Fact]
	public void TouchOutsideTheIconOrWithNoIconShowsNoVideo()
	{
		ads.ShowVideoIcon();
		Engine.Touch(10, 10);
		Engine.Frame(0.02f);
		ads.HiddenVideoIcon();
		// With the icon hidden, even a point that hit it before must show no video.
		Engine.Touch(100, 100);
		Engine.Frame(0.02f);
		Assert.DoesNotContain("+++ ShowVideoAd", Log);
	}

	[Fact]
	public void FocusLossHidesTheIconAndItsReturnWithVideoPendingShowsItAfter2Point1()
	{
		ads.ShowVideoIcon();
		ads.isInUpgradeMenu = true;
		AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.upgradeVideoCallback);
		Engine.Focus(false);
		Assert.Contains("video icon hidden", Log);
		Engine.Focus(true);
		// At 2.0 only the first showing is logged; the icon returns at 2.1.
		Engine.Frame(2f);
		Assert.Equal(1, Count("video icon doublereward_icon shown"));
		Engine.Frame(0.1f);
		Assert.Equal(2, Count("video icon doublereward_icon shown"));
	}

	[Fact]
	public void ExitAndRewardDialogsAskTheSdkWithTheirText()
	{
		ads.ExitGame();
		ads.ShowVideoRewardDlg(120);
		Assert.Contains("exit dialog: Are you sure exit game?", Log);
		Assert.Contains("alert: Congratulations! Get a double rewards, Gold: 120", Log);
	}

	[Fact]
	public void MaskLogoShowsOnceUntilClosed()
	{
		ads.ShowMaskLogo();
		ads.ShowMaskLogo();
		Assert.Equal(1, Count("mask view: shown"));
		ads.CloseMaskLogo();
		Assert.Contains("mask view: hidden", Log);
		ads.ShowMaskLogo();
		Assert.Equal(2, Count("mask view: shown"));
		ads.CloseMaskLogo();
	}
}
