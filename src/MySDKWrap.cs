/*
 * Exposes the static MySDK API to Lua scripts as a library named "MySDK". A table maps each
 * Lua-visible name to a static callback, and Register hands that table and a single loginFlag
 * field to LuaScriptMgr.RegisterLib. Each callback follows the same steps: check the exact
 * argument count on the Lua stack, read the arguments by 1-based index and convert them, call the
 * matching MySDK static, then push any result and return how many values it pushed. The only state
 * shared across calls is MySDK.loginFlag, which the field accessors read and write.
 */
using System;
using LuaInterface;
using UnityEngine;

public class MySDKWrap
{
	/// <summary>
	/// Lua name to C# callback table. The Lua names must stay as written, including "GetChanelID",
	/// because scripts look them up by these exact strings. "New" and "__eq" give Lua construction
	/// and equality behaviour for the library.
	/// </summary>
	static LuaMethod[] s_regs = new LuaMethod[]
	{
		new LuaMethod("ShowCenter", ShowCenter),
		new LuaMethod("ShowServiceCenter", ShowServiceCenter),
		new LuaMethod("DoLogin", DoLogin),
		new LuaMethod("DoLogout", DoLogout),
		new LuaMethod("DoExit", DoExit),
		new LuaMethod("SubmitLoginGameRole", SubmitLoginGameRole),
		new LuaMethod("DoPay", DoPay),
		new LuaMethod("GetChanelID", GetChanelID),
		new LuaMethod("IsChannelHasExitDialog", IsChannelHasExitDialog),
		new LuaMethod("SetDTAccount", SetDTAccount),
		new LuaMethod("SetDTName", SetDTName),
		new LuaMethod("SetTDLevel", SetTDLevel),
		new LuaMethod("SetTDGender", SetTDGender),
		new LuaMethod("SetTDGameServer", SetTDGameServer),
		new LuaMethod("OnTDChargeRequest", OnTDChargeRequest),
		new LuaMethod("OnTDChargeSuccess", OnTDChargeSuccess),
		new LuaMethod("OnTDReward", OnTDReward),
		new LuaMethod("OnTDPurchase", OnTDPurchase),
		new LuaMethod("OnTDUse", OnTDUse),
		new LuaMethod("OnTDBeginTask", OnTDBeginTask),
		new LuaMethod("OnTDCompleteTask", OnTDCompleteTask),
		new LuaMethod("OnTDFailedTask", OnTDFailedTask),
		new LuaMethod("OnTDCustomEvent", OnTDCustomEvent),
		new LuaMethod("SetKeyDataLogin", SetKeyDataLogin),
		new LuaMethod("SetKeyDataCharge", SetKeyDataCharge),
		new LuaMethod("SetKeyDataVip", SetKeyDataVip),
		new LuaMethod("New", _CreateMySDK),
		new LuaMethod("GetClassType", GetClassType),
		new LuaMethod("__eq", Lua_Eq),
	};

	/// <summary>
	/// Property-style members visible from Lua. Reading loginFlag calls the getter, and assigning
	/// it calls the setter.
	/// </summary>
	static LuaField[] fields = new LuaField[]
	{
        new LuaField("loginFlag", get_loginFlag, set_loginFlag),
	};

    /// <summary>
    /// Must run against a Lua state before any script uses MySDK. MonoBehaviour is passed as the
    /// base type of the registered class.
    /// </summary>
    public static void Register(IntPtr L)
    {
		LuaScriptMgr.RegisterLib(L, "MySDK", typeof(MySDK), s_regs, fields, typeof(MonoBehaviour));
    }

	/// <summary>
	/// Bound to "New". It raises a Lua error instead of creating an object, so scripts can only use
	/// MySDK through its static members.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateMySDK(IntPtr L)
	{
		LuaDLL.luaL_error(L, "MySDK class does not have a constructor function");
		return 0;
	}

