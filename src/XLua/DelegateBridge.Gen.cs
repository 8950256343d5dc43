// The __Gen_Delegate_ImpN bridges that GetDelegateByType (DelegateBridge.6.cs) and the hotfix-injected
// members call but no other part of DelegateBridge holds, written in the pattern of DelegateBridge.cs.
using System;
using System.Collections.Generic;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        // System.Action<Avatar.Model.SliderOperateHistoryData, Avatar.Model.SliderOperateHistoryData>
        public void __Gen_Delegate_Imp0(object p0, object p1)
        {
            // Every bridge takes the environment lock first so that only one thread uses the
            // shared Lua stack at a time. C# locks are re-entrant, so a Lua callback that reaches
            // another bridge on the same thread does not deadlock.
            lock (luaEnv.luaEnvLock)
            {
                // L is the environment's raw Lua state; every push and read below works on its
                // stack.
                System.IntPtr L = luaEnv.rawL;
                // pcall_prepare pushes the error handler and then the Lua function this bridge
                // holds, and returns the handler's index. With 3 values already on the stack, the
                // handler lands at 4, the function at 5, and err_func is 4.
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // Reference-type arguments go through PushAny, which picks the Lua form from the
                // object's runtime type; p0 becomes the Lua function's first parameter and p1 its
                // second.
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments and zero results: the count must match the pushes above. Lua pops
                // the function and its arguments, leaving only the handler above the caller's
                // values.
                PCall(L, 2, 0, err_func);
                // Resetting to err_func - 1 removes the handler and restores the height seen
                // before pcall_prepare; in the example above, the top goes back to 3.
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<float, float, NorrovelAvatarSlider>
        public void __Gen_Delegate_Imp1(float p0, float p1, object p2)
        {
            // The three values are pushed in parameter order, two numbers and then an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // Floats are widened to Lua numbers by lua_pushnumber; e.g. 0.5f arrives as
                // exactly 0.5.
                LuaAPI.lua_pushnumber(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                translator.PushAny(L, p2);
                // Three arguments and no results, so the call itself discards anything the Lua
                // function returns.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Func<float, float>
        public float __Gen_Delegate_Imp2(float p0)
        {
            // The first bridge here that returns a value; the result is read from the stack before
            // cleanup.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushnumber(L, p0);
                // One result is requested: Lua pads a missing return with nil and drops extra
                // ones, so exactly one slot is filled.
                PCall(L, 1, 1, err_func);
                // The result replaces the function at err_func + 1. lua_tonumber gives a double,
                // or 0 for a non-numeric value, and the cast narrows it, so 0.1 becomes the
                // nearest float.
                float __gen_ret = (float)LuaAPI.lua_tonumber(L, err_func + 1);
                // The read has to come before this line, because settop discards the result slot.
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // System.Action, global::OnSwitchRoomDelegate, UnityEngine.Events.UnityAction, global::TimerDelegate, HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler, global::EventTriggerListener.VoidDelegate, global::OnGoLookDelegate, global::OnQueueClickDelegate, global::OnCancelQueueClickDelegate, MB3_TextureBaker.OnCombinedTexturesCoroutineSuccess, MB3_TextureBaker.OnCombinedTexturesCoroutineFail, Mopsicus.Plugins.MobileInput.PrepareDelegate, DG.Tweening.TweenCallback
        public void __Gen_Delegate_Imp3()
        {
            // With no arguments, this one body serves every parameterless void delegate listed
            // above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // Zero arguments and zero results: only the handler and the function sit above the
                // caller's values before the call.
                PCall(L, 0, 0, err_func);
                // Example: a handler at index 6 gives err_func 6, and the stack is reset to height
                // 5.
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<int>, UnityEngine.Events.UnityAction<int>, global::OnRequestDelegate, NIMAudio.StatusCallbackDelegate, NIMAudio.CaptureVolumeCallbackDelegate
        public void __Gen_Delegate_Imp4(int p0)
        {
            // Serves every delegate that takes a single int; the value is pushed as a Lua integer.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // xlua_pushinteger keeps the int exact, e.g. -7 arrives as the integer -7.
                LuaAPI.xlua_pushinteger(L, p0);
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<int, int>
        public void __Gen_Delegate_Imp5(int p0, int p1)
        {
            // Two ints are pushed left to right, so p0 is the Lua function's first argument.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // The pushes and the announced count must agree: two pushes, so PCall is told 2.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<Avatar.AvatarCharacterControl>
        public void __Gen_Delegate_Imp6(object p0)
        {
            // A single object argument is converted by its runtime type through PushAny.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument and no results; a value returned by Lua is dropped.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<string>, CheckCodingFormat.CallBackInputContent, JSONObject.FieldNotFound
        public void __Gen_Delegate_Imp7(object p0)
        {
            // The string is typed as object and pushed with PushAny, which handles it by its
            // runtime type; all three delegate types listed take one string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The stack after the call holds only the handler, so the cleanup below removes
                // one slot.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<bool>, UnityEngine.Events.UnityAction<bool>
        public void __Gen_Delegate_Imp8(bool p0)
        {
            // A bool maps onto Lua's own boolean through lua_pushboolean.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // false arrives as Lua false, so a Lua test such as "if p then" skips it.
                LuaAPI.lua_pushboolean(L, p0);
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<int, int, Avatar.AvatarCharacterControl>
        public void __Gen_Delegate_Imp9(int p0, int p1, object p2)
        {
            // Two integers and then an object; each argument keeps its natural Lua form through
            // its own push helper.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three pushes, so three arguments are announced.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // XLua.LuaDLL.lua_CSFunction
        public int __Gen_Delegate_Imp10(System.IntPtr p0)
        {
            // The IntPtr goes through the translator's typed Push overload, not through PushAny.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // One argument in, one result out.
                PCall(L, 1, 1, err_func);
                // xlua_tointeger reads the result as a 32-bit int from err_func + 1, the slot the
                // function used to occupy.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // ObjectCheck
        public bool __Gen_Delegate_Imp11(System.IntPtr p0, int p1)
        {
            // Returns a bool that Lua computes from a pointer and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, err_func);
                // lua_toboolean follows Lua truth: only nil and false give false, so a Lua
                // function returning 0 yields true.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // ObjectCast
        public object __Gen_Delegate_Imp12(System.IntPtr p0, int p1, object p2)
        {
            // Returns an object: the translator converts the Lua result with typeof(object) as the
            // target type.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                PCall(L, 3, 1, err_func);
                // Read at err_func + 1, then cast; the slot is still live because settop has not
                // run yet.
                object __gen_ret = (object)translator.GetObject(L, err_func + 1, typeof(object));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // LuaEnv.CustomLoader
        public byte[] __Gen_Delegate_Imp13(ref string p0)
        {
            // Models a delegate with a ref string: the Lua function returns two values, the bytes
            // and the updated string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // Two results are requested, so they fill err_func + 1 and err_func + 2, padded
                // with nil if Lua returns fewer.
                PCall(L, 1, 2, err_func);
                // The first result is converted to byte[].
                byte[] __gen_ret = (byte[])translator.GetObject(L, err_func + 1, typeof(byte[]));
                // The second result is written back through the ref parameter, so the caller sees
                // the string Lua returned.
                p0 = LuaAPI.lua_tostring(L, err_func + 2);
                // Cleanup comes after both reads; doing it earlier would read slots that are
                // already gone.
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Qiniu.Storage.UploadProgressHandler, System.Action<long, long>, NIM.Messagelog.ImportProgressDelegate
        public void __Gen_Delegate_Imp14(long p0, long p1)
        {
            // Two longs, each pushed with lua_pushint64.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The 64-bit push keeps the value out of a double, so byte counts above 2^53 are
                // not rounded.
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.lua_pushint64(L, p1);
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Qiniu.Storage.UploadController
        public Qiniu.Storage.UploadControllerAction __Gen_Delegate_Imp15()
        {
            // No arguments; the result is a value fetched with translator.Get.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // Zero arguments and one result, so the result sits directly above the handler.
                PCall(L, 0, 1, err_func);
                Qiniu.Storage.UploadControllerAction __gen_ret;
                // Get fills the out local from the slot at err_func + 1.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // NIM.ReportUploadProgressDelegate
        public void __Gen_Delegate_Imp16(long p0, long p1, object p2)
        {
            // Two longs followed by an object, each with its own push helper.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.lua_pushint64(L, p1);
                translator.PushAny(L, p2);
                // Three arguments are announced for the three pushes.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<NIM.NIMReceiveMessageEventArgs>
        public void __Gen_Delegate_Imp17(object p0, object p1)
        {
            // EventHandler shape: the sender goes first and the event args second, both through
            // PushAny.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results; the stack after the call holds only the handler.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<NIM.MessageArcEventArgs>
        public void __Gen_Delegate_Imp18(object p0, object p1)
        {
            // Same sender-and-args layout as the bridge above, kept separate because its delegate
            // type differs.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // For example, err_func 9 means the pushes fill 11 and 12, and the stack is reset
                // to 8 afterwards.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Nos.ProgressResultHandler
        public void __Gen_Delegate_Imp19(long p0, long p1)
        {
            // Two 64-bit values, pushed like those in the upload progress bridge.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.lua_pushint64(L, p1);
                // No results are requested, so only the handler remains for the cleanup to drop.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Func<string>
        public string __Gen_Delegate_Imp20()
        {
            // A parameterless function that returns a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                PCall(L, 0, 1, err_func);
                // lua_tostring turns a number result into its text, e.g. 42 becomes "42".
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // System.Func<BestHTTP.HTTPRequest, System.Security.Cryptography.X509Certificates.X509Certificate, System.Security.Cryptography.X509Certificates.X509Chain, bool>
        public bool __Gen_Delegate_Imp21(object p0, object p1, object p2)
        {
            // Three objects in and one bool out; the arguments keep their order as Lua parameters.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                PCall(L, 3, 1, err_func);
                // Any value other than nil or false, an empty Lua string included, reads as true.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // BestHTTP.OnRequestFinishedDelegate
        public void __Gen_Delegate_Imp22(object p0, object p1)
        {
            // Both arguments are forwarded unchanged to the Lua handler.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments and no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.OnPrepareRequestDelegate
        public void __Gen_Delegate_Imp23(object p0, object p1, int p2)
        {
            // Two objects and then an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // The int goes in as a Lua integer, after the two objects.
                LuaAPI.xlua_pushinteger(L, p2);
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<string, string>
        public void __Gen_Delegate_Imp24(object p0, object p1)
        {
            // Both strings are pushed as object through PushAny.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Lua receives them in the same order as the C# parameters.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<AvatarFigureData, string>
        public void __Gen_Delegate_Imp25(object p0, object p1)
        {
            // A data object followed by a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no result kept.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<MedalWallData>
        public void __Gen_Delegate_Imp26(object p0)
        {
            // A single data object pushed by its runtime type.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 0, err_func);
                // Example: a handler at 2 means the stack ends at height 1.
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<TakePhotoLabelList>
        public void __Gen_Delegate_Imp27(object p0)
        {
            // One object argument; this shape recurs for many single-object callbacks.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results requested, so a value returned by Lua is dropped.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<TakePhotoSceneList>
        public void __Gen_Delegate_Imp28(object p0)
        {
            // One list-like object passed through unchanged.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 0, err_func);
                // Cleanup drops the handler and leaves the caller's stack as it was found.
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<MyRoomList>
        public void __Gen_Delegate_Imp29(object p0)
        {
            // The room list goes over as one object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The function and its single argument are consumed by the call.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<TakePhotoSceneInfo>
        public void __Gen_Delegate_Imp30(object p0)
        {
            // One scene-info object argument.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 0, err_func);
                // The reset index is always one below the handler, whatever height the caller had.
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<RoomUsers>
        public void __Gen_Delegate_Imp31(object p0)
        {
            // A single users object is handed to Lua.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<long>
        public void __Gen_Delegate_Imp32(long p0)
        {
            // A lone long, pushed with the 64-bit helper.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // lua_pushint64 is used in place of lua_pushnumber, so the value never passes
                // through a double.
                LuaAPI.lua_pushint64(L, p0);
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<FriendsItem, UserVO>
        public void __Gen_Delegate_Imp33(object p0, object p1)
        {
            // Two objects, the item first and the user second.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments announced for two pushes.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UserVO>
        public void __Gen_Delegate_Imp34(object p0)
        {
            // One user object argument.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No result is kept from this call.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<bool, string>
        public void __Gen_Delegate_Imp35(bool p0, object p1)
        {
            // A bool first, then a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The bool keeps its Lua boolean form; the string goes through PushAny.
                LuaAPI.lua_pushboolean(L, p0);
                translator.PushAny(L, p1);
                // Two arguments and no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<List<AvatarRecommendHeadFigure>>
        public void __Gen_Delegate_Imp36(object p0)
        {
            // A generic list passes as one object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The list arrives as one argument and is consumed by the call.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<List<MaterialData>, UI_AvatarClothItemData, string>
        public void __Gen_Delegate_Imp37(object p0, object p1, object p2)
        {
            // Three objects: a list, item data and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three pushes and three announced arguments.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<List<UI_AvatarClothItemData>, bool, string>
        public void __Gen_Delegate_Imp38(object p0, bool p1, object p2)
        {
            // An object, a bool and a string, in parameter order.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The middle bool is a real Lua boolean, not an object.
                LuaAPI.lua_pushboolean(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<HeadMaterialData, System.Int64, AvatarItemType, string>
        public void __Gen_Delegate_Imp39(object p0, System.Int64 p1, AvatarItemType p2, object p3)
        {
            // Four parameters of four kinds: an object, a long, an enum and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // System.Int64 is the same type as long and takes the 64-bit push.
                LuaAPI.lua_pushint64(L, p1);
                // The enum goes through the translator's typed Push overload.
                translator.Push(L, p2);
                translator.PushAny(L, p3);
                // Four pushes, four arguments announced.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<List<HeadCategoryData>, bool, string>
        public void __Gen_Delegate_Imp40(object p0, bool p1, object p2)
        {
            // A list, a bool and a string, pushed like the bridge two methods above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                translator.PushAny(L, p2);
                // Three arguments; the results count is 0.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<AvatarHomeData, string>
        public void __Gen_Delegate_Imp41(object p0, object p1)
        {
            // A data object and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Both values are consumed by the call; nothing stays above the handler.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UserFigureVO, string>
        public void __Gen_Delegate_Imp42(object p0, object p1)
        {
            // A figure object and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments and no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<float>, UnityEngine.Events.UnityAction<float>
        public void __Gen_Delegate_Imp43(float p0)
        {
            // A single float, widened by lua_pushnumber.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // Float to double is exact, e.g. 1.25f stays 1.25.
                LuaAPI.lua_pushnumber(L, p0);
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UploadInfo>
        public void __Gen_Delegate_Imp44(object p0)
        {
            // One upload-info object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No result is kept.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<string, IUIData>
        public void __Gen_Delegate_Imp45(object p0, object p1)
        {
            // A string and then the page data.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments and no results; Lua sees the string first.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BaseMsg>
        public void __Gen_Delegate_Imp46(object p0)
        {
            // One message object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<LitJson.JsonData, int>
        public void __Gen_Delegate_Imp47(object p0, int p1)
        {
            // A JSON object and then an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The int is pushed as a Lua integer, after the object.
                LuaAPI.xlua_pushinteger(L, p1);
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<byte[]>
        public void __Gen_Delegate_Imp48(object p0)
        {
            // A byte[] goes through PushAny like any other object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument is consumed by the call.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<ushort, string>
        public void __Gen_Delegate_Imp49(ushort p0, object p1)
        {
            // A ushort and then a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The ushort is widened to int for xlua_pushinteger; 65535 arrives as 65535.
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<Exception>, BestHTTP.Futures.FutureErrorCallback
        public void __Gen_Delegate_Imp50(object p0)
        {
            // An exception object is handed to Lua through PushAny.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results, so the Lua handler's return value is ignored.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UnityEngine.Texture2D>
        public void __Gen_Delegate_Imp51(object p0)
        {
            // A texture object as the only argument.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument and no results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // global::MsgMgr.EventListenerDelegate
        public void __Gen_Delegate_Imp52(object p0)
        {
            // A single event message object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The handler remains alone above the caller's values afterwards.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.AsyncCallback
        public void __Gen_Delegate_Imp53(object p0)
        {
            // An async-result object as the only argument.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results requested.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UnityEngine.Transform>
        public void __Gen_Delegate_Imp54(object p0)
        {
            // A Transform passed as an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, no results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Func<UnityEngine.Transform, bool>
        public bool __Gen_Delegate_Imp55(object p0)
        {
            // Takes a Transform and returns a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies: a function returning nothing yields nil after padding, which
                // reads as false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // System.Action<EmojiModelData>
        public void __Gen_Delegate_Imp56(object p0)
        {
            // One emoji data object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, no result.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // global::Emoji.SelectCallback
        public void __Gen_Delegate_Imp57(object p0)
        {
            // A selection object for the callback.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument; the cleanup below restores the caller's height.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // global::OnCellDataLoopDelegate
        public void __Gen_Delegate_Imp58(object p0, int p1, int p2)
        {
            // An object followed by two ints.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three pushes, three announced arguments.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // global::RoundResultScoreDelegate
        public void __Gen_Delegate_Imp59(object p0, object p1)
        {
            // Two objects, forwarded in parameter order.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // No results, so only the handler is left afterwards.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // global::RoundMarkLoopDelegate
        public void __Gen_Delegate_Imp60(object p0)
        {
            // One object argument.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One in, none out.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<MineData.Role>
        public void __Gen_Delegate_Imp61(MineData.Role p0)
        {
            // The role value goes through the translator's typed Push overload, not through
            // PushAny.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<RunningGameConfig>
        public void __Gen_Delegate_Imp62(object p0)
        {
            // A config object as the only argument.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The call consumes the function and the config.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<IViewState, ViewStateReceiver.State>
        public void __Gen_Delegate_Imp63(object p0, ViewStateReceiver.State p1)
        {
            // An object and then a state value.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The state value uses the typed Push overload.
                translator.Push(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<List<UserVO>, int>
        public void __Gen_Delegate_Imp64(object p0, int p1)
        {
            // A list object followed by an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments; Lua sees the list first.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<ActionInfoVO>
        public void __Gen_Delegate_Imp65(object p0)
        {
            // One action-info object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No result is kept.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<int, string>, NIM.NimWriteLogDelegate, NIM.Nos.UploadResultHandler, NIMAudio.PlayCallbackDelegate, UnityEngine.Events.UnityAction<int, string>
        public void __Gen_Delegate_Imp66(int p0, object p1)
        {
            // An int and a string, a shape shared by the delegate types listed above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The int is pushed as a Lua integer before the string.
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                // Two arguments and zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<bool, FriendModel.CanChatType, FriendModel.HelloStatus>
        public void __Gen_Delegate_Imp67(bool p0, FriendModel.CanChatType p1, FriendModel.HelloStatus p2)
        {
            // A bool and two enum values.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushboolean(L, p0);
                // Both enums take the typed Push overload, in parameter order.
                translator.Push(L, p1);
                translator.Push(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<List<UserVO>>
        public void __Gen_Delegate_Imp68(object p0)
        {
            // A user list as one object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument consumed.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<NIM.SysMessage.NIMSysMessageContent>
        public void __Gen_Delegate_Imp69(object p0)
        {
            // A system message content object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<NoticeHandler, bool>
        public void __Gen_Delegate_Imp70(object p0, bool p1)
        {
            // A handler object followed by a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                // Two arguments; the bool stays a Lua boolean.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Func<List<Avatar.AvatarCharacterControl>, bool>
        public bool __Gen_Delegate_Imp71(object p0)
        {
            // Takes a list and returns a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Only nil or false gives false; any table or number returned gives true.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // System.Func<bool>
        public bool __Gen_Delegate_Imp72()
        {
            // No arguments, returns a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                PCall(L, 0, 1, err_func);
                // The bool is read from the slot just above the handler.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // System.Action<SendAction>
        public void __Gen_Delegate_Imp73(object p0)
        {
            // One action object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_NavigateCharElement>
        public void __Gen_Delegate_Imp74(object p0)
        {
            // One element object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<ActionTagInfoVO>
        public void __Gen_Delegate_Imp75(object p0)
        {
            // One tag-info object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The Lua function's return value, if any, is dropped.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<ActionListItem>
        public void __Gen_Delegate_Imp76(object p0)
        {
            // One list-item object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One in, none out.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<GameListData>
        public void __Gen_Delegate_Imp77(object p0)
        {
            // One game-list object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The stack after the call holds only the handler.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<HomeGameData>
        public void __Gen_Delegate_Imp78(object p0)
        {
            // One home-game data object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<List<BannerNoticeModel>>
        public void __Gen_Delegate_Imp79(object p0)
        {
            // A banner list passes as one object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<HomeModel>
        public void __Gen_Delegate_Imp80(object p0)
        {
            // One model object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // Single argument, no result kept.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<TaskList>
        public void __Gen_Delegate_Imp81(object p0)
        {
            // One task list.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // Example: err_func 3 leaves the task list at 5 before the call, and the reset
                // restores height 2.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<TaskCompletedValue>
        public void __Gen_Delegate_Imp82(object p0)
        {
            // One completion value object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UserTaskModel>
        public void __Gen_Delegate_Imp83(object p0)
        {
            // One task model object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results requested.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_HomeCategoryElement>
        public void __Gen_Delegate_Imp84(object p0)
        {
            // One category element object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The element is consumed by the call.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_HomeCategoryElement, List<int>>
        public void __Gen_Delegate_Imp85(object p0, object p1)
        {
            // An element and then an int list, both as objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // UI_VideoPlayElement.NorrovelEventHandler, UnityEngine.Video.VideoPlayer.ErrorEventHandler
        public void __Gen_Delegate_Imp86(object p0, object p1)
        {
            // Sender and payload objects, matching both delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // UI_VideoPlayElement.NorrovelErrorEventHandler
        public void __Gen_Delegate_Imp87(object p0, object p1, object p2)
        {
            // Three objects forwarded in order.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three pushes, three arguments.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BaseUserModel, bool>
        public void __Gen_Delegate_Imp88(object p0, bool p1)
        {
            // A user model and then a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                // Two arguments and no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<bool, string, int>
        public void __Gen_Delegate_Imp89(bool p0, object p1, int p2)
        {
            // A bool, a string and an int, each with its own helper.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushboolean(L, p0);
                translator.PushAny(L, p1);
                // The int comes last, as a Lua integer.
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BaseUserModel>
        public void __Gen_Delegate_Imp90(object p0)
        {
            // One user model object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BaseUserModel, string, int>
        public void __Gen_Delegate_Imp91(object p0, object p1, int p2)
        {
            // A model, a string and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments announced.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<bool, int, string>, NIM.NIMVChatOptHandler
        public void __Gen_Delegate_Imp92(bool p0, int p1, object p2)
        {
            // A bool, an int and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushboolean(L, p0);
                // The int sits second, between the bool and the string.
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UserFigureVO, int, string, bool>
        public void __Gen_Delegate_Imp93(object p0, int p1, object p2, bool p3)
        {
            // An object, an int, a string and a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                // Four pushes, four arguments.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<DetailUserModel>
        public void __Gen_Delegate_Imp94(object p0)
        {
            // One detail model.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<AvatarUploadResp, string>
        public void __Gen_Delegate_Imp95(object p0, object p1)
        {
            // A response object and an error string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments and zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<AvatarUploadRespV3, string>
        public void __Gen_Delegate_Imp96(object p0, object p1)
        {
            // The v3 response and a string, laid out like the bridge above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments announced.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<string, UnityEngine.AudioClip>
        public void __Gen_Delegate_Imp97(object p0, object p1)
        {
            // A string key and an audio clip.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<ActionUserData, string>
        public void __Gen_Delegate_Imp98(object p0, object p1)
        {
            // A user-data object and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Both values are consumed by the call.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<Avatar.DownloadPlugin.ResLocalState>
        public void __Gen_Delegate_Imp99(Avatar.DownloadPlugin.ResLocalState p0)
        {
            // An enum state value through the typed Push overload.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UnityEngine.GameObject, bool>
        public void __Gen_Delegate_Imp100(object p0, bool p1)
        {
            // A GameObject and a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                // Two arguments; the bool keeps its Lua boolean form.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<System.Object>
        public void __Gen_Delegate_Imp101(object p0)
        {
            // A plain object argument.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, no results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // JSONObject.AddJSONContents, JSONObject.GetFieldResponse
        public void __Gen_Delegate_Imp102(object p0)
        {
            // A single object, shared by the two JSON delegate types listed above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // DigitalOpus.MB.Core.MB3_MeshCombiner.GenerateUV2Delegate
        public void __Gen_Delegate_Imp103(object p0, float p1, float p2)
        {
            // A mesh object and two floats.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // Both floats are widened to doubles by lua_pushnumber.
                LuaAPI.lua_pushnumber(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // DigitalOpus.MB.Core.ProgressUpdateDelegate
        public void __Gen_Delegate_Imp104(object p0, float p1)
        {
            // A message object and a float progress value.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// Takes one object and returns the Lua result as a string.
        /// </summary>
        public string __Gen_Delegate_Imp105(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One result is requested, so a missing return is padded with nil.
                PCall(L, 1, 1, err_func);
                // lua_tostring reads the slot at err_func + 1; a number is turned into its text,
                // e.g. 3 becomes "3".
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // UniWebView.PageStartedDelegate
        public void __Gen_Delegate_Imp106(object p0, object p1)
        {
            // A web view object and a URL string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // UniWebView.PageFinishedDelegate, UniWebView.PageErrorReceivedDelegate
        public void __Gen_Delegate_Imp107(object p0, int p1, object p2)
        {
            // An object, an int code and a string, shared by the two delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The int is pushed between the two objects.
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // UniWebView.MessageReceivedDelegate
        public void __Gen_Delegate_Imp108(object p0, UniWebViewMessage p1)
        {
            // A view object and a message value.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The message value takes the typed Push overload.
                translator.Push(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // UniWebView.ShouldCloseDelegate
        public bool __Gen_Delegate_Imp109(object p0)
        {
            // Takes the view and returns a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // If Lua returns nothing, the padded nil reads as false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // UniWebView.KeyCodeReceivedDelegate
        public void __Gen_Delegate_Imp110(object p0, int p1)
        {
            // A view and an int key code.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments and no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // UniWebView.OrientationChangedDelegate
        public void __Gen_Delegate_Imp111(object p0, int p1)
        {
            // A view and an int orientation.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // UniWebView.OnWebContentProcessTerminatedDelegate
        public void __Gen_Delegate_Imp112(object p0)
        {
            // A single view object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UniWebViewNativeResultPayload>
        public void __Gen_Delegate_Imp113(object p0)
        {
            // A result payload object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, no result.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<IntPtr>
        public void __Gen_Delegate_Imp114(IntPtr p0)
        {
            // A raw pointer through the typed Push overload.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Func<int, XLua.LuaEnv, XLua.LuaBase>
        public XLua.LuaBase __Gen_Delegate_Imp115(int p0, object p1)
        {
            // An int and an environment object, returning a LuaBase.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                // Two arguments in, one result out.
                PCall(L, 2, 1, err_func);
                // The translator converts the slot at err_func + 1 to LuaBase before the cast.
                XLua.LuaBase __gen_ret = (XLua.LuaBase)translator.GetObject(L, err_func + 1, typeof(XLua.LuaBase));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // System.Action<XLua.LuaEnv, XLua.ObjectTranslator>
        public void __Gen_Delegate_Imp116(object p0, object p1)
        {
            // The environment and the translator, both passed as objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Func<System.Object, bool>
        public bool __Gen_Delegate_Imp117(object p0)
        {
            // Takes an object and returns a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // A Lua 0 reads as true here, since only nil and false are false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // NIM.ClientAPI.LoginResultDelegate
        public void __Gen_Delegate_Imp118(object p0)
        {
            // The login result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.ClientAPI.LogoutResultDelegate
        public void __Gen_Delegate_Imp119(object p0)
        {
            // The logout result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.ClientAPI.KickoutResultHandler
        public void __Gen_Delegate_Imp120(object p0)
        {
            // The kickout result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument consumed.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.ClientAPI.MultiSpotLoginNotifyResultHandler
        public void __Gen_Delegate_Imp121(object p0)
        {
            // A multi-spot login notice object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No result kept.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.ClientAPI.KickOtherClientResultHandler
        public void __Gen_Delegate_Imp122(object p0)
        {
            // The kick-other-client result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.ConfigMultiportPushDelegate
        public void __Gen_Delegate_Imp123(NIM.ResponseCode p0, bool p1)
        {
            // A response code and a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The response code takes the typed Push overload.
                translator.Push(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                // Two arguments and no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.ClientAPI.DndConfigureDelegate
        public void __Gen_Delegate_Imp124(NIM.ResponseCode p0, object p1)
        {
            // A response code and then an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.StartDeviceResultHandler
        public void __Gen_Delegate_Imp125(int p0, bool p1, int p2)
        {
            // An int, a bool and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                // The second int follows the bool, matching parameter order.
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.AudioDataHandler
        public void __Gen_Delegate_Imp126(IntPtr p0, int p1, int p2)
        {
            // A pointer and two ints.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The pointer uses the typed Push overload; the ints become Lua integers.
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.AudioDataSyncHandler
        public void __Gen_Delegate_Imp127(IntPtr p0, int p1, int p2, int p3)
        {
            // A pointer and three ints.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                // Four pushes, four arguments.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.TeamNotificationFilterDelegate
        public bool __Gen_Delegate_Imp128(object p0)
        {
            // Takes one object and returns a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // A Lua false or nil rejects; any other value accepts.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // NIM.ReceiveBatchMesaagesDelegate
        public void __Gen_Delegate_Imp129(object p0)
        {
            // A batch object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.RecallMessageDelegate
        public void __Gen_Delegate_Imp130(NIM.ResponseCode p0, object p1)
        {
            // A response code and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.ReceiveBroadcastDelegate
        public void __Gen_Delegate_Imp131(object p0, object p1)
        {
            // Two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // No results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.ReceiveBroadcastMsgsDelegate
        public void __Gen_Delegate_Imp132(object p0, int p1)
        {
            // An object and an int count.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments announced.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.NIMTools.GetAudioTextCb, NIM.Nos.UploadCb
        public void __Gen_Delegate_Imp133(int p0, object p1, object p2)
        {
            // An int and two objects, shared by the two delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.ToolsAPI.Audio2TextDelegate
        public void __Gen_Delegate_Imp134(NIM.ResponseCode p0, object p1)
        {
            // A response code and a text object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.NIMSubscribeApi.PushEventDelegate, NIM.NIMSubscribeApi.PublishEventDelegate
        public void __Gen_Delegate_Imp135(NIM.ResponseCode p0, object p1)
        {
            // A response code and an object, shared by the two delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments announced.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.NIMSubscribeApi.BatchPushEventDelegaet
        public void __Gen_Delegate_Imp136(NIM.ResponseCode p0, object p1)
        {
            // A response code and a batch object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.NIMSubscribeApi.SubscribeEventDelegate, NIM.NIMSubscribeApi.UnSubscribeEventDelegate
        public void __Gen_Delegate_Imp137(NIM.ResponseCode p0, int p1, object p2)
        {
            // A response code, an int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The response code comes first, through the typed Push overload.
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.NIMSubscribeApi.BatchUnscribeEventDelegate, NIM.SysMessage.CommomOperateResult
        public void __Gen_Delegate_Imp138(NIM.ResponseCode p0, int p1)
        {
            // A response code and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.NIMSubscribeApi.QuerySubscribeDelegate
        public void __Gen_Delegate_Imp139(NIM.ResponseCode p0, object p1)
        {
            // A response code and a query result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.NIMVChatOpt2Handler
        public void __Gen_Delegate_Imp140(int p0, long p1, object p2)
        {
            // An int, a long and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                // The long takes the 64-bit push.
                LuaAPI.lua_pushint64(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.NIMVChatMp4RecordOptHandler, NIM.NIMVChatAudioRecordOptHandler
        public void __Gen_Delegate_Imp141(bool p0, int p1, object p2, long p3)
        {
            // A bool, an int, an object and a long.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushboolean(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // The long is pushed last, as a 64-bit value.
                LuaAPI.lua_pushint64(L, p3);
                // Four arguments, no results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Plugin.RequestChatRoomLoginInfoDelegate, NIM.Messagelog.OperateSingleLogResultDelegate, NIM.Messagelog.MsglogStatusChangedDelegate, NIM.Messagelog.UpdateLocalExtDelegate
        public void __Gen_Delegate_Imp142(NIM.ResponseCode p0, object p1)
        {
            // A response code and an object, shared by the four delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.User.Delegate.UserOperationDelegate
        public void __Gen_Delegate_Imp143(NIM.ResponseCode p0, object p1, bool p2)
        {
            // A response code, an object and a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.lua_pushboolean(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.User.GetUserRelationshipResuleDelegate
        public void __Gen_Delegate_Imp144(NIM.ResponseCode p0, object p1)
        {
            // A response code and a relationship object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments announced.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.User.GetUserNameCardResultDelegate
        public void __Gen_Delegate_Imp145(object p0)
        {
            // A name-card result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.User.UpdateNameCardResultDelegate, NIM.Messagelog.CommonOperationResultDelegate
        public void __Gen_Delegate_Imp146(NIM.ResponseCode p0, object p1)
        {
            // A response code and an object, shared by the two delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.User.Delegate.UserSpecialRelationshipChangedDelegate
        public void __Gen_Delegate_Imp147(int p0, object p1)
        {
            // An int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Team.TeamChangedNotificationDelegate
        public void __Gen_Delegate_Imp148(object p0)
        {
            // A team change object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Team.QueryMyTeamsResultDelegate
        public void __Gen_Delegate_Imp149(int p0, object p1)
        {
            // An int count and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Team.QueryMyTeamsInfoResultDelegate
        public void __Gen_Delegate_Imp150(object p0)
        {
            // A team info object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Team.QueryTeamMembersInfoResultDelegate
        public void __Gen_Delegate_Imp151(object p0)
        {
            // A members info object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No result kept.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Team.QuerySingleMemberResultDelegate
        public void __Gen_Delegate_Imp152(object p0)
        {
            // A single member object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument consumed.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Team.QueryCachedTeamInfoResultDelegate
        public void __Gen_Delegate_Imp153(object p0, object p1)
        {
            // Two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Team.QueryTeamMutedListDelegate
        public void __Gen_Delegate_Imp154(NIM.ResponseCode p0, int p1, object p2, object p3)
        {
            // A response code, an int and two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                // Four arguments, no results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.SysMessage.QuerySysMsgResult
        public void __Gen_Delegate_Imp155(object p0)
        {
            // A query result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.SysMessage.Delegate.OperateSysMsgExternDelegate
        public void __Gen_Delegate_Imp156(NIM.ResponseCode p0, int p1, int p2)
        {
            // A response code and two ints.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments announced.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.SysMessage.Delegate.OperateSysMsgDelegate
        public void __Gen_Delegate_Imp157(NIM.ResponseCode p0, long p1, int p2)
        {
            // A response code, a long and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // The long is pushed with the 64-bit helper, between the code and the int.
                LuaAPI.lua_pushint64(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.NimSignalingNotifyHandler
        public void __Gen_Delegate_Imp158(object p0)
        {
            // A notify object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.NimSignalingNotifyListHandler
        public void __Gen_Delegate_Imp159(object p0)
        {
            // A notify list object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.NimSignalingChannelsSyncHandler
        public void __Gen_Delegate_Imp160(object p0)
        {
            // A channels sync object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument consumed.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.NimSignalingMembersSyncHandler
        public void __Gen_Delegate_Imp161(object p0)
        {
            // A members sync object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No result kept.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.NimSignalingOptCreateHandler
        public void __Gen_Delegate_Imp162(NIM.ResponseCode p0, object p1)
        {
            // A response code and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.NimSignalingOptCloseOrLeaveHandler
        public void __Gen_Delegate_Imp163(NIM.ResponseCode p0)
        {
            // Only a response code, through the typed Push overload.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // One argument, no results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.NimSignalingOptJoinHandler
        public void __Gen_Delegate_Imp164(NIM.ResponseCode p0, object p1, object p2)
        {
            // A response code and two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.LeaveChannelDelegate
        public void __Gen_Delegate_Imp165(NIM.ResponseCode p0, object p1, int p2)
        {
            // A response code, an object and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments announced.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.CallDelegate
        public void __Gen_Delegate_Imp166(NIM.ResponseCode p0, object p1, object p2)
        {
            // A response code and two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.InviteDelegate
        public void __Gen_Delegate_Imp167(NIM.ResponseCode p0, object p1, object p2)
        {
            // A response code and two objects, laid out like the call bridge above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Signaling.NimSignalingOptControlHandler
        public void __Gen_Delegate_Imp168(NIM.ResponseCode p0, object p1)
        {
            // A response code and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Nos.DownloadResultHandler
        public void __Gen_Delegate_Imp169(int p0, object p1, object p2, object p3)
        {
            // An int and three objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                // Four arguments, zero results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Nos.UploadResultHandler2
        public void __Gen_Delegate_Imp170(int p0, object p1, object p2)
        {
            // An int and two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Session.SessionBadgeCountDelegate
        public int __Gen_Delegate_Imp171(object p0)
        {
            // Takes an object and returns an int count.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument in, one result out.
                PCall(L, 1, 1, err_func);
                // xlua_tointeger reads the count from err_func + 1.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // NIM.Session.QueryRecentHandler
        public void __Gen_Delegate_Imp172(int p0, object p1)
        {
            // An int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Session.SessionChangeHandler
        public void __Gen_Delegate_Imp173(int p0, object p1, int p2)
        {
            // An int, an object and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Messagelog.QueryLogByMsgIdResultDelegate
        public void __Gen_Delegate_Imp174(NIM.ResponseCode p0, object p1, object p2)
        {
            // A response code and two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Messagelog.QueryMsglogResultDelegate
        public void __Gen_Delegate_Imp175(NIM.ResponseCode p0, object p1, int p2, object p3)
        {
            // A response code, an object, an int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                // Four arguments announced.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Messagelog.OperateMsglogResultDelegate
        public void __Gen_Delegate_Imp176(NIM.ResponseCode p0, object p1, int p2)
        {
            // A response code, an object and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Friend.Delegate.FriendOperationDelegate
        public void __Gen_Delegate_Imp177(int p0, object p1, IntPtr p2)
        {
            // An int, an object and a pointer.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                // The pointer uses the typed Push overload, last in order.
                translator.Push(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Friend.Delegate.GetFriendsListResultDelegate
        public void __Gen_Delegate_Imp178(object p0)
        {
            // A friends list result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.Friend.Delegate.GetFriendProfileResultDelegate
        public void __Gen_Delegate_Imp179(object p0, object p1)
        {
            // Two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.DataSync.DataSyncDelegate
        public void __Gen_Delegate_Imp180(int p0, int p1, object p2)
        {
            // Two ints and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.ChatRoomLoginDelegate
        public void __Gen_Delegate_Imp181(int p0, int p1, object p2, object p3)
        {
            // Two ints and two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                // Four arguments, zero results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.ExitChatRoomDelegate
        public void __Gen_Delegate_Imp182(long p0, int p1, int p2)
        {
            // A long and two ints.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The long goes first, through the 64-bit push.
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.ChatRoomApi.LinkStateChangedDelegate
        public void __Gen_Delegate_Imp183(long p0, int p1)
        {
            // A long and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.ChatRoomApi.ReceiveMessageDelegate
        public void __Gen_Delegate_Imp184(long p0, object p1)
        {
            // A long room id and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.ChatRoomApi.SendMessageDelegate
        public void __Gen_Delegate_Imp185(long p0, int p1, object p2)
        {
            // A long, an int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.ChatRoomApi.ReceiveNotificationDelegate
        public void __Gen_Delegate_Imp186(long p0, object p1)
        {
            // A long and a notification object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.RequestChatRoomLinkInfoDelegate
        public void __Gen_Delegate_Imp187(long p0, int p1, object p2)
        {
            // A long, an int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments announced.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.QueryMembersResultDelegate
        public void __Gen_Delegate_Imp188(long p0, int p1, object p2)
        {
            // A long, an int and a result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.QueryMessageHistoryResultDelegate
        public void __Gen_Delegate_Imp189(long p0, int p1, object p2)
        {
            // A long, an int and a history object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.SetMemberPropertyDelegate, NIMChatRoom.TempMuteMemberDelegate
        public void __Gen_Delegate_Imp190(long p0, int p1, object p2)
        {
            // A long, an int and an object, shared by the two delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.GetRoomInfoDelegate
        public void __Gen_Delegate_Imp191(long p0, int p1, object p2)
        {
            // A long, an int and a room info object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.RemoveMemberDelegate, NIMChatRoom.UpdateRoomInfoDelegate, NIMChatRoom.UpdateMyRoleDelegate, NIMChatRoom.ChatRoomQueueDropDelegate, NIMChatRoom.ChatRoomQueueOfferDelegate
        public void __Gen_Delegate_Imp192(long p0, int p1)
        {
            // A long and an int, shared by the five delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.ChatRoomQueueListDelegate, NIMChatRoom.ChatRoomQueuePollDelegate
        public void __Gen_Delegate_Imp193(long p0, int p1, object p2)
        {
            // A long, an int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMAudio.GetCaptureDevicesCallbackDelegate
        public void __Gen_Delegate_Imp194(int p0, object p1)
        {
            // An int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMAudio.StopCaptureCallbackDelegate
        public void __Gen_Delegate_Imp195(int p0, object p1, object p2, int p3, int p4)
        {
            // Five arguments: an int, two objects and two ints.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                LuaAPI.xlua_pushinteger(L, p4);
                // Five pushes, five announced arguments.
                PCall(L, 5, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // DigitalOpus.MB.Core.ProgressUpdateCancelableDelegate
        public bool __Gen_Delegate_Imp196(object p0, float p1)
        {
            // An object and a float in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                // Two arguments in, one result out.
                PCall(L, 2, 1, err_func);
                // Only nil or false from Lua gives false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // LitJson.WrapperFactory
        public LitJson.IJsonWrapper __Gen_Delegate_Imp197()
        {
            // No arguments; returns a wrapper object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // Zero arguments, one result.
                PCall(L, 0, 1, err_func);
                // The translator converts the result to IJsonWrapper before the cast.
                LitJson.IJsonWrapper __gen_ret = (LitJson.IJsonWrapper)translator.GetObject(L, err_func + 1, typeof(LitJson.IJsonWrapper));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // UnityEngine.Events.UnityAction<SickscoreGames.HUDNavigationSystem.HUDNavigationElement>
        public void __Gen_Delegate_Imp198(object p0)
        {
            // A navigation element object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // UnityEngine.Events.UnityAction<SickscoreGames.HUDNavigationSystem.HUDNavigationElement, SickscoreGames.HUDNavigationSystem.NavigationElementType>
        public void __Gen_Delegate_Imp199(object p0, SickscoreGames.HUDNavigationSystem.NavigationElementType p1)
        {
            // An element object and an enum type.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The enum takes the typed Push overload.
                translator.Push(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<System.Threading.Tasks.UnobservedTaskExceptionEventArgs>
        public void __Gen_Delegate_Imp200(object p0, object p1)
        {
            // Sender and event args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler, HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler, HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler, HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler, HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler, HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler, HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler, HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler, HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler, HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler, HedgehogTeam.EasyTouch.EasyTouch.DragHandler, HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler, HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler, HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler, HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler, HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.TwistHandler, HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler, HedgehogTeam.EasyTouch.EasyTouch.PinchHandler, HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler, HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler, HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler, HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler, HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler, HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler, UnityEngine.Events.UnityAction<HedgehogTeam.EasyTouch.Gesture>
        public void __Gen_Delegate_Imp201(object p0)
        {
            // One gesture object, shared by all the handler types listed above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // PlatformSupport.Collections.Specialized.NotifyCollectionChangedEventHandler
        public void __Gen_Delegate_Imp202(object p0, object p1)
        {
            // Sender and change args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.ComponentModel.PropertyChangedEventHandler
        public void __Gen_Delegate_Imp203(object p0, object p1)
        {
            // Sender and property args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.OnBeforeRedirectionDelegate
        public bool __Gen_Delegate_Imp204(object p0, object p1, object p2)
        {
            // Three objects in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments in, one result out.
                PCall(L, 3, 1, err_func);
                // A Lua function returning nothing yields nil after padding, which reads as false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // BestHTTP.OnBeforeHeaderSendDelegate
        public void __Gen_Delegate_Imp205(object p0)
        {
            // A request object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.OnHeaderEnumerationDelegate
        public void __Gen_Delegate_Imp206(object p0, object p1)
        {
            // Two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SocketIO.Events.SocketIOAckCallback, BestHTTP.SocketIO.Events.SocketIOCallback
        public void __Gen_Delegate_Imp207(object p0, object p1, object p2)
        {
            // Three objects, shared by the two callback types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.SignalRCore.TransportStates, BestHTTP.SignalRCore.TransportStates>
        public void __Gen_Delegate_Imp208(BestHTTP.SignalRCore.TransportStates p0, BestHTTP.SignalRCore.TransportStates p1)
        {
            // Two enum states through the typed Push overload.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.Push(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<object[]>
        public void __Gen_Delegate_Imp209(object p0)
        {
            // An object[] goes through PushAny as one argument, not spread into several.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, no results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.SignalRCore.HubConnection, Uri, Uri>
        public void __Gen_Delegate_Imp210(object p0, object p1, object p2)
        {
            // A connection and two URIs.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.SignalRCore.HubConnection>
        public void __Gen_Delegate_Imp211(object p0)
        {
            // A connection object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.SignalRCore.HubConnection, string>
        public void __Gen_Delegate_Imp212(object p0, object p1)
        {
            // A connection and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Func<BestHTTP.SignalRCore.HubConnection, BestHTTP.SignalRCore.Messages.Message, bool>
        public bool __Gen_Delegate_Imp213(object p0, BestHTTP.SignalRCore.Messages.Message p1)
        {
            // A connection object and a message value, returning a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The message takes the typed Push overload.
                translator.Push(L, p1);
                // Two arguments in, one result out.
                PCall(L, 2, 1, err_func);
                // Read from err_func + 1 under Lua truth rules.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // BestHTTP.SignalRCore.OnAuthenticationSuccededDelegate
        public void __Gen_Delegate_Imp214(object p0)
        {
            // A provider object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalRCore.OnAuthenticationFailedDelegate
        public void __Gen_Delegate_Imp215(object p0, object p1)
        {
            // A provider and a reason object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.OnConnectedDelegate, BestHTTP.SignalR.OnClosedDelegate
        public void __Gen_Delegate_Imp216(object p0)
        {
            // A connection object, shared by the two delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.OnErrorDelegate
        public void __Gen_Delegate_Imp217(object p0, object p1)
        {
            // A connection and an error object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.OnStateChanged
        public void __Gen_Delegate_Imp218(object p0, BestHTTP.SignalR.ConnectionStates p1, BestHTTP.SignalR.ConnectionStates p2)
        {
            // A connection and two state enums.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                // Both states use the typed Push overload, old and new in parameter order.
                translator.Push(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.OnNonHubMessageDelegate
        public void __Gen_Delegate_Imp219(object p0, object p1)
        {
            // A connection and a message object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.Transports.OnTransportStateChangedDelegate
        public void __Gen_Delegate_Imp220(object p0, BestHTTP.SignalR.Transports.TransportStates p1, BestHTTP.SignalR.Transports.TransportStates p2)
        {
            // A transport and two state enums.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.Push(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.Hubs.OnMethodCallDelegate
        public void __Gen_Delegate_Imp221(object p0, object p1, object p2)
        {
            // Three objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.Hubs.OnMethodCallCallbackDelegate
        public void __Gen_Delegate_Imp222(object p0, object p1)
        {
            // Two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.Hubs.OnMethodResultDelegate
        public void __Gen_Delegate_Imp223(object p0, object p1, object p2)
        {
            // Three objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.Hubs.OnMethodFailedDelegate
        public void __Gen_Delegate_Imp224(object p0, object p1, object p2)
        {
            // Three objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.Hubs.OnMethodProgressDelegate
        public void __Gen_Delegate_Imp225(object p0, object p1, object p2)
        {
            // Three objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.Authentication.OnAuthenticationSuccededDelegate
        public void __Gen_Delegate_Imp226(object p0)
        {
            // A provider object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.SignalR.Authentication.OnAuthenticationFailedDelegate
        public void __Gen_Delegate_Imp227(object p0, object p1)
        {
            // A provider and a reason object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.ServerSentEvents.OnGeneralEventDelegate
        public void __Gen_Delegate_Imp228(object p0)
        {
            // An event source object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, no results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.ServerSentEvents.OnMessageDelegate, BestHTTP.ServerSentEvents.OnEventDelegate
        public void __Gen_Delegate_Imp229(object p0, object p1)
        {
            // Two objects, shared by the two delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.ServerSentEvents.OnErrorDelegate
        public void __Gen_Delegate_Imp230(object p0, object p1)
        {
            // A source and an error object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.ServerSentEvents.OnRetryDelegate
        public bool __Gen_Delegate_Imp231(object p0)
        {
            // Takes a source object and returns a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // A Lua nil or false gives false; any other value gives true.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // BestHTTP.ServerSentEvents.OnStateChangedDelegate
        public void __Gen_Delegate_Imp232(object p0, BestHTTP.ServerSentEvents.States p1, BestHTTP.ServerSentEvents.States p2)
        {
            // A source and two state enums.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                translator.Push(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<byte>
        public void __Gen_Delegate_Imp233(byte p0)
        {
            // A byte widened to int for the integer push.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // Example: 255 arrives as 255, never as -1.
                LuaAPI.xlua_pushinteger(L, p0);
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<Norrovel.InfinityScrollView.InfinityScrollView, UnityEngine.Vector2, float>
        public void __Gen_Delegate_Imp234(object p0, UnityEngine.Vector2 p1, float p2)
        {
            // A view, a Vector2 and a float.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The Vector2 goes through the translator's dedicated Vector2 push.
                translator.PushUnityEngineVector2(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<System.Collections.Generic.List<Avatar.AvatarCharacterControl>>
        public void __Gen_Delegate_Imp235(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Func<Avatar.AvatarCharacterControl, bool>
        public bool __Gen_Delegate_Imp236(object p0)
        {
            // Takes a control object and returns a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth: 0 and "" both count as true.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // System.Action<int, Avatar.AvatarCharacterControl, Avatar.AvatarCharacterControl>
        public void __Gen_Delegate_Imp237(int p0, object p1, object p2)
        {
            // An int and two controls.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<System.Collections.Generic.List<Avatar.PartResData>, Avatar.PartResData>
        public void __Gen_Delegate_Imp238(object p0, object p1)
        {
            // A list and one item.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<System.Collections.Generic.List<Avatar.PartResData>, System.Collections.Generic.List<Avatar.AccessoriesResData>>
        public void __Gen_Delegate_Imp239(object p0, object p1)
        {
            // Two lists.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Avatar.LoadAssetCompleteDelegate
        public void __Gen_Delegate_Imp240(object p0)
        {
            // An asset object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<Avatar.DownloadPlugin.ResQueueDownResult>
        public void __Gen_Delegate_Imp241(object p0)
        {
            // A queue result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<Avatar.DownloadPlugin.ResDownloadResult>
        public void __Gen_Delegate_Imp242(object p0)
        {
            // A download result object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument consumed.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // UnityEngine.Events.UnityAction<UnityEngine.Vector2>
        public void __Gen_Delegate_Imp243(UnityEngine.Vector2 p0)
        {
            // A Vector2 alone, through the dedicated push.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushUnityEngineVector2(L, p0);
                // One argument, no results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<float, UploadService>
        public void __Gen_Delegate_Imp244(float p0, object p1)
        {
            // A float and a service object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushnumber(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<string, UploadService>
        public void __Gen_Delegate_Imp245(object p0, object p1)
        {
            // A string and a service object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<bool, UploadService>
        public void __Gen_Delegate_Imp246(bool p0, object p1)
        {
            // A bool and a service object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushboolean(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<Avatar.MagicFaceStream, UserFigureVO>
        public void __Gen_Delegate_Imp247(object p0, object p1)
        {
            // A stream and a figure.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UserFigureVO>
        public void __Gen_Delegate_Imp248(object p0)
        {
            // A figure object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UserFigureVO, System.Collections.Generic.List<AvatarRecommendHeadFigure>>
        public void __Gen_Delegate_Imp249(object p0, object p1)
        {
            // A figure and a list.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarClothItemData, bool>
        public void __Gen_Delegate_Imp250(object p0, bool p1)
        {
            // Item data and a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarCategoryItemData, UI_AvatarCategoryItem>
        public void __Gen_Delegate_Imp251(object p0, object p1)
        {
            // Data and item view objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarClothItemData, UI_AvatarClothItem>
        public void __Gen_Delegate_Imp252(object p0, object p1)
        {
            // Data and item view objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarColorItemData, UI_AvatarColorItem>
        public void __Gen_Delegate_Imp253(object p0, object p1)
        {
            // Data and item view objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarFaceItemData, UI_AvatarFaceItem>
        public void __Gen_Delegate_Imp254(object p0, object p1)
        {
            // Data and item view objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarSlider, float>
        public void __Gen_Delegate_Imp255(object p0, float p1)
        {
            // A slider object and a float.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarClothItemData>
        public void __Gen_Delegate_Imp256(object p0)
        {
            // One item data object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarCategoryItemData>
        public void __Gen_Delegate_Imp257(object p0)
        {
            // One category data object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarCategoryItemData, UI_AvatarFaceItemData, UI_AvatarFaceItemData, AvatarPart>
        public void __Gen_Delegate_Imp258(object p0, object p1, object p2, AvatarPart p3)
        {
            // Three objects and a part enum.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // The enum is pushed last with the typed Push overload.
                translator.Push(L, p3);
                // Four arguments, no results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarCategoryItemData, UI_AvatarSliderItemData>
        public void __Gen_Delegate_Imp259(object p0, object p1)
        {
            // Two data objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarCategoryItemData, UI_AvatarColorItemData, UI_AvatarColorItemData, AvatarPart>
        public void __Gen_Delegate_Imp260(object p0, object p1, object p2, AvatarPart p3)
        {
            // Three objects and a part enum, laid out like the face bridge above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.Push(L, p3);
                // Four arguments, no results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<float, HeadSliderMaterialData>
        public void __Gen_Delegate_Imp261(float p0, object p1)
        {
            // A float and a material object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushnumber(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<float, UI_AvatarCategoryItemData>
        public void __Gen_Delegate_Imp262(float p0, object p1)
        {
            // A float and a category object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushnumber(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarCategoryItemData, float, float, AvatarPart>
        public void __Gen_Delegate_Imp263(object p0, float p1, float p2, AvatarPart p3)
        {
            // An object, two floats and an enum.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                translator.Push(L, p3);
                // Four arguments, zero results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_AvatarSliderItemData, UI_AvatarSliderItem>
        public void __Gen_Delegate_Imp264(object p0, object p1)
        {
            // Data and item view objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // global::EventTriggerListener.VoidDelegateParam
        public void __Gen_Delegate_Imp265(object p0)
        {
            // One parameter object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<ActBodyData>
        public void __Gen_Delegate_Imp266(object p0)
        {
            // One body data object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_IMGiftIconElementData>
        public void __Gen_Delegate_Imp267(object p0)
        {
            // One gift data object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No result kept.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<UI_HomePopMenuElement.PopMenuType>
        public void __Gen_Delegate_Imp268(UI_HomePopMenuElement.PopMenuType p0)
        {
            // A menu-type enum through the typed Push overload.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Mopsicus.Plugins.MobileInput.ShowDelegate
        public void __Gen_Delegate_Imp269(bool p0, int p1)
        {
            // A bool and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushboolean(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.EventHandler<NIM.LoginResultEventArgs>
        public void __Gen_Delegate_Imp270(object p0, object p1)
        {
            // Sender and login args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionHandler
        public void __Gen_Delegate_Imp271(int p0, long p1, object p2)
        {
            // An int, a long and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.lua_pushint64(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionInviteNotifyHandler
        public void __Gen_Delegate_Imp272(long p0, object p1, int p2, long p3, object p4)
        {
            // Five arguments mixing longs, an int and objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.lua_pushint64(L, p3);
                translator.PushAny(L, p4);
                // Five pushes, five announced arguments.
                PCall(L, 5, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionCalleeAckNotifyHandler
        public void __Gen_Delegate_Imp273(long p0, object p1, int p2, bool p3)
        {
            // A long, an object, an int and a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                // Four arguments, zero results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionControlResHandler
        public void __Gen_Delegate_Imp274(int p0, long p1, int p2, object p3)
        {
            // An int, a long, an int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                LuaAPI.lua_pushint64(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                // Four arguments, no results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionControlNotifyHandler, NIM.onSessionPeopleStatusHandler
        public void __Gen_Delegate_Imp275(long p0, object p1, int p2)
        {
            // A long, an object and an int, shared by the two delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionConnectNotifyHandler
        public void __Gen_Delegate_Imp276(long p0, int p1, object p2, object p3, long p4, long p5)
        {
            // Six arguments: longs, an int and two objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                LuaAPI.lua_pushint64(L, p4);
                LuaAPI.lua_pushint64(L, p5);
                // Six pushes, six arguments announced.
                PCall(L, 6, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionNetStatusHandler
        public void __Gen_Delegate_Imp277(long p0, int p1, object p2)
        {
            // A long, an int and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionSyncAckNotifyHandler
        public void __Gen_Delegate_Imp278(long p0, int p1, object p2, int p3, bool p4, long p5, int p6)
        {
            // Seven arguments, the widest bridge here.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                LuaAPI.lua_pushboolean(L, p4);
                LuaAPI.lua_pushint64(L, p5);
                LuaAPI.xlua_pushinteger(L, p6);
                // Seven pushes, seven arguments; e.g. with err_func 1 they fill slots 3 to 9 above
                // the function at 2.
                PCall(L, 7, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionVolumeNotifyHandler
        public void __Gen_Delegate_Imp279(long p0, object p1)
        {
            // A long and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.onSessionRealtimeInfoNotifyHandler
        public void __Gen_Delegate_Imp280(long p0, object p1, int p2)
        {
            // A long, an object and an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.OnSessionMP4InfoNotifyHandler
        public void __Gen_Delegate_Imp281(long p0, int p1, object p2, long p3, object p4)
        {
            // A long, an int, an object, a long and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.lua_pushint64(L, p3);
                translator.PushAny(L, p4);
                // Five arguments, zero results.
                PCall(L, 5, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIM.OnSessionAuRecordInfoNotifyHandler
        public void __Gen_Delegate_Imp282(long p0, int p1, object p2, long p3)
        {
            // A long, an int, an object and a long.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.lua_pushint64(L, p3);
                // Four arguments, no results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<NIM.User.UserNameCardChangedArgs>
        public void __Gen_Delegate_Imp283(object p0, object p1)
        {
            // Sender and args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<NIM.User.UserRelationshipSyncArgs>
        public void __Gen_Delegate_Imp284(object p0, object p1)
        {
            // Sender and args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<NIM.User.UserRelationshipChangedArgs>
        public void __Gen_Delegate_Imp285(object p0, object p1)
        {
            // Sender and args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<NIM.Team.NIMTeamEventArgs>
        public void __Gen_Delegate_Imp286(object p0, object p1)
        {
            // Sender and args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<NIM.SysMessage.NIMSysMsgEventArgs>
        public void __Gen_Delegate_Imp287(object p0, object p1)
        {
            // Sender and args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<NIM.Session.SessionChangedEventArgs>
        public void __Gen_Delegate_Imp288(object p0, object p1)
        {
            // Sender and args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EventHandler<NIM.Friend.NIMFriendProfileChangedArgs>
        public void __Gen_Delegate_Imp289(object p0, object p1)
        {
            // Sender and args objects.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.nim_chatroom_queue_list_cb_func, NIMChatRoom.nim_chatroom_queue_poll_cb_func
        public void __Gen_Delegate_Imp290(long p0, int p1, object p2, object p3, IntPtr p4)
        {
            // A long, an int, two objects and a pointer.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                // The pointer goes last, through the typed Push overload.
                translator.Push(L, p4);
                // Five arguments, no results.
                PCall(L, 5, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.nim_chatroom_queue_drop_cb_func, NIMChatRoom.nim_chatroom_queue_offer_cb_func
        public void __Gen_Delegate_Imp291(long p0, int p1, object p2, IntPtr p3)
        {
            // A long, an int, an object and a pointer.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                translator.Push(L, p3);
                // Four arguments, zero results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // NIMChatRoom.nim_chatroom_queue_header_cb_func
        public void __Gen_Delegate_Imp292(long p0, int p1, object p2, object p3, IntPtr p4)
        {
            // A long, an int, two objects and a pointer.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushint64(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.Push(L, p4);
                // Five arguments, no results.
                PCall(L, 5, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate, EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate
        public void __Gen_Delegate_Imp293(object p0)
        {
            // A cell view object, shared by the two delegate types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate
        public void __Gen_Delegate_Imp294(object p0, UnityEngine.Vector2 p1, float p2)
        {
            // A scroller, a Vector2 and a float.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The Vector2 goes through the dedicated push.
                translator.PushUnityEngineVector2(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate
        public void __Gen_Delegate_Imp295(object p0, int p1, int p2, object p3)
        {
            // A scroller, two ints and an object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                // Four arguments, no results.
                PCall(L, 4, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate, EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate
        public void __Gen_Delegate_Imp296(object p0, bool p1)
        {
            // A scroller and a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.OnUploadProgressDelegate, BestHTTP.OnDownloadProgressDelegate
        public void __Gen_Delegate_Imp297(object p0, long p1, long p2)
        {
            // A request and two 64-bit counts.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushint64(L, p1);
                LuaAPI.lua_pushint64(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.WebSocket.OnWebSocketOpenDelegate
        public void __Gen_Delegate_Imp298(object p0)
        {
            // A socket object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.WebSocket.OnWebSocketMessageDelegate, BestHTTP.WebSocket.OnWebSocketErrorDescriptionDelegate
        public void __Gen_Delegate_Imp299(object p0, object p1)
        {
            // A socket and a message object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.WebSocket.OnWebSocketBinaryDelegate
        public void __Gen_Delegate_Imp300(object p0, object p1)
        {
            // A socket and a data object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.WebSocket.OnWebSocketClosedDelegate
        public void __Gen_Delegate_Imp301(object p0, ushort p1, object p2)
        {
            // A socket, a ushort code and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The ushort is widened to int for the integer push.
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.WebSocket.OnWebSocketErrorDelegate
        public void __Gen_Delegate_Imp302(object p0, object p1)
        {
            // A socket and an exception object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // BestHTTP.WebSocket.OnWebSocketIncompleteFrameDelegate
        public void __Gen_Delegate_Imp303(object p0, object p1)
        {
            // A socket and a frame object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.WebSocket.WebSocketResponse, string>
        public void __Gen_Delegate_Imp304(object p0, object p1)
        {
            // A response and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.WebSocket.WebSocketResponse, byte[]>
        public void __Gen_Delegate_Imp305(object p0, object p1)
        {
            // A response and a byte[] object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.WebSocket.WebSocketResponse, BestHTTP.WebSocket.Frames.WebSocketFrameReader>
        public void __Gen_Delegate_Imp306(object p0, object p1)
        {
            // A response and a frame reader.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.WebSocket.WebSocketResponse, ushort, string>
        public void __Gen_Delegate_Imp307(object p0, ushort p1, object p2)
        {
            // A response, a ushort and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, zero results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.SignalR.NegotiationData>
        public void __Gen_Delegate_Imp308(object p0)
        {
            // A negotiation data object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.SignalR.NegotiationData, string>
        public void __Gen_Delegate_Imp309(object p0, object p1)
        {
            // A data object and a string.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.ServerSentEvents.EventSourceResponse, BestHTTP.ServerSentEvents.Message>
        public void __Gen_Delegate_Imp310(object p0, object p1)
        {
            // A response and a message object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<BestHTTP.ServerSentEvents.EventSourceResponse>
        public void __Gen_Delegate_Imp311(object p0)
        {
            // A response object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument, no results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<bool, long>
        public void __Gen_Delegate_Imp312(bool p0, long p1)
        {
            // A bool and a long.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushboolean(L, p0);
                LuaAPI.lua_pushint64(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Func<Avatar.DownloadPlugin.ResDownloadResult, bool>
        public bool __Gen_Delegate_Imp313(object p0)
        {
            // Takes a result object and returns a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies to the value at err_func + 1.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // DG.Tweening.Core.DOGetter<int>, Func<int>
        public int __Gen_Delegate_Imp314()
        {
            // No arguments, returns an int; shared by the two getter types above.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                PCall(L, 0, 1, err_func);
                // xlua_tointeger reads the single result.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // DG.Tweening.Core.DOGetter<float>
        public float __Gen_Delegate_Imp315()
        {
            // No arguments, returns a float.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                PCall(L, 0, 1, err_func);
                // The double from Lua is narrowed to float.
                float __gen_ret = (float)LuaAPI.lua_tonumber(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // LitJson.ImporterFunc<int, long>
        public long __Gen_Delegate_Imp316(int p0)
        {
            // Takes an int and returns a long.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.xlua_pushinteger(L, p0);
                PCall(L, 1, 1, err_func);
                // lua_toint64 reads the result as a 64-bit value.
                long __gen_ret = LuaAPI.lua_toint64(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // LitJson.ImporterFunc<double, float>
        public float __Gen_Delegate_Imp317(double p0)
        {
            // Takes a double and returns a float.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // A double passes to lua_pushnumber without any widening.
                LuaAPI.lua_pushnumber(L, p0);
                PCall(L, 1, 1, err_func);
                // The cast to float can lose precision, e.g. 1e-50 becomes 0.
                float __gen_ret = (float)LuaAPI.lua_tonumber(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // LitJson.ImporterFunc<double, int>
        public int __Gen_Delegate_Imp318(double p0)
        {
            // Takes a double and returns an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushnumber(L, p0);
                PCall(L, 1, 1, err_func);
                // The result is read as a 32-bit integer.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // LitJson.ExporterFunc<float>
        public void __Gen_Delegate_Imp319(float p0, object p1)
        {
            // A float and a writer object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushnumber(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Predicate<System.Reflection.ConstructorInfo>, Func<System.Reflection.ConstructorInfo, bool>
        public bool __Gen_Delegate_Imp320(object p0)
        {
            // A constructor info object in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth: nil or false rejects.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // System.Action<System.Collections.Generic.KeyValuePair<string, string>>
        public void __Gen_Delegate_Imp321(System.Collections.Generic.KeyValuePair<string, string> p0)
        {
            // A KeyValuePair struct through the typed Push overload.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // One argument, no results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Func<System.IO.DirectoryInfo, string>
        public string __Gen_Delegate_Imp322(object p0)
        {
            // A directory object in, a string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // lua_tostring reads err_func + 1; a number comes back as its text.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<string, bool>, System.Predicate<string>
        public bool __Gen_Delegate_Imp323(object p0)
        {
            // A string in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Only nil or false from Lua gives false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<string, string>
        public string __Gen_Delegate_Imp324(object p0)
        {
            // A string in, a string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // The returned value is read before the cleanup.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.MethodInfo, object[] >
        public object[] __Gen_Delegate_Imp325(object p0)
        {
            // A method info object in, an object[] out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // The translator converts the result to object[].
                object[] __gen_ret = (object[])translator.GetObject(L, err_func + 1, typeof(object[]));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<object[], bool>
        public bool __Gen_Delegate_Imp326(object p0)
        {
            // An object[] in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.MethodInfo, System.Collections.Generic.IEnumerable<object >>
        public System.Collections.Generic.IEnumerable<object > __Gen_Delegate_Imp327(object p0)
        {
            // A method info in, an enumerable out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // The result is converted with the requested enumerable type.
                System.Collections.Generic.IEnumerable<object > __gen_ret = (System.Collections.Generic.IEnumerable<object >)translator.GetObject(L, err_func + 1, typeof(System.Collections.Generic.IEnumerable<object >));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<string, string, string>
        public string __Gen_Delegate_Imp328(object p0, object p1)
        {
            // Two strings in, one string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, one result.
                PCall(L, 2, 1, err_func);
                // A number result is returned as its text form.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<UnityEngine.Collider, bool>
        public bool __Gen_Delegate_Imp330(object p0)
        {
            // A collider in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua 0 counts as true.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Action<UnityEngine.GameObject>
        public void __Gen_Delegate_Imp331(object p0)
        {
            // A GameObject argument.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Func<System.Text.RegularExpressions.Match, string>
        public string __Gen_Delegate_Imp332(object p0)
        {
            // A regex match in, a string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read from err_func + 1.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Predicate<UserData>
        public bool __Gen_Delegate_Imp333(object p0)
        {
            // A user data object in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Only nil and false reject.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Comparison<ResultUserData>
        public int __Gen_Delegate_Imp334(object p0, object p1)
        {
            // Comparison: a negative result sorts p0 first, 0 means equal, and a positive result
            // sorts p1 first.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // e.g. a Lua return of -1 keeps p0 ahead of p1.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Comparison<Player>
        public int __Gen_Delegate_Imp335(object p0, object p1)
        {
            // A two-argument comparison returning an int.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // The sign of the int orders the pair, as for the previous comparison.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Predicate<System.IO.FileInfo>, Func<System.IO.FileInfo, bool>
        public bool __Gen_Delegate_Imp336(object p0)
        {
            // A file info object in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<UI_AvatarClothItemData, Avatar.DownloadPlugin.DressDownloadData>
        public Avatar.DownloadPlugin.DressDownloadData __Gen_Delegate_Imp337(object p0)
        {
            // Item data in, download data out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // The result is converted to DressDownloadData before the cast.
                Avatar.DownloadPlugin.DressDownloadData __gen_ret = (Avatar.DownloadPlugin.DressDownloadData)translator.GetObject(L, err_func + 1, typeof(Avatar.DownloadPlugin.DressDownloadData));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<ActionInfoVO, Avatar.DownloadPlugin.AssetDownloadData>
        public Avatar.DownloadPlugin.AssetDownloadData __Gen_Delegate_Imp338(object p0)
        {
            // Action info in, download data out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // The result is converted to AssetDownloadData.
                Avatar.DownloadPlugin.AssetDownloadData __gen_ret = (Avatar.DownloadPlugin.AssetDownloadData)translator.GetObject(L, err_func + 1, typeof(Avatar.DownloadPlugin.AssetDownloadData));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<ChatData, System.DateTime>
        public System.DateTime __Gen_Delegate_Imp339(object p0)
        {
            // Chat data in, a DateTime out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                System.DateTime __gen_ret;
                // Get fills the DateTime from the slot at err_func + 1.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<ChatListItemData, System.DateTime>
        public System.DateTime __Gen_Delegate_Imp340(object p0)
        {
            // List item data in, a DateTime out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                System.DateTime __gen_ret;
                // The value is read through the typed Get.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<ChatListItemData, int>
        public int __Gen_Delegate_Imp341(object p0)
        {
            // List item data in, an int out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // xlua_tointeger reads the result.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<TopBarNotification, long>
        public long __Gen_Delegate_Imp342(object p0)
        {
            // A notification in, a long out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // lua_toint64 reads the 64-bit result.
                long __gen_ret = LuaAPI.lua_toint64(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<TopBarNotification, string>
        public string __Gen_Delegate_Imp343(object p0)
        {
            // A notification in, a string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // A number result turns into its text form.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<FullScreenNotification, long>
        public long __Gen_Delegate_Imp344(object p0)
        {
            // A notification in, a long out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read as a 64-bit value.
                long __gen_ret = LuaAPI.lua_toint64(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<FullScreenNotification, string>
        public string __Gen_Delegate_Imp345(object p0)
        {
            // A notification in, a string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read before the cleanup.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<ImportantNotification, long>
        public long __Gen_Delegate_Imp346(object p0)
        {
            // A notification in, a long out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read as a 64-bit value.
                long __gen_ret = LuaAPI.lua_toint64(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Comparison<UserVO>
        public int __Gen_Delegate_Imp347(object p0, object p1)
        {
            // A comparison of two users.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // A negative result places p0 first.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Collections.Generic.KeyValuePair<char, System.Collections.Generic.List<UserVO>>, char>
        public char __Gen_Delegate_Imp348(System.Collections.Generic.KeyValuePair<char, System.Collections.Generic.List<UserVO>> p0)
        {
            // A KeyValuePair in, a char out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The pair uses the typed Push overload.
                translator.Push(L, p0);
                PCall(L, 1, 1, err_func);
                // The int is cast to char, e.g. 65 becomes 'A'.
                char __gen_ret = (char)LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Collections.Generic.KeyValuePair<char, System.Collections.Generic.List<UserVO>>, System.Collections.Generic.List<UserVO>>
        public System.Collections.Generic.List<UserVO> __Gen_Delegate_Imp349(System.Collections.Generic.KeyValuePair<char, System.Collections.Generic.List<UserVO>> p0)
        {
            // A KeyValuePair in, a user list out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                PCall(L, 1, 1, err_func);
                // The result is converted to List<UserVO>.
                System.Collections.Generic.List<UserVO> __gen_ret = (System.Collections.Generic.List<UserVO>)translator.GetObject(L, err_func + 1, typeof(System.Collections.Generic.List<UserVO>));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Comparison<NewFriendVO>
        public int __Gen_Delegate_Imp350(object p0, object p1)
        {
            // A comparison of two friend entries.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // The sign of the result decides the order.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Comparison<ChatData>
        public int __Gen_Delegate_Imp351(object p0, object p1)
        {
            // A comparison of two chat entries.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // Zero means equal.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Action<LotteryModel>
        public void __Gen_Delegate_Imp352(object p0)
        {
            // A lottery model object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Action<double>
        public void __Gen_Delegate_Imp353(double p0)
        {
            // A double through lua_pushnumber.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushnumber(L, p0);
                // One argument, zero results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // System.Action<bool, bool>
        public void __Gen_Delegate_Imp354(bool p0, bool p1)
        {
            // Two bools.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushboolean(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Func<Loom.DelayedQueueItem, bool>
        public bool __Gen_Delegate_Imp355(object p0)
        {
            // A queue item in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Only nil or false gives false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Type, bool>
        public bool __Gen_Delegate_Imp356(System.Type p0)
        {
            // A Type through the typed Push overload, returning a bool.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies to the result.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.ParameterInfo, bool>
        public bool __Gen_Delegate_Imp357(object p0)
        {
            // A parameter info in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read at err_func + 1.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Type, System.Reflection.MethodInfo >
        public System.Reflection.MethodInfo __Gen_Delegate_Imp358(System.Type p0)
        {
            // A Type in, a MethodInfo out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                PCall(L, 1, 1, err_func);
                // The result is converted to MethodInfo.
                System.Reflection.MethodInfo __gen_ret = (System.Reflection.MethodInfo)translator.GetObject(L, err_func + 1, typeof(System.Reflection.MethodInfo));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.MethodInfo, bool>
        public bool __Gen_Delegate_Imp359(object p0)
        {
            // A method info in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.MethodInfo, int>
        public int __Gen_Delegate_Imp360(object p0)
        {
            // A method info in, an int out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read as a 32-bit integer.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<XLua.DelegateBridgeBase, Delegate>
        public Delegate __Gen_Delegate_Imp361(object p0)
        {
            // A bridge object in, a Delegate out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // The result is converted with typeof(Delegate).
                Delegate __gen_ret = (Delegate)translator.GetObject(L, err_func + 1, typeof(Delegate));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.ParameterInfo, System.Type>
        public System.Type __Gen_Delegate_Imp362(object p0)
        {
            // A parameter info in, a Type out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                System.Type __gen_ret;
                // Get fills the Type from the slot.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Action<System.IntPtr, byte>
        public void __Gen_Delegate_Imp363(System.IntPtr p0, byte p1)
        {
            // A pointer and a byte.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // The byte is widened to int, e.g. 200 stays 200.
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Action<System.IntPtr, sbyte>
        public void __Gen_Delegate_Imp364(System.IntPtr p0, sbyte p1)
        {
            // A pointer and an sbyte.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // The sbyte keeps its sign, e.g. -5 arrives as -5.
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Action<System.IntPtr, char>
        public void __Gen_Delegate_Imp365(System.IntPtr p0, char p1)
        {
            // A pointer and a char.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // The char is pushed as its code, e.g. 'A' arrives as 65.
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Action<System.IntPtr, short>
        public void __Gen_Delegate_Imp366(System.IntPtr p0, short p1)
        {
            // A pointer and a short.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // The short is widened to int without any change of value.
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Action<System.IntPtr, ushort>
        public void __Gen_Delegate_Imp367(System.IntPtr p0, ushort p1)
        {
            // A pointer and a ushort.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // The ushort is widened to int, e.g. 65535 stays 65535.
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Action<System.IntPtr, float>
        public void __Gen_Delegate_Imp368(System.IntPtr p0, float p1)
        {
            // A pointer and a float.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                // The float is widened to a Lua number.
                LuaAPI.lua_pushnumber(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Func<System.IntPtr, int, byte>
        public byte __Gen_Delegate_Imp369(System.IntPtr p0, int p1)
        {
            // A pointer and an int in, a byte out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, err_func);
                // The cast keeps the low 8 bits in an unchecked context, e.g. 300 becomes 44.
                byte __gen_ret = (byte)LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.IntPtr, int, sbyte>
        public sbyte __Gen_Delegate_Imp370(System.IntPtr p0, int p1)
        {
            // A pointer and an int in, an sbyte out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, err_func);
                // The cast keeps the low 8 bits, e.g. 200 becomes -56.
                sbyte __gen_ret = (sbyte)LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.IntPtr, int, char>
        public char __Gen_Delegate_Imp371(System.IntPtr p0, int p1)
        {
            // A pointer and an int in, a char out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, err_func);
                // The int is cast to a UTF-16 code unit, e.g. 97 becomes 'a'.
                char __gen_ret = (char)LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.IntPtr, int, short>
        public short __Gen_Delegate_Imp372(System.IntPtr p0, int p1)
        {
            // A pointer and an int in, a short out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, err_func);
                // The cast keeps the low 16 bits, e.g. 40000 becomes -25536.
                short __gen_ret = (short)LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.IntPtr, int, ushort>
        public ushort __Gen_Delegate_Imp373(System.IntPtr p0, int p1)
        {
            // A pointer and an int in, a ushort out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, err_func);
                // The cast keeps the low 16 bits, e.g. -1 becomes 65535.
                ushort __gen_ret = (ushort)LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.IntPtr, int, float>
        public float __Gen_Delegate_Imp374(System.IntPtr p0, int p1)
        {
            // A pointer and an int in, a float out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, err_func);
                // The double is narrowed to float.
                float __gen_ret = (float)LuaAPI.lua_tonumber(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<Type, IEnumerable<System.Reflection.MemberInfo>>
        public IEnumerable<System.Reflection.MemberInfo> __Gen_Delegate_Imp375(Type p0)
        {
            // A Type in, member infos out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                PCall(L, 1, 1, err_func);
                // The result is converted to the requested enumerable.
                IEnumerable<System.Reflection.MemberInfo> __gen_ret = (IEnumerable<System.Reflection.MemberInfo>)translator.GetObject(L, err_func + 1, typeof(IEnumerable<System.Reflection.MemberInfo>));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.FieldInfo, bool>
        public bool __Gen_Delegate_Imp376(object p0)
        {
            // A field info in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.PropertyInfo, bool>
        public bool __Gen_Delegate_Imp377(object p0)
        {
            // A property info in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Only nil or false gives false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.MethodInfo, string>
        public string __Gen_Delegate_Imp378(object p0)
        {
            // A method info in, a string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // A number result comes back as its text.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.EventInfo, bool>
        public bool __Gen_Delegate_Imp379(object p0)
        {
            // An event info in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read at err_func + 1.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<Type, string>
        public string __Gen_Delegate_Imp380(Type p0)
        {
            // A Type in, a string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                PCall(L, 1, 1, err_func);
                // Read before the cleanup.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<Type, IEnumerable<System.Reflection.MethodInfo>>
        public IEnumerable<System.Reflection.MethodInfo> __Gen_Delegate_Imp381(Type p0)
        {
            // A Type in, method infos out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                PCall(L, 1, 1, err_func);
                // Converted to the requested enumerable.
                IEnumerable<System.Reflection.MethodInfo> __gen_ret = (IEnumerable<System.Reflection.MethodInfo>)translator.GetObject(L, err_func + 1, typeof(IEnumerable<System.Reflection.MethodInfo>));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Linq.IGrouping<Type, System.Reflection.MethodInfo>, Type>
        public Type __Gen_Delegate_Imp382(object p0)
        {
            // A grouping in, its key Type out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                Type __gen_ret;
                // Get fills the Type.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Linq.IGrouping<Type, System.Reflection.MethodInfo>, IEnumerable<System.Reflection.MethodInfo>>
        public IEnumerable<System.Reflection.MethodInfo> __Gen_Delegate_Imp383(object p0)
        {
            // A grouping in, method infos out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Converted to the requested enumerable.
                IEnumerable<System.Reflection.MethodInfo> __gen_ret = (IEnumerable<System.Reflection.MethodInfo>)translator.GetObject(L, err_func + 1, typeof(IEnumerable<System.Reflection.MethodInfo>));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<System.Reflection.MethodInfo, System.Reflection.MethodInfo, System.Reflection.MethodInfo>
        public System.Reflection.MethodInfo __Gen_Delegate_Imp384(object p0, object p1)
        {
            // Two method infos in, one out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // Converted to MethodInfo.
                System.Reflection.MethodInfo __gen_ret = (System.Reflection.MethodInfo)translator.GetObject(L, err_func + 1, typeof(System.Reflection.MethodInfo));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Predicate<UnityEngine.Renderer>
        public bool __Gen_Delegate_Imp385(object p0)
        {
            // A renderer in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Predicate<HedgehogTeam.EasyTouch.ECamera>
        public bool __Gen_Delegate_Imp386(object p0)
        {
            // A camera in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Only nil or false gives false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Predicate<BestHTTP.HTTPRequest>
        public bool __Gen_Delegate_Imp387(object p0)
        {
            // A request in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read at err_func + 1.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Comparison<BestHTTP.HTTPRequest>
        public int __Gen_Delegate_Imp388(object p0, object p1)
        {
            // A comparison of two requests.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // A negative result sorts p0 first.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<BestHTTP.Forms.HTTPFieldData, string>
        public string __Gen_Delegate_Imp389(object p0)
        {
            // A field data object in, a string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // A number result comes back as its text.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<char, bool>
        public bool __Gen_Delegate_Imp390(char p0)
        {
            // A char in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The char goes in as its code, e.g. '0' arrives as 48.
                LuaAPI.xlua_pushinteger(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Action<Game.Beast.BeastModel>
        public void __Gen_Delegate_Imp391(object p0)
        {
            // A beast model object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Func<UnityEngine.Vector3, float>
        public float __Gen_Delegate_Imp392(UnityEngine.Vector3 p0)
        {
            // A Vector3 in, a float out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // The Vector3 uses the dedicated push.
                translator.PushUnityEngineVector3(L, p0);
                PCall(L, 1, 1, err_func);
                // The double is narrowed to float.
                float __gen_ret = (float)LuaAPI.lua_tonumber(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<Avatar.PartResData, bool>, Predicate<Avatar.PartResData>
        public bool __Gen_Delegate_Imp393(object p0)
        {
            // Part data in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Only nil or false gives false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Action<Avatar.AccessoriesResData>
        public void __Gen_Delegate_Imp395(object p0)
        {
            // Accessory data object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Func<UnityEngine.AnimationClip, bool>
        public bool __Gen_Delegate_Imp396(object p0)
        {
            // An animation clip in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Predicate<Avatar.DoubleActionData>
        public bool __Gen_Delegate_Imp397(object p0)
        {
            // Action data in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read at err_func + 1.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<Avatar.DownloadPlugin.AssetDownloadData, long>
        public long __Gen_Delegate_Imp398(object p0)
        {
            // Download data in, a long out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read as a 64-bit value.
                long __gen_ret = LuaAPI.lua_toint64(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<Avatar.DownloadPlugin.AssetDownloadData, bool>
        public bool __Gen_Delegate_Imp399(object p0)
        {
            // Download data in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<Avatar.DownloadPlugin.AssetDownloadData, Avatar.DownloadPlugin.ResDownData>
        public Avatar.DownloadPlugin.ResDownData __Gen_Delegate_Imp400(object p0)
        {
            // Download data in, res data out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Converted to ResDownData.
                Avatar.DownloadPlugin.ResDownData __gen_ret = (Avatar.DownloadPlugin.ResDownData)translator.GetObject(L, err_func + 1, typeof(Avatar.DownloadPlugin.ResDownData));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<Avatar.DownloadPlugin.AssetDownloadData, string>
        public string __Gen_Delegate_Imp401(object p0)
        {
            // Download data in, a string out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // A number result comes back as its text.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Func<Avatar.DownloadPlugin.Task.ISingleDownloadTask, bool>
        public bool __Gen_Delegate_Imp402(object p0)
        {
            // A task in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Only nil or false gives false.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        // Action<Avatar.DownloadPlugin.Task.MultiDownloadTask>
        public void __Gen_Delegate_Imp403(object p0)
        {
            // A multi-task object.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // No results.
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        // Func<NonConvexMeshCollider.Box, bool>
        public bool __Gen_Delegate_Imp404(object p0)
        {
            // A box in, a bool out.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Lua truth applies.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects in, nothing out.
        /// </summary>
        public void __Gen_Delegate_Imp409(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// Two objects and an int.
        /// </summary>
        public void __Gen_Delegate_Imp415(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object and a bool.
        /// </summary>
        public void __Gen_Delegate_Imp418(object p0, bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// Two objects in, a bool out.
        /// </summary>
        public bool __Gen_Delegate_Imp425(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // Lua truth applies to the result.
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object and a long.
        /// </summary>
        public void __Gen_Delegate_Imp428(object p0, long p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushint64(L, p1);
                // Two arguments, no results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// Two objects in, a string out.
        /// </summary>
        public string __Gen_Delegate_Imp438(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // A number result comes back as its text.
                string __gen_ret = LuaAPI.lua_tostring(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object in, a long out.
        /// </summary>
        public long __Gen_Delegate_Imp447(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read as a 64-bit value.
                long __gen_ret = LuaAPI.lua_toint64(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object in, an int out.
        /// </summary>
        public int __Gen_Delegate_Imp450(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read as a 32-bit integer.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object and an int.
        /// </summary>
        public void __Gen_Delegate_Imp451(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object and a Vector2.
        /// </summary>
        public void __Gen_Delegate_Imp534(object p0, UnityEngine.Vector2 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The Vector2 uses the dedicated push.
                translator.PushUnityEngineVector2(L, p1);
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object and a float in, an enumerator out.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp620(object p0, float p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                PCall(L, 2, 1, err_func);
                // Converted to IEnumerator.
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, err_func + 1, typeof(System.Collections.IEnumerator));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects in, an int out.
        /// </summary>
        public int __Gen_Delegate_Imp621(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, err_func);
                // Read as a 32-bit integer.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects and an int in, a float out.
        /// </summary>
        public float __Gen_Delegate_Imp622(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                PCall(L, 3, 1, err_func);
                // The double is narrowed to float.
                float __gen_ret = (float)LuaAPI.lua_tonumber(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Two objects and an int in, a cell view out.
        /// </summary>
        public global::InfinityScrollCellView __Gen_Delegate_Imp623(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                PCall(L, 3, 1, err_func);
                // Converted to InfinityScrollCellView.
                global::InfinityScrollCellView __gen_ret = (global::InfinityScrollCellView)translator.GetObject(L, err_func + 1, typeof(global::InfinityScrollCellView));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object in, panel data out.
        /// </summary>
        public global::UI_TakePhotoSceneListPanelData __Gen_Delegate_Imp624(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Converted to the panel data type.
                global::UI_TakePhotoSceneListPanelData __gen_ret = (global::UI_TakePhotoSceneListPanelData)translator.GetObject(L, err_func + 1, typeof(global::UI_TakePhotoSceneListPanelData));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object, an int and an object.
        /// </summary>
        public void __Gen_Delegate_Imp729(object p0, int p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // Three arguments, no results.
                PCall(L, 3, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object and a DateTime.
        /// </summary>
        public void __Gen_Delegate_Imp1222(object p0, System.DateTime p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The DateTime uses the typed Push overload.
                translator.Push(L, p1);
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object in, a DateTime out.
        /// </summary>
        public System.DateTime __Gen_Delegate_Imp1223(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                System.DateTime __gen_ret;
                // Get fills the DateTime.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object and a game state.
        /// </summary>
        public void __Gen_Delegate_Imp1226(object p0, global::GameState p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The state uses the typed Push overload.
                translator.Push(L, p1);
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object in, a game state out.
        /// </summary>
        public global::GameState __Gen_Delegate_Imp1227(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                global::GameState __gen_ret;
                // Get fills the state.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object and a send state.
        /// </summary>
        public void __Gen_Delegate_Imp1228(object p0, global::ChatSendState p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The state uses the typed Push overload.
                translator.Push(L, p1);
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object in, a send state out.
        /// </summary>
        public global::ChatSendState __Gen_Delegate_Imp1229(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                global::ChatSendState __gen_ret;
                // Get fills the state.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object and a chat type.
        /// </summary>
        public void __Gen_Delegate_Imp1230(object p0, global::ChatType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The type value uses the typed Push overload.
                translator.Push(L, p1);
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object in, a chat type out.
        /// </summary>
        public global::ChatType __Gen_Delegate_Imp1231(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                global::ChatType __gen_ret;
                // Get fills the value.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object in, base info out.
        /// </summary>
        public global::BaseInfo __Gen_Delegate_Imp1232(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Converted to BaseInfo.
                global::BaseInfo __gen_ret = (global::BaseInfo)translator.GetObject(L, err_func + 1, typeof(global::BaseInfo));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// A login platform value.
        /// </summary>
        public void __Gen_Delegate_Imp1355(global::LoginPlatform p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // Pushed through the typed Push overload.
                translator.Push(L, p0);
                PCall(L, 1, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// A platform value and an object.
        /// </summary>
        public void __Gen_Delegate_Imp1356(global::LoginPlatform p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.PushAny(L, p1);
                // Two arguments, zero results.
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object and a share channel.
        /// </summary>
        public void __Gen_Delegate_Imp1357(object p0, global::ShareChannel p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The channel uses the typed Push overload.
                translator.Push(L, p1);
                PCall(L, 2, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// Three objects, a bool and a channel.
        /// </summary>
        public void __Gen_Delegate_Imp1358(object p0, object p1, object p2, bool p3, global::ShareChannel p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                LuaAPI.lua_pushboolean(L, p3);
                translator.Push(L, p4);
                // Five arguments, no results.
                PCall(L, 5, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// An object, a bool, two objects and a channel.
        /// </summary>
        public void __Gen_Delegate_Imp1359(object p0, bool p1, object p2, object p3, global::ShareChannel p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.Push(L, p4);
                // Five arguments, zero results.
                PCall(L, 5, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// Four objects, a bool and a channel.
        /// </summary>
        public void __Gen_Delegate_Imp1360(object p0, object p1, object p2, object p3, bool p4, global::ShareChannel p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                LuaAPI.lua_pushboolean(L, p4);
                translator.Push(L, p5);
                // Six arguments, no results.
                PCall(L, 6, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// A pointer, four ints and an object.
        /// </summary>
        public void __Gen_Delegate_Imp1361(System.IntPtr p0, int p1, int p2, int p3, int p4, object p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.Push(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                LuaAPI.xlua_pushinteger(L, p4);
                translator.PushAny(L, p5);
                // Six arguments, zero results.
                PCall(L, 6, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// No arguments, returns a long.
        /// </summary>
        public long __Gen_Delegate_Imp1362()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                PCall(L, 0, 1, err_func);
                // Read as a 64-bit value.
                long __gen_ret = LuaAPI.lua_toint64(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// Five floats.
        /// </summary>
        public void __Gen_Delegate_Imp1363(float p0, float p1, float p2, float p3, float p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                LuaAPI.lua_pushnumber(L, p0);
                LuaAPI.lua_pushnumber(L, p1);
                LuaAPI.lua_pushnumber(L, p2);
                LuaAPI.lua_pushnumber(L, p3);
                LuaAPI.lua_pushnumber(L, p4);
                // Five arguments, no results.
                PCall(L, 5, 0, err_func);
                LuaAPI.lua_settop(L, err_func - 1);
            }
        }

        /// <summary>
        /// Four objects and two ints in, a byte[] out.
        /// </summary>
        public byte[] __Gen_Delegate_Imp1364(object p0, object p1, object p2, object p3, int p4, int p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                LuaAPI.xlua_pushinteger(L, p4);
                LuaAPI.xlua_pushinteger(L, p5);
                PCall(L, 6, 1, err_func);
                // Converted to byte[].
                byte[] __gen_ret = (byte[])translator.GetObject(L, err_func + 1, typeof(byte[]));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// No arguments, returns a device level.
        /// </summary>
        public global::DeviceLevel __Gen_Delegate_Imp1365()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                PCall(L, 0, 1, err_func);
                global::DeviceLevel __gen_ret;
                // Get fills the value.
                translator.Get(L, err_func + 1, out __gen_ret);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }
    

        /// <summary>
        /// An object in, a box out.
        /// </summary>
        public NonConvexMeshCollider.Box __Gen_Delegate_Imp329(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Converted to the Box type.
                NonConvexMeshCollider.Box __gen_ret = (NonConvexMeshCollider.Box)translator.GetObject(L, err_func + 1, typeof(NonConvexMeshCollider.Box));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An accessories type in, a bool out.
        /// </summary>
        public bool __Gen_Delegate_Imp394(Avatar.AvatarAccessoriesType p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                // Pushed through the typed Push overload.
                translator.Push(L, p0);
                PCall(L, 1, 1, err_func);
                bool __gen_ret = LuaAPI.lua_toboolean(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object in, a Vector3Int out.
        /// </summary>
        public NonConvexMeshCollider.Vector3Int __Gen_Delegate_Imp405(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Converted to Vector3Int.
                NonConvexMeshCollider.Vector3Int __gen_ret = (NonConvexMeshCollider.Vector3Int)translator.GetObject(L, err_func + 1, typeof(NonConvexMeshCollider.Vector3Int));
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }

        /// <summary>
        /// An object in, an int out.
        /// </summary>
        public int __Gen_Delegate_Imp406(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int err_func = LuaAPI.pcall_prepare(L, errorFuncRef, luaReference);
                var translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, err_func);
                // Read as a 32-bit integer.
                int __gen_ret = LuaAPI.xlua_tointeger(L, err_func + 1);
                LuaAPI.lua_settop(L, err_func - 1);
                return __gen_ret;
            }
        }
}
}
