/*
 * Drives two Lua bindings from scripts and checks what reaches C# and the native side: a
 * TweenValue counter component, and the static MySDK bridge. MySDK's calls go through
 * AndroidJavaObject, which logs each call and answers logins and payments by a message to the
 * object named MySDK. MySDKTests catches those calls by redirecting the console that Debug.Log
 * writes to.
 */
using System;
using System.IO;
using LuaInterface;
using UnityEngine;
using Xunit;

public class TweenValueTests
{
    [Fact]
    public void CounterHandsOnEachWholeValueInOrderEndingWithTo()
    {
        TweenValue counter = new GameObject("Counter").AddComponent<TweenValue>();
        LuaScriptMgr lua = new LuaScriptMgr();
        lua["counter"] = counter;
        lua["same"] = counter;
        lua.DoString("got = {} counter:StartTweenValue(9, 0, 1, function(v) got[#got + 1] = v end)");
        LuaTweenTests.Play(0.5f);
        // Starting again while the 9-to-0 run is half done replaces that run, so none of its later
        // values land in the fresh got table.
        lua.DoString("got = {} counter:StartTweenValue(2, 7.9, 1, function(v) got[#got + 1] = v end)");
        LuaTweenTests.Play(1.1f);
        // 2 is included, so the start value is handed on, and 7 is last, so 7.9 is not rounded up
        // to 8.
        Assert.Equal("2,3,4,5,6,7", lua.DoString("return table.concat(got, ',')")[0]);
        // One object pushed under two names compares equal in Lua, and so do their transforms.
        Assert.Equal(true, lua.DoString("return counter == same and counter.transform == same.transform")[0]);
    }

    [Fact]
    public void NewRaisesItsLuaError()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        Assert.Contains("does not have a constructor", Assert.Throws<LuaException>(() => lua.DoString("TweenValue.New()")).Message);
    }
}

public class MySDKTests
{
    static LuaScriptMgr Lua()
    {
        // Find searches a static list, so the receiver is made once and kept for later tests.
        if (GameObject.Find("MySDK") == null)
        {
            new GameObject("MySDK").AddComponent<MySDK>();
        }
        return new LuaScriptMgr();
    }

    // What the native SDK was handed while the script ran.
    static string NativeCalls(LuaScriptMgr lua, string script)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            lua.DoString(script);
        }
        finally
        {
            // Restored in finally, so a Lua error still leaves the console as it was.
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void LoginCallsBackAndSetsTheFlagThatScriptsReadAndWrite()
    {
        LuaScriptMgr lua = Lua();
        // The callback stays in C#: only the three strings reach the native call, and the reply
        // fills both the callback's argument and loginFlag.
        Assert.Contains("MySDK.DoLogin(7, player, token)", NativeCalls(lua, "MySDK.DoLogin('7', 'player', 'token', function(a) answer = a end) flag = MySDK.loginFlag MySDK.loginFlag = 'changed'"));
        Assert.Equal("success|7|player|token", lua.DoString("return answer")[0]);
        Assert.Equal("success|7|player|token", lua.DoString("return flag")[0]);
        // Assigning loginFlag from Lua writes the C# static field.
        Assert.Equal("changed", MySDK.loginFlag);
        lua.DoString("MySDK.DoLogout()");
        Assert.Equal("", lua.DoString("return MySDK.loginFlag")[0]);
    }

    [Fact]
    public void PayCallsBackUnpaidNamingTheOrder()
    {
        LuaScriptMgr lua = Lua();
        lua.DoString("MySDK.DoPay(6, 'order-9', 'gems', '', '', '', '', '', '', '', '', function(a) answer = a end)");
        // AndroidJavaObject.paid is not set, so the reply is unpaid and names the second argument.
        Assert.Equal("unpaid|order-9", lua.DoString("return answer")[0]);
    }

    [Fact]
    public void AnalyticsReachTheNativeSDKConvertedAsTheWrapSays()
    {
        LuaScriptMgr lua = Lua();
        string log = NativeCalls(lua, "MySDK.OnTDPurchase('gem', 3.9, 6.5) MySDK.SetKeyDataLogin(1.5, 'a', 'b', 'c', 'd', 'e', 2, 3, 4, 5.7, 3000000000, 6, 7, 8)");
        // 3.9 arrives as 3 while 6.5 keeps its fraction, and 1.5 and 5.7 lose theirs, while
        // 3000000000, beyond int range, arrives whole.
        Assert.Contains("MySDK.OnTDPurchase(gem, 3, 6.5)", log);
        Assert.Contains("MySDK.SetKeyDataLogin(1, a, b, c, d, e, 2, 3, 4, 5, 3000000000, 6, 7, 8)", log);
    }

    [Fact]
    public void ChannelQueriesReturnTheNativeSettings()
    {
        LuaScriptMgr lua = Lua();
        object[] r = lua.DoString("return MySDK.GetChanelID(), MySDK.IsChannelHasExitDialog()");
        Assert.Equal(AndroidJavaObject.settings["GetChanelID"], r[0]);
        Assert.Equal(AndroidJavaObject.settings["IsChannelHasExitDialog"], r[1]);
    }

    [Fact]
    public void NewAndAWrongArgumentCountRaiseLuaErrors()
    {
        LuaScriptMgr lua = Lua();
        Assert.Throws<LuaException>(() => lua.DoString("MySDK.New()"));
        Assert.Throws<LuaException>(() => lua.DoString("MySDK.SetDTName('a', 'b')"));
        // Four arguments, but a number stands where the callback goes.
        Assert.Throws<LuaException>(() => lua.DoString("MySDK.DoLogin('1', '2', '3', 4)"));
    }
}