	/// <summary>
	/// Pushes the System.Type of MySDK and returns 1 because one value was pushed. classType is a
	/// static field, so declaring it below this method doesn't matter.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
        LuaScriptMgr.Push(L, classType);
		return 1;
	}

    static Type classType = typeof(MySDK);
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_loginFlag(IntPtr L)
	{
        LuaScriptMgr.Push(L, MySDK.loginFlag);
        return 1;
    }

    /// <summary>
    /// Lua calls a field setter with (object, key, value) on the stack, which is why the new value
    /// is read from index 3 rather than 1. It pushes nothing, so it returns 0.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_loginFlag(IntPtr L)
	{
        MySDK.loginFlag = LuaScriptMgr.GetString(L, 3);
        return 0;
    }

	/// <summary>
	/// The argument count must be exactly zero. A mismatch is reported by CheckArgsCount before
	/// MySDK is touched.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowCenter(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 0);
        MySDK.ShowCenter();
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowServiceCenter(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 0);
        MySDK.ShowServiceCenter();
        return 0;
    }

	/// <summary>
	/// Takes three strings and a Lua function, which reaches MySDK as a LuaFunction handle rather
	/// than being called here. Argument order on the Lua side must match the MySDK.DoLogin
	/// parameter order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DoLogin(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 4);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        var arg1 = LuaScriptMgr.GetLuaString(L, 2);
        var arg2 = LuaScriptMgr.GetLuaString(L, 3);
        var arg3 = LuaScriptMgr.GetLuaFunction(L, 4);
        MySDK.DoLogin(arg0, arg1, arg2, arg3);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DoLogout(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 0);
        MySDK.DoLogout();
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DoExit(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 0);
        MySDK.DoExit();
        return 0;
    }

	/// <summary>
	/// Needs exactly ten arguments: nine strings, then a number. The number is cast to int, which
	/// drops any fractional part, so 12.9 arrives as 12.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SubmitLoginGameRole(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 10);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        var arg1 = LuaScriptMgr.GetLuaString(L, 2);
        var arg2 = LuaScriptMgr.GetLuaString(L, 3);
        var arg3 = LuaScriptMgr.GetLuaString(L, 4);
        var arg4 = LuaScriptMgr.GetLuaString(L, 5);
        var arg5 = LuaScriptMgr.GetLuaString(L, 6);
        var arg6 = LuaScriptMgr.GetLuaString(L, 7);
        var arg7 = LuaScriptMgr.GetLuaString(L, 8);
        var arg8 = LuaScriptMgr.GetLuaString(L, 9);
        var arg9 = (int)LuaScriptMgr.GetNumber(L, 10);
        MySDK.SubmitLoginGameRole(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
        return 0;
    }

	/// <summary>
	/// Needs exactly twelve arguments in the order int, ten strings, Lua function. Argument 1 is
	/// truncated to int, so 6.5 becomes 6, and argument 12 is handed to MySDK as a function handle.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DoPay(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 12);
        var arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
        var arg1 = LuaScriptMgr.GetLuaString(L, 2);
        var arg2 = LuaScriptMgr.GetLuaString(L, 3);
        var arg3 = LuaScriptMgr.GetLuaString(L, 4);
        var arg4 = LuaScriptMgr.GetLuaString(L, 5);
        var arg5 = LuaScriptMgr.GetLuaString(L, 6);
        var arg6 = LuaScriptMgr.GetLuaString(L, 7);
        var arg7 = LuaScriptMgr.GetLuaString(L, 8);
        var arg8 = LuaScriptMgr.GetLuaString(L, 9);
        var arg9 = LuaScriptMgr.GetLuaString(L, 10);
        var arg10 = LuaScriptMgr.GetLuaString(L, 11);
        var arg11 = LuaScriptMgr.GetLuaFunction(L, 12);
        MySDK.DoPay(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11);
        return 0;
    }

	/// <summary>
	/// Query wrappers like this one push MySDK's return value and return 1 so that Lua receives it
	/// as the call result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetChanelID(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 0);
        var o = MySDK.GetChanelID();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsChannelHasExitDialog(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 0);
        var o = MySDK.IsChannelHasExitDialog();
        LuaScriptMgr.Push(L, o);
        return 1;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDTAccount(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 1);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        MySDK.SetDTAccount(arg0);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDTName(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 1);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        MySDK.SetDTName(arg0);
        return 0;
    }

	/// <summary>
	/// Argument 2 is truncated to int, so a level given as 10.7 arrives as 10.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTDLevel(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        var arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
        MySDK.SetTDLevel(arg0, arg1);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTDGender(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 1);
        var arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
        MySDK.SetTDGender(arg0);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTDGameServer(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 1);
        var arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
        MySDK.SetTDGameServer(arg0);
        return 0;
    }

	/// <summary>
	/// Unlike most numeric arguments here, argument 3 is not cast, so its fractional part reaches
	/// MySDK intact; for example 6.5 stays 6.5.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTDChargeRequest(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 3);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        var arg1 = LuaScriptMgr.GetLuaString(L, 2);
        var arg2 = LuaScriptMgr.GetNumber(L, 3);
        MySDK.OnTDChargeRequest(arg0, arg1, arg2);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTDChargeSuccess(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 1);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        MySDK.OnTDChargeSuccess(arg0);
        return 0;
    }

	/// <summary>
	/// The first argument keeps its full numeric value, and the second is a string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTDReward(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
        var arg0 = LuaScriptMgr.GetNumber(L, 1);
        var arg1 = LuaScriptMgr.GetLuaString(L, 2);
        MySDK.OnTDReward(arg0, arg1);
        return 0;
    }

	/// <summary>
	/// Argument 2 is cast to int, but argument 3 is passed without a cast, so 2.5 as the third
	/// argument is kept as 2.5.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTDPurchase(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 3);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        var arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
        var arg2 = LuaScriptMgr.GetNumber(L, 3);
        MySDK.OnTDPurchase(arg0, arg1, arg2);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTDUse(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        var arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
        MySDK.OnTDUse(arg0, arg1);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTDBeginTask(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 1);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        MySDK.OnTDBeginTask(arg0);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTDCompleteTask(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 1);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        MySDK.OnTDCompleteTask(arg0);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTDFailedTask(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        var arg1 = LuaScriptMgr.GetLuaString(L, 2);
        MySDK.OnTDFailedTask(arg0, arg1);
        return 0;
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnTDCustomEvent(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        var arg1 = LuaScriptMgr.GetLuaString(L, 2);
        MySDK.OnTDCustomEvent(arg0, arg1);
        return 0;
    }

	/// <summary>
	/// Needs exactly fourteen arguments. Argument 1 and arguments 7 to 10 are cast to int, and
	/// arguments 11 to 14 are cast to long so that whole numbers beyond the int range, such as
	/// 5000000000, are not cut down to fit. Lua numbers are doubles, so whole values above 2^53 may
	/// already be rounded before the cast.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetKeyDataLogin(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 14);
        var arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
        var arg1 = LuaScriptMgr.GetLuaString(L, 2);
        var arg2 = LuaScriptMgr.GetLuaString(L, 3);
        var arg3 = LuaScriptMgr.GetLuaString(L, 4);
        var arg4 = LuaScriptMgr.GetLuaString(L, 5);
        var arg5 = LuaScriptMgr.GetLuaString(L, 6);
        var arg6 = (int)LuaScriptMgr.GetNumber(L, 7);
        var arg7 = (int)LuaScriptMgr.GetNumber(L, 8);
        var arg8 = (int)LuaScriptMgr.GetNumber(L, 9);
        var arg9 = (int)LuaScriptMgr.GetNumber(L, 10);
        var arg10 = (long)LuaScriptMgr.GetNumber(L, 11);
        var arg11 = (long)LuaScriptMgr.GetNumber(L, 12);
        var arg12 = (long)LuaScriptMgr.GetNumber(L, 13);
        var arg13 = (long)LuaScriptMgr.GetNumber(L, 14);
        MySDK.SetKeyDataLogin(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9, arg10, arg11, arg12, arg13);
        return 0;
    }

	/// <summary>
	/// Arguments 3 and 4 are passed uncast, so fractional amounts like 0.99 are kept.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetKeyDataCharge(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 4);
        var arg0 = LuaScriptMgr.GetLuaString(L, 1);
        var arg1 = LuaScriptMgr.GetLuaString(L, 2);
        var arg2 = LuaScriptMgr.GetNumber(L, 3);
        var arg3 = LuaScriptMgr.GetNumber(L, 4);
        MySDK.SetKeyDataCharge(arg0, arg1, arg2, arg3);
        return 0;
    }

	/// <summary>
	/// Both arguments are truncated to int.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetKeyDataVip(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
        var arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
        var arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
        MySDK.SetKeyDataVip(arg0, arg1);
        return 0;
    }

	/// <summary>
	/// Bound to "__eq". Each operand is converted with "as", so anything that is not a
	/// UnityEngine.Object becomes null. The comparison then uses Unity's == operator, so two
	/// non-Unity values both become null and compare as true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
        LuaScriptMgr.CheckArgsCount(L, 2);
        UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
        UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
        bool o = arg0 == arg1;
        LuaScriptMgr.Push(L, o);
        return 1;
    }
}
