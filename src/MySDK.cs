/*
 * Forwards each static call to a Java object through AndroidJavaObject, naming the Java method
 * with the same string as the C# method and passing the arguments as given. DoLogin and DoPay also
 * keep their Lua callback in a static field, which the private OnLogin and OnPay later call with
 * the SDK's string answer. loginFlag holds the latest login answer until DoLogout empties it.
 */
using LuaInterface;
using UnityEngine;

/// <summary>
/// Bridge to the channel's native SDK. Each method hands its arguments, unchanged and in order, to
/// the SDK through Unity's Java bridge. The SDK answers login and pay later with a message to the
/// GameObject named "MySDK", which this component handles; the Lua callbacks wait here until then.
/// </summary>
public class MySDK : MonoBehaviour
{
	public static string loginFlag = "";

	/// <summary>
	/// Created once for the class and shared by every call.
	/// </summary>
	private static AndroidJavaObject sdk = new AndroidJavaObject("MySDK");
	/// <summary>
	/// Each kind holds one callback: a second DoLogin before the first answer replaces the first
	/// callback, and since neither field is cleared after an answer, any later answer calls the
	/// stored function again.
	/// </summary>
	private static LuaFunction loginFunc;
	private static LuaFunction payFunc;

	public static void ShowCenter() { sdk.Call("ShowCenter"); }

	public static void ShowServiceCenter() { sdk.Call("ShowServiceCenter"); }

	public static void DoLogin(string arg0, string arg1, string arg2, LuaFunction func)
	{
		// Stored before the SDK call so the answer finds it; with a null callback the answer only
		// updates loginFlag.
		loginFunc = func;
		sdk.Call("DoLogin", arg0, arg1, arg2);
	}

	public static void DoLogout()
	{
		loginFlag = "";
		sdk.Call("DoLogout");
	}

	public static void DoExit() { sdk.Call("DoExit"); }

	public static void SubmitLoginGameRole(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5, string arg6, string arg7, string arg8, int arg9)
	{
		// AndroidJavaObject picks the Java method by name and by the types of the boxed arguments,
		// so the order and types here, nine strings then an int, must match the Java side.
		sdk.Call("SubmitLoginGameRole", arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
	}

	public static void DoPay(int arg0, string arg1, string arg2, string arg3, string arg4, string arg5, string arg6, string arg7, string arg8, string arg9, string arg10, LuaFunction func)
	{
		payFunc = func;
		sdk.Call("DoPay", arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10);
	}

	public static string GetChanelID() { return sdk.Call<string>("GetChanelID"); }

	public static bool IsChannelHasExitDialog() { return sdk.Call<bool>("IsChannelHasExitDialog"); }

	public static void SetDTAccount(string arg0) { sdk.Call("SetDTAccount", arg0); }

	public static void SetDTName(string arg0) { sdk.Call("SetDTName", arg0); }

	public static void SetTDLevel(string arg0, int arg1) { sdk.Call("SetTDLevel", arg0, arg1); }

	public static void SetTDGender(int arg0) { sdk.Call("SetTDGender", arg0); }

	public static void SetTDGameServer(int arg0) { sdk.Call("SetTDGameServer", arg0); }

	public static void OnTDChargeRequest(string arg0, string arg1, double arg2) { sdk.Call("OnTDChargeRequest", arg0, arg1, arg2); }

	public static void OnTDChargeSuccess(string arg0) { sdk.Call("OnTDChargeSuccess", arg0); }

	public static void OnTDReward(double arg0, string arg1) { sdk.Call("OnTDReward", arg0, arg1); }

	public static void OnTDPurchase(string arg0, int arg1, double arg2) { sdk.Call("OnTDPurchase", arg0, arg1, arg2); }

	public static void OnTDUse(string arg0, int arg1) { sdk.Call("OnTDUse", arg0, arg1); }

	public static void OnTDBeginTask(string arg0) { sdk.Call("OnTDBeginTask", arg0); }

	public static void OnTDCompleteTask(string arg0) { sdk.Call("OnTDCompleteTask", arg0); }

	public static void OnTDFailedTask(string arg0, string arg1) { sdk.Call("OnTDFailedTask", arg0, arg1); }

	public static void OnTDCustomEvent(string arg0, string arg1) { sdk.Call("OnTDCustomEvent", arg0, arg1); }

	public static void SetKeyDataLogin(int arg0, string arg1, string arg2, string arg3, string arg4, string arg5, int arg6, int arg7, int arg8, int arg9, long arg10, long arg11, long arg12, long arg13)
	{
		// As above, the Java method must take an int, five strings, four ints and four longs in
		// this order.
		sdk.Call("SetKeyDataLogin", arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13);
	}

	public static void SetKeyDataCharge(string arg0, string arg1, double arg2, double arg3) { sdk.Call("SetKeyDataCharge", arg0, arg1, arg2, arg3); }

	public static void SetKeyDataVip(int arg0, int arg1) { sdk.Call("SetKeyDataVip", arg0, arg1); }

	/// <summary>
	/// The SDK's login answer.
	/// </summary>
	private void OnLogin(string answer)
	{
		// loginFlag is set before the callback runs, so the callback already sees the new value.
		loginFlag = answer;
		if (loginFunc != null)
		{
			loginFunc.Call(answer);
		}
	}

	/// <summary>
	/// The SDK's pay answer.
	/// </summary>
	private void OnPay(string answer)
	{
		// With no callback stored the answer is dropped; unlike login, no field records it.
		if (payFunc != null)
		{
			payFunc.Call(answer);
		}
	}
}
