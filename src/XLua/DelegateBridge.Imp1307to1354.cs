/*
 * Each method here calls the Lua function held by luaReference from C# and returns its result
 * converted to a C# type, or returns nothing for the void forms. Every call follows the same
 * steps. It takes luaEnv.luaEnvLock, puts the error handler and the function on the shared stack
 * of luaEnv.rawL, and pushes the C# arguments in parameter order. It then runs PCall, reads one
 * result when the method returns a value, and truncates the stack back to its height on entry. The
 * methods differ only in how many arguments they push, which push method each argument uses, and
 * the type the result is converted to. Because all of them share one Lua stack, the lock must be
 * held from preparation until the stack is reset.
 */
namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
		
		
        /// <summary>
        /// Calls the Lua function with p0 as its only argument and returns its first result as
        /// UI_ReportInfoSubmitPanelData. The steps below are the pattern that every other method in
        /// this part repeats with different argument and result types.
        /// </summary>
        public UI_ReportInfoSubmitPanelData __Gen_Delegate_Imp1307(object p0)
        {
            // The lock serializes use of luaEnv's single Lua state. If another thread pushed onto
            // the same stack between pcall_prepare and lua_settop, the indexes computed from
            // __gen_error would point at the wrong slots.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				// pcall_prepare leaves the error handler and then the target function on the stack
				// and returns the handler's index. For example, if the stack held 3 values, the
				// handler sits at 4, the function at 5, and 4 is returned.
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                // PushAny chooses the Lua representation from p0's runtime value. p0 becomes the
                // function's first argument at __gen_error + 2, which is 6 in the example above.
                translator.PushAny(L, p0);
                
                // One argument and one result are requested. Lua removes the function and its
                // argument and places the result where the function was, at __gen_error + 1.
                PCall(L, 1, 1, __gen_error);
                
                // GetObject converts the Lua value at the result index for the requested type, and
                // the cast gives it the method's static return type. With __gen_error = 4, the
                // value is read from index 5.
                UI_ReportInfoSubmitPanelData __gen_ret = (UI_ReportInfoSubmitPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_ReportInfoSubmitPanelData));
                
                // Setting the top to __gen_error - 1 drops both the result and the error handler,
                // which restores the 3 values the stack held on entry. The read must come first,
                // because after this line the result slot is gone.
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same one-argument pattern, converting the Lua result to UI_SayHiChatPanelData. p0 may
        /// hold any C# value, since PushAny picks its conversion at run time rather than from the
        /// declared object type.
        /// </summary>
        public UI_SayHiChatPanelData __Gen_Delegate_Imp1308(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_SayHiChatPanelData __gen_ret = (UI_SayHiChatPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_SayHiChatPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes p0 to the Lua function and returns the converted UI_SearchUserPanelData. The
        /// stack is left exactly as tall as it was on entry.
        /// </summary>
        public UI_SearchUserPanelData __Gen_Delegate_Imp1309(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_SearchUserPanelData __gen_ret = (UI_SearchUserPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_SearchUserPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument in, one UI_WebCamPanelData out. If the Lua function returns no value, Lua
        /// fills the single requested result slot with nil before GetObject reads it.
        /// </summary>
        public UI_WebCamPanelData __Gen_Delegate_Imp1310(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_WebCamPanelData __gen_ret = (UI_WebCamPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_WebCamPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns UI_ChooseChatPanelData from a one-argument Lua call. Any Lua return values after
        /// the first are discarded by the call itself, because only one result is requested.
        /// </summary>
        public UI_ChooseChatPanelData __Gen_Delegate_Imp1311(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_ChooseChatPanelData __gen_ret = (UI_ChooseChatPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_ChooseChatPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns UI_ChooseFriendPanelData. The result index __gen_error + 1 is relative to the
        /// stack height at entry, so the method works however many values already sit below it.
        /// </summary>
        public UI_ChooseFriendPanelData __Gen_Delegate_Imp1312(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_ChooseFriendPanelData __gen_ret = (UI_ChooseFriendPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_ChooseFriendPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls the Lua function with p0 and converts its single result to
        /// UI_SearchLocalFriendPanelData. The steps and stack bookkeeping match the first method.
        /// </summary>
        public UI_SearchLocalFriendPanelData __Gen_Delegate_Imp1313(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_SearchLocalFriendPanelData __gen_ret = (UI_SearchLocalFriendPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_SearchLocalFriendPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two arguments: p0 goes through PushAny and p1 through the typed Push overload for
        /// GameId. Lua receives them in push order, so swapping the two push lines would swap the
        /// parameters the function sees.
        /// </summary>
        public HomeGameData __Gen_Delegate_Imp1314(object p0, GameId p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                // With __gen_error = 4, the arguments occupy 6 and 7. After the call, only the
                // HomeGameData result remains above the handler, at 5.
                PCall(L, 2, 1, __gen_error);
                
                HomeGameData __gen_ret = (HomeGameData)translator.GetObject(L, __gen_error + 1, typeof(HomeGameData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Takes no arguments, so nothing is pushed between preparation and PCall. With __gen_error
        /// = 4, the function at 5 is called bare and its result replaces it at 5.
        /// </summary>
        public System.Collections.Generic.List<BannerNoticeModel> __Gen_Delegate_Imp1315()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                
                PCall(L, 0, 1, __gen_error);
                
                // The single Lua result is converted through GetObject with the
                // List<BannerNoticeModel> type, then cast to that list type before the stack is
                // reset.
                System.Collections.Generic.List<BannerNoticeModel> __gen_ret = (System.Collections.Generic.List<BannerNoticeModel>)translator.GetObject(L, __gen_error + 1, typeof(System.Collections.Generic.List<BannerNoticeModel>));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Argument-free call whose one result is converted to HomeModel. The top drops back to
        /// __gen_error - 1 afterwards, exactly as in the argument-taking methods.
        /// </summary>
        public HomeModel __Gen_Delegate_Imp1316()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                
                PCall(L, 0, 1, __gen_error);
                
                HomeModel __gen_ret = (HomeModel)translator.GetObject(L, __gen_error + 1, typeof(HomeModel));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument; the Lua result is converted and cast to List&lt;PermissionModel&gt;. The
        /// result index and stack reset follow the same arithmetic as the first method.
        /// </summary>
        public System.Collections.Generic.List<PermissionModel> __Gen_Delegate_Imp1317(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                System.Collections.Generic.List<PermissionModel> __gen_ret = (System.Collections.Generic.List<PermissionModel>)translator.GetObject(L, __gen_error + 1, typeof(System.Collections.Generic.List<PermissionModel>));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Four arguments and no result. p0, p2 and p3 go through PushAny, while p1, a
        /// UnityEngine.Color, uses the translator's dedicated Color push.
        /// </summary>
        public void __Gen_Delegate_Imp1318(object p0, UnityEngine.Color p1, object p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // The Color is pushed second, so it is the Lua function's second parameter. With
                // __gen_error = 4, the arguments sit at 6 through 9.
                translator.PushUnityEngineColor(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                
                // Zero results are requested, so after the call the function and all four
                // arguments are gone and the top equals __gen_error, the handler slot.
                PCall(L, 4, 0, __gen_error);
                
                // Only the error handler remains to be removed. With __gen_error = 4, the top
                // drops from 4 to 3.
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
				
                return;
            }
        }
        
        /// <summary>
        /// One argument; the Lua result is converted to UI_BannerButton and read from __gen_error +
        /// 1 before the stack is cut back.
        /// </summary>
        public UI_BannerButton __Gen_Delegate_Imp1319(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_BannerButton __gen_ret = (UI_BannerButton)translator.GetObject(L, __gen_error + 1, typeof(UI_BannerButton));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two PushAny arguments in the order p0, p1; the single result is converted to
        /// UI_GameItemElement.
        /// </summary>
        public UI_GameItemElement __Gen_Delegate_Imp1320(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, __gen_error);
                
                UI_GameItemElement __gen_ret = (UI_GameItemElement)translator.GetObject(L, __gen_error + 1, typeof(UI_GameItemElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two arguments, one result typed as UI_HomeCategoryElement. Both parameters are declared
        /// object, so their Lua form depends only on the values passed.
        /// </summary>
        public UI_HomeCategoryElement __Gen_Delegate_Imp1321(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, __gen_error);
                
                UI_HomeCategoryElement __gen_ret = (UI_HomeCategoryElement)translator.GetObject(L, __gen_error + 1, typeof(UI_HomeCategoryElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three arguments. With __gen_error = 4, they land at 6, 7 and 8 behind the function at 5,
        /// and the UI_HomeCategoryItemElement result later replaces the function at 5.
        /// </summary>
        public UI_HomeCategoryItemElement __Gen_Delegate_Imp1322(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                PCall(L, 3, 1, __gen_error);
                
                UI_HomeCategoryItemElement __gen_ret = (UI_HomeCategoryItemElement)translator.GetObject(L, __gen_error + 1, typeof(UI_HomeCategoryItemElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One-argument call returning UI_VideoPlayElement. Method 1329 returns the same type but
        /// pushes three arguments, so the two are not interchangeable.
        /// </summary>
        public UI_VideoPlayElement __Gen_Delegate_Imp1323(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_VideoPlayElement __gen_ret = (UI_VideoPlayElement)translator.GetObject(L, __gen_error + 1, typeof(UI_VideoPlayElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// No arguments; the Lua function's first result is converted to UI_HomeFocusElement.
        /// </summary>
        public UI_HomeFocusElement __Gen_Delegate_Imp1324()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                
                PCall(L, 0, 1, __gen_error);
                
                UI_HomeFocusElement __gen_ret = (UI_HomeFocusElement)translator.GetObject(L, __gen_error + 1, typeof(UI_HomeFocusElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls the Lua function without arguments and returns its result as
        /// UI_HomeFocusItemElement. Only the handler and the function occupy the stack above the
        /// caller's values during the call.
        /// </summary>
        public UI_HomeFocusItemElement __Gen_Delegate_Imp1325()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                
                PCall(L, 0, 1, __gen_error);
                
                UI_HomeFocusItemElement __gen_ret = (UI_HomeFocusItemElement)translator.GetObject(L, __gen_error + 1, typeof(UI_HomeFocusItemElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call producing UI_HomeHallElement. If the function returns nothing, the
        /// requested slot holds nil when it is converted.
        /// </summary>
        public UI_HomeHallElement __Gen_Delegate_Imp1326()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                
                PCall(L, 0, 1, __gen_error);
                
                UI_HomeHallElement __gen_ret = (UI_HomeHallElement)translator.GetObject(L, __gen_error + 1, typeof(UI_HomeHallElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Argument-free call converting the first result to UI_HomeLotteryElement. Lua discards
        /// further return values because only one is requested.
        /// </summary>
        public UI_HomeLotteryElement __Gen_Delegate_Imp1327()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                
                PCall(L, 0, 1, __gen_error);
                
                UI_HomeLotteryElement __gen_ret = (UI_HomeLotteryElement)translator.GetObject(L, __gen_error + 1, typeof(UI_HomeLotteryElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// No arguments, one result converted to UI_HomePopMenuElement. The stack is restored to
        /// its entry height before returning.
        /// </summary>
        public UI_HomePopMenuElement __Gen_Delegate_Imp1328()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                
                PCall(L, 0, 1, __gen_error);
                
                UI_HomePopMenuElement __gen_ret = (UI_HomePopMenuElement)translator.GetObject(L, __gen_error + 1, typeof(UI_HomePopMenuElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three PushAny arguments and one UI_VideoPlayElement result. With __gen_error = 4, p0, p1
        /// and p2 sit at 6, 7 and 8 during the call.
        /// </summary>
        public UI_VideoPlayElement __Gen_Delegate_Imp1329(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                PCall(L, 3, 1, __gen_error);
                
                UI_VideoPlayElement __gen_ret = (UI_VideoPlayElement)translator.GetObject(L, __gen_error + 1, typeof(UI_VideoPlayElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two arguments in order p0, p1; the result is converted to UI_RequestPermissionsElement.
        /// </summary>
        public UI_RequestPermissionsElement __Gen_Delegate_Imp1330(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, __gen_error);
                
                UI_RequestPermissionsElement __gen_ret = (UI_RequestPermissionsElement)translator.GetObject(L, __gen_error + 1, typeof(UI_RequestPermissionsElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One-argument form returning UI_CommonGoldAlertElement. Method 1332 returns the same type
        /// from a two-argument call.
        /// </summary>
        public UI_CommonGoldAlertElement __Gen_Delegate_Imp1331(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_CommonGoldAlertElement __gen_ret = (UI_CommonGoldAlertElement)translator.GetObject(L, __gen_error + 1, typeof(UI_CommonGoldAlertElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two-argument form returning UI_CommonGoldAlertElement; p1 becomes the Lua function's
        /// second parameter.
        /// </summary>
        public UI_CommonGoldAlertElement __Gen_Delegate_Imp1332(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, __gen_error);
                
                UI_CommonGoldAlertElement __gen_ret = (UI_CommonGoldAlertElement)translator.GetObject(L, __gen_error + 1, typeof(UI_CommonGoldAlertElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes p0 and converts the single Lua result to UI_ActivityBanner.
        /// </summary>
        public UI_ActivityBanner __Gen_Delegate_Imp1333(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_ActivityBanner __gen_ret = (UI_ActivityBanner)translator.GetObject(L, __gen_error + 1, typeof(UI_ActivityBanner));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument, one result typed as UI_AppUpdateElement. Same lock, prepare, push, call,
        /// read and reset sequence.
        /// </summary>
        public UI_AppUpdateElement __Gen_Delegate_Imp1334(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_AppUpdateElement __gen_ret = (UI_AppUpdateElement)translator.GetObject(L, __gen_error + 1, typeof(UI_AppUpdateElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the Lua function's first result, given p0, as UI_ImportantNoticeElement.
        /// </summary>
        public UI_ImportantNoticeElement __Gen_Delegate_Imp1335(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_ImportantNoticeElement __gen_ret = (UI_ImportantNoticeElement)translator.GetObject(L, __gen_error + 1, typeof(UI_ImportantNoticeElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument; the result is converted to UI_NotificationFullScreenElement before the top
        /// is set back to __gen_error - 1.
        /// </summary>
        public UI_NotificationFullScreenElement __Gen_Delegate_Imp1336(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_NotificationFullScreenElement __gen_ret = (UI_NotificationFullScreenElement)translator.GetObject(L, __gen_error + 1, typeof(UI_NotificationFullScreenElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls the Lua function with p0 and returns its result as UI_PlanetSignElement.
        /// </summary>
        public UI_PlanetSignElement __Gen_Delegate_Imp1337(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_PlanetSignElement __gen_ret = (UI_PlanetSignElement)translator.GetObject(L, __gen_error + 1, typeof(UI_PlanetSignElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two arguments pushed in parameter order; the single result is converted to
        /// UI_TaskActivityElement.
        /// </summary>
        public UI_TaskActivityElement __Gen_Delegate_Imp1338(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, __gen_error);
                
                UI_TaskActivityElement __gen_ret = (UI_TaskActivityElement)translator.GetObject(L, __gen_error + 1, typeof(UI_TaskActivityElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument, converting the Lua result to UI_TaskBannerElement.
        /// </summary>
        public UI_TaskBannerElement __Gen_Delegate_Imp1339(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_TaskBannerElement __gen_ret = (UI_TaskBannerElement)translator.GetObject(L, __gen_error + 1, typeof(UI_TaskBannerElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument, converting the Lua result to UI_TaskBannerItemElement. Its stack use
        /// matches the first method: one argument slot and one result slot.
        /// </summary>
        public UI_TaskBannerItemElement __Gen_Delegate_Imp1340(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_TaskBannerItemElement __gen_ret = (UI_TaskBannerItemElement)translator.GetObject(L, __gen_error + 1, typeof(UI_TaskBannerItemElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three arguments and no result. p0 and p1 use PushAny, while p2, a
        /// UI_TaskDoneNotificationElement.NotificationStyle, uses the typed Push overload.
        /// </summary>
        public void __Gen_Delegate_Imp1341(object p0, object p1, UI_TaskDoneNotificationElement.NotificationStyle p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                
                // With no results requested, only the handler at __gen_error is left after this
                // call. With __gen_error = 4, lua_settop then takes the top from 4 down to 3.
                PCall(L, 3, 0, __gen_error);
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
				
                return;
            }
        }
        
        /// <summary>
        /// Two arguments, with the NotificationStyle pushed second through the typed overload. The
        /// single result is converted to UI_TaskDoneNotificationElement.
        /// </summary>
        public UI_TaskDoneNotificationElement __Gen_Delegate_Imp1342(object p0, UI_TaskDoneNotificationElement.NotificationStyle p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                PCall(L, 2, 1, __gen_error);
                
                UI_TaskDoneNotificationElement __gen_ret = (UI_TaskDoneNotificationElement)translator.GetObject(L, __gen_error + 1, typeof(UI_TaskDoneNotificationElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Zero-argument call whose result is converted to UI_TaskFooterElement.
        /// </summary>
        public UI_TaskFooterElement __Gen_Delegate_Imp1343()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                
                PCall(L, 0, 1, __gen_error);
                
                UI_TaskFooterElement __gen_ret = (UI_TaskFooterElement)translator.GetObject(L, __gen_error + 1, typeof(UI_TaskFooterElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument; the result is returned as UI_TaskHeaderElement.
        /// </summary>
        public UI_TaskHeaderElement __Gen_Delegate_Imp1344(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_TaskHeaderElement __gen_ret = (UI_TaskHeaderElement)translator.GetObject(L, __gen_error + 1, typeof(UI_TaskHeaderElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Passes p0 and returns the converted UI_TaskItemElement from __gen_error + 1.
        /// </summary>
        public UI_TaskItemElement __Gen_Delegate_Imp1345(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_TaskItemElement __gen_ret = (UI_TaskItemElement)translator.GetObject(L, __gen_error + 1, typeof(UI_TaskItemElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument in, one UI_TaskLevelElement out, with the stack restored before returning.
        /// </summary>
        public UI_TaskLevelElement __Gen_Delegate_Imp1346(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_TaskLevelElement __gen_ret = (UI_TaskLevelElement)translator.GetObject(L, __gen_error + 1, typeof(UI_TaskLevelElement));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Converts the result of a one-argument Lua call to UI_CommonDailyTaskPanelData.
        /// </summary>
        public UI_CommonDailyTaskPanelData __Gen_Delegate_Imp1347(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_CommonDailyTaskPanelData __gen_ret = (UI_CommonDailyTaskPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_CommonDailyTaskPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument; the Lua result is returned as UI_HomeCategoryListPanelData.
        /// </summary>
        public UI_HomeCategoryListPanelData __Gen_Delegate_Imp1348(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_HomeCategoryListPanelData __gen_ret = (UI_HomeCategoryListPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_HomeCategoryListPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Calls the Lua function with p0 and returns its result as UI_ImportantNoticePanelData.
        /// </summary>
        public UI_ImportantNoticePanelData __Gen_Delegate_Imp1349(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_ImportantNoticePanelData __gen_ret = (UI_ImportantNoticePanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_ImportantNoticePanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two arguments and no result. p1, a PermissionModel.PermissionType, goes through the
        /// typed Push overload after p0.
        /// </summary>
        public void __Gen_Delegate_Imp1350(object p0, PermissionModel.PermissionType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                // Two arguments, zero results. With __gen_error = 4, the arguments sit at 6 and 7
                // before the call, and only the handler at 4 remains after it.
                PCall(L, 2, 0, __gen_error);
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
				
                return;
            }
        }
        
        /// <summary>
        /// One argument; the result is converted to UI_StartPermissonPannelData.
        /// </summary>
        public UI_StartPermissonPannelData __Gen_Delegate_Imp1351(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_StartPermissonPannelData __gen_ret = (UI_StartPermissonPannelData)translator.GetObject(L, __gen_error + 1, typeof(UI_StartPermissonPannelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Returns the converted UI_TaskPanelData from a one-argument Lua call.
        /// </summary>
        public UI_TaskPanelData __Gen_Delegate_Imp1352(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_TaskPanelData __gen_ret = (UI_TaskPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_TaskPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two arguments and no result. p1, a UI_IMFrameworkPanelData.IM_FW_Page, is pushed through
        /// the typed Push overload as the second Lua parameter.
        /// </summary>
        public void __Gen_Delegate_Imp1353(object p0, UI_IMFrameworkPanelData.IM_FW_Page p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                
                // No result is requested, so nothing is read afterwards, and the following
                // lua_settop only removes the error handler.
                PCall(L, 2, 0, __gen_error);
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
				
                return;
            }
        }
        
        /// <summary>
        /// One argument; the single Lua result is converted to UI_IMFrameworkPanelData. The method
        /// resets the stack to its entry height before returning.
        /// </summary>
        public UI_IMFrameworkPanelData __Gen_Delegate_Imp1354(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
				int __gen_error = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, __gen_error);
                
                UI_IMFrameworkPanelData __gen_ret = (UI_IMFrameworkPanelData)translator.GetObject(L, __gen_error + 1, typeof(UI_IMFrameworkPanelData));
                
                LuaDLL.Lua.lua_settop(L, __gen_error - 1);
                return __gen_ret;
            }
        }
        
    }
}
