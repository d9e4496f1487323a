using System;

/// <summary>
/// Registers every wrap with a Lua state; LuaScriptMgr calls Bind when it opens the state.
/// </summary>
public static class LuaBinder
{
	public static void Bind(IntPtr L)
	{
		LuaTweenWrap.Register(L);
		TweenValueWrap.Register(L);
		MySDKWrap.Register(L);
	}
}
