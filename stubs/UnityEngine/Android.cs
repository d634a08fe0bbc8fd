// Stand-ins for the Android side that the scripts reach through AndroidJavaClass: Unity's Android player,
// the ad SDK, the billing SDK and the mask view. No ad is served and nothing is charged: each says what it
// would do, and the SDKs answer through UnitySendMessage, delivered on the next Engine.Frame as on Android.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static Activity currentActivity = new Activity();

		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			Engine.messages.Add(new[] { objectName, methodName, message });
		}
	}

	public class Activity
	{
		readonly Window window = new Window();

		public Window getWindow()
		{
			return window;
		}

		public void runOnUiThread(AndroidJavaRunnable runnable)
		{
			runnable();
		}
	}

	public class Window
	{
	}
}

namespace com.sdkUnityAccept
{
	using com.unity3d.player;

	public class UnityApiNovAccept
	{
		static string handleName;
		static int[] icon;

		public static void init(Activity activity)
		{
		}

		public static void setHandleName(Activity activity, string name)
		{
			handleName = name;
		}

		public static void showFullAd(Activity activity, string type)
		{
			Debug.Log("ad SDK: full-screen ad " + type);
		}

		public static void showVideo(Activity activity, string type)
		{
			Debug.Log("ad SDK: video " + type + " watched to the end");
			UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
		}

		public static void showExitDialog(Activity activity, string message)
		{
			Debug.Log("ad SDK: exit dialog: " + message);
		}

		public static void showAlertDialog(string message)
		{
			Debug.Log("ad SDK: alert: " + message);
		}

		public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
		{
			Debug.Log("ad SDK: video icon " + imgName + " shown");
			icon = new[] { x, y, w, h };
		}

		public static void hiddenVideoIcon()
		{
			Debug.Log("ad SDK: video icon hidden");
			icon = null;
		}

		public static bool checkVideoIconClick(float x, float y)
		{
			return icon != null && x >= icon[0] && x < icon[0] + icon[2] && y >= icon[1] && y < icon[1] + icon[3];
		}
	}
}

namespace pay.unity
{
	using com.unity3d.player;

	public class UnityPayNovAccept
	{
		// Every charge is answered unpaid; only a test sets this to answer paid.
		public static bool answerPaid;
		static string handleName;

		public static void onCreate(Activity activity)
		{
		}

		public static void setHandleName(string name)
		{
			handleName = name;
		}

		public static void doCharge(int id)
		{
			doCharge(id, "");
		}

		public static void doCharge(int id, string sku)
		{
			Answer("charge", id, sku);
		}

		public static void offerCharge(int id, string sku)
		{
			Answer("offer charge", id, sku);
		}

		static void Answer(string kind, int id, string sku)
		{
			Debug.Log("billing SDK: " + kind + " " + id + " " + sku);
			UnityPlayer.UnitySendMessage(handleName, "handleResult", (answerPaid ? "1," : "0,") + id + "," + sku);
		}
	}
}

namespace com.lt.simpleimage
{
	using com.unity3d.player;

	public class SimpleView
	{
		public SimpleView(Activity activity)
		{
		}

		public void Show(Window window)
		{
			Debug.Log("mask view: shown");
		}

		public void Hide(Window window)
		{
			Debug.Log("mask view: hidden");
		}
	}
}
