/*
 * Lets C# code call one Lua function through a shared Lua state, with one method per C# signature.
 * Each method takes luaEnv.luaEnvLock, calls pcall_prepare with errorFuncRef and luaReference to
 * get the index err_func, and pushes its parameters onto the stack in declaration order with a
 * push call that fits each type. It then runs PCall with the argument count and a result count of
 * 0 or 1. Methods that return a value read the single result at err_func + 1 and convert it to the
 * declared C# type. Every method ends with lua_settop(L, err_func - 1), so the stack work of one
 * call does not leak into the next. The methods share luaEnv (the raw state pointer, the lock and
 * the translator) and the inherited luaReference and errorFuncRef, and they differ only in
 * parameter list, push calls and return type.
 */
using System;
using XLua;
using System.Collections.Generic;
namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the bound Lua function with five arguments: two objects, a bool, an int and a
        /// bool. Any values the function returns are thrown away, because PCall is given a result
        /// count of 0.
        /// </summary>
        public void __Gen_Delegate_Imp894(object p0,object p1,bool p2,int p3,bool p4)
        {
            // The lock lets only one thread at a time use the single Lua state behind luaEnv. It
            // is held across the pushes, the call and the stack reset, so another thread cannot
            // put its own values between these pushes and the PCall that uses them. The lock
            // statement releases the monitor even if a call inside it throws.
            lock (luaEnv.luaEnvLock)
            {
                // rawL is the native state pointer that every LuaDLL call below works on. It is
                // read inside the lock.
                System.IntPtr L = luaEnv.rawL;
                // pcall_prepare receives errorFuncRef and luaReference and returns err_func. Every
                // argument pushed after this sits above that index, and the final stack reset is
                // computed from it. It has to run before any push, because Lua's pcall expects the
                // arguments above the function being called.
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                // The translator is fetched once and reused for each typed push below.
                var translator = luaEnv.translator;
                // PushAny chooses a conversion from the runtime type of p0, so the declared object
                // type does not decide what Lua receives.
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // lua_pushboolean gives Lua a real boolean, not a number, for p2.
                LuaDLL.Lua.lua_pushboolean(L, p2);
                // xlua_pushinteger takes an int, so p3 reaches Lua as an integer.
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                LuaDLL.Lua.lua_pushboolean(L, p4);
                // The count 5 must match the five pushes above. For Lua's pcall, a different count
                // would move the slot where the called function is looked for.
                PCall(L, 5, 0, err_func);
                // Setting the top to err_func - 1 removes the err_func slot and everything above
                // it. Example: with err_func = 4, lua_settop(L, 3) leaves exactly three slots,
                // whatever the call pushed.
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// Works like __Gen_Delegate_Imp894 without the second object: four arguments are passed
        /// and no result is kept.
        /// </summary>
        public void __Gen_Delegate_Imp895(object p0,bool p1,int p2,bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushboolean(L, p1);
                // The int goes between two booleans, and only this push order tells the Lua side
                // which parameter is which.
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                LuaDLL.Lua.lua_pushboolean(L, p3);
                // Four pushes above, so 4 arguments and 0 results.
                PCall(L, 4, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// Passes an object, a Vector3 and a bool. Nothing is returned to C#.
        /// </summary>
        public void __Gen_Delegate_Imp896(object p0,UnityEngine.Vector3 p1,bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The Vector3 uses the translator's Vector3-specific push instead of PushAny, so
                // the conversion follows the static type.
                translator.PushUnityEngineVector3(L, p1);
                LuaDLL.Lua.lua_pushboolean(L, p2);
                // 3 arguments, 0 results.
                PCall(L, 3, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// The first signature in this part that returns a value. The Lua function's single result
        /// is converted to UI_CommonIconElement before the stack is reset.
        /// </summary>
        public UI_CommonIconElement __Gen_Delegate_Imp897(object p0,object p1,object p2,float p3,bool p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // lua_pushnumber stores p3 as a Lua number. Widening a float to double loses
                // nothing.
                LuaDLL.Lua.lua_pushnumber(L, p3);
                LuaDLL.Lua.lua_pushboolean(L, p4);
                // With exactly 1 result requested, Lua's pcall pads with nil when the function
                // returns nothing and drops any extra values, so one value sits at err_func + 1.
                PCall(L, 5, 1, err_func);
                // The result is read at err_func + 1, the slot just above err_func. It has to be
                // read here, before lua_settop below pops it. Example: with err_func = 4, slot 5
                // is read and then the top is set to 3.
                UI_CommonIconElement __gen_ret = (UI_CommonIconElement)translator.GetObject(L, err_func + 1, typeof(UI_CommonIconElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                // Returning from inside the lock block still releases the lock. Once converted,
                // the result no longer depends on the Lua stack.
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Like __Gen_Delegate_Imp897, but the third and fourth arguments are an int and a bool
        /// instead of an object, a float and a bool. Four arguments, one UI_CommonIconElement
        /// result.
        /// </summary>
        public UI_CommonIconElement __Gen_Delegate_Imp898(object p0,object p1,int p2,bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                LuaDLL.Lua.lua_pushboolean(L, p3);
                // The result index stays err_func + 1 whatever the argument count, because the
                // call consumes the arguments and leaves its results in their place.
                PCall(L, 4, 1, err_func);
                UI_CommonIconElement __gen_ret = (UI_CommonIconElement)translator.GetObject(L, err_func + 1, typeof(UI_CommonIconElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Pushes an object, an int and another object, in that order, and converts the one result
        /// to UI_CommonRankElement.
        /// </summary>
        public UI_CommonRankElement __Gen_Delegate_Imp899(object p0,int p1,object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The int sits between two PushAny calls, and only the push order decides which
                // Lua parameter receives it.
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                PCall(L, 3, 1, err_func);
                UI_CommonRankElement __gen_ret = (UI_CommonRankElement)translator.GetObject(L, err_func + 1, typeof(UI_CommonRankElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// A single object goes in, and the result is read back as UI_GameButtonBarElement.
        /// </summary>
        public UI_GameButtonBarElement __Gen_Delegate_Imp900(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, one result.
                PCall(L, 1, 1, err_func);
                UI_GameButtonBarElement __gen_ret = (UI_GameButtonBarElement)translator.GetObject(L, err_func + 1, typeof(UI_GameButtonBarElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The same single-argument shape as __Gen_Delegate_Imp900, returning
        /// UI_CommonExpressionPanelData.
        /// </summary>
        public UI_CommonExpressionPanelData __Gen_Delegate_Imp901(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // GetObject is given the target type so that the translator converts the Lua value
                // toward UI_CommonExpressionPanelData. The cast then gives the result its static
                // type.
                UI_CommonExpressionPanelData __gen_ret = (UI_CommonExpressionPanelData)translator.GetObject(L, err_func + 1, typeof(UI_CommonExpressionPanelData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The longest argument list in this part: five objects and a bool at the end, with no
        /// result.
        /// </summary>
        public void __Gen_Delegate_Imp902(object p0,object p1,object p2,object p3,object p4,bool p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                LuaDLL.Lua.lua_pushboolean(L, p5);
                // Six pushes, so 6 arguments. A parameter added to the signature needs both a
                // matching push and a higher count here.
                PCall(L, 6, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_CommonMessageBoxPanelData comes out.
        /// </summary>
        public UI_CommonMessageBoxPanelData __Gen_Delegate_Imp903(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_CommonMessageBoxPanelData __gen_ret = (UI_CommonMessageBoxPanelData)translator.GetObject(L, err_func + 1, typeof(UI_CommonMessageBoxPanelData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects followed by two Vector3 values. The Lua function gets four arguments, and
        /// its results are dropped.
        /// </summary>
        public void __Gen_Delegate_Imp904(object p0,object p1,UnityEngine.Vector3 p2,UnityEngine.Vector3 p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushUnityEngineVector3(L, p2);
                // Both vectors use the same push, so swapping p2 and p3 here would swap them on
                // the Lua side without any error.
                translator.PushUnityEngineVector3(L, p3);
                PCall(L, 4, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_CommonPlayingPanelData comes out.
        /// </summary>
        public UI_CommonPlayingPanelData __Gen_Delegate_Imp905(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_CommonPlayingPanelData __gen_ret = (UI_CommonPlayingPanelData)translator.GetObject(L, err_func + 1, typeof(UI_CommonPlayingPanelData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// A single object goes in, and the result is converted to UI_CommonRankPanel.
        /// </summary>
        public UI_CommonRankPanel __Gen_Delegate_Imp906(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_CommonRankPanel __gen_ret = (UI_CommonRankPanel)translator.GetObject(L, err_func + 1, typeof(UI_CommonRankPanel));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Works like __Gen_Delegate_Imp906, but the result is converted to UI_CommonRankPanelData.
        /// </summary>
        public UI_CommonRankPanelData __Gen_Delegate_Imp907(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_CommonRankPanelData __gen_ret = (UI_CommonRankPanelData)translator.GetObject(L, err_func + 1, typeof(UI_CommonRankPanelData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes an object and a GameId. Nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp908(object p0,GameId p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // GameId goes through the translator's Push overload chosen by its static type,
                // not through PushAny.
                translator.Push(L, p1);
                PCall(L, 2, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_CommonReadyPanelData comes out.
        /// </summary>
        public UI_CommonReadyPanelData __Gen_Delegate_Imp909(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_CommonReadyPanelData __gen_ret = (UI_CommonReadyPanelData)translator.GetObject(L, err_func + 1, typeof(UI_CommonReadyPanelData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_LoadingPanelData comes out.
        /// </summary>
        public UI_LoadingPanelData __Gen_Delegate_Imp910(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_LoadingPanelData __gen_ret = (UI_LoadingPanelData)translator.GetObject(L, err_func + 1, typeof(UI_LoadingPanelData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects, a MsgType and another object. No result is kept.
        /// </summary>
        public void __Gen_Delegate_Imp911(object p0,object p1,MsgType p2,object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // MsgType uses the typed Push, while the objects around it use PushAny.
                translator.Push(L, p2);
                translator.PushAny(L, p3);
                PCall(L, 4, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// A single object goes in, and the result is converted to ChatData.
        /// </summary>
        public ChatData __Gen_Delegate_Imp912(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                ChatData __gen_ret = (ChatData)translator.GetObject(L, err_func + 1, typeof(ChatData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns a System.Collections.IEnumerator taken from the Lua result, so a Lua function
        /// can supply an enumerator to a C# caller.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp913(object p0,bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushboolean(L, p1);
                PCall(L, 2, 1, err_func);
                // IEnumerator is an interface, so the cast accepts any returned object that
                // implements it, passes null through, and throws InvalidCastException for any
                // other object.
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, err_func + 1, typeof(System.Collections.IEnumerator));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Works like __Gen_Delegate_Imp913, but the second argument is a UIModelState pushed with
        /// the typed Push instead of a bool.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp914(object p0,UIModelState p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                PCall(L, 2, 1, err_func);
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, err_func + 1, typeof(System.Collections.IEnumerator));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Six arguments: an object, a bool, a MsgType and three objects. No result.
        /// </summary>
        public void __Gen_Delegate_Imp915(object p0,bool p1,MsgType p2,object p3,object p4,object p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushboolean(L, p1);
                // MsgType takes the typed Push, while the bool above goes straight through
                // lua_pushboolean.
                translator.Push(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                translator.PushAny(L, p5);
                // 6 arguments, 0 results.
                PCall(L, 6, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// A single object goes in, and the result is converted to UnityEngine.UI.Text.
        /// </summary>
        public UnityEngine.UI.Text __Gen_Delegate_Imp916(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Text is a class, so if GetObject returns null the cast yields null instead of
                // throwing.
                UnityEngine.UI.Text __gen_ret = (UnityEngine.UI.Text)translator.GetObject(L, err_func + 1, typeof(UnityEngine.UI.Text));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// An object, a MsgType and two objects, with no result. These are the same types as
        /// __Gen_Delegate_Imp911, but MsgType comes second instead of third.
        /// </summary>
        public void __Gen_Delegate_Imp917(object p0,MsgType p1,object p2,object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                PCall(L, 4, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_GameChatElement comes out.
        /// </summary>
        public UI_GameChatElement __Gen_Delegate_Imp918(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_GameChatElement __gen_ret = (UI_GameChatElement)translator.GetObject(L, err_func + 1, typeof(UI_GameChatElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Starts with a long instead of an object, followed by an object. No result.
        /// </summary>
        public void __Gen_Delegate_Imp919(long p0,object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // lua_pushint64 keeps all 64 bits of p0. xlua_pushinteger takes an int and would
                // not accept a long without a narrowing cast.
                LuaDLL.Lua.lua_pushint64(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// The same push order as __Gen_Delegate_Imp899 (object, int, object), but the result is
        /// converted to UI_DoubleRankElement.
        /// </summary>
        public UI_DoubleRankElement __Gen_Delegate_Imp920(object p0,int p1,object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                PCall(L, 3, 1, err_func);
                UI_DoubleRankElement __gen_ret = (UI_DoubleRankElement)translator.GetObject(L, err_func + 1, typeof(UI_DoubleRankElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects go in, and UI_GameRule comes out.
        /// </summary>
        public UI_GameRule __Gen_Delegate_Imp921(object p0,object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // 2 arguments, 1 result.
                PCall(L, 2, 1, err_func);
                UI_GameRule __gen_ret = (UI_GameRule)translator.GetObject(L, err_func + 1, typeof(UI_GameRule));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_GameCommonGroupPanelData comes out.
        /// </summary>
        public UI_GameCommonGroupPanelData __Gen_Delegate_Imp922(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_GameCommonGroupPanelData __gen_ret = (UI_GameCommonGroupPanelData)translator.GetObject(L, err_func + 1, typeof(UI_GameCommonGroupPanelData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// An object, a GameResource, two floats and an object. No result.
        /// </summary>
        public void __Gen_Delegate_Imp923(object p0,GameResource p1,float p2,float p3,object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                // Both floats go through lua_pushnumber and arrive in Lua as numbers, in p2 then
                // p3 order.
                LuaDLL.Lua.lua_pushnumber(L, p2);
                LuaDLL.Lua.lua_pushnumber(L, p3);
                translator.PushAny(L, p4);
                PCall(L, 5, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_LoadingMapVerticalPanelData comes out.
        /// </summary>
        public UI_LoadingMapVerticalPanelData __Gen_Delegate_Imp924(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_LoadingMapVerticalPanelData __gen_ret = (UI_LoadingMapVerticalPanelData)translator.GetObject(L, err_func + 1, typeof(UI_LoadingMapVerticalPanelData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_SureLoadDialogData comes out.
        /// </summary>
        public UI_SureLoadDialogData __Gen_Delegate_Imp925(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_SureLoadDialogData __gen_ret = (UI_SureLoadDialogData)translator.GetObject(L, err_func + 1, typeof(UI_SureLoadDialogData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_CommonGameLevelAniPanelData comes out.
        /// </summary>
        public UI_CommonGameLevelAniPanelData __Gen_Delegate_Imp926(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_CommonGameLevelAniPanelData __gen_ret = (UI_CommonGameLevelAniPanelData)translator.GetObject(L, err_func + 1, typeof(UI_CommonGameLevelAniPanelData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// A single object goes in, and UI_GameCommonDialogData comes out.
        /// </summary>
        public UI_GameCommonDialogData __Gen_Delegate_Imp927(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                UI_GameCommonDialogData __gen_ret = (UI_GameCommonDialogData)translator.GetObject(L, err_func + 1, typeof(UI_GameCommonDialogData));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// An object and an int go in, and UI_GameCommonMatchElement comes out.
        /// </summary>
        public UI_GameCommonMatchElement __Gen_Delegate_Imp928(object p0,int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, err_func);
                UI_GameCommonMatchElement __gen_ret = (UI_GameCommonMatchElement)translator.GetObject(L, err_func + 1, typeof(UI_GameCommonMatchElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Has the same return type as __Gen_Delegate_Imp928, but Lua receives a boolean instead of
        /// an integer as the second argument.
        /// </summary>
        public UI_GameCommonMatchElement __Gen_Delegate_Imp929(object p0,bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushboolean(L, p1);
                PCall(L, 2, 1, err_func);
                UI_GameCommonMatchElement __gen_ret = (UI_GameCommonMatchElement)translator.GetObject(L, err_func + 1, typeof(UI_GameCommonMatchElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects and an int go in, and the result is converted to UI_GameCommonOverElement.
        /// </summary>
        public UI_GameCommonOverElement __Gen_Delegate_Imp930(object p0,object p1,int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                PCall(L, 3, 1, err_func);
                UI_GameCommonOverElement __gen_ret = (UI_GameCommonOverElement)translator.GetObject(L, err_func + 1, typeof(UI_GameCommonOverElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// An object and an int go in, and UI_GameCommonStartElement comes out.
        /// </summary>
        public UI_GameCommonStartElement __Gen_Delegate_Imp931(object p0,int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, err_func);
                UI_GameCommonStartElement __gen_ret = (UI_GameCommonStartElement)translator.GetObject(L, err_func + 1, typeof(UI_GameCommonStartElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects and a bool go in, and the result is converted to UI_GameGroupIconElement.
        /// </summary>
        public UI_GameGroupIconElement __Gen_Delegate_Imp932(object p0,object p1,bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaDLL.Lua.lua_pushboolean(L, p2);
                PCall(L, 3, 1, err_func);
                UI_GameGroupIconElement __gen_ret = (UI_GameGroupIconElement)translator.GetObject(L, err_func + 1, typeof(UI_GameGroupIconElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the Lua result to a Dictionary keyed by Vector2 with UI_PieceImageElement
        /// values.
        /// </summary>
        public System.Collections.Generic.Dictionary<UnityEngine.Vector2, UI_PieceImageElement> __Gen_Delegate_Imp933(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // The full closed generic type is passed to GetObject, so the requested conversion
                // target is exactly this Dictionary type.
                System.Collections.Generic.Dictionary<UnityEngine.Vector2, UI_PieceImageElement> __gen_ret = (System.Collections.Generic.Dictionary<UnityEngine.Vector2, UI_PieceImageElement>)translator.GetObject(L, err_func + 1, typeof(System.Collections.Generic.Dictionary<UnityEngine.Vector2, UI_PieceImageElement>));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// An object, a Vector2 and a bool. Nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp934(object p0,UnityEngine.Vector2 p1,bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The Vector2 uses its own translator push, as the Vector3 does in
                // __Gen_Delegate_Imp896.
                translator.PushUnityEngineVector2(L, p1);
                LuaDLL.Lua.lua_pushboolean(L, p2);
                PCall(L, 3, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// An object, a long, an int and a bool, with no result. These are the same arguments as
        /// __Gen_Delegate_Imp936, which keeps a result.
        /// </summary>
        public void __Gen_Delegate_Imp935(object p0,long p1,int p2,bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The long uses lua_pushint64 and the int uses xlua_pushinteger, so each keeps its
                // own width.
                LuaDLL.Lua.lua_pushint64(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                LuaDLL.Lua.lua_pushboolean(L, p3);
                PCall(L, 4, 0, err_func);
                LuaDLL.Lua.lua_settop(L, err_func-1);
            }
        }
        
        /// <summary>
        /// The same pushes as __Gen_Delegate_Imp935, but one result is requested and converted to
        /// UI_GobangPlayingElement.
        /// </summary>
        public UI_GobangPlayingElement __Gen_Delegate_Imp936(object p0,long p1,int p2,bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushint64(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                LuaDLL.Lua.lua_pushboolean(L, p3);
                // The only difference from __Gen_Delegate_Imp935's call is the result count of 1,
                // which is what leaves a value at err_func + 1 to read.
                PCall(L, 4, 1, err_func);
                UI_GobangPlayingElement __gen_ret = (UI_GobangPlayingElement)translator.GetObject(L, err_func + 1, typeof(UI_GobangPlayingElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The only method in this part whose first argument is a Vector2: a Vector2, a bool and an
        /// object, with the result converted to UI_PieceImageElement.
        /// </summary>
        public UI_PieceImageElement __Gen_Delegate_Imp937(UnityEngine.Vector2 p0,bool p1,object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The push order matches the parameter order here too, even though the first
                // parameter is not an object.
                translator.PushUnityEngineVector2(L, p0);
                LuaDLL.Lua.lua_pushboolean(L, p1);
                translator.PushAny(L, p2);
                PCall(L, 3, 1, err_func);
                UI_PieceImageElement __gen_ret = (UI_PieceImageElement)translator.GetObject(L, err_func + 1, typeof(UI_PieceImageElement));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// A single object goes in, and MarkLocation comes out.
        /// </summary>
        public MarkLocation __Gen_Delegate_Imp938(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // The result is converted to MarkLocation before the next line discards the Lua
                // value.
                MarkLocation __gen_ret = (MarkLocation)translator.GetObject(L, err_func + 1, typeof(MarkLocation));
                LuaDLL.Lua.lua_settop(L, err_func-1);
                return __gen_ret;
            }
        }
        
    }
}
