/*
 * Exposes LuaTween's static tweening calls to Lua scripts as a library named LuaTween. Register
 * builds a table of name-to-callback pairs and hands it to LuaScriptMgr.RegisterLib, so it must
 * run on a Lua state before scripts call LuaTween functions. Each tween callback reads its
 * arguments from the Lua stack by 1-based position and converts them to the C# parameter types. It
 * then forwards them to the LuaTween method of the same name and returns how many values it pushed
 * back. Only New and GetClassType push a result. The tween calls return nothing to Lua, and most
 * of them take a LuaFunction as their last argument.
 */
using LuaInterface;

public class LuaTweenWrap
{
	public static void Register(System.IntPtr L)
	{
		// The string in each entry is the name Lua code calls, and it need not match the C# method
		// name, as New maps to _CreateLuaTween.
		LuaMethod[] ms =
		{
			new LuaMethod("New", _CreateLuaTween),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("DelayCall", DelayCall),
			new LuaMethod("MoveLocalTo", MoveLocalTo),
			new LuaMethod("MoveLocalToDelay", MoveLocalToDelay),
			new LuaMethod("RotateLocalToDelay", RotateLocalToDelay),
			new LuaMethod("MoveTo", MoveTo),
			new LuaMethod("MoveSplineLocal", MoveSplineLocal),
			new LuaMethod("PunchTo", PunchTo),
			new LuaMethod("MoveSpiral", MoveSpiral),
			new LuaMethod("FadeTo", FadeTo),
			new LuaMethod("FadeOutSpine", FadeOutSpine),
			new LuaMethod("GradualNum", GradualNum),
			new LuaMethod("GradualSlider", GradualSlider),
			new LuaMethod("FadeOutSprite", FadeOutSprite),
			new LuaMethod("FadeOutGraphic", FadeOutGraphic),
			new LuaMethod("ScaleTo", ScaleTo),
			new LuaMethod("ScaleToDelay", ScaleToDelay),
			new LuaMethod("KillTween", KillTween),
			new LuaMethod("KillTweenByID", KillTweenByID),
			new LuaMethod("ScaleToEx", ScaleToEx),
			new LuaMethod("SmoothSliderValue", SmoothSliderValue),
		};

		// No fields or properties are exposed, so the field array stays empty.
		LuaField[] fs =
		{
		};

		LuaScriptMgr.RegisterLib(L, "LuaTween", typeof(LuaTween), ms, fs, typeof(object));
	}

	/// <summary>
	/// The attribute marks this static method as a callback that native Lua code may invoke, which
	/// ahead-of-time compiled platforms need for reverse P/Invoke.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateLuaTween(System.IntPtr L)
	{
		// lua_gettop gives the number of arguments the Lua call passed, so LuaTween.New() with
		// none builds an instance, and a call with any argument at all is rejected.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			LuaTween obj = new LuaTween();
			LuaScriptMgr.PushObject(L, obj);
			// Returning 1 tells Lua that one value, the object just pushed, is the call's result.
			return 1;
		}

