/*
 * Each method forwards a call from C# to the Lua function this bridge holds. While holding the
 * environment lock, it pushes an error handler and that function, then pushes the C# arguments in
 * parameter order. It runs a protected call and, where the method returns something, reads one
 * result back as the declared C# type. Finally it cuts the Lua stack back to just below the
 * handler. The methods share only the bridge's Lua state, translator and the two references, and
 * no method keeps state between calls, so each one stands alone.
 */
namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Forwards six arguments and asks for no result. The three object parameters go through
        /// PushAny, which chooses a Lua form from the runtime value. The ChangeType enum uses the
        /// typed Push overload picked by C# overload resolution from its declared type. The int and
        /// bool go straight to raw Lua push calls.
        /// </summary>
        public void __Gen_Delegate_Imp1080(object p0, ChangeType p1, object p2, object p3, int p4, bool p5)
        {
            // The lock serializes use of the Lua state reached through luaEnv. It is held from
            // preparing the stack until the stack is trimmed, so no other thread can push values
            // between these arguments and the call that consumes them.
            lock (luaEnv.luaEnvLock)
            {
                // L is the native Lua state pointer; every push, call and trim below works on this
                // one stack.
                System.IntPtr L = luaEnv.rawL;
                // pcall_prepare pushes the handler named by errorFuncRef and then the Lua function
                // named by luaReference, and returns the handler's stack index. That index anchors
                // both where results appear (errFunc + 1) and where the stack is cut back (errFunc
                // - 1).
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                // Push order must follow parameter order, p0 first, because Lua receives arguments
                // by position. Swapping two pushes swaps the values the Lua function sees.
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                // The int and bool have a fixed Lua form, so they are pushed with direct Lua API
                // calls rather than through the translator.
                LuaDLL.Lua.xlua_pushinteger(L, p4);
                LuaDLL.Lua.lua_pushboolean(L, p5);
                // The 6 must equal the number of values pushed above. Lua finds the function by
                // counting that many slots down from the top, so a wrong count would call the
                // wrong slot. Asking for 0 results makes Lua drop whatever the function returns.
                PCall(L, 6, 0, errFunc);
				// Setting the top to errFunc - 1 removes the handler and everything above it.
				// Example: with 3 values on the stack beforehand, the handler lands at 4, and
				// settop(3) restores the earlier height of 3.
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Same steps as the six-argument version without the trailing bool, so the count passed to
        /// PCall drops to 5 to match the five pushes.
        /// </summary>
        public void __Gen_Delegate_Imp1081(object p0, ChangeType p1, object p2, object p3, int p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                LuaDLL.Lua.xlua_pushinteger(L, p4);
                // Five values were pushed (p0 to p4), hence 5 here; again no result is kept.
                PCall(L, 5, 0, errFunc);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Passes one argument and converts the single Lua result into a List&lt;float&gt; through
        /// the translator.
        /// </summary>
        public System.Collections.Generic.List<float> __Gen_Delegate_Imp1082(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // Requesting exactly 1 result makes Lua pad with nil or drop extra returns, so
                // after a normal return there is exactly one value above the handler to read.
                PCall(L, 1, 1, errFunc);
                // The call replaces the function and its argument with the result, which lands in
                // the function's old slot, hence errFunc + 1. Example: handler at 4, function at
                // 5, p0 at 6; afterwards the result is at 5. It must be read before the settop
                // below, which discards it.
                System.Collections.Generic.List<float> __gen_ret = (System.Collections.Generic.List<float>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<float>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes an object and a ViewStateReceiver.State. The enum goes through the typed Push
        /// overload rather than PushAny, so its conversion follows the declared parameter type
        /// instead of the runtime value.
        /// </summary>
        public void __Gen_Delegate_Imp1083(object p0, ViewStateReceiver.State p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                // Two pushes, so an argument count of 2; no result is requested.
                PCall(L, 2, 0, errFunc);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Three-argument variant that ends with the State enum. The two objects fill Lua argument
        /// positions 1 and 2, and the enum fills position 3.
        /// </summary>
        public void __Gen_Delegate_Imp1084(object p0, object p1, ViewStateReceiver.State p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                // The count of 3 matches the two PushAny calls plus the enum push.
                PCall(L, 3, 0, errFunc);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Takes no arguments: nothing is pushed between prepare and call, so the argument count is
        /// 0. The Lua function itself sits at errFunc + 1 until its single result replaces it
        /// there.
        /// </summary>
        public Google.Protobuf.Reflection.FileDescriptor __Gen_Delegate_Imp1085()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                // The FileDescriptor cast is applied to whatever GetObject produces when asked for
                // that type.
                Google.Protobuf.Reflection.FileDescriptor __gen_ret = (Google.Protobuf.Reflection.FileDescriptor)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Reflection.FileDescriptor));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Parameterless call whose one result is read as a MessageParser of FrameEvent. Only the
        /// type passed to GetObject and the cast differ from the other zero-argument methods here.
        /// </summary>
        public Google.Protobuf.MessageParser<FrameEvent> __Gen_Delegate_Imp1086()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                // With zero arguments, the function is the top value, so PCall calls exactly the
                // value pcall_prepare pushed last.
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<FrameEvent> __gen_ret = (Google.Protobuf.MessageParser<FrameEvent>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<FrameEvent>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call returning a MessageDescriptor. It follows the same prepare, call with
        /// 0 arguments and 1 result, read at errFunc + 1, then trim sequence.
        /// </summary>
        public Google.Protobuf.Reflection.MessageDescriptor __Gen_Delegate_Imp1087()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.Reflection.MessageDescriptor __gen_ret = (Google.Protobuf.Reflection.MessageDescriptor)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Reflection.MessageDescriptor));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Also returns a MessageDescriptor, but first pushes p0, so PCall receives 1 as the
        /// argument count. The result still lands at errFunc + 1 because the argument is consumed
        /// by the call.
        /// </summary>
        public Google.Protobuf.Reflection.MessageDescriptor __Gen_Delegate_Imp1088(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                Google.Protobuf.Reflection.MessageDescriptor __gen_ret = (Google.Protobuf.Reflection.MessageDescriptor)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Reflection.MessageDescriptor));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, one FrameEvent out; the requested type tells GetObject what C# type to
        /// produce from the Lua value.
        /// </summary>
        public FrameEvent __Gen_Delegate_Imp1089(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                // Read before trimming; once settop runs, the slot at errFunc + 1 is no longer
                // part of the stack.
                FrameEvent __gen_ret = (FrameEvent)translator.GetObject(L, errFunc + 1, typeof(FrameEvent));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua result into a protobuf RepeatedField of FrameMsg. The generic type
        /// passed to GetObject must match the cast, or the cast would fail at run time.
        /// </summary>
        public Google.Protobuf.Collections.RepeatedField<FrameMsg> __Gen_Delegate_Imp1090(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<FrameMsg> __gen_ret = (Google.Protobuf.Collections.RepeatedField<FrameMsg>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<FrameMsg>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// No arguments; the single result is read as a MessageParser of FrameMsg.
        /// </summary>
        public Google.Protobuf.MessageParser<FrameMsg> __Gen_Delegate_Imp1091()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<FrameMsg> __gen_ret = (Google.Protobuf.MessageParser<FrameMsg>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<FrameMsg>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object argument pushed with PushAny; the result is read as a FrameMsg.
        /// </summary>
        public FrameMsg __Gen_Delegate_Imp1092(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                FrameMsg __gen_ret = (FrameMsg)translator.GetObject(L, errFunc + 1, typeof(FrameMsg));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same one-argument shape, returning an ActionInfo; the stack ends at the height it had
        /// before pcall_prepare.
        /// </summary>
        public ActionInfo __Gen_Delegate_Imp1093(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                ActionInfo __gen_ret = (ActionInfo)translator.GetObject(L, errFunc + 1, typeof(ActionInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One-argument call whose result is converted to MoveInfo at errFunc + 1.
        /// </summary>
        public MoveInfo __Gen_Delegate_Imp1094(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                MoveInfo __gen_ret = (MoveInfo)translator.GetObject(L, errFunc + 1, typeof(MoveInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of RoomInfo.
        /// </summary>
        public Google.Protobuf.MessageParser<RoomInfo> __Gen_Delegate_Imp1095()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<RoomInfo> __gen_ret = (Google.Protobuf.MessageParser<RoomInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<RoomInfo>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Pushes p0 and reads back a RepeatedField of Player. The lock stays held until after the
        /// trim, so the read and cleanup cannot interleave with another thread's use of L.
        /// </summary>
        public Google.Protobuf.Collections.RepeatedField<Player> __Gen_Delegate_Imp1096(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<Player> __gen_ret = (Google.Protobuf.Collections.RepeatedField<Player>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<Player>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call; the result is read as a MessageParser of Player.
        /// </summary>
        public Google.Protobuf.MessageParser<Player> __Gen_Delegate_Imp1097()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<Player> __gen_ret = (Google.Protobuf.MessageParser<Player>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<Player>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, a Player out, converted by the shared translator of this environment.
        /// </summary>
        public Player __Gen_Delegate_Imp1098(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                Player __gen_ret = (Player)translator.GetObject(L, errFunc + 1, typeof(Player));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Enum result: the value is read with the translator's out-parameter Get overload instead
        /// of GetObject plus a cast, the form this code uses for each enum-typed return.
        /// </summary>
        public Player.Types.RoleType __Gen_Delegate_Imp1099(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                // Declaration and read share one line. The read still runs before the trim on the
                // next line, which matters because settop removes the result slot.
                Player.Types.RoleType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                // The result is already copied into a C# enum local, so cutting the Lua stack does
                // not change the value returned.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);return __gen_ret;
            }
        }
        
        /// <summary>
        /// Pushes an object and a Player.Types.RoleType. The enum uses the typed Push overload, and
        /// the argument count of 2 matches the two pushes.
        /// </summary>
        public void __Gen_Delegate_Imp1100(object p0, Player.Types.RoleType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                PCall(L, 2, 0, errFunc);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// One-argument call returning a BirthInfo read from the slot just above the handler.
        /// </summary>
        public BirthInfo __Gen_Delegate_Imp1101(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                BirthInfo __gen_ret = (BirthInfo)translator.GetObject(L, errFunc + 1, typeof(BirthInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of BirthInfo.
        /// </summary>
        public Google.Protobuf.MessageParser<BirthInfo> __Gen_Delegate_Imp1102()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<BirthInfo> __gen_ret = (Google.Protobuf.MessageParser<BirthInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<BirthInfo>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Reads the single result as a RepeatedField of int. Any extra values the Lua function
        /// returns are dropped, because only 1 result is requested.
        /// </summary>
        public Google.Protobuf.Collections.RepeatedField<int> __Gen_Delegate_Imp1103(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<int> __gen_ret = (Google.Protobuf.Collections.RepeatedField<int>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<int>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of MoveInfo.
        /// </summary>
        public Google.Protobuf.MessageParser<MoveInfo> __Gen_Delegate_Imp1104()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<MoveInfo> __gen_ret = (Google.Protobuf.MessageParser<MoveInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<MoveInfo>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of ActionInfo.
        /// </summary>
        public Google.Protobuf.MessageParser<ActionInfo> __Gen_Delegate_Imp1105()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<ActionInfo> __gen_ret = (Google.Protobuf.MessageParser<ActionInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<ActionInfo>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the ActionInfo.Types.ActionType enum through the out-parameter Get, like the
        /// other enum-returning methods here.
        /// </summary>
        public ActionInfo.Types.ActionType __Gen_Delegate_Imp1106(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                // Reading with Get into the local before the trim keeps the value valid after the
                // stack is cut.
                ActionInfo.Types.ActionType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of SignificantInfo.
        /// </summary>
        public Google.Protobuf.MessageParser<SignificantInfo> __Gen_Delegate_Imp1107()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<SignificantInfo> __gen_ret = (Google.Protobuf.MessageParser<SignificantInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<SignificantInfo>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, a SignificantInfo out, converted from the Lua value at errFunc + 1.
        /// </summary>
        public SignificantInfo __Gen_Delegate_Imp1108(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                SignificantInfo __gen_ret = (SignificantInfo)translator.GetObject(L, errFunc + 1, typeof(SignificantInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Enum-returning call: the SignificantEventType result is read with the out-parameter Get
        /// overload.
        /// </summary>
        public SignificantInfo.Types.SignificantEventType __Gen_Delegate_Imp1109(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                // The read must come before the trim on the next line, since settop to errFunc - 1
                // drops the result slot.
                SignificantInfo.Types.SignificantEventType __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                LuaDLL.Lua.lua_settop(L, errFunc - 1);return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes an object and a SignificantEventType. The enum goes through typed Push, and the
        /// count of 2 matches the pushes.
        /// </summary>
        public void __Gen_Delegate_Imp1110(object p0, SignificantInfo.Types.SignificantEventType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                PCall(L, 2, 0, errFunc);
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// One-argument call whose result is read as a RepeatedField of long.
        /// </summary>
        public Google.Protobuf.Collections.RepeatedField<long> __Gen_Delegate_Imp1111(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                Google.Protobuf.Collections.RepeatedField<long> __gen_ret = (Google.Protobuf.Collections.RepeatedField<long>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.Collections.RepeatedField<long>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of ErrorTip.
        /// </summary>
        public Google.Protobuf.MessageParser<ErrorTip> __Gen_Delegate_Imp1112()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<ErrorTip> __gen_ret = (Google.Protobuf.MessageParser<ErrorTip>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<ErrorTip>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, an ErrorTip out; the same prepare, push, call, read and trim order
        /// applies.
        /// </summary>
        public ErrorTip __Gen_Delegate_Imp1113(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                ErrorTip __gen_ret = (ErrorTip)translator.GetObject(L, errFunc + 1, typeof(ErrorTip));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of NorrovelBytes.
        /// </summary>
        public Google.Protobuf.MessageParser<NorrovelBytes> __Gen_Delegate_Imp1114()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<NorrovelBytes> __gen_ret = (Google.Protobuf.MessageParser<NorrovelBytes>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<NorrovelBytes>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One-argument call returning a NorrovelBytes read at errFunc + 1.
        /// </summary>
        public NorrovelBytes __Gen_Delegate_Imp1115(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                NorrovelBytes __gen_ret = (NorrovelBytes)translator.GetObject(L, errFunc + 1, typeof(NorrovelBytes));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua result into a protobuf ByteString by asking GetObject for that type and
        /// casting.
        /// </summary>
        public Google.Protobuf.ByteString __Gen_Delegate_Imp1116(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                Google.Protobuf.ByteString __gen_ret = (Google.Protobuf.ByteString)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.ByteString));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of NorrovelInt64.
        /// </summary>
        public Google.Protobuf.MessageParser<NorrovelInt64> __Gen_Delegate_Imp1117()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<NorrovelInt64> __gen_ret = (Google.Protobuf.MessageParser<NorrovelInt64>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<NorrovelInt64>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, a NorrovelInt64 out.
        /// </summary>
        public NorrovelInt64 __Gen_Delegate_Imp1118(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                NorrovelInt64 __gen_ret = (NorrovelInt64)translator.GetObject(L, errFunc + 1, typeof(NorrovelInt64));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of NorrovelString.
        /// </summary>
        public Google.Protobuf.MessageParser<NorrovelString> __Gen_Delegate_Imp1119()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<NorrovelString> __gen_ret = (Google.Protobuf.MessageParser<NorrovelString>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<NorrovelString>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One-argument call returning a NorrovelString; the result is read before the stack is
        /// trimmed.
        /// </summary>
        public NorrovelString __Gen_Delegate_Imp1120(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                NorrovelString __gen_ret = (NorrovelString)translator.GetObject(L, errFunc + 1, typeof(NorrovelString));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of NorrovelInt32.
        /// </summary>
        public Google.Protobuf.MessageParser<NorrovelInt32> __Gen_Delegate_Imp1121()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<NorrovelInt32> __gen_ret = (Google.Protobuf.MessageParser<NorrovelInt32>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<NorrovelInt32>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, a NorrovelInt32 out, read from the slot the function occupied before the
        /// call.
        /// </summary>
        public NorrovelInt32 __Gen_Delegate_Imp1122(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                NorrovelInt32 __gen_ret = (NorrovelInt32)translator.GetObject(L, errFunc + 1, typeof(NorrovelInt32));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of ModelPlayerInfo.
        /// </summary>
        public Google.Protobuf.MessageParser<ModelPlayerInfo> __Gen_Delegate_Imp1123()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<ModelPlayerInfo> __gen_ret = (Google.Protobuf.MessageParser<ModelPlayerInfo>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<ModelPlayerInfo>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One-argument call returning a ModelPlayerInfo converted by the translator.
        /// </summary>
        public ModelPlayerInfo __Gen_Delegate_Imp1124(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                ModelPlayerInfo __gen_ret = (ModelPlayerInfo)translator.GetObject(L, errFunc + 1, typeof(ModelPlayerInfo));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing a MessageParser of JoinRoomRequest.
        /// </summary>
        public Google.Protobuf.MessageParser<JoinRoomRequest> __Gen_Delegate_Imp1125()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                PCall(L, 0, 1, errFunc);
                Google.Protobuf.MessageParser<JoinRoomRequest> __gen_ret = (Google.Protobuf.MessageParser<JoinRoomRequest>)translator.GetObject(L, errFunc + 1, typeof(Google.Protobuf.MessageParser<JoinRoomRequest>));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, a JoinRoomRequest out. Like every method here, it holds the lock
        /// throughout and leaves the stack cut back to just below the handler.
        /// </summary>
        public JoinRoomRequest __Gen_Delegate_Imp1126(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                // The result is read at errFunc + 1 while it is still on the stack; the trim on
                // the next line then removes the handler and the result together.
                JoinRoomRequest __gen_ret = (JoinRoomRequest)translator.GetObject(L, errFunc + 1, typeof(JoinRoomRequest));
				LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
    }
}
