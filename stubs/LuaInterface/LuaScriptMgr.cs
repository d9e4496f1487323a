// Replacement for the uLua runtime (LuaInterface), written over the KeraLua package, which is the
// Lua engine; only what the game's wraps and its host call.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public class LuaMethod
    {
        public string name;
        public LuaCSFunction func;

        public LuaMethod(string name, LuaCSFunction func)
        {
            this.name = name;
            this.func = func;
        }
    }

    public class LuaField
    {
        public string name;
        public LuaCSFunction getter;
        public LuaCSFunction setter;

        public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter)
        {
            this.name = name;
            this.getter = getter;
            this.setter = setter;
        }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L) { return Lua.FromIntPtr(L).GetTop(); }

        /// <summary>
        /// Raises a Lua error from inside a binding: the binding's caller turns the exception into
        /// a Lua error, so no native error unwinds through managed frames.
        /// </summary>
        public static int luaL_error(IntPtr L, string message) { throw new LuaException(message); }
    }

    /// <summary>A Lua function kept in the registry, callable from C#.</summary>
    public class LuaFunction
    {
        private readonly LuaScriptMgr mgr;
        private readonly int reference;

        internal LuaFunction(LuaScriptMgr mgr, int reference)
        {
            this.mgr = mgr;
            this.reference = reference;
        }

        /// <summary>Runs the function and returns its results; a Lua error raises LuaException.</summary>
        public object[] Call(params object[] args) { return mgr.Call(reference, args); }

        internal void Push(Lua l) { l.RawGetInteger(LuaRegistry.Index, reference); }
    }

    public class LuaScriptMgr
    {
        // Each C# function reaches Lua through wrap: it returns the sentinel E and a message
        // instead of raising, and the Lua side raises the error. A registered library's fields
        // call their getter with (table, key) and their setter with (table, key, value).
        // Objects take their methods from their type's library table, then their public fields
        // and properties by name. The last table keeps each object's userdata while Lua holds it,
        // so one object is always one userdata, as in uLua.
        private const string Bootstrap = @"
local E = {}
local function wrap(f)
  return function(...)
    local r = table.pack(f(...))
    if r[1] == E then error(r[2], 2) end
    return table.unpack(r, 1, r.n)
  end
end
local function lib(name, methods, get, set)
  local t = setmetatable(methods, {
    __index = function(t, k) local f = get[k] if f then return f(t, k) end end,
    __newindex = function(t, k, v) local f = set[k] if f then f(t, k, v) else rawset(t, k, v) end end })
  _G[name] = t
  return t
end
local function meta(t, get)
  return { __cs = true, __eq = t and rawget(t, '__eq'), __index = function(o, k)
    local m = t and rawget(t, k)
    if m ~= nil then return m end
    return get(o, k)
  end }
end
return E, wrap, lib, meta, setmetatable({}, { __mode = 'v' })";

        private static readonly Dictionary<IntPtr, LuaScriptMgr> states = new Dictionary<IntPtr, LuaScriptMgr>();

        private readonly Lua lua = new Lua();
        // Every delegate handed to KeraLua stays here for the state's life.
        private readonly List<KeraLua.LuaFunction> delegates = new List<KeraLua.LuaFunction>();
        private readonly List<object> objects = new List<object>();
        private readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<Type, int> libs = new Dictionary<Type, int>();
        private readonly Dictionary<Type, int> metas = new Dictionary<Type, int>();
        private readonly int errorRef, wrapRef, libRef, metaRef, indexRef, userDataRef;

        /// <summary>Opens a state with the standard libraries and binds the game's wraps.</summary>
        public LuaScriptMgr()
        {
            states[lua.Handle] = this;
            lua.LoadString(Bootstrap, "LuaScriptMgr");
            Call(lua, 0, 5);
            userDataRef = lua.Ref(LuaRegistry.Index);
            metaRef = lua.Ref(LuaRegistry.Index);
            libRef = lua.Ref(LuaRegistry.Index);
            wrapRef = lua.Ref(LuaRegistry.Index);
            errorRef = lua.Ref(LuaRegistry.Index);
            PushFunction(Index);
            indexRef = lua.Ref(LuaRegistry.Index);
            PushFunction(Print);
            lua.SetGlobal("print");
            LuaBinder.Bind(lua.Handle);
        }

        /// <summary>Hands a value to scripts as a global.</summary>
        public object this[string name]
        {
            set
            {
                PushValue(lua, value);
                lua.SetGlobal(name);
            }
        }

        public object[] DoString(string chunk) { return Run(lua.LoadString(chunk, "chunk"), 0); }

        public object[] DoFile(string fileName) { return Run(lua.LoadFile(fileName), 0); }

        internal object[] Call(int reference, object[] args)
        {
            lua.RawGetInteger(LuaRegistry.Index, reference);
            foreach (object a in args)
            {
                PushValue(lua, a);
            }
            return Run(LuaStatus.OK, args.Length);
        }

        // Runs the function on the stack below its nargs arguments and returns all its results.
        private object[] Run(LuaStatus loaded, int nargs)
        {
            int top = lua.GetTop() - nargs - 1;
            if (loaded != LuaStatus.OK)
            {
                throw Error(lua);
            }
            Call(lua, nargs, -1);
            object[] results = new object[lua.GetTop() - top];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = ToObject(lua, top + 1 + i);
            }
            lua.SetTop(top);
            return results;
        }

        private static void Call(Lua l, int nargs, int nresults)
        {
            if (l.PCall(nargs, nresults, 0) != LuaStatus.OK)
            {
                throw Error(l);
            }
        }

        private static LuaException Error(Lua l)
        {
            string message = l.ToString(-1, false);
            l.Pop(1);
            return new LuaException(message);
        }

        private static LuaScriptMgr Get(IntPtr L) { return states[Lua.FromIntPtr(L).MainThread.Handle]; }

        private void PushFunction(LuaCSFunction f)
        {
            KeraLua.LuaFunction d = L =>
            {
                try
                {
                    return f(L);
                }
                catch (Exception e)
                {
                    Lua l = Lua.FromIntPtr(L);
                    l.RawGetInteger(LuaRegistry.Index, errorRef);
                    l.PushString(e.Message);
                    return 2;
                }
            };
            delegates.Add(d);
            lua.RawGetInteger(LuaRegistry.Index, wrapRef);
            lua.PushCFunction(d);
            Call(lua, 1, 1);
        }

        public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
        {
            LuaScriptMgr m = Get(L);
            Lua l = m.lua;
            l.RawGetInteger(LuaRegistry.Index, m.libRef);
            l.PushString(libName);
            l.NewTable();
            foreach (LuaMethod r in regs)
            {
                m.PushFunction(r.func);
                l.SetField(-2, r.name);
            }
            l.NewTable();
            foreach (LuaField f in fields)
            {
                m.PushFunction(f.getter);
                l.SetField(-2, f.name);
            }
            l.NewTable();
            foreach (LuaField f in fields)
            {
                m.PushFunction(f.setter);
                l.SetField(-2, f.name);
            }
            Call(l, 4, 1);
            m.libs[t] = l.Ref(LuaRegistry.Index);
        }

        private void PushValue(Lua l, object o)
        {
            switch (o)
            {
                case null:
                    l.PushNil();
                    break;
                case string s:
                    l.PushString(s);
                    break;
                case bool b:
                    l.PushBoolean(b);
                    break;
                case Vector3 v:
                    l.NewTable();
                    l.PushNumber(v.x);
                    l.SetField(-2, "x");
                    l.PushNumber(v.y);
                    l.SetField(-2, "y");
                    l.PushNumber(v.z);
                    l.SetField(-2, "z");
                    break;
                case LuaFunction f:
                    f.Push(l);
                    break;
                default:
                    if (o is float || o is double)
                    {
                        l.PushNumber(Convert.ToDouble(o));
                        break;
                    }
                    if (o.GetType().IsPrimitive)
                    {
                        l.PushInteger(Convert.ToInt64(o));
                        break;
                    }
                    if (!ids.TryGetValue(o, out int id))
                    {
                        id = objects.Count;
                        objects.Add(o);
                        ids[o] = id;
                    }
                    l.RawGetInteger(LuaRegistry.Index, userDataRef);
                    if (l.RawGetInteger(-1, id) == LuaType.Nil)
                    {
                        l.Pop(1);
                        Marshal.WriteInt32(l.NewUserData(4), id);
                        PushMeta(l, o.GetType());
                        l.SetMetaTable(-2);
                        l.PushCopy(-1);
                        l.RawSetInteger(-3, id);
                    }
                    l.Remove(-2);
                    break;
            }
        }

        // The metatable of a type's objects: its library's methods (or its nearest base type's),
        // then the object's public fields and properties.
        private void PushMeta(Lua l, Type type)
        {
            if (!metas.TryGetValue(type, out int meta))
            {
                Type lib = type;
                while (lib != null && !libs.ContainsKey(lib))
                {
                    lib = lib.BaseType;
                }
                l.RawGetInteger(LuaRegistry.Index, metaRef);
                if (lib == null)
                {
                    l.PushNil();
                }
                else
                {
                    l.RawGetInteger(LuaRegistry.Index, libs[lib]);
                }
                l.RawGetInteger(LuaRegistry.Index, indexRef);
                Call(l, 2, 1);
                meta = metas[type] = l.Ref(LuaRegistry.Index);
            }
            l.RawGetInteger(LuaRegistry.Index, meta);
        }

        private object ToObject(Lua l, int idx)
        {
            switch (l.Type(idx))
            {
                case LuaType.Number:
                    return l.ToNumber(idx);
                case LuaType.String:
                    return l.ToString(idx, false);
                case LuaType.Boolean:
                    return l.ToBoolean(idx);
                case LuaType.UserData:
                    if (l.GetMetaField(idx, "__cs") != LuaType.Nil)
                    {
                        l.Pop(1);
                        return objects[Marshal.ReadInt32(l.ToUserData(idx))];
                    }
                    break;
            }
            return null;
        }

        private static int Index(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaScriptMgr m = Get(L);
            object o = m.ToObject(l, 1);
            string key = l.ToString(2, false);
            PropertyInfo p = o.GetType().GetProperty(key);
            m.PushValue(l, p != null ? p.GetValue(o) : o.GetType().GetField(key)?.GetValue(o));
            return 1;
        }

        private static int Print(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            int n = l.GetTop();
            string[] parts = new string[n];
            for (int i = 0; i < n; i++)
            {
                parts[i] = l.ToString(i + 1, true);
            }
            Debug.Log(string.Join("\t", parts));
            return 0;
        }

        private static LuaException ArgError(Lua l, int idx, string expected)
        {
            return new LuaException("bad argument #" + idx + " (" + expected + " expected, got " + l.TypeName(l.Type(idx)) + ")");
        }

        public static void Push(IntPtr L, object o) { Get(L).PushValue(Lua.FromIntPtr(L), o); }

        public static void PushObject(IntPtr L, object o) { Push(L, o); }

        public static object GetLuaObject(IntPtr L, int idx) { return Get(L).ToObject(Lua.FromIntPtr(L), idx); }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count)
            {
                throw new LuaException("expects " + count + " arguments, got " + n);
            }
        }

        public static double GetNumber(IntPtr L, int idx)
        {
            Lua l = Lua.FromIntPtr(L);
            if (!l.IsNumber(idx))
            {
                throw ArgError(l, idx, "number");
            }
            return l.ToNumber(idx);
        }

        public static string GetLuaString(IntPtr L, int idx)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.IsNil(idx))
            {
                return null;
            }
            if (!l.IsString(idx))
            {
                throw ArgError(l, idx, "string");
            }
            return l.ToString(idx, false);
        }

        public static string GetString(IntPtr L, int idx) { return GetLuaString(L, idx); }

        public static LuaFunction GetLuaFunction(IntPtr L, int idx)
        {
            Lua l = Lua.FromIntPtr(L);
            if (l.IsNil(idx))
            {
                return null;
            }
            if (!l.IsFunction(idx))
            {
                throw ArgError(l, idx, "function");
            }
            l.PushCopy(idx);
            return new LuaFunction(Get(L), l.Ref(LuaRegistry.Index));
        }

        public static object GetUnityObject(IntPtr L, int idx, Type type)
        {
            object o = GetLuaObject(L, idx);
            if (o != null ? !type.IsInstanceOfType(o) : !Lua.FromIntPtr(L).IsNil(idx))
            {
                throw ArgError(Lua.FromIntPtr(L), idx, type.Name);
            }
            return o;
        }

        public static object GetUnityObjectSelf(IntPtr L, int idx, string type)
        {
            object o = GetLuaObject(L, idx);
            if (!(o is UnityEngine.Object))
            {
                throw ArgError(Lua.FromIntPtr(L), idx, type);
            }
            return o;
        }

        public static Vector3 GetVector3(IntPtr L, int idx)
        {
            Lua l = Lua.FromIntPtr(L);
            if (!l.IsTable(idx))
            {
                throw ArgError(l, idx, "Vector3");
            }
            float[] xyz = new float[3];
            for (int i = 0; i < 3; i++)
            {
                l.GetField(idx, "xyz".Substring(i, 1));
                xyz[i] = (float)l.ToNumber(-1);
                l.Pop(1);
            }
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
    }
}
