// Stand-in for the xLua runtime (ObjectTranslator, values between C# and Lua): written from the callers in src/.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;

namespace XLua
{
    // Numbers, strings and booleans cross as Lua values; any other C# object reaches Lua as an
    // opaque userdata holding an id into this translator's object table.
    public class ObjectTranslator
    {
        private const string ObjectMeta = "xlua_csobj";

        private readonly List<object> objects = new List<object>();
        private readonly Stack<int> freeIds = new Stack<int>();
        private readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        private readonly int cacheRef;
        // kept here so the native side never calls a collected delegate
        private readonly LuaFunction gcFunction;
        private readonly LuaFunction toStringFunction;

        internal ObjectTranslator(KeraLua.Lua s)
        {
            gcFunction = OnGc;
            toStringFunction = OnToString;
            s.NewMetaTable(ObjectMeta);
            s.PushCFunction(gcFunction);
            s.SetField(-2, "__gc");
            s.PushCFunction(toStringFunction);
            s.SetField(-2, "__tostring");
            s.Pop(1);

            // id -> userdata, weak values: one object keeps one userdata while Lua holds it
            s.NewTable();
            s.NewTable();
            s.PushString("v");
            s.SetField(-2, "__mode");
            s.SetMetaTable(-2);
            cacheRef = s.Ref(LuaRegistry.Index);
        }

        public void PushAny(IntPtr L, object o)
        {
            var s = KeraLua.Lua.FromIntPtr(L);
            switch (o)
            {
                case null:
                    s.PushNil();
                    return;
                case bool b:
                    s.PushBoolean(b);
                    return;
                case string str:
                    s.PushString(str);
                    return;
                case sbyte or byte or short or ushort or int or uint or long or char:
                    s.PushInteger(Convert.ToInt64(o));
                    return;
                case ulong ul:
                    s.PushInteger((long)ul);
                    return;
                case float or double or decimal:
                    s.PushNumber(Convert.ToDouble(o));
                    return;
                case Enum:
                    s.PushInteger(Convert.ToInt64(o));
                    return;
            }
            PushObject(s, o);
        }

        public void Push(IntPtr L, object o)
        {
            PushAny(L, o);
        }

        /// <summary>
        /// Unlike xLua, which packs a Vector2, Vector3 or Color by value into a struct userdata
        /// with its own metatable, these stub pushers box the value and pass it through PushAny, so
        /// it reaches Lua as an opaque userdata holding an object id.
        /// </summary>
        public void PushUnityEngineVector2<T>(IntPtr L, T v)
        {
            PushAny(L, v);
        }

        public void PushUnityEngineVector3<T>(IntPtr L, T v)
        {
            PushAny(L, v);
        }

        public void PushUnityEngineColor<T>(IntPtr L, T v)
        {
            PushAny(L, v);
        }

        public void Get<T>(IntPtr L, int index, out T v)
        {
            v = (T)GetObject(L, index, typeof(T));
        }

        // the value at index as the type asked for; nil gives null, or the default of a value type
        public object GetObject(IntPtr L, int index, Type type)
        {
            var s = KeraLua.Lua.FromIntPtr(L);
            var nullable = Nullable.GetUnderlyingType(type);
            switch (s.Type(index))
            {
                case LuaType.Boolean:
                    return s.ToBoolean(index);
                case LuaType.Number:
                    object n = s.IsInteger(index) ? s.ToInteger(index) : s.ToNumber(index);
                    return ConvertNumber(n, nullable ?? type);
                case LuaType.String:
                    if (type == typeof(byte[]))
                    {
                        return s.ToBuffer(index, false);
                    }
                    return s.ToString(index, false);
                case LuaType.UserData:
                    var block = s.TestUserData(index, ObjectMeta);
                    return block == IntPtr.Zero ? null : objects[Marshal.ReadInt32(block)];
                case LuaType.None:
                case LuaType.Nil:
                    return type.IsValueType && nullable == null ? Activator.CreateInstance(type) : null;
                default:
                    return null;
            }
        }

        private static object ConvertNumber(object n, Type type)
        {
            if (type == typeof(object) || type == n.GetType())
            {
                return n;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, Convert.ToInt64(n));
            }
            try
            {
                return Convert.ChangeType(n, type);
            }
            catch (Exception)
            {
                return n;
            }
        }

        private void PushObject(KeraLua.Lua s, object o)
        {
            bool byRef = !o.GetType().IsValueType;
            if (byRef && reverseMap.TryGetValue(o, out int old))
            {
                s.RawGetInteger(LuaRegistry.Index, cacheRef);
                if (s.RawGetInteger(-1, old) == LuaType.UserData)
                {
                    s.Remove(-2);
                    return;
                }
                s.Pop(2);
            }

            int id;
            if (freeIds.Count > 0)
            {
                id = freeIds.Pop();
                objects[id] = o;
            }
            else
            {
                id = objects.Count;
                objects.Add(o);
            }
            if (byRef)
            {
                reverseMap[o] = id;
            }

            Marshal.WriteInt32(s.NewUserData(sizeof(int)), id);
            s.SetMetaTable(ObjectMeta);
            s.RawGetInteger(LuaRegistry.Index, cacheRef);
            s.PushCopy(-2);
            s.RawSetInteger(-2, id);
            s.Pop(1);
        }

        private int OnGc(IntPtr L)
        {
            var s = KeraLua.Lua.FromIntPtr(L);
            var block = s.TestUserData(1, ObjectMeta);
            if (block != IntPtr.Zero)
            {
                int id = Marshal.ReadInt32(block);
                var o = objects[id];
                if (o != null && reverseMap.TryGetValue(o, out int mapped) && mapped == id)
                {
                    reverseMap.Remove(o);
                }
                objects[id] = null;
                freeIds.Push(id);
            }
            return 0;
        }

        private int OnToString(IntPtr L)
        {
            var s = KeraLua.Lua.FromIntPtr(L);
            var block = s.TestUserData(1, ObjectMeta);
            object o = block == IntPtr.Zero ? null : objects[Marshal.ReadInt32(block)];
            string text;
            try
            {
                text = o?.ToString() ?? "null";
            }
            catch (Exception e)
            {
                text = e.Message;
            }
            s.PushString(text);
            return 1;
        }
    }
}