		// luaL_error raises a Lua error and does not return normally; the return statement only
		// satisfies the C# signature.
		return LuaDLL.luaL_error(L, "invalid arguments to method: LuaTween.New");
	}


	/// <summary>
	/// Cached once, so GetClassType pushes the same Type object on every call.
	/// </summary>
	static System.Type classType = typeof(LuaTween);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DelayCall(System.IntPtr L)
	{
		// The fixed arity is checked before any argument is read; each wrapper below checks the
		// exact count of the LuaTween method it forwards to.
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Lua numbers arrive as double, and the cast to float narrows them, so a delay of 0.1
		// becomes the nearest float value.
		float arg0 = (float)LuaScriptMgr.GetNumber(L, 1);
		LuaInterface.LuaFunction arg1 = LuaScriptMgr.GetLuaFunction(L, 2);
		LuaTween.DelayCall(arg0, arg1);
		// Returning 0 means nothing is pushed back, so the Lua call yields no values.
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveLocalTo(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		// GetUnityObject is given the expected type, Transform, and its result is then cast to
		// that type.
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		// Casting the double to int truncates toward zero, so 2.9 passed from Lua becomes 2 and
		// -1.5 becomes -1.
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 4);
		LuaInterface.LuaFunction arg4 = LuaScriptMgr.GetLuaFunction(L, 5);
		LuaTween.MoveLocalTo(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveLocalToDelay(System.IntPtr L)
	{
		// Arguments are matched only by position, so this order must stay exactly that of
		// LuaTween.MoveLocalToDelay: Transform, Vector3, two floats, an int, then the callback.
		LuaScriptMgr.CheckArgsCount(L, 6);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);
		LuaInterface.LuaFunction arg5 = LuaScriptMgr.GetLuaFunction(L, 6);
		LuaTween.MoveLocalToDelay(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RotateLocalToDelay(System.IntPtr L)
	{
		// Seven arguments, with int values at positions 5 and 6, each truncated like the int at
		// position 4 of MoveLocalTo.
		LuaScriptMgr.CheckArgsCount(L, 7);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);
		int arg5 = (int)LuaScriptMgr.GetNumber(L, 6);
		LuaInterface.LuaFunction arg6 = LuaScriptMgr.GetLuaFunction(L, 7);
		LuaTween.RotateLocalToDelay(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveTo(System.IntPtr L)
	{
		// Same layout as MoveLocalToDelay: Transform, Vector3, two floats, an int and the
		// callback.
		LuaScriptMgr.CheckArgsCount(L, 6);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);
		LuaInterface.LuaFunction arg5 = LuaScriptMgr.GetLuaFunction(L, 6);
		LuaTween.MoveTo(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveSplineLocal(System.IntPtr L)
	{
		// Two Vector3 values at positions 2 and 3 come before the two floats, the int and the
		// callback.
		LuaScriptMgr.CheckArgsCount(L, 7);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 arg2 = LuaScriptMgr.GetVector3(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		float arg4 = (float)LuaScriptMgr.GetNumber(L, 5);
		int arg5 = (int)LuaScriptMgr.GetNumber(L, 6);
		LuaInterface.LuaFunction arg6 = LuaScriptMgr.GetLuaFunction(L, 7);
		LuaTween.MoveSplineLocal(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PunchTo(System.IntPtr L)
	{
		// Four arguments and no int: Transform, Vector3, one float and the callback.
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		LuaInterface.LuaFunction arg3 = LuaScriptMgr.GetLuaFunction(L, 4);
		LuaTween.PunchTo(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int MoveSpiral(System.IntPtr L)
	{
		// Same four-argument layout as PunchTo.
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		LuaInterface.LuaFunction arg3 = LuaScriptMgr.GetLuaFunction(L, 4);
		LuaTween.MoveSpiral(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FadeTo(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 6);
		// Here the target is requested as a GameObject rather than a Transform, so Lua must pass
		// the GameObject itself.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);
		LuaInterface.LuaFunction arg5 = LuaScriptMgr.GetLuaFunction(L, 6);
		LuaTween.FadeTo(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FadeOutSpine(System.IntPtr L)
	{
		// The target is a Transform here, unlike FadeTo, followed by two floats and the callback.
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		LuaInterface.LuaFunction arg3 = LuaScriptMgr.GetLuaFunction(L, 4);
		LuaTween.FadeOutSpine(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GradualNum(System.IntPtr L)
	{
		// GradualNum has two overloads, so the argument count picks one. A count of 4 calls the
		// version without a callback, and 5 adds the LuaFunction at position 5. Any other count,
		// such as 3, falls through to the error below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 4)
		{
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
			// Positions 2 and 3 are truncated to int, so 10.6 from Lua arrives as 10.
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
			int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
			LuaTween.GradualNum(arg0, arg1, arg2, arg3);
			return 0;
		}
		else if (count == 5)
		{
			UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
			int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
			int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
			float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
			LuaInterface.LuaFunction arg4 = LuaScriptMgr.GetLuaFunction(L, 5);
			LuaTween.GradualNum(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}

		// Reached only when the count is neither 4 nor 5.
		return LuaDLL.luaL_error(L, "invalid arguments to method: LuaTween.GradualNum");
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GradualSlider(System.IntPtr L)
	{
		// All three numbers stay float, since this target method takes no int argument.
		LuaScriptMgr.CheckArgsCount(L, 5);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		LuaInterface.LuaFunction arg4 = LuaScriptMgr.GetLuaFunction(L, 5);
		LuaTween.GradualSlider(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FadeOutSprite(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		// Reads a GameObject like FadeTo, then two floats and the callback.
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		LuaInterface.LuaFunction arg3 = LuaScriptMgr.GetLuaFunction(L, 4);
		LuaTween.FadeOutSprite(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FadeOutGraphic(System.IntPtr L)
	{
		// Same layout as FadeOutSprite, forwarding to FadeOutGraphic instead.
		LuaScriptMgr.CheckArgsCount(L, 4);
		UnityEngine.GameObject arg0 = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		LuaInterface.LuaFunction arg3 = LuaScriptMgr.GetLuaFunction(L, 4);
		LuaTween.FadeOutGraphic(arg0, arg1, arg2, arg3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScaleTo(System.IntPtr L)
	{
		// Two floats at positions 2 and 3 come before the int and the callback.
		LuaScriptMgr.CheckArgsCount(L, 5);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 4);
		LuaInterface.LuaFunction arg4 = LuaScriptMgr.GetLuaFunction(L, 5);
		LuaTween.ScaleTo(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScaleToDelay(System.IntPtr L)
	{
		// Three floats precede the int at position 5, one more float than ScaleTo.
		LuaScriptMgr.CheckArgsCount(L, 6);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		int arg4 = (int)LuaScriptMgr.GetNumber(L, 5);
		LuaInterface.LuaFunction arg5 = LuaScriptMgr.GetLuaFunction(L, 6);
		LuaTween.ScaleToDelay(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int KillTween(System.IntPtr L)
	{
		// Only the single Transform argument is read and passed on.
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		LuaTween.KillTween(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int KillTweenByID(System.IntPtr L)
	{
		// Takes the same single Transform as KillTween; the two wrappers differ only in which
		// LuaTween method receives it.
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		LuaTween.KillTweenByID(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScaleToEx(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 5);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		// ScaleToEx reads a Vector3 at position 2, where ScaleTo reads floats at positions 2 and
		// 3.
		UnityEngine.Vector3 arg1 = LuaScriptMgr.GetVector3(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 4);
		LuaInterface.LuaFunction arg4 = LuaScriptMgr.GetLuaFunction(L, 5);
		LuaTween.ScaleToEx(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SmoothSliderValue(System.IntPtr L)
	{
		// Same layout as GradualSlider: Transform, three floats and a callback.
		LuaScriptMgr.CheckArgsCount(L, 5);
		UnityEngine.Transform arg0 = (UnityEngine.Transform)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Transform));
		float arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		float arg2 = (float)LuaScriptMgr.GetNumber(L, 3);
		float arg3 = (float)LuaScriptMgr.GetNumber(L, 4);
		LuaInterface.LuaFunction arg4 = LuaScriptMgr.GetLuaFunction(L, 5);
		LuaTween.SmoothSliderValue(arg0, arg1, arg2, arg3, arg4);
		return 0;
	}
}
