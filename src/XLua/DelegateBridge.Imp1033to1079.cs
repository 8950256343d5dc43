using System;
using XLua;
using System.Collections.Generic;
using TrueSync;
using LuaAPI = XLua.LuaDLL.Lua;
using UnityEngine;
using Google.Protobuf.Collections;
using Google.Protobuf;
using UnityEngine.UI;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Each bridge takes the environment lock first, because every call shares one Lua state
        /// and its stack. Two threads pushing arguments at the same time would mix their values on
        /// that stack.
        /// </summary>
        public ActionType __Gen_Delegate_Imp1033(object p0, UnityEngine.Vector2 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                // Reads the raw state inside the lock, so the whole push, call and read sequence
                // runs against one consistent stack.
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    // Pushes the error handler and then the target function. The returned index is the
    		    // handler's slot, and every later offset is measured from it. Arguments must be
    		    // pushed only after this call.
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    // Arguments go on in declaration order, and Lua receives them positionally.
    		    // Reordering these pushes silently swaps parameters on the script side.
    		    translator.PushAny(L, p0);
                translator.PushUnityEngineVector2(L, p1);
                // Two arguments and one result. The counts must match the pushes above: a higher
                // argument count would read stack slots that were never pushed for this call.
                PCall(L, 2, 1, errFunc);
                ActionType __gen_ret_1;
                // After the call, the function and its arguments are replaced by the results. The
                // first result therefore sits just above the handler, at errFunc + 1.
                translator.Get(L, errFunc + 1, out __gen_ret_1);
                // Drops the handler and the result together, so the stack returns to the height it
                // had before pcall_prepare. The result is read before this line because the slot
                // is gone afterwards.
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public SnowBattleInfo __Gen_Delegate_Imp1034(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                // The value is converted to the requested type and then cast. If the script
                // returns a value of another type, the cast is where a mismatch surfaces on the
                // native side.
                SnowBattleInfo __gen_ret_1 = (SnowBattleInfo)translator.GetObject(L, errFunc + 1, typeof(SnowBattleInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public SnowBattleInfoPanel __Gen_Delegate_Imp1035(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                SnowBattleInfoPanel __gen_ret_1 = (SnowBattleInfoPanel)translator.GetObject(L, errFunc + 1, typeof(SnowBattleInfoPanel));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public SnowGameOverPanel __Gen_Delegate_Imp1036(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                SnowGameOverPanel __gen_ret_1 = (SnowGameOverPanel)translator.GetObject(L, errFunc + 1, typeof(SnowGameOverPanel));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public SnowPlayerInfoItem __Gen_Delegate_Imp1037(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                SnowPlayerInfoItem __gen_ret_1 = (SnowPlayerInfoItem)translator.GetObject(L, errFunc + 1, typeof(SnowPlayerInfoItem));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public SnowPlayerItem __Gen_Delegate_Imp1038(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                SnowPlayerItem __gen_ret_1 = (SnowPlayerItem)translator.GetObject(L, errFunc + 1, typeof(SnowPlayerItem));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        /// <summary>
        /// Six arguments with no result. The stack reset still has to remove the error handler
        /// pushed by pcall_prepare.
        /// </summary>
        public void __Gen_Delegate_Imp1039(object p0, long p1, int p2, object p3, int p4, int p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // The long goes through the 64-bit push so its full range reaches Lua. The
                // narrower integer push is kept for the int parameters only.
                LuaAPI.lua_pushint64(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                LuaAPI.xlua_pushinteger(L, p4);
                LuaAPI.xlua_pushinteger(L, p5);
                // Zero results are requested, so nothing is read back. The settop that follows
                // only unwinds the handler.
                PCall(L, 6, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Takes no arguments. The function is called with zero arguments and only its single
        /// return value is used.
        /// </summary>
        public SnowTeamTitle __Gen_Delegate_Imp1040()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                // No pushes precede the call, so the argument count must stay at zero.
                PCall(L, 0, 1, errFunc);
                SnowTeamTitle __gen_ret_1 = (SnowTeamTitle)translator.GetObject(L, errFunc + 1, typeof(SnowTeamTitle));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public SnowWaitPlayerItem __Gen_Delegate_Imp1041(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                SnowWaitPlayerItem __gen_ret_1 = (SnowWaitPlayerItem)translator.GetObject(L, errFunc + 1, typeof(SnowWaitPlayerItem));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public void __Gen_Delegate_Imp1042(object p0, long p1, int p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // The 64-bit push keeps the full long value. The int parameter after it uses the
                // regular integer push.
                LuaAPI.lua_pushint64(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                PCall(L, 4, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public void __Gen_Delegate_Imp1043(object p0, ActionInfo.Types.ActionType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // The enum is pushed through the translator rather than as a raw integer, so it
                // reaches Lua in the form the translator uses for this type.
                translator.Push(L, p1);
                PCall(L, 2, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Eight arguments, mixing objects, floats, an int and an enum. Each push helper must match
        /// its parameter's type, and the count in PCall must stay at eight.
        /// </summary>
        public void __Gen_Delegate_Imp1044(object p0, object p1, float p2, int p3, float p4, object p5, object p6, ActionInfo.Types.ActionType p7)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Floats are pushed as Lua numbers. The int parameter between the two floats uses
                // the integer push, so positions three and five stay numeric while position four
                // stays integral.
                LuaAPI.lua_pushnumber(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                LuaAPI.lua_pushnumber(L, p4);
                translator.PushAny(L, p5);
                translator.PushAny(L, p6);
                translator.Push(L, p7);
                PCall(L, 8, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public void __Gen_Delegate_Imp1045(object p0, object p1, ActionInfo.Types.ActionType p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                PCall(L, 3, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public System.Collections.Generic.List<string> __Gen_Delegate_Imp1046(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, errFunc);
                // The returned list is converted by the translator into the generic list type
                // requested here. Element conversion follows that declared type.
                System.Collections.Generic.List<string> __gen_ret_1 = (System.Collections.Generic.List<string>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<string>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public void __Gen_Delegate_Imp1047(object p0, object p1, ActionInfo.Types.ActionType p2, bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                // Booleans go through the dedicated push, so Lua receives a real true or false.
                LuaAPI.lua_pushboolean(L, p3);
                PCall(L, 4, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public void __Gen_Delegate_Imp1048(object p0, ActionInfo.Types.ActionType p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                PCall(L, 3, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public void __Gen_Delegate_Imp1049(object p0, object p1, GenderType p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                translator.PushAny(L, p3);
                PCall(L, 4, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// The three nullable vectors are pushed as general objects rather than through the
        /// vector-specific push, so an empty nullable can reach the script as well as a value.
        /// </summary>
        public MoveInfo __Gen_Delegate_Imp1050(object p0, System.Nullable<UnityEngine.Vector3> p1, System.Nullable<UnityEngine.Vector2> p2, System.Nullable<UnityEngine.Vector2> p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                PCall(L, 4, 1, errFunc);
                // The single result is read at errFunc + 1, as in every other bridge here.
                MoveInfo __gen_ret_1 = (MoveInfo)translator.GetObject(L, errFunc + 1, typeof(MoveInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public void __Gen_Delegate_Imp1051(object p0, TrueSync.FP p1, TrueSync.FP p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // Fixed-point values are pushed through the translator, which keeps their own
                // representation rather than converting them to a Lua number.
                translator.Push(L, p1);
                translator.Push(L, p2);
                PCall(L, 3, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public System.Collections.Generic.List<int> __Gen_Delegate_Imp1052(object p0, UnityEngine.Vector3 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // Uses the dedicated vector push instead of the general object push, so the vector
                // reaches Lua as a vector value and not as an object.
                translator.PushUnityEngineVector3(L, p1);
                PCall(L, 2, 1, errFunc);
                System.Collections.Generic.List<int> __gen_ret_1 = (System.Collections.Generic.List<int>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<int>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public System.Collections.Generic.List<float> __Gen_Delegate_Imp1053(object p0, UnityEngine.Vector3 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.PushUnityEngineVector3(L, p1);
                PCall(L, 2, 1, errFunc);
                System.Collections.Generic.List<float> __gen_ret_1 = (System.Collections.Generic.List<float>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<float>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public BaseControl __Gen_Delegate_Imp1054(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, errFunc);
                BaseControl __gen_ret_1 = (BaseControl)translator.GetObject(L, errFunc + 1, typeof(BaseControl));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public ViewStateReceiver __Gen_Delegate_Imp1055(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                ViewStateReceiver __gen_ret_1 = (ViewStateReceiver)translator.GetObject(L, errFunc + 1, typeof(ViewStateReceiver));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
#if XLUA_OTHER_CODEBASE
        public void __Gen_Delegate_Imp1056(object p0, ViewManage.PoolObjectType p1, object p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                PCall(L, 4, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
#endif
        
        public UnityEngine.GameObject __Gen_Delegate_Imp1057(object p0, Avatar.AvatarGender p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // The gender enum goes in between two object arguments, and its position must
                // match the script's parameter order.
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                PCall(L, 3, 1, errFunc);
                UnityEngine.GameObject __gen_ret_1 = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
#if XLUA_OTHER_CODEBASE
        public View.BaseTemplateManager __Gen_Delegate_Imp1058()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                // A zero-argument call that returns one manager object.
                PCall(L, 0, 1, errFunc);
                View.BaseTemplateManager __gen_ret_1 = (View.BaseTemplateManager)translator.GetObject(L, errFunc + 1, typeof(View.BaseTemplateManager));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
#endif
        
#if XLUA_OTHER_CODEBASE
        public void __Gen_Delegate_Imp1059(object p0, Game2.BaseData.Types.GameScenes p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.Push(L, p1);
                PCall(L, 2, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
#endif
        
#if XLUA_OTHER_CODEBASE
        public View.BaseNewGameSceneUIData __Gen_Delegate_Imp1060(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                View.BaseNewGameSceneUIData __gen_ret_1 = (View.BaseNewGameSceneUIData)translator.GetObject(L, errFunc + 1, typeof(View.BaseNewGameSceneUIData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
#endif
        
#if XLUA_OTHER_CODEBASE
        public Game2.View.ChangeRocationPanelData __Gen_Delegate_Imp1061(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                Game2.View.ChangeRocationPanelData __gen_ret_1 = (Game2.View.ChangeRocationPanelData)translator.GetObject(L, errFunc + 1, typeof(Game2.View.ChangeRocationPanelData));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
#endif
        
        public void __Gen_Delegate_Imp1062(object p0, int p1, FrameEventCode p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.Push(L, p2);
                PCall(L, 3, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public TrueSync.FP __Gen_Delegate_Imp1063(TrueSync.FP p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                // No target object is pushed, so the fixed-point value is the only argument. The
                // result is read back as a fixed-point value into an out variable rather than
                // through a cast.
                translator.Push(L, p0);
                PCall(L, 1, 1, errFunc);
                TrueSync.FP __gen_ret_1;
                translator.Get(L, errFunc + 1, out __gen_ret_1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        /// <summary>
        /// Needs no translator because it only pushes an integer and reads a boolean. Both go
        /// through the raw Lua API.
        /// </summary>
        public bool __Gen_Delegate_Imp1064(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                LuaAPI.xlua_pushinteger(L, p0);
                PCall(L, 1, 1, errFunc);
                // Lua truthiness applies here: only nil and false become false, and any other
                // returned value, including zero, becomes true.
                bool __gen_ret_1 = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public ModelHandle __Gen_Delegate_Imp1065()
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                PCall(L, 0, 1, errFunc);
                ModelHandle __gen_ret_1 = (ModelHandle)translator.GetObject(L, errFunc + 1, typeof(ModelHandle));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
#if XLUA_OTHER_CODEBASE
        public LockStep_Data.MutableDataObservable __Gen_Delegate_Imp1066(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                LockStep_Data.MutableDataObservable __gen_ret_1 = (LockStep_Data.MutableDataObservable)translator.GetObject(L, errFunc + 1, typeof(LockStep_Data.MutableDataObservable));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
#endif
        
        public bool __Gen_Delegate_Imp1067(object p0, NewGameNetCode p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                translator.Push(L, p1);
                PCall(L, 2, 1, errFunc);
                // Same truthiness rule: a script that returns nothing yields false.
                bool __gen_ret_1 = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public void __Gen_Delegate_Imp1068(object p0, float p1, int p2, int p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // The float goes in as a Lua number, and the two ints follow as integers in
                // parameter order.
                LuaAPI.lua_pushnumber(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                translator.PushAny(L, p4);
                PCall(L, 5, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public void __Gen_Delegate_Imp1069(object p0, float p1, int p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                PCall(L, 4, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public RoomInfo __Gen_Delegate_Imp1070(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                RoomInfo __gen_ret_1 = (RoomInfo)translator.GetObject(L, errFunc + 1, typeof(RoomInfo));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public UIPlayerModel __Gen_Delegate_Imp1071(object p0, long p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // The long identifier uses the 64-bit push, so values beyond the int range are not
                // truncated.
                LuaAPI.lua_pushint64(L, p1);
                PCall(L, 2, 1, errFunc);
                UIPlayerModel __gen_ret_1 = (UIPlayerModel)translator.GetObject(L, errFunc + 1, typeof(UIPlayerModel));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public UIPlayerModel __Gen_Delegate_Imp1072(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                UIPlayerModel __gen_ret_1 = (UIPlayerModel)translator.GetObject(L, errFunc + 1, typeof(UIPlayerModel));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public System.Collections.Generic.List<UIPlayerModel> __Gen_Delegate_Imp1073(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                System.Collections.Generic.List<UIPlayerModel> __gen_ret_1 = (System.Collections.Generic.List<UIPlayerModel>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<UIPlayerModel>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public void __Gen_Delegate_Imp1074(object p0, SignificantInfo.Types.SignificantEventType p1, int p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // The event-type enum is pushed through the translator. The two ints after it use
                // the raw integer push.
                translator.Push(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                PCall(L, 4, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public RunningGameConfig __Gen_Delegate_Imp1075(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                RunningGameConfig __gen_ret_1 = (RunningGameConfig)translator.GetObject(L, errFunc + 1, typeof(RunningGameConfig));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
        public System.Collections.Generic.List<GolodInifo> __Gen_Delegate_Imp1076(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                System.Collections.Generic.List<GolodInifo> __gen_ret_1 = (System.Collections.Generic.List<GolodInifo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<GolodInifo>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return __gen_ret_1;
            }
        }
        
#if XLUA_OTHER_CODEBASE
        public void __Gen_Delegate_Imp1077(object p0, Game2.NetCore.UdpError p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // The error enum sits between the two object arguments, so it reaches the script
                // as the second argument.
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                PCall(L, 3, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
#endif
        
        public void __Gen_Delegate_Imp1078(object p0, bool p1, int p2, int p3, int p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                // The boolean is pushed first, followed by three integers. Reordering them would
                // silently shift every parameter the script sees.
                LuaAPI.lua_pushboolean(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                LuaAPI.xlua_pushinteger(L, p4);
                PCall(L, 5, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
        public void __Gen_Delegate_Imp1079(object p0, bool p1, object p2, ChangeType p3, int p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                var L = luaEnv.rawL;
                var translator = luaEnv.translator;
    		    int errFunc = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
    		    translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                translator.PushAny(L, p2);
                // The change-type enum is pushed through the translator. The final int still uses
                // the raw integer push.
                translator.Push(L, p3);
                LuaAPI.xlua_pushinteger(L, p4);
                PCall(L, 5, 0, errFunc);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
        
    }
}
