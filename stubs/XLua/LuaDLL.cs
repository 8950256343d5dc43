// Stand-in for the xLua runtime (XLua.LuaDLL, the Lua C API calls of the generated bridges): written from the callers in src/, mapped to Lua 5.4 through KeraLua.
using System;
using KeraLua;

namespace XLua.LuaDLL
{
    // a C function as Lua calls it
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        private static KeraLua.Lua S(IntPtr L)
        {
            return KeraLua.Lua.FromIntPtr(L);
        }

        // pushes the error handler, then the function held in the registry; returns the handler's index
        public static int pcall_prepare(IntPtr L, int errorFuncRef, int funcRef)
        {
            var s = S(L);
            s.RawGetInteger(LuaRegistry.Index, errorFuncRef);
            int errFunc = s.GetTop();
            s.RawGetInteger(LuaRegistry.Index, funcRef);
            return errFunc;
        }

        public static void lua_settop(IntPtr L, int newTop)
        {
            S(L).SetTop(newTop);
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            S(L).PushBoolean(value);
        }

        public static void lua_pushnumber(IntPtr L, double value)
        {
            S(L).PushNumber(value);
        }

        public static void xlua_pushinteger(IntPtr L, int value)
        {
            S(L).PushInteger(value);
        }

        public static void lua_pushint64(IntPtr L, long value)
        {
            S(L).PushInteger(value);
        }

        public static bool lua_toboolean(IntPtr L, int index)
        {
            return S(L).ToBoolean(index);
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            return S(L).ToNumber(index);
        }

        public static int xlua_tointeger(IntPtr L, int index)
        {
            return (int)ToInt64(S(L), index);
        }

        public static long lua_toint64(IntPtr L, int index)
        {
            return ToInt64(S(L), index);
        }

        // a string or a number as a string, anything else null
        public static string lua_tostring(IntPtr L, int index)
        {
            var s = S(L);
            var t = s.Type(index);
            if (t != LuaType.String && t != LuaType.Number)
            {
                return null;
            }
            return s.ToString(index, false);
        }

        // floats are truncated toward zero, as a C cast would do
        internal static long ToInt64(KeraLua.Lua s, int index)
        {
            if (s.IsInteger(index))
            {
                return s.ToInteger(index);
            }
            return (long)s.ToNumber(index);
        }
    }
}
