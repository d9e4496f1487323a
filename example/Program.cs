// The host's part, as Unity would do it: builds a scene on a canvas, runs a Lua script through the
// game's bindings, plays frames, then reports on the overlay.
// Usage: Example [script.lua] [--seconds N] [--click x,y]...
using System;
using System.Collections.Generic;
using System.Globalization;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // Each flag consumes the argument after it, and any other argument becomes the script
        // path, the last one winning: "--seconds 2 game.lua" plays 2 seconds of game.lua.
        string script = "example/main.lua";
        float seconds = 5;
        List<Vector2> clicks = new List<Vector2>();
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seconds")
            {
                seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
            }
            else if (args[i] == "--click")
            {
                // "--click 120,80" queues the point (120, 80); only the first two comma-separated
                // parts are read.
                string[] xy = args[++i].Split(',');
                clicks.Add(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
            }
            else
            {
                script = args[i];
            }
        }

        // A 1000x600 screen-space overlay canvas: its centre sits at the screen's centre.
        RectTransform canvas = new GameObject("Canvas").AddComponent<RectTransform>();
        canvas.sizeDelta = new Vector2(1000, 600);
        canvas.localPosition = new Vector3(500, 300, 0);

        CutOutGraphicTest overlay = new GameObject("Overlay").AddComponent<CutOutGraphicTest>();
        overlay.transform.SetParent(canvas);
        overlay.color = new Color(0, 0, 0, 0.6f);
        // Mask01 and Mask02 are found by name among the overlay's children and placed relative to
        // it: Mask01 is 200 by 150, with its position 250 left of and 100 above the overlay's
        // origin.
        RectTransform mask1 = (RectTransform)overlay.transform.Find("Mask01");
        mask1.sizeDelta = new Vector2(200, 150);
        mask1.localPosition = new Vector3(-250, 100, 0);
        RectTransform mask2 = (RectTransform)overlay.transform.Find("Mask02");
        mask2.sizeDelta = new Vector2(120, 240);
        mask2.localPosition = new Vector3(200, -50, 0);

        // Constructing the manager opens the state and binds the wraps, so the globals set below
        // exist when the script starts.
        LuaScriptMgr lua = new LuaScriptMgr();
        lua["mask1"] = mask1.gameObject;
        lua["mask2"] = mask2.gameObject;
        lua["label"] = Add<Text>(canvas, "Label").gameObject;
        lua["slider"] = Add<Slider>(canvas, "Slider").gameObject;
        lua["panel"] = Add<CanvasGroup>(canvas, "Panel").gameObject;
        lua["image"] = Add<Graphic>(canvas, "Image").gameObject;
        lua["sprite"] = Add<SpriteRenderer>(canvas, "Sprite").gameObject;
        lua["spine"] = Add<SkeletonAnimation>(canvas, "Spine").gameObject;
        // Unlike the globals above, which are GameObjects, counter is the TweenValue component
        // itself.
        lua["counter"] = Add<TweenValue>(canvas, "Counter");
        // MySDK gets no global; its object is named "MySDK", the name its class expects SDK
        // answers to be sent to.
        Add<MySDK>(canvas, "MySDK");

        try
        {
            lua.DoFile(script);
            // Time moves in fixed 1/30 s steps, so the default 5 seconds plays 150 frames and 0
            // seconds plays none.
            for (int frame = 0; frame < seconds * 30; frame++)
            {
                Engine.PlayFrame(1f / 30);
            }
        }
        catch (LuaException e)
        {
            Console.Error.WriteLine("Lua error: " + e.Message);
            return 1;
        }

        // No mesh is built when no frame was played.
        VertexHelper mesh = overlay.mesh ?? new VertexHelper();
        double area = 0;
        // Every three indices form one triangle, whose area is half the absolute cross product of
        // two edges in x and y; for (0,0), (4,0), (0,3) that is |4*3 - 0*0| / 2 = 6.
        for (int i = 0; i < mesh.indices.Count; i += 3)
        {
            Vector3 a = mesh.vertices[mesh.indices[i]].position;
            Vector3 b = mesh.vertices[mesh.indices[i + 1]].position;
            Vector3 c = mesh.vertices[mesh.indices[i + 2]].position;
            area += Math.Abs((b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y)) / 2;
        }
        Console.WriteLine(FormattableString.Invariant($"overlay: {mesh.vertices.Count} vertices, {mesh.indices.Count / 3} triangles, area {area}"));
        foreach (Vector2 p in clicks)
        {
            // Each click point is tested with a null camera; the line printed depends only on
            // IsRaycastLocationValid.
            string result = overlay.IsRaycastLocationValid(p, null) ? "taken by the overlay" : "passes through";
            Console.WriteLine(FormattableString.Invariant($"click {p.x},{p.y}: {result}"));
        }
        return 0;
    }

    /// <summary>
    /// Creates a GameObject with the given name under parent and returns the T component added to
    /// it.
    /// </summary>
    private static T Add<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }
}
