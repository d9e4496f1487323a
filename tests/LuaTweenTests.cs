/*
 * Runs LuaTween's static helpers from Lua against fresh scene objects, playing whole frames and
 * checking values partway and at the end, the callbacks and the errors raised for wrong arguments.
 * Numbers read back from Lua are doubles, hence 0.0 and 1.0 in the assertions. End checks compare
 * vectors exactly, so each tween must set its final value rather than only approach it.
 */
using System;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LuaTweenTests
{
    // A Lua state whose global t is the transform of a new object carrying T.
    internal static LuaScriptMgr Lua<T>(out T component) where T : Component
    {
        component = new GameObject("Target").AddComponent<T>();
        LuaScriptMgr lua = new LuaScriptMgr();
        lua["t"] = component.transform;
        return lua;
    }

    internal static void Play(float seconds)
    {
        // Whole 1/30 s frames: 0.9 s is 27 frames and 1.1 s is 33.
        for (int i = 0; i < Math.Round(seconds * 30); i++)
        {
            Engine.PlayFrame(1f / 30);
        }
    }

    static object Get(LuaScriptMgr lua, string expression)
    {
        return lua.DoString("return " + expression)[0];
    }

    [Fact]
    public void NewMakesATweenAndRefusesArguments()
    {
        LuaScriptMgr lua = Lua(out Transform t);
        Assert.IsType<LuaTween>(Get(lua, "LuaTween.New()"));
        Assert.Throws<LuaException>(() => lua.DoString("LuaTween.New(1)"));
    }

    [Fact]
    public void DelayCallCallsOnceAfterTheDelay()
    {
        LuaScriptMgr lua = Lua(out Transform t);
        lua.DoString("n = 0 LuaTween.DelayCall(1, function() n = n + 1 end)");
        Play(0.9f);
        Assert.Equal(0.0, Get(lua, "n"));
        // At 1.9 s the function has run once, not once per second.
        Play(1);
        Assert.Equal(1.0, Get(lua, "n"));
    }

    [Fact]
    public void MoveToReachesTheWorldPositionThenCallsBack()
    {
        LuaScriptMgr lua = Lua(out Transform t);
        t.SetParent(new GameObject("Parent").transform);
        t.parent.localPosition = new Vector3(100, 0, 0);
        // The world x of 110 is local x 10 under the parent at 100.
        lua.DoString("LuaTween.MoveTo(t, {x = 110, y = 20, z = 0}, 1, 0.5, 3, function() x = t.localPosition.x end)");
        Play(1);
        // Halfway to 10 after one second, with the callback still pending.
        Assert.Equal(5, t.localPosition.x, 2);
        Assert.Null(Get(lua, "x"));
        Play(0.6f);
        Assert.Equal(new Vector3(10, 20, 0), t.localPosition);
        // The callback reads the final position, so the end value is set before it runs.
        Assert.Equal(10.0, Get(lua, "x"));
    }

    [Fact]
    public void ShapedMovesPassTheirPointsAndEndExactly()
    {
        LuaScriptMgr lua = Lua(out Transform t);
        lua.DoString("LuaTween.MoveSplineLocal(t, {x = 10, y = 10, z = 0}, {x = 20, y = 0, z = 0}, 1, 0, 0, nil)");
        Play(0.5f);
        // At half time the spline passes its middle point (10, 10).
        Assert.Equal(10, t.localPosition.x, 2);
        Assert.Equal(10, t.localPosition.y, 2);
        Play(0.6f);
        Assert.Equal(new Vector3(20, 0, 0), t.localPosition);

        lua.DoString("LuaTween.PunchTo(t, {x = 0, y = 5, z = 0}, 1, nil)");
        Play(0.1f);
        Assert.NotEqual(new Vector3(20, 0, 0), t.localPosition);
        Play(1);
        // The punch returns to where it began.
        Assert.Equal(new Vector3(20, 0, 0), t.localPosition);

        lua.DoString("LuaTween.MoveSpiral(t, {x = 0, y = 0, z = 0}, 1, nil)");
        Play(0.5f);
        // At half time the spiral is at x −10, on the far side of the target from the start at 20.
        Assert.Equal(-10, t.localPosition.x, 2);
        Assert.Equal(0, t.localPosition.y, 2);
        Play(0.6f);
        Assert.Equal(new Vector3(0, 0, 0), t.localPosition);
    }

    [Fact]
    public void RotationPlaysEachLoopFromTheStartThenCallsBackOnce()
    {
        LuaScriptMgr lua = Lua(out Transform t);
        lua.DoString("n = 0 LuaTween.RotateLocalToDelay(t, {x = 0, y = 0, z = 90}, 0.5, 0.5, 0, 2, function() n = n + 1 end)");
        Play(1.2f);
        // 36 is 0.4 of 90: a half-second wait, one half-second pass, then 0.2 s into a second pass
        // that restarted from zero.
        Assert.Equal(36, t.localEulerAngles.z, 1);
        Assert.Equal(0.0, Get(lua, "n"));
        Play(0.5f);
        Assert.Equal(90, t.localEulerAngles.z);
        Assert.Equal(1.0, Get(lua, "n"));
    }

    [Fact]
    public void ScaleEasesInToEveryAxis()
    {
        LuaScriptMgr lua = Lua(out Transform t);
        lua.DoString("LuaTween.ScaleToDelay(t, 3, 1, 0, 1, nil)");
        Play(0.5f);
        // 1 + (3 − 1) × 0.5² = 1.5, a squared ease-in, where linear would give 2.
        Assert.Equal(1.5, t.localScale.x, 2);
        Play(0.6f);
        Assert.Equal(new Vector3(3, 3, 3), t.localScale);
    }

    [Fact]
    public void FadesEndTransparentThenCallBack()
    {
        LuaScriptMgr lua = Lua(out CanvasGroup group);
        Graphic graphic = new GameObject("Graphic").AddComponent<Graphic>();
        SpriteRenderer sprite = new GameObject("Sprite").AddComponent<SpriteRenderer>();
        SkeletonAnimation spine = new GameObject("Spine").AddComponent<SkeletonAnimation>();
        lua["graphic"] = graphic.gameObject;
        lua["sprite"] = sprite.gameObject;
        lua["spine"] = spine.transform;
        lua.DoString(@"n = 0
            local function done() n = n + 1 end
            LuaTween.FadeTo(t.gameObject, 1, 0.2, 1, 0, done)
            LuaTween.FadeOutGraphic(graphic, 1, 0.5, done)
            LuaTween.FadeOutSprite(sprite, 1, 0, done)
            LuaTween.FadeOutSpine(spine, 1, 0, done)");
        Play(0.4f);
        // The graphic is still opaque at 0.4 s, so its fade has not begun.
        Assert.Equal(1, graphic.color.a);
        Play(1.2f);
        // The canvas group ends at 0.2 rather than 0.
        Assert.Equal(0.2f, group.alpha);
        Assert.Equal(0, graphic.color.a);
        Assert.Equal(0, sprite.color.a);
        Assert.Equal(0, spine.skeleton.A);
        // Each of the four callbacks ran once.
        Assert.Equal(4.0, Get(lua, "n"));
    }

    [Fact]
    public void GradualNumCountsWholeNumbersWithOrWithoutCallback()
    {
        LuaScriptMgr lua = Lua(out Text text);
        lua.DoString("LuaTween.GradualNum(t, 0, 10, 1)");
        Play(0.5f);
        // Shown as whole numbers: 5 at half time.
        Assert.Equal("5", text.text);
        Play(0.6f);
        Assert.Equal("10", text.text);
        lua.DoString("LuaTween.GradualNum(t, 10, -3, 1, function() shown = t.gameObject.name end)");
        Play(1.1f);
        Assert.Equal("-3", text.text);
        Assert.Equal("Target", Get(lua, "shown"));
    }

    [Fact]
    public void SlidersRunLinearOrEasedInOut()
    {
        LuaScriptMgr lua = Lua(out Slider slider);
        Slider smooth = new GameObject("Smooth").AddComponent<Slider>();
        lua["smooth"] = smooth.transform;
        lua.DoString("n = 0 LuaTween.GradualSlider(t, 0, 1, 1, function() n = n + 1 end) LuaTween.SmoothSliderValue(smooth, 0, 1, 1, function() n = n + 1 end)");
        Play(0.3f);
        Assert.Equal(0.3, slider.value, 2);
        // Linear gives 0.3, and the eased slider gives 2 × 0.3² = 0.18, the first half of a
        // quadratic ease in and out.
        Assert.Equal(0.18, smooth.value, 2);
        Play(0.8f);
        Assert.Equal(1, slider.value);
        Assert.Equal(1, smooth.value);
        Assert.Equal(2.0, Get(lua, "n"));
    }

    [Fact]
    public void KillTweenStopsTheTransformsOwnTweensAndKillTweenByIDAllOfThem()
    {
        LuaScriptMgr lua = Lua(out CanvasGroup group);
        lua.DoString(@"n = 0
            local function done() n = n + 1 end
            LuaTween.MoveLocalTo(t, {x = 10, y = 0, z = 0}, 1, 0, done)
            LuaTween.FadeTo(t.gameObject, 1, 0, 1, 0, done)");
        Play(0.5f);
        lua.DoString("LuaTween.KillTween(t)");
        Play(0.2f);
        // The move stopped at 5, while the fade, started on the game object rather than the
        // transform, ran on to 1 − 0.7 = 0.3.
        Assert.Equal(5, group.transform.localPosition.x, 2);
        Assert.Equal(0.3, group.alpha, 2);
        lua.DoString("LuaTween.KillTweenByID(t)");
        Play(1);
        // After KillTweenByID nothing changes, and n stays 0, so killed tweens never call back.
        Assert.Equal(5, group.transform.localPosition.x, 2);
        Assert.Equal(0.3, group.alpha, 2);
        Assert.Equal(0.0, Get(lua, "n"));
    }

    [Fact]
    public void WrongArgumentsRaiseLuaErrors()
    {
        LuaScriptMgr lua = Lua(out Transform t);
        // The callback argument counts even when nil, so four arguments are refused.
        Assert.Contains("expects 5 arguments", Assert.Throws<LuaException>(() => lua.DoString("LuaTween.ScaleTo(t, 2, 1, 0)")).Message);
        Assert.Throws<LuaException>(() => lua.DoString("LuaTween.ScaleTo(t.gameObject, 2, 1, 0, nil)"));
        Assert.Throws<LuaException>(() => lua.DoString("LuaTween.ScaleTo(t, 'big', 1, 0, nil)"));
        // GradualNum's callback may be left off, but three arguments are too few.
        Assert.Throws<LuaException>(() => lua.DoString("LuaTween.GradualNum(t, 1, 2)"));
    }

    [Fact]
    public void AnErrorInACallbackStopsTheFrameWithItsMessage()
    {
        LuaScriptMgr lua = Lua(out Transform t);
        lua.DoString("LuaTween.DelayCall(0, function() error('broken callback') end)");
        // The Lua error escapes PlayFrame as a LuaException carrying the script's message.
        Assert.Contains("broken callback", Assert.Throws<LuaException>(() => Play(0.1f)).Message);
    }
}
