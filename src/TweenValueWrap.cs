/*
 * Exposes the TweenValue MonoBehaviour to Lua. Register installs a "TweenValue" library whose
 * entries are static callbacks: each reads its arguments from the Lua stack, calls into the
 * component, and returns how many values it pushed back.
 */
using System;
using LuaInterface;

public class TweenValueWrap
{
	private static LuaCSFunction m_op_Equality;

	private static LuaCSFunction m_op_Inequality;

	private static LuaCSFunction m_TweenValue;

	private static LuaCSFunction m_ToString;

	public TweenValueWrap()
	{
	}

	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("StartTweenValue", StartTweenValue),
			new LuaMethod("New", _CreateTweenValue),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq)
		};
		LuaField[] fields = new LuaField[0];
		// The library has no fields and is registered with MonoBehaviour as its base type.
		LuaScriptMgr.RegisterLib(L, "TweenValue", typeof(TweenValue), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateTweenValue(IntPtr L)
	{
		// New always raises a Lua error, so Lua cannot create an instance through this library.
		LuaDLL.luaL_error(L, "TweenValue class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartTweenValue(IntPtr L)
	{
		// Expects exactly five arguments: self, from, to, time and callback. from and to are
		// truncated to int, so 2.9 becomes 2.
		LuaScriptMgr.CheckArgsCount(L, 5);
		TweenValue tweenValue = (TweenValue)LuaScriptMgr.GetUnityObjectSelf(L, 1, "TweenValue");
		int from = (int)LuaScriptMgr.GetNumber(L, 2);
		int to = (int)LuaScriptMgr.GetNumber(L, 3);
		float time = (float)LuaScriptMgr.GetNumber(L, 4);
		LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 5);
		tweenValue.StartTweenValue(from, to, time, func);
		return 0;
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object arg0 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object arg1 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		// This uses UnityEngine.Object's == operator. Two arguments that are not Unity objects
		// both become null and compare equal.
		bool o = arg0 == arg1;
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	private static Type classType = typeof(TweenValue);
}
