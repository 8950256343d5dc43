/*
 * Maps a requested delegate Type to a new delegate instance of exactly that type, bound to one of
 * the numbered __Gen_Delegate_Imp methods of DelegateBridge. GetDelegateByType runs a fixed chain
 * of typeof equality tests from top to bottom and returns at the first hit. The cost of a lookup
 * therefore grows with how far down the requested type sits, and an unlisted type costs every test
 * before null comes back. Many delegate types share one target method, which ties their parameter
 * and return shapes together. The method writes no state, so calls may come in any order and
 * repeated calls with one type give equal but separate delegate objects.
 */
using System;
using System.Collections.Generic;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
	    
	    /// <summary>
	    /// Overrides the DelegateBridgeBase lookup and returns the result typed only as Delegate.
	    /// Each branch constructs exactly the type it tested, so a caller's cast of a non-null
	    /// result to the requested type always succeeds. A null argument matches no test, because
	    /// typeof never yields null, and falls through to the final return null instead of
	    /// throwing. Every hit runs new, so two calls with the same type give two distinct delegate
	    /// objects.
	    /// </summary>
	    public override Delegate GetDelegateByType(Type type)
        {
            // Every test compares Type objects with ==. A closed generic type matches only when
            // every type argument is the same. For example, Action<float, float> does not match
            // Action<float, float, NorrovelAvatarSlider>.
            if (type == typeof(System.Action<Avatar.Model.SliderOperateHistoryData, Avatar.Model.SliderOperateHistoryData>))
            {
                // Constructing from the method group __Gen_Delegate_Imp0 converts it to this
                // two-argument Action. The conversion is checked when the code is built, so Imp0
                // must accept two SliderOperateHistoryData arguments in this order and return
                // void.
                return new System.Action<Avatar.Model.SliderOperateHistoryData, Avatar.Model.SliderOperateHistoryData>(__Gen_Delegate_Imp0);
            }

            // A request for Action<float, float, NorrovelAvatarSlider> fails the first test and is
            // found here on the second comparison. Each later entry pays for every test above it.
            // Moving an entry changes only the lookup cost, not the result, as long as the same
            // type is not tested twice.
            if (type == typeof(System.Action<float, float, NorrovelAvatarSlider>))
            {
                return new System.Action<float, float, NorrovelAvatarSlider>(__Gen_Delegate_Imp1);
            }

            // Func delegates return a value, so __Gen_Delegate_Imp2 must take one float and return
            // a float. A void target, like the ones behind the Action entries, would not convert
            // to this type.
            if (type == typeof(System.Func<float, float>))
            {
                return new System.Func<float, float>(__Gen_Delegate_Imp2);
            }

            // System.Action and the twelve tests after it, down to TweenCallback, all construct
            // over __Gen_Delegate_Imp3. System.Action takes no arguments and returns void, so
            // every type in this run must accept that same shape. Changing Imp3's parameters would
            // break all thirteen constructions at once.
            if (type == typeof(System.Action))
            {
                return new System.Action(__Gen_Delegate_Imp3);
            }

            // OnSwitchRoomDelegate is a Type distinct from System.Action even if its shape is the
            // same, so the test above never catches a request for it. Without this entry such a
            // request would fall through to null.
            if (type == typeof(global::OnSwitchRoomDelegate))
            {
                // The object returned here is an OnSwitchRoomDelegate in its own right, not an
                // Action wrapped in one. It can be stored in an OnSwitchRoomDelegate field or
                // event without another conversion.
                return new global::OnSwitchRoomDelegate(__Gen_Delegate_Imp3);
            }

            // A UnityAction request reaches this test only after the two tests above fail. It gets
            // a new UnityAction over the same Imp3 target that System.Action and
            // OnSwitchRoomDelegate use.
            if (type == typeof(UnityEngine.Events.UnityAction))
            {
                return new UnityEngine.Events.UnityAction(__Gen_Delegate_Imp3);
            }

            // The global:: prefix makes TimerDelegate resolve from the root namespace. A type of
            // the same name declared inside XLua could not take its place in this test.
            if (type == typeof(global::TimerDelegate))
            {
                return new global::TimerDelegate(__Gen_Delegate_Imp3);
            }

            // A nested delegate type is matched through its full nesting path.
            // EasyTouchIsReadyHandler declared inside HedgehogTeam.EasyTouch.EasyTouch is a
            // different Type from any delegate of the same simple name elsewhere, and only this
            // one passes.
            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.EasyTouchIsReadyHandler(__Gen_Delegate_Imp3);
            }

            // VoidDelegate is nested in EventTriggerListener. It is a separate Type from the
            // VoidDelegateParam in the same class, which is tested much further down against its
            // own target, __Gen_Delegate_Imp265.
            if (type == typeof(global::EventTriggerListener.VoidDelegate))
            {
                return new global::EventTriggerListener.VoidDelegate(__Gen_Delegate_Imp3);
            }

            // OnGoLookDelegate, OnQueueClickDelegate and OnCancelQueueClickDelegate are three
            // separate tests that all end on Imp3. Each returned object still reports its own
            // delegate type from GetType.
            if (type == typeof(global::OnGoLookDelegate))
            {
                return new global::OnGoLookDelegate(__Gen_Delegate_Imp3);
            }

            // Any two of these Imp3 delegates invoke the same target with no arguments. Nothing
            // passed at call time tells the target which declared delegate type it was reached
            // through.
            if (type == typeof(global::OnQueueClickDelegate))
            {
                return new global::OnQueueClickDelegate(__Gen_Delegate_Imp3);
            }

            if (type == typeof(global::OnCancelQueueClickDelegate))
            {
                return new global::OnCancelQueueClickDelegate(__Gen_Delegate_Imp3);
            }

            // The success and failure callbacks of MB3_TextureBaker both get Imp3. Because that
            // target takes no arguments, the call itself carries nothing that separates a success
            // from a failure. Only the delegate object that was stored and later invoked differs.
            if (type == typeof(MB3_TextureBaker.OnCombinedTexturesCoroutineSuccess))
            {
                return new MB3_TextureBaker.OnCombinedTexturesCoroutineSuccess(__Gen_Delegate_Imp3);
            }

            if (type == typeof(MB3_TextureBaker.OnCombinedTexturesCoroutineFail))
            {
                return new MB3_TextureBaker.OnCombinedTexturesCoroutineFail(__Gen_Delegate_Imp3);
            }

            // PrepareDelegate is nested in the MobileInput class under the Mopsicus.Plugins
            // namespace. It is matched by that full path like every other nested type here.
            if (type == typeof(Mopsicus.Plugins.MobileInput.PrepareDelegate))
            {
                return new Mopsicus.Plugins.MobileInput.PrepareDelegate(__Gen_Delegate_Imp3);
            }

            // This is the last entry bound to Imp3. The next test begins the run that shares
            // __Gen_Delegate_Imp4.
            if (type == typeof(DG.Tweening.TweenCallback))
            {
                return new DG.Tweening.TweenCallback(__Gen_Delegate_Imp3);
            }

            // Action<int> and the four tests after it, through CaptureVolumeCallbackDelegate, all
            // bind __Gen_Delegate_Imp4. Since Action<int> converts from it, Imp4 takes one int and
            // returns void, and the other four types must take that shape too.
            if (type == typeof(System.Action<int>))
            {
                return new System.Action<int>(__Gen_Delegate_Imp4);
            }

            // UnityAction<int> and Action<int> have the same shape but are different generic
            // types. A request for either one is answered only by its own test, here or just
            // above.
            if (type == typeof(UnityEngine.Events.UnityAction<int>))
            {
                return new UnityEngine.Events.UnityAction<int>(__Gen_Delegate_Imp4);
            }

            // OnRequestDelegate is written with global::, so it is looked up from the root
            // namespace, not from XLua.
            if (type == typeof(global::OnRequestDelegate))
            {
                return new global::OnRequestDelegate(__Gen_Delegate_Imp4);
            }

            if (type == typeof(NIMAudio.StatusCallbackDelegate))
            {
                return new NIMAudio.StatusCallbackDelegate(__Gen_Delegate_Imp4);
            }

            // For example, typeof(NIMAudio.CaptureVolumeCallbackDelegate) fails every test above,
            // including the four that share its target. It then returns a new
            // CaptureVolumeCallbackDelegate over __Gen_Delegate_Imp4.
            if (type == typeof(NIMAudio.CaptureVolumeCallbackDelegate))
            {
                return new NIMAudio.CaptureVolumeCallbackDelegate(__Gen_Delegate_Imp4);
            }

            // Action<int, int> and Action<int> differ in arity, so they are unrelated closed
            // types. This entry uses its own target, Imp5, instead of Imp4.
            if (type == typeof(System.Action<int, int>))
            {
                return new System.Action<int, int>(__Gen_Delegate_Imp5);
            }

            // Action<AvatarCharacterControl> is matched only with exactly one type argument. The
            // three-argument Action<int, int, AvatarCharacterControl> further down has a separate
            // test and target.
            if (type == typeof(System.Action<Avatar.AvatarCharacterControl>))
            {
                return new System.Action<Avatar.AvatarCharacterControl>(__Gen_Delegate_Imp6);
            }

            // Action<string>, CheckCodingFormat.CallBackInputContent and JSONObject.FieldNotFound
            // share __Gen_Delegate_Imp7. Because Action<string> converts from it, each of the
            // three must take a single string and return void.
            if (type == typeof(System.Action<string>))
            {
                return new System.Action<string>(__Gen_Delegate_Imp7);
            }

            if (type == typeof(CheckCodingFormat.CallBackInputContent))
            {
                return new CheckCodingFormat.CallBackInputContent(__Gen_Delegate_Imp7);
            }

            // FieldNotFound is nested in JSONObject. A delegate with the same name and shape
            // outside that class would not pass this test.
            if (type == typeof(JSONObject.FieldNotFound))
            {
                return new JSONObject.FieldNotFound(__Gen_Delegate_Imp7);
            }

            // Action<bool> and UnityAction<bool> below share Imp8, which takes one bool and
            // returns void. The two are still separate Types with separate tests.
            if (type == typeof(System.Action<bool>))
            {
                return new System.Action<bool>(__Gen_Delegate_Imp8);
            }

            if (type == typeof(UnityEngine.Events.UnityAction<bool>))
            {
                return new UnityEngine.Events.UnityAction<bool>(__Gen_Delegate_Imp8);
            }

            // Argument order is part of the Type, so Action<AvatarCharacterControl, int, int>
            // would miss this test even though it lists the same three types.
            if (type == typeof(System.Action<int, int, Avatar.AvatarCharacterControl>))
            {
                return new System.Action<int, int, Avatar.AvatarCharacterControl>(__Gen_Delegate_Imp9);
            }

            // lua_CSFunction, declared in XLua.LuaDLL, is resolved through the same linear chain
            // as the game types. A request for it first pays for every test above it.
            if (type == typeof(XLua.LuaDLL.lua_CSFunction))
            {
                return new XLua.LuaDLL.lua_CSFunction(__Gen_Delegate_Imp10);
            }

            // ObjectCheck and ObjectCast are written without a namespace. Inside namespace XLua,
            // name lookup finds a type in XLua before one in the global namespace, so they bind to
            // whichever declaration that search reaches first.
            if (type == typeof(ObjectCheck))
            {
                return new ObjectCheck(__Gen_Delegate_Imp11);
            }

            if (type == typeof(ObjectCast))
            {
                return new ObjectCast(__Gen_Delegate_Imp12);
            }

            // CustomLoader is nested in LuaEnv and bound to its own target, Imp13. No other
            // delegate type in the chain shares Imp13.
            if (type == typeof(LuaEnv.CustomLoader))
            {
                return new LuaEnv.CustomLoader(__Gen_Delegate_Imp13);
            }

            // UploadProgressHandler, Action<long, long> and ImportProgressDelegate share
            // __Gen_Delegate_Imp14. Its shape is fixed by Action<long, long> in the next test, so
            // the other two must also take two long values and return void.
            if (type == typeof(Qiniu.Storage.UploadProgressHandler))
            {
                return new Qiniu.Storage.UploadProgressHandler(__Gen_Delegate_Imp14);
            }

            // For example, a request for Action<long, long> skips UploadProgressHandler one test
            // above. It is not that Type, even though it shares the target.
            if (type == typeof(System.Action<long, long>))
            {
                return new System.Action<long, long>(__Gen_Delegate_Imp14);
            }

            if (type == typeof(NIM.Messagelog.ImportProgressDelegate))
            {
                return new NIM.Messagelog.ImportProgressDelegate(__Gen_Delegate_Imp14);
            }

            // UploadController lives in the same Qiniu.Storage namespace as UploadProgressHandler
            // but uses its own target, Imp15, not Imp14.
            if (type == typeof(Qiniu.Storage.UploadController))
            {
                return new Qiniu.Storage.UploadController(__Gen_Delegate_Imp15);
            }

            if (type == typeof(NIM.ReportUploadProgressDelegate))
            {
                return new NIM.ReportUploadProgressDelegate(__Gen_Delegate_Imp16);
            }

            // EventHandler<T> is one generic definition, but each argument T makes a different
            // closed type. EventHandler<NIMReceiveMessageEventArgs> here and
            // EventHandler<MessageArcEventArgs> next each need their own test.
            if (type == typeof(EventHandler<NIM.NIMReceiveMessageEventArgs>))
            {
                return new EventHandler<NIM.NIMReceiveMessageEventArgs>(__Gen_Delegate_Imp17);
            }

            if (type == typeof(EventHandler<NIM.MessageArcEventArgs>))
            {
                return new EventHandler<NIM.MessageArcEventArgs>(__Gen_Delegate_Imp18);
            }

            if (type == typeof(NIM.Nos.ProgressResultHandler))
            {
                return new NIM.Nos.ProgressResultHandler(__Gen_Delegate_Imp19);
            }

            // Func<string> takes no arguments and returns a string, so __Gen_Delegate_Imp20 must
            // return a string. A request for Func<object> would not match here despite covariance,
            // because the test compares Type identity.
            if (type == typeof(System.Func<string>))
            {
                return new System.Func<string>(__Gen_Delegate_Imp20);
            }

            // In a Func the last type argument is the result. Imp21 therefore takes an
            // HTTPRequest, an X509Certificate and an X509Chain and returns bool. The same three
            // parameters with any other result type would be a different Type and miss.
            if (type == typeof(System.Func<BestHTTP.HTTPRequest, System.Security.Cryptography.X509Certificates.X509Certificate, System.Security.Cryptography.X509Certificates.X509Chain, bool>))
            {
                return new System.Func<BestHTTP.HTTPRequest, System.Security.Cryptography.X509Certificates.X509Certificate, System.Security.Cryptography.X509Certificates.X509Chain, bool>(__Gen_Delegate_Imp21);
            }

            // OnRequestFinishedDelegate and the SignalR OnPrepareRequestDelegate below each have a
            // distinct target, Imp22 and Imp23.
            if (type == typeof(BestHTTP.OnRequestFinishedDelegate))
            {
                return new BestHTTP.OnRequestFinishedDelegate(__Gen_Delegate_Imp22);
            }

            if (type == typeof(BestHTTP.SignalR.OnPrepareRequestDelegate))
            {
                return new BestHTTP.SignalR.OnPrepareRequestDelegate(__Gen_Delegate_Imp23);
            }

            // Action<string, string> and the one-argument Action<string> above are separate
            // instantiations, so this entry binds Imp24 and not Imp7.
            if (type == typeof(System.Action<string, string>))
            {
                return new System.Action<string, string>(__Gen_Delegate_Imp24);
            }

            // A run of entries starts here where each data type gets its own target.
            // Action<AvatarFigureData, string>, Action<MedalWallData> and the ones after are all
            // distinct closed types, so none of them is matched by another's test.
            if (type == typeof(System.Action<AvatarFigureData, string>))
            {
                return new System.Action<AvatarFigureData, string>(__Gen_Delegate_Imp25);
            }

            if (type == typeof(System.Action<MedalWallData>))
            {
                return new System.Action<MedalWallData>(__Gen_Delegate_Imp26);
            }

            if (type == typeof(System.Action<TakePhotoLabelList>))
            {
                return new System.Action<TakePhotoLabelList>(__Gen_Delegate_Imp27);
            }

            if (type == typeof(System.Action<TakePhotoSceneList>))
            {
                return new System.Action<TakePhotoSceneList>(__Gen_Delegate_Imp28);
            }

            // Action<MyRoomList> and Action<RoomUsers> two tests down use separate targets, Imp29
            // and Imp31. A request for one never returns the other, since only exact Type equality
            // counts.
            if (type == typeof(System.Action<MyRoomList>))
            {
                return new System.Action<MyRoomList>(__Gen_Delegate_Imp29);
            }

            if (type == typeof(System.Action<TakePhotoSceneInfo>))
            {
                return new System.Action<TakePhotoSceneInfo>(__Gen_Delegate_Imp30);
            }

            if (type == typeof(System.Action<RoomUsers>))
            {
                return new System.Action<RoomUsers>(__Gen_Delegate_Imp31);
            }

            // Action<long> does not match a request for Action<int>, even though int converts
            // implicitly to long. The test is on the Type, not on the values a call could carry.
            if (type == typeof(System.Action<long>))
            {
                return new System.Action<long>(__Gen_Delegate_Imp32);
            }

            // Action<FriendsItem, UserVO> and the single-argument Action<UserVO> on the next test
            // differ in arity. They bind separate targets, Imp33 and Imp34.
            if (type == typeof(System.Action<FriendsItem, UserVO>))
            {
                return new System.Action<FriendsItem, UserVO>(__Gen_Delegate_Imp33);
            }

            if (type == typeof(System.Action<UserVO>))
            {
                return new System.Action<UserVO>(__Gen_Delegate_Imp34);
            }

            if (type == typeof(System.Action<bool, string>))
            {
                return new System.Action<bool, string>(__Gen_Delegate_Imp35);
            }

            // List here resolves through the using System.Collections.Generic directive at the top
            // of the file. Every List<...> entry in the chain depends on that directive to
            // compile.
            if (type == typeof(System.Action<List<AvatarRecommendHeadFigure>>))
            {
                return new System.Action<List<AvatarRecommendHeadFigure>>(__Gen_Delegate_Imp36);
            }

            // Action<List<MaterialData>, UI_AvatarClothItemData, string> matches only when the
            // outer Action and the inner List argument are both exactly these types. An
            // IList<MaterialData> in the first position would miss.
            if (type == typeof(System.Action<List<MaterialData>, UI_AvatarClothItemData, string>))
            {
                return new System.Action<List<MaterialData>, UI_AvatarClothItemData, string>(__Gen_Delegate_Imp37);
            }

            if (type == typeof(System.Action<List<UI_AvatarClothItemData>, bool, string>))
            {
                return new System.Action<List<UI_AvatarClothItemData>, bool, string>(__Gen_Delegate_Imp38);
            }

            // System.Int64 and long name the same type. This entry matches a request written with
            // either spelling, as long as the other three arguments are HeadMaterialData,
            // AvatarItemType and string in that order.
            if (type == typeof(System.Action<HeadMaterialData, System.Int64, AvatarItemType, string>))
            {
                return new System.Action<HeadMaterialData, System.Int64, AvatarItemType, string>(__Gen_Delegate_Imp39);
            }

            // Action<List<HeadCategoryData>, bool, string> and
            // Action<List<UI_AvatarClothItemData>, bool, string> five lines up share the bool and
            // string parts. Their first arguments differ, so they remain distinct Types with
            // targets Imp40 and Imp38.
            if (type == typeof(System.Action<List<HeadCategoryData>, bool, string>))
            {
                return new System.Action<List<HeadCategoryData>, bool, string>(__Gen_Delegate_Imp40);
            }

            if (type == typeof(System.Action<AvatarHomeData, string>))
            {
                return new System.Action<AvatarHomeData, string>(__Gen_Delegate_Imp41);
            }

            if (type == typeof(System.Action<UserFigureVO, string>))
            {
                return new System.Action<UserFigureVO, string>(__Gen_Delegate_Imp42);
            }

            // Action<float> and UnityAction<float> below share __Gen_Delegate_Imp43, which takes
            // one float and returns void.
            if (type == typeof(System.Action<float>))
            {
                return new System.Action<float>(__Gen_Delegate_Imp43);
            }

            if (type == typeof(UnityEngine.Events.UnityAction<float>))
            {
                return new UnityEngine.Events.UnityAction<float>(__Gen_Delegate_Imp43);
            }

            // From here to Action<UnityEngine.Texture2D>, each single-purpose Action has its own
            // target numbered in test order, from Imp44 to Imp51. Only Action<Exception> shares
            // its target, with FutureErrorCallback.
            if (type == typeof(System.Action<UploadInfo>))
            {
                return new System.Action<UploadInfo>(__Gen_Delegate_Imp44);
            }

            if (type == typeof(System.Action<string, IUIData>))
            {
                return new System.Action<string, IUIData>(__Gen_Delegate_Imp45);
            }

            if (type == typeof(System.Action<BaseMsg>))
            {
                return new System.Action<BaseMsg>(__Gen_Delegate_Imp46);
            }

            // LitJson.JsonData is written with its namespace, so this test does not depend on any
            // using directive. It matches only an Action whose arguments are a JsonData then an
            // int.
            if (type == typeof(System.Action<LitJson.JsonData, int>))
            {
                return new System.Action<LitJson.JsonData, int>(__Gen_Delegate_Imp47);
            }

            // The byte[] argument matches only a single-dimensional byte array type.
            // Action<sbyte[]> or Action<IEnumerable<byte>> would miss this test and fall through.
            if (type == typeof(System.Action<byte[]>))
            {
                return new System.Action<byte[]>(__Gen_Delegate_Imp48);
            }

            // ushort is System.UInt16. Action<short, string> or Action<int, string> are other
            // Types and do not reach Imp49.
            if (type == typeof(System.Action<ushort, string>))
            {
                return new System.Action<ushort, string>(__Gen_Delegate_Imp49);
            }

            // Action<Exception> and BestHTTP.Futures.FutureErrorCallback in the next test share
            // __Gen_Delegate_Imp50. Its shape comes from Action<Exception>: one Exception argument
            // and no result.
            if (type == typeof(System.Action<Exception>))
            {
                return new System.Action<Exception>(__Gen_Delegate_Imp50);
            }

            if (type == typeof(BestHTTP.Futures.FutureErrorCallback))
            {
                return new BestHTTP.Futures.FutureErrorCallback(__Gen_Delegate_Imp50);
            }

            if (type == typeof(System.Action<UnityEngine.Texture2D>))
            {
                return new System.Action<UnityEngine.Texture2D>(__Gen_Delegate_Imp51);
            }

            // EventListenerDelegate is nested in MsgMgr and reached through global::, so it is
            // resolved from the root namespace.
            if (type == typeof(global::MsgMgr.EventListenerDelegate))
            {
                return new global::MsgMgr.EventListenerDelegate(__Gen_Delegate_Imp52);
            }

            // System.AsyncCallback is a framework delegate type. It still needs its own test,
            // because no Action with the same shape equals it.
            if (type == typeof(System.AsyncCallback))
            {
                return new System.AsyncCallback(__Gen_Delegate_Imp53);
            }

            if (type == typeof(System.Action<UnityEngine.Transform>))
            {
                return new System.Action<UnityEngine.Transform>(__Gen_Delegate_Imp54);
            }

            // Func<UnityEngine.Transform, bool> and Action<UnityEngine.Transform> just above share
            // the argument type, but one returns bool and one returns nothing. They therefore need
            // separate targets, Imp55 and Imp54.
            if (type == typeof(System.Func<UnityEngine.Transform, bool>))
            {
                return new System.Func<UnityEngine.Transform, bool>(__Gen_Delegate_Imp55);
            }

            if (type == typeof(System.Action<EmojiModelData>))
            {
                return new System.Action<EmojiModelData>(__Gen_Delegate_Imp56);
            }

            // Emoji.SelectCallback, OnCellDataLoopDelegate, RoundResultScoreDelegate and
            // RoundMarkLoopDelegate each bind a separate target, Imp57 to Imp60.
            if (type == typeof(global::Emoji.SelectCallback))
            {
                return new global::Emoji.SelectCallback(__Gen_Delegate_Imp57);
            }

            if (type == typeof(global::OnCellDataLoopDelegate))
            {
                return new global::OnCellDataLoopDelegate(__Gen_Delegate_Imp58);
            }

            if (type == typeof(global::RoundResultScoreDelegate))
            {
                return new global::RoundResultScoreDelegate(__Gen_Delegate_Imp59);
            }

            if (type == typeof(global::RoundMarkLoopDelegate))
            {
                return new global::RoundMarkLoopDelegate(__Gen_Delegate_Imp60);
            }

            // MineData.Role is a nested type used as the argument, so only Action<MineData.Role>
            // exactly matches. A type named Role elsewhere would not.
            if (type == typeof(System.Action<MineData.Role>))
            {
                return new System.Action<MineData.Role>(__Gen_Delegate_Imp61);
            }

            if (type == typeof(System.Action<RunningGameConfig>))
            {
                return new System.Action<RunningGameConfig>(__Gen_Delegate_Imp62);
            }

            // Both type arguments must match, including the nested ViewStateReceiver.State.
            // Swapping their order would produce a different Type that no test here covers.
            if (type == typeof(System.Action<IViewState, ViewStateReceiver.State>))
            {
                return new System.Action<IViewState, ViewStateReceiver.State>(__Gen_Delegate_Imp63);
            }

            if (type == typeof(System.Action<List<UserVO>, int>))
            {
                return new System.Action<List<UserVO>, int>(__Gen_Delegate_Imp64);
            }

            if (type == typeof(System.Action<ActionInfoVO>))
            {
                return new System.Action<ActionInfoVO>(__Gen_Delegate_Imp65);
            }

            // Action<int, string> and the four tests after it, through UnityAction<int, string>,
            // share __Gen_Delegate_Imp66. Its shape comes from Action<int, string>, so every type
            // in this run must take an int then a string, in that order, and return void.
            if (type == typeof(System.Action<int, string>))
            {
                return new System.Action<int, string>(__Gen_Delegate_Imp66);
            }

            // NimWriteLogDelegate is answered by the same Imp66 target as Action<int, string>. It
            // is still reached only through its own test, one comparison later.
            if (type == typeof(NIM.NimWriteLogDelegate))
            {
                return new NIM.NimWriteLogDelegate(__Gen_Delegate_Imp66);
            }

            if (type == typeof(NIM.Nos.UploadResultHandler))
            {
                return new NIM.Nos.UploadResultHandler(__Gen_Delegate_Imp66);
            }

            if (type == typeof(NIMAudio.PlayCallbackDelegate))
            {
                return new NIMAudio.PlayCallbackDelegate(__Gen_Delegate_Imp66);
            }

            // UnityAction<int, string> ends the Imp66 run. A request for Action<string, int> would
            // pass none of these five tests and would come back null.
            if (type == typeof(UnityEngine.Events.UnityAction<int, string>))
            {
                return new UnityEngine.Events.UnityAction<int, string>(__Gen_Delegate_Imp66);
            }

            // Action<bool, CanChatType, HelloStatus> takes two types nested in FriendModel. All
            // three arguments must match in this order for Imp67 to be chosen.
            if (type == typeof(System.Action<bool, FriendModel.CanChatType, FriendModel.HelloStatus>))
            {
                return new System.Action<bool, FriendModel.CanChatType, FriendModel.HelloStatus>(__Gen_Delegate_Imp67);
            }

            // Action<List<UserVO>> has one argument. Action<List<UserVO>, int>, tested earlier
            // with Imp64, is a separate Type even though both start with the same list.
            if (type == typeof(System.Action<List<UserVO>>))
            {
                return new System.Action<List<UserVO>>(__Gen_Delegate_Imp68);
            }

            if (type == typeof(System.Action<NIM.SysMessage.NIMSysMessageContent>))
            {
                return new System.Action<NIM.SysMessage.NIMSysMessageContent>(__Gen_Delegate_Imp69);
            }

            // Action<NoticeHandler, bool> is matched by its pair of arguments.
            // Action<BaseUserModel, bool> further down has the same bool but a different first
            // type, so it needs a separate test.
            if (type == typeof(System.Action<NoticeHandler, bool>))
            {
                return new System.Action<NoticeHandler, bool>(__Gen_Delegate_Imp70);
            }

            // Func<List<AvatarCharacterControl>, bool> returns bool, while
            // Action<List<AvatarCharacterControl>> near the end of the chain returns nothing. The
            // two match different requests and bind Imp71 and Imp235.
            if (type == typeof(System.Func<List<Avatar.AvatarCharacterControl>, bool>))
            {
                return new System.Func<List<Avatar.AvatarCharacterControl>, bool>(__Gen_Delegate_Imp71);
            }

            // Func<bool> takes no arguments and returns a bool. It is a distinct Type from
            // Predicate<T> and from Func<T, bool>.
            if (type == typeof(System.Func<bool>))
            {
                return new System.Func<bool>(__Gen_Delegate_Imp72);
            }

            // The run from Action<SendAction> to Action<UI_HomeCategoryElement, List<int>> gives
            // each argument type its own target, from Imp73 to Imp85, in test order.
            if (type == typeof(System.Action<SendAction>))
            {
                return new System.Action<SendAction>(__Gen_Delegate_Imp73);
            }

            if (type == typeof(System.Action<UI_NavigateCharElement>))
            {
                return new System.Action<UI_NavigateCharElement>(__Gen_Delegate_Imp74);
            }

            if (type == typeof(System.Action<ActionTagInfoVO>))
            {
                return new System.Action<ActionTagInfoVO>(__Gen_Delegate_Imp75);
            }

            if (type == typeof(System.Action<ActionListItem>))
            {
                return new System.Action<ActionListItem>(__Gen_Delegate_Imp76);
            }

            if (type == typeof(System.Action<GameListData>))
            {
                return new System.Action<GameListData>(__Gen_Delegate_Imp77);
            }

            if (type == typeof(System.Action<HomeGameData>))
            {
                return new System.Action<HomeGameData>(__Gen_Delegate_Imp78);
            }

            if (type == typeof(System.Action<List<BannerNoticeModel>>))
            {
                return new System.Action<List<BannerNoticeModel>>(__Gen_Delegate_Imp79);
            }

            if (type == typeof(System.Action<HomeModel>))
            {
                return new System.Action<HomeModel>(__Gen_Delegate_Imp80);
            }

            if (type == typeof(System.Action<TaskList>))
            {
                return new System.Action<TaskList>(__Gen_Delegate_Imp81);
            }

            if (type == typeof(System.Action<TaskCompletedValue>))
            {
                return new System.Action<TaskCompletedValue>(__Gen_Delegate_Imp82);
            }

            if (type == typeof(System.Action<UserTaskModel>))
            {
                return new System.Action<UserTaskModel>(__Gen_Delegate_Imp83);
            }

            if (type == typeof(System.Action<UI_HomeCategoryElement>))
            {
                return new System.Action<UI_HomeCategoryElement>(__Gen_Delegate_Imp84);
            }

            // Action<UI_HomeCategoryElement, List<int>> adds a second argument to the
            // Action<UI_HomeCategoryElement> in the test above. The arity differs, so they are
            // separate Types with targets Imp85 and Imp84.
            if (type == typeof(System.Action<UI_HomeCategoryElement, List<int>>))
            {
                return new System.Action<UI_HomeCategoryElement, List<int>>(__Gen_Delegate_Imp85);
            }

            // __Gen_Delegate_Imp86 backs both NorrovelEventHandler and
            // VideoPlayer.ErrorEventHandler. Both therefore currently share one parameter list.
            if (type == typeof(UI_VideoPlayElement.NorrovelEventHandler))
            {
                return new UI_VideoPlayElement.NorrovelEventHandler(__Gen_Delegate_Imp86);
            }

            if (type == typeof(UnityEngine.Video.VideoPlayer.ErrorEventHandler))
            {
                return new UnityEngine.Video.VideoPlayer.ErrorEventHandler(__Gen_Delegate_Imp86);
            }

            // NorrovelErrorEventHandler does not share __Gen_Delegate_Imp86, so its parameter list
            // differs from NorrovelEventHandler's.
            if (type == typeof(UI_VideoPlayElement.NorrovelErrorEventHandler))
            {
                return new UI_VideoPlayElement.NorrovelErrorEventHandler(__Gen_Delegate_Imp87);
            }

            // Action<BaseUserModel, bool>, Action<BaseUserModel> and Action<BaseUserModel, string,
            // int> here and below all start with BaseUserModel. Their arities differ, so each has
            // its own test and target: Imp88, Imp90 and Imp91.
            if (type == typeof(System.Action<BaseUserModel, bool>))
            {
                return new System.Action<BaseUserModel, bool>(__Gen_Delegate_Imp88);
            }

            // Action<bool, string, int> here and Action<bool, int, string> further down use the
            // same three types in a different order. They are distinct Types with different
            // targets, Imp89 and Imp92.
            if (type == typeof(System.Action<bool, string, int>))
            {
                return new System.Action<bool, string, int>(__Gen_Delegate_Imp89);
            }

            if (type == typeof(System.Action<BaseUserModel>))
            {
                return new System.Action<BaseUserModel>(__Gen_Delegate_Imp90);
            }

            if (type == typeof(System.Action<BaseUserModel, string, int>))
            {
                return new System.Action<BaseUserModel, string, int>(__Gen_Delegate_Imp91);
            }

            // Action<bool, int, string> and NIM.NIMVChatOptHandler in the next test share
            // __Gen_Delegate_Imp92, so the handler type must take a bool, an int and a string in
            // that order.
            if (type == typeof(System.Action<bool, int, string>))
            {
                return new System.Action<bool, int, string>(__Gen_Delegate_Imp92);
            }

            if (type == typeof(NIM.NIMVChatOptHandler))
            {
                return new NIM.NIMVChatOptHandler(__Gen_Delegate_Imp92);
            }

            // Four type arguments must all match in order: UserFigureVO, int, string, bool. A
            // request missing the final bool is Action<UserFigureVO, int, string> and returns
            // null.
            if (type == typeof(System.Action<UserFigureVO, int, string, bool>))
            {
                return new System.Action<UserFigureVO, int, string, bool>(__Gen_Delegate_Imp93);
            }

            if (type == typeof(System.Action<DetailUserModel>))
            {
                return new System.Action<DetailUserModel>(__Gen_Delegate_Imp94);
            }

            // Action<AvatarUploadResp, string> and Action<AvatarUploadRespV3, string> in the next
            // test differ only in the first argument type. That still makes them distinct Types
            // with their own targets.
            if (type == typeof(System.Action<AvatarUploadResp, string>))
            {
                return new System.Action<AvatarUploadResp, string>(__Gen_Delegate_Imp95);
            }

            if (type == typeof(System.Action<AvatarUploadRespV3, string>))
            {
                return new System.Action<AvatarUploadRespV3, string>(__Gen_Delegate_Imp96);
            }

            if (type == typeof(System.Action<string, UnityEngine.AudioClip>))
            {
                return new System.Action<string, UnityEngine.AudioClip>(__Gen_Delegate_Imp97);
            }

            if (type == typeof(System.Action<ActionUserData, string>))
            {
                return new System.Action<ActionUserData, string>(__Gen_Delegate_Imp98);
            }

            // ResLocalState is reached through its full Avatar.DownloadPlugin path, so a
            // ResLocalState in another namespace would not match.
            if (type == typeof(System.Action<Avatar.DownloadPlugin.ResLocalState>))
            {
                return new System.Action<Avatar.DownloadPlugin.ResLocalState>(__Gen_Delegate_Imp99);
            }

            if (type == typeof(System.Action<UnityEngine.GameObject, bool>))
            {
                return new System.Action<UnityEngine.GameObject, bool>(__Gen_Delegate_Imp100);
            }

            // Action<System.Object> matches only a request for exactly that Type. Action<string>
            // is assignable from Action<object> by contravariance, but it is not equal to it, so
            // such a request does not stop here.
            if (type == typeof(System.Action<System.Object>))
            {
                return new System.Action<System.Object>(__Gen_Delegate_Imp101);
            }

            // JSONObject.AddJSONContents and JSONObject.GetFieldResponse in the next test share
            // __Gen_Delegate_Imp102. Both nested types must accept the single shape that method
            // offers.
            if (type == typeof(JSONObject.AddJSONContents))
            {
                return new JSONObject.AddJSONContents(__Gen_Delegate_Imp102);
            }

            if (type == typeof(JSONObject.GetFieldResponse))
            {
                return new JSONObject.GetFieldResponse(__Gen_Delegate_Imp102);
            }

            // The MB3_MeshCombiner delegate and the two ProgressUpdate delegates further down come
            // from DigitalOpus.MB.Core. They bind separate targets (Imp103, Imp104 and Imp196), so
            // they are not interchangeable here.
            if (type == typeof(DigitalOpus.MB.Core.MB3_MeshCombiner.GenerateUV2Delegate))
            {
                return new DigitalOpus.MB.Core.MB3_MeshCombiner.GenerateUV2Delegate(__Gen_Delegate_Imp103);
            }

            if (type == typeof(DigitalOpus.MB.Core.ProgressUpdateDelegate))
            {
                return new DigitalOpus.MB.Core.ProgressUpdateDelegate(__Gen_Delegate_Imp104);
            }

            if (type == typeof(global::ExceptHandler.FnSendCallback))
            {
                return new global::ExceptHandler.FnSendCallback(__Gen_Delegate_Imp105);
            }

            // The UniWebView delegates from here down to OnWebContentProcessTerminatedDelegate
            // mostly have their own targets. Only PageFinishedDelegate and
            // PageErrorReceivedDelegate share one, Imp107.
            if (type == typeof(UniWebView.PageStartedDelegate))
            {
                return new UniWebView.PageStartedDelegate(__Gen_Delegate_Imp106);
            }

            // PageFinishedDelegate and PageErrorReceivedDelegate in the next test share Imp107. A
            // change to that method's parameters must suit both nested types, or neither line
            // compiles.
            if (type == typeof(UniWebView.PageFinishedDelegate))
            {
                return new UniWebView.PageFinishedDelegate(__Gen_Delegate_Imp107);
            }

            if (type == typeof(UniWebView.PageErrorReceivedDelegate))
            {
                return new UniWebView.PageErrorReceivedDelegate(__Gen_Delegate_Imp107);
            }

            if (type == typeof(UniWebView.MessageReceivedDelegate))
            {
                return new UniWebView.MessageReceivedDelegate(__Gen_Delegate_Imp108);
            }

            if (type == typeof(UniWebView.ShouldCloseDelegate))
            {
                return new UniWebView.ShouldCloseDelegate(__Gen_Delegate_Imp109);
            }

            if (type == typeof(UniWebView.KeyCodeReceivedDelegate))
            {
                return new UniWebView.KeyCodeReceivedDelegate(__Gen_Delegate_Imp110);
            }

            if (type == typeof(UniWebView.OrientationChangedDelegate))
            {
                return new UniWebView.OrientationChangedDelegate(__Gen_Delegate_Imp111);
            }

            if (type == typeof(UniWebView.OnWebContentProcessTerminatedDelegate))
            {
                return new UniWebView.OnWebContentProcessTerminatedDelegate(__Gen_Delegate_Imp112);
            }

            // Action<UniWebViewNativeResultPayload> is a plain System.Action over a named payload
            // type. It is matched separately from the UniWebView nested delegates above.
            if (type == typeof(System.Action<UniWebViewNativeResultPayload>))
            {
                return new System.Action<UniWebViewNativeResultPayload>(__Gen_Delegate_Imp113);
            }

            // Action<IntPtr> has one argument. The two-argument Action<IntPtr, T> entries near the
            // end of the chain are other Types and never match a request for this one.
            if (type == typeof(System.Action<IntPtr>))
            {
                return new System.Action<IntPtr>(__Gen_Delegate_Imp114);
            }

            // In Func<int, LuaEnv, LuaBase>, LuaBase is the result, so __Gen_Delegate_Imp115 takes
            // an int and a LuaEnv and returns a LuaBase.
            if (type == typeof(System.Func<int, XLua.LuaEnv, XLua.LuaBase>))
            {
                return new System.Func<int, XLua.LuaEnv, XLua.LuaBase>(__Gen_Delegate_Imp115);
            }

            if (type == typeof(System.Action<XLua.LuaEnv, XLua.ObjectTranslator>))
            {
                return new System.Action<XLua.LuaEnv, XLua.ObjectTranslator>(__Gen_Delegate_Imp116);
            }

            // This test writes Func without the System prefix. The using System directive resolves
            // it to the same System.Func used elsewhere, so the spelling makes no difference to
            // matching.
            if (type == typeof(Func<System.Object, bool>))
            {
                return new Func<System.Object, bool>(__Gen_Delegate_Imp117);
            }

            // The NIM.ClientAPI login, logout, kickout and multi-spot delegates each get their own
            // target, Imp118 to Imp122. None of them share with another.
            if (type == typeof(NIM.ClientAPI.LoginResultDelegate))
            {
                return new NIM.ClientAPI.LoginResultDelegate(__Gen_Delegate_Imp118);
            }

            if (type == typeof(NIM.ClientAPI.LogoutResultDelegate))
            {
                return new NIM.ClientAPI.LogoutResultDelegate(__Gen_Delegate_Imp119);
            }

            if (type == typeof(NIM.ClientAPI.KickoutResultHandler))
            {
                return new NIM.ClientAPI.KickoutResultHandler(__Gen_Delegate_Imp120);
            }

            if (type == typeof(NIM.ClientAPI.MultiSpotLoginNotifyResultHandler))
            {
                return new NIM.ClientAPI.MultiSpotLoginNotifyResultHandler(__Gen_Delegate_Imp121);
            }

            if (type == typeof(NIM.ClientAPI.KickOtherClientResultHandler))
            {
                return new NIM.ClientAPI.KickOtherClientResultHandler(__Gen_Delegate_Imp122);
            }

            // ConfigMultiportPushDelegate sits directly in NIM, not in NIM.ClientAPI like its
            // neighbours, so the namespace in the typeof must be exactly NIM for a match.
            if (type == typeof(NIM.ConfigMultiportPushDelegate))
            {
                return new NIM.ConfigMultiportPushDelegate(__Gen_Delegate_Imp123);
            }

            if (type == typeof(NIM.ClientAPI.DndConfigureDelegate))
            {
                return new NIM.ClientAPI.DndConfigureDelegate(__Gen_Delegate_Imp124);
            }

            if (type == typeof(NIM.StartDeviceResultHandler))
            {
                return new NIM.StartDeviceResultHandler(__Gen_Delegate_Imp125);
            }

            // AudioDataHandler and AudioDataSyncHandler in the next test have separate targets,
            // Imp126 and Imp127, so their shapes can differ.
            if (type == typeof(NIM.AudioDataHandler))
            {
                return new NIM.AudioDataHandler(__Gen_Delegate_Imp126);
            }

            if (type == typeof(NIM.AudioDataSyncHandler))
            {
                return new NIM.AudioDataSyncHandler(__Gen_Delegate_Imp127);
            }

            if (type == typeof(NIM.TeamNotificationFilterDelegate))
            {
                return new NIM.TeamNotificationFilterDelegate(__Gen_Delegate_Imp128);
            }

            // ReceiveBatchMesaagesDelegate is spelled as written. The test compares Type objects,
            // not names, so only that exact declared type matches.
            if (type == typeof(NIM.ReceiveBatchMesaagesDelegate))
            {
                return new NIM.ReceiveBatchMesaagesDelegate(__Gen_Delegate_Imp129);
            }

            if (type == typeof(NIM.RecallMessageDelegate))
            {
                return new NIM.RecallMessageDelegate(__Gen_Delegate_Imp130);
            }

            if (type == typeof(NIM.ReceiveBroadcastDelegate))
            {
                return new NIM.ReceiveBroadcastDelegate(__Gen_Delegate_Imp131);
            }

            if (type == typeof(NIM.ReceiveBroadcastMsgsDelegate))
            {
                return new NIM.ReceiveBroadcastMsgsDelegate(__Gen_Delegate_Imp132);
            }

            // GetAudioTextCb in NIM.NIMTools and UploadCb in NIM.Nos share __Gen_Delegate_Imp133
            // across two namespaces. Both must accept that one method's shape.
            if (type == typeof(NIM.NIMTools.GetAudioTextCb))
            {
                return new NIM.NIMTools.GetAudioTextCb(__Gen_Delegate_Imp133);
            }

            if (type == typeof(NIM.Nos.UploadCb))
            {
                return new NIM.Nos.UploadCb(__Gen_Delegate_Imp133);
            }

            if (type == typeof(NIM.ToolsAPI.Audio2TextDelegate))
            {
                return new NIM.ToolsAPI.Audio2TextDelegate(__Gen_Delegate_Imp134);
            }

            // PushEventDelegate and PublishEventDelegate in the next test share Imp135.
            // BatchPushEventDelegaet after them uses Imp136.
            if (type == typeof(NIM.NIMSubscribeApi.PushEventDelegate))
            {
                return new NIM.NIMSubscribeApi.PushEventDelegate(__Gen_Delegate_Imp135);
            }

            if (type == typeof(NIM.NIMSubscribeApi.PublishEventDelegate))
            {
                return new NIM.NIMSubscribeApi.PublishEventDelegate(__Gen_Delegate_Imp135);
            }

            if (type == typeof(NIM.NIMSubscribeApi.BatchPushEventDelegaet))
            {
                return new NIM.NIMSubscribeApi.BatchPushEventDelegaet(__Gen_Delegate_Imp136);
            }

            // SubscribeEventDelegate and UnSubscribeEventDelegate in the next test share Imp137,
            // so any change to that target's shape affects both.
            if (type == typeof(NIM.NIMSubscribeApi.SubscribeEventDelegate))
            {
                return new NIM.NIMSubscribeApi.SubscribeEventDelegate(__Gen_Delegate_Imp137);
            }

            if (type == typeof(NIM.NIMSubscribeApi.UnSubscribeEventDelegate))
            {
                return new NIM.NIMSubscribeApi.UnSubscribeEventDelegate(__Gen_Delegate_Imp137);
            }

            // BatchUnscribeEventDelegate and NIM.SysMessage.CommomOperateResult in the next test
            // share Imp138, even though they sit in different namespaces.
            if (type == typeof(NIM.NIMSubscribeApi.BatchUnscribeEventDelegate))
            {
                return new NIM.NIMSubscribeApi.BatchUnscribeEventDelegate(__Gen_Delegate_Imp138);
            }

            if (type == typeof(NIM.SysMessage.CommomOperateResult))
            {
                return new NIM.SysMessage.CommomOperateResult(__Gen_Delegate_Imp138);
            }

            if (type == typeof(NIM.NIMSubscribeApi.QuerySubscribeDelegate))
            {
                return new NIM.NIMSubscribeApi.QuerySubscribeDelegate(__Gen_Delegate_Imp139);
            }

            if (type == typeof(NIM.NIMVChatOpt2Handler))
            {
                return new NIM.NIMVChatOpt2Handler(__Gen_Delegate_Imp140);
            }

            // The MP4 and audio record handlers, here and in the next test, share Imp141.
            // NIMVChatOpt2Handler just above has its own target, Imp140.
            if (type == typeof(NIM.NIMVChatMp4RecordOptHandler))
            {
                return new NIM.NIMVChatMp4RecordOptHandler(__Gen_Delegate_Imp141);
            }

            if (type == typeof(NIM.NIMVChatAudioRecordOptHandler))
            {
                return new NIM.NIMVChatAudioRecordOptHandler(__Gen_Delegate_Imp141);
            }

            // RequestChatRoomLoginInfoDelegate and the three NIM.Messagelog delegates after it
            // share __Gen_Delegate_Imp142. All four declared types must accept the same parameter
            // list.
            if (type == typeof(NIM.Plugin.RequestChatRoomLoginInfoDelegate))
            {
                return new NIM.Plugin.RequestChatRoomLoginInfoDelegate(__Gen_Delegate_Imp142);
            }

            if (type == typeof(NIM.Messagelog.OperateSingleLogResultDelegate))
            {
                return new NIM.Messagelog.OperateSingleLogResultDelegate(__Gen_Delegate_Imp142);
            }

            if (type == typeof(NIM.Messagelog.MsglogStatusChangedDelegate))
            {
                return new NIM.Messagelog.MsglogStatusChangedDelegate(__Gen_Delegate_Imp142);
            }

            if (type == typeof(NIM.Messagelog.UpdateLocalExtDelegate))
            {
                return new NIM.Messagelog.UpdateLocalExtDelegate(__Gen_Delegate_Imp142);
            }

            // The NIM.User delegates from here have separate targets, except
            // UpdateNameCardResultDelegate. It shares Imp146 with the
            // NIM.Messagelog.CommonOperationResultDelegate in the test after it.
            if (type == typeof(NIM.User.Delegate.UserOperationDelegate))
            {
                return new NIM.User.Delegate.UserOperationDelegate(__Gen_Delegate_Imp143);
            }

            if (type == typeof(NIM.User.GetUserRelationshipResuleDelegate))
            {
                return new NIM.User.GetUserRelationshipResuleDelegate(__Gen_Delegate_Imp144);
            }

            if (type == typeof(NIM.User.GetUserNameCardResultDelegate))
            {
                return new NIM.User.GetUserNameCardResultDelegate(__Gen_Delegate_Imp145);
            }

            // UpdateNameCardResultDelegate and CommonOperationResultDelegate come from different
            // namespaces but share Imp146, so they must take one parameter shape.
            if (type == typeof(NIM.User.UpdateNameCardResultDelegate))
            {
                return new NIM.User.UpdateNameCardResultDelegate(__Gen_Delegate_Imp146);
            }

            if (type == typeof(NIM.Messagelog.CommonOperationResultDelegate))
            {
                return new NIM.Messagelog.CommonOperationResultDelegate(__Gen_Delegate_Imp146);
            }

            if (type == typeof(NIM.User.Delegate.UserSpecialRelationshipChangedDelegate))
            {
                return new NIM.User.Delegate.UserSpecialRelationshipChangedDelegate(__Gen_Delegate_Imp147);
            }

            // The NIM.Team delegates, from TeamChangedNotificationDelegate down to
            // QueryTeamMutedListDelegate, each bind a separate target, Imp148 to Imp154.
            if (type == typeof(NIM.Team.TeamChangedNotificationDelegate))
            {
                return new NIM.Team.TeamChangedNotificationDelegate(__Gen_Delegate_Imp148);
            }

            if (type == typeof(NIM.Team.QueryMyTeamsResultDelegate))
            {
                return new NIM.Team.QueryMyTeamsResultDelegate(__Gen_Delegate_Imp149);
            }

            if (type == typeof(NIM.Team.QueryMyTeamsInfoResultDelegate))
            {
                return new NIM.Team.QueryMyTeamsInfoResultDelegate(__Gen_Delegate_Imp150);
            }

            if (type == typeof(NIM.Team.QueryTeamMembersInfoResultDelegate))
            {
                return new NIM.Team.QueryTeamMembersInfoResultDelegate(__Gen_Delegate_Imp151);
            }

            if (type == typeof(NIM.Team.QuerySingleMemberResultDelegate))
            {
                return new NIM.Team.QuerySingleMemberResultDelegate(__Gen_Delegate_Imp152);
            }

            if (type == typeof(NIM.Team.QueryCachedTeamInfoResultDelegate))
            {
                return new NIM.Team.QueryCachedTeamInfoResultDelegate(__Gen_Delegate_Imp153);
            }

            if (type == typeof(NIM.Team.QueryTeamMutedListDelegate))
            {
                return new NIM.Team.QueryTeamMutedListDelegate(__Gen_Delegate_Imp154);
            }

            // QuerySysMsgResult, OperateSysMsgExternDelegate and OperateSysMsgDelegate each bind
            // their own target, so their shapes can differ.
            if (type == typeof(NIM.SysMessage.QuerySysMsgResult))
            {
                return new NIM.SysMessage.QuerySysMsgResult(__Gen_Delegate_Imp155);
            }

            if (type == typeof(NIM.SysMessage.Delegate.OperateSysMsgExternDelegate))
            {
                return new NIM.SysMessage.Delegate.OperateSysMsgExternDelegate(__Gen_Delegate_Imp156);
            }

            if (type == typeof(NIM.SysMessage.Delegate.OperateSysMsgDelegate))
            {
                return new NIM.SysMessage.Delegate.OperateSysMsgDelegate(__Gen_Delegate_Imp157);
            }

            // The NIM.Signaling delegates from here through NimSignalingOptControlHandler take one
            // target each, Imp158 to Imp168, with no sharing.
            if (type == typeof(NIM.Signaling.NimSignalingNotifyHandler))
            {
                return new NIM.Signaling.NimSignalingNotifyHandler(__Gen_Delegate_Imp158);
            }

            if (type == typeof(NIM.Signaling.NimSignalingNotifyListHandler))
            {
                return new NIM.Signaling.NimSignalingNotifyListHandler(__Gen_Delegate_Imp159);
            }

            if (type == typeof(NIM.Signaling.NimSignalingChannelsSyncHandler))
            {
                return new NIM.Signaling.NimSignalingChannelsSyncHandler(__Gen_Delegate_Imp160);
            }

            if (type == typeof(NIM.Signaling.NimSignalingMembersSyncHandler))
            {
                return new NIM.Signaling.NimSignalingMembersSyncHandler(__Gen_Delegate_Imp161);
            }

            if (type == typeof(NIM.Signaling.NimSignalingOptCreateHandler))
            {
                return new NIM.Signaling.NimSignalingOptCreateHandler(__Gen_Delegate_Imp162);
            }

            if (type == typeof(NIM.Signaling.NimSignalingOptCloseOrLeaveHandler))
            {
                return new NIM.Signaling.NimSignalingOptCloseOrLeaveHandler(__Gen_Delegate_Imp163);
            }

            if (type == typeof(NIM.Signaling.NimSignalingOptJoinHandler))
            {
                return new NIM.Signaling.NimSignalingOptJoinHandler(__Gen_Delegate_Imp164);
            }

            if (type == typeof(NIM.Signaling.LeaveChannelDelegate))
            {
                return new NIM.Signaling.LeaveChannelDelegate(__Gen_Delegate_Imp165);
            }

            if (type == typeof(NIM.Signaling.CallDelegate))
            {
                return new NIM.Signaling.CallDelegate(__Gen_Delegate_Imp166);
            }

            if (type == typeof(NIM.Signaling.InviteDelegate))
            {
                return new NIM.Signaling.InviteDelegate(__Gen_Delegate_Imp167);
            }

            if (type == typeof(NIM.Signaling.NimSignalingOptControlHandler))
            {
                return new NIM.Signaling.NimSignalingOptControlHandler(__Gen_Delegate_Imp168);
            }

            // DownloadResultHandler and UploadResultHandler2 use Imp169 and Imp170. The earlier
            // NIM.Nos.UploadResultHandler, without the 2, is a different Type that shares Imp66.
            if (type == typeof(NIM.Nos.DownloadResultHandler))
            {
                return new NIM.Nos.DownloadResultHandler(__Gen_Delegate_Imp169);
            }

            if (type == typeof(NIM.Nos.UploadResultHandler2))
            {
                return new NIM.Nos.UploadResultHandler2(__Gen_Delegate_Imp170);
            }

            // The NIM.Session delegates here, the Messagelog query delegates, the NIM.Friend
            // delegates and DataSyncDelegate each have their own target, Imp171 to Imp180.
            if (type == typeof(NIM.Session.SessionBadgeCountDelegate))
            {
                return new NIM.Session.SessionBadgeCountDelegate(__Gen_Delegate_Imp171);
            }

            if (type == typeof(NIM.Session.QueryRecentHandler))
            {
                return new NIM.Session.QueryRecentHandler(__Gen_Delegate_Imp172);
            }

            if (type == typeof(NIM.Session.SessionChangeHandler))
            {
                return new NIM.Session.SessionChangeHandler(__Gen_Delegate_Imp173);
            }

            if (type == typeof(NIM.Messagelog.QueryLogByMsgIdResultDelegate))
            {
                return new NIM.Messagelog.QueryLogByMsgIdResultDelegate(__Gen_Delegate_Imp174);
            }

            if (type == typeof(NIM.Messagelog.QueryMsglogResultDelegate))
            {
                return new NIM.Messagelog.QueryMsglogResultDelegate(__Gen_Delegate_Imp175);
            }

            if (type == typeof(NIM.Messagelog.OperateMsglogResultDelegate))
            {
                return new NIM.Messagelog.OperateMsglogResultDelegate(__Gen_Delegate_Imp176);
            }

            if (type == typeof(NIM.Friend.Delegate.FriendOperationDelegate))
            {
                return new NIM.Friend.Delegate.FriendOperationDelegate(__Gen_Delegate_Imp177);
            }

            if (type == typeof(NIM.Friend.Delegate.GetFriendsListResultDelegate))
            {
                return new NIM.Friend.Delegate.GetFriendsListResultDelegate(__Gen_Delegate_Imp178);
            }

            if (type == typeof(NIM.Friend.Delegate.GetFriendProfileResultDelegate))
            {
                return new NIM.Friend.Delegate.GetFriendProfileResultDelegate(__Gen_Delegate_Imp179);
            }

            if (type == typeof(NIM.DataSync.DataSyncDelegate))
            {
                return new NIM.DataSync.DataSyncDelegate(__Gen_Delegate_Imp180);
            }

            // The NIMChatRoom delegates start here. Most bind their own target, but
            // SetMemberPropertyDelegate and TempMuteMemberDelegate share Imp190, five delegates
            // share Imp192, and the two queue list and poll delegates share Imp193.
            if (type == typeof(NIMChatRoom.ChatRoomLoginDelegate))
            {
                return new NIMChatRoom.ChatRoomLoginDelegate(__Gen_Delegate_Imp181);
            }

            if (type == typeof(NIMChatRoom.ExitChatRoomDelegate))
            {
                return new NIMChatRoom.ExitChatRoomDelegate(__Gen_Delegate_Imp182);
            }

            if (type == typeof(NIMChatRoom.ChatRoomApi.LinkStateChangedDelegate))
            {
                return new NIMChatRoom.ChatRoomApi.LinkStateChangedDelegate(__Gen_Delegate_Imp183);
            }

            if (type == typeof(NIMChatRoom.ChatRoomApi.ReceiveMessageDelegate))
            {
                return new NIMChatRoom.ChatRoomApi.ReceiveMessageDelegate(__Gen_Delegate_Imp184);
            }

            if (type == typeof(NIMChatRoom.ChatRoomApi.SendMessageDelegate))
            {
                return new NIMChatRoom.ChatRoomApi.SendMessageDelegate(__Gen_Delegate_Imp185);
            }

            if (type == typeof(NIMChatRoom.ChatRoomApi.ReceiveNotificationDelegate))
            {
                return new NIMChatRoom.ChatRoomApi.ReceiveNotificationDelegate(__Gen_Delegate_Imp186);
            }

            if (type == typeof(NIMChatRoom.RequestChatRoomLinkInfoDelegate))
            {
                return new NIMChatRoom.RequestChatRoomLinkInfoDelegate(__Gen_Delegate_Imp187);
            }

            if (type == typeof(NIMChatRoom.QueryMembersResultDelegate))
            {
                return new NIMChatRoom.QueryMembersResultDelegate(__Gen_Delegate_Imp188);
            }

            if (type == typeof(NIMChatRoom.QueryMessageHistoryResultDelegate))
            {
                return new NIMChatRoom.QueryMessageHistoryResultDelegate(__Gen_Delegate_Imp189);
            }

            // SetMemberPropertyDelegate and TempMuteMemberDelegate in the next test share Imp190,
            // so both must accept its single shape.
            if (type == typeof(NIMChatRoom.SetMemberPropertyDelegate))
            {
                return new NIMChatRoom.SetMemberPropertyDelegate(__Gen_Delegate_Imp190);
            }

            if (type == typeof(NIMChatRoom.TempMuteMemberDelegate))
            {
                return new NIMChatRoom.TempMuteMemberDelegate(__Gen_Delegate_Imp190);
            }

            if (type == typeof(NIMChatRoom.GetRoomInfoDelegate))
            {
                return new NIMChatRoom.GetRoomInfoDelegate(__Gen_Delegate_Imp191);
            }

            // RemoveMemberDelegate and the four tests after it, through
            // ChatRoomQueueOfferDelegate, share __Gen_Delegate_Imp192. Changing that method's
            // parameters would break all five constructions at once.
            if (type == typeof(NIMChatRoom.RemoveMemberDelegate))
            {
                return new NIMChatRoom.RemoveMemberDelegate(__Gen_Delegate_Imp192);
            }

            if (type == typeof(NIMChatRoom.UpdateRoomInfoDelegate))
            {
                return new NIMChatRoom.UpdateRoomInfoDelegate(__Gen_Delegate_Imp192);
            }

            if (type == typeof(NIMChatRoom.UpdateMyRoleDelegate))
            {
                return new NIMChatRoom.UpdateMyRoleDelegate(__Gen_Delegate_Imp192);
            }

            if (type == typeof(NIMChatRoom.ChatRoomQueueDropDelegate))
            {
                return new NIMChatRoom.ChatRoomQueueDropDelegate(__Gen_Delegate_Imp192);
            }

            if (type == typeof(NIMChatRoom.ChatRoomQueueOfferDelegate))
            {
                return new NIMChatRoom.ChatRoomQueueOfferDelegate(__Gen_Delegate_Imp192);
            }

            // ChatRoomQueueListDelegate and ChatRoomQueuePollDelegate share Imp193. The drop and
            // offer queue delegates above use Imp192, so the two pairs do not need the same
            // parameter list.
            if (type == typeof(NIMChatRoom.ChatRoomQueueListDelegate))
            {
                return new NIMChatRoom.ChatRoomQueueListDelegate(__Gen_Delegate_Imp193);
            }

            if (type == typeof(NIMChatRoom.ChatRoomQueuePollDelegate))
            {
                return new NIMChatRoom.ChatRoomQueuePollDelegate(__Gen_Delegate_Imp193);
            }

            // GetCaptureDevicesCallbackDelegate and StopCaptureCallbackDelegate use Imp194 and
            // Imp195. The NIMAudio callbacks tested earlier share Imp4 and Imp66.
            if (type == typeof(NIMAudio.GetCaptureDevicesCallbackDelegate))
            {
                return new NIMAudio.GetCaptureDevicesCallbackDelegate(__Gen_Delegate_Imp194);
            }

            if (type == typeof(NIMAudio.StopCaptureCallbackDelegate))
            {
                return new NIMAudio.StopCaptureCallbackDelegate(__Gen_Delegate_Imp195);
            }

            // ProgressUpdateCancelableDelegate uses Imp196, not Imp104 like ProgressUpdateDelegate
            // above, so the two can differ in shape.
            if (type == typeof(DigitalOpus.MB.Core.ProgressUpdateCancelableDelegate))
            {
                return new DigitalOpus.MB.Core.ProgressUpdateCancelableDelegate(__Gen_Delegate_Imp196);
            }

            // LitJson.WrapperFactory has its own target, Imp197. The generic LitJson ImporterFunc
            // and ExporterFunc types are tested much further down.
            if (type == typeof(LitJson.WrapperFactory))
            {
                return new LitJson.WrapperFactory(__Gen_Delegate_Imp197);
            }

            // UnityAction<HUDNavigationElement> and the two-argument UnityAction with
            // NavigationElementType in the next test differ in arity, so they bind Imp198 and
            // Imp199.
            if (type == typeof(UnityEngine.Events.UnityAction<SickscoreGames.HUDNavigationSystem.HUDNavigationElement>))
            {
                return new UnityEngine.Events.UnityAction<SickscoreGames.HUDNavigationSystem.HUDNavigationElement>(__Gen_Delegate_Imp198);
            }

            if (type == typeof(UnityEngine.Events.UnityAction<SickscoreGames.HUDNavigationSystem.HUDNavigationElement, SickscoreGames.HUDNavigationSystem.NavigationElementType>))
            {
                return new UnityEngine.Events.UnityAction<SickscoreGames.HUDNavigationSystem.HUDNavigationElement, SickscoreGames.HUDNavigationSystem.NavigationElementType>(__Gen_Delegate_Imp199);
            }

            // EventHandler<UnobservedTaskExceptionEventArgs> is matched only with that exact
            // event-args type. The EventHandler<T> entries for NIM argument types each have
            // separate tests.
            if (type == typeof(EventHandler<System.Threading.Tasks.UnobservedTaskExceptionEventArgs>))
            {
                return new EventHandler<System.Threading.Tasks.UnobservedTaskExceptionEventArgs>(__Gen_Delegate_Imp200);
            }

            // TouchCancelHandler opens a run of thirty-nine tests, ending with
            // UnityAction<HedgehogTeam.EasyTouch.Gesture>, that all bind __Gen_Delegate_Imp201.
            // More than two hundred tests run before the first of them.
            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.TouchCancelHandler(__Gen_Delegate_Imp201);
            }

            // All these EasyTouch handlers invoke the same target. When a delegate from this run
            // is invoked, the arguments passed do not say which handler type it was created as.
            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.Cancel2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.TouchStartHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.TouchDownHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.TouchUpHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.SimpleTapHandler(__Gen_Delegate_Imp201);
            }

            // For example, typeof(HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler) fails the
            // five EasyTouch tests above, though they share its target, and then returns a new
            // DoubleTapHandler over Imp201.
            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.DoubleTapHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.LongTapStartHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.LongTapHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.LongTapEndHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.DragStartHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.DragHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.DragHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.DragEndHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.SwipeStartHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.SwipeHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.SwipeEndHandler(__Gen_Delegate_Imp201);
            }

            // The two-finger handlers, from here down, are distinct nested types from their
            // one-finger counterparts above. TouchStart2FingersHandler never matches a request for
            // TouchStartHandler.
            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.TouchStart2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.TouchDown2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.TouchUp2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.SimpleTap2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.DoubleTap2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.LongTapStart2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.LongTap2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.LongTapEnd2FingersHandler(__Gen_Delegate_Imp201);
            }

            // Twist, pinch and the later two-finger drag and swipe handlers stay on Imp201. Their
            // only difference within this method is which test catches them.
            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.TwistHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.TwistHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.TwistEndHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.PinchHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.PinchHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.PinchInHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.PinchOutHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.PinchEndHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.DragStart2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.Drag2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.DragEnd2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.SwipeStart2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.Swipe2FingersHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.SwipeEnd2FingersHandler(__Gen_Delegate_Imp201);
            }

            // OverUIElementHandler and UIElementTouchUpHandler are the last nested EasyTouch
            // delegates in the run. Both still bind Imp201.
            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.OverUIElementHandler(__Gen_Delegate_Imp201);
            }

            if (type == typeof(HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler))
            {
                return new HedgehogTeam.EasyTouch.EasyTouch.UIElementTouchUpHandler(__Gen_Delegate_Imp201);
            }

            // UnityAction<Gesture> ends the Imp201 run. Because it takes a single Gesture and
            // returns void, Imp201 must fit that shape, and so must every EasyTouch handler type
            // above that shares it.
            if (type == typeof(UnityEngine.Events.UnityAction<HedgehogTeam.EasyTouch.Gesture>))
            {
                return new UnityEngine.Events.UnityAction<HedgehogTeam.EasyTouch.Gesture>(__Gen_Delegate_Imp201);
            }

            // This NotifyCollectionChangedEventHandler comes from
            // PlatformSupport.Collections.Specialized. It is a separate Type from any framework
            // handler with the same simple name, so only requests for this one match.
            if (type == typeof(PlatformSupport.Collections.Specialized.NotifyCollectionChangedEventHandler))
            {
                return new PlatformSupport.Collections.Specialized.NotifyCollectionChangedEventHandler(__Gen_Delegate_Imp202);
            }

            // System.ComponentModel.PropertyChangedEventHandler is a framework type and still
            // needs its own entry. A request for it reaches Imp203 only through this exact test.
            if (type == typeof(System.ComponentModel.PropertyChangedEventHandler))
            {
                return new System.ComponentModel.PropertyChangedEventHandler(__Gen_Delegate_Imp203);
            }

            // OnBeforeRedirectionDelegate, OnBeforeHeaderSendDelegate and
            // OnHeaderEnumerationDelegate each have their own target, Imp204 to Imp206.
            if (type == typeof(BestHTTP.OnBeforeRedirectionDelegate))
            {
                return new BestHTTP.OnBeforeRedirectionDelegate(__Gen_Delegate_Imp204);
            }

            if (type == typeof(BestHTTP.OnBeforeHeaderSendDelegate))
            {
                return new BestHTTP.OnBeforeHeaderSendDelegate(__Gen_Delegate_Imp205);
            }

            if (type == typeof(BestHTTP.OnHeaderEnumerationDelegate))
            {
                return new BestHTTP.OnHeaderEnumerationDelegate(__Gen_Delegate_Imp206);
            }

            // SocketIOAckCallback and SocketIOCallback in the next test share Imp207, so both must
            // fit that method's parameter list.
            if (type == typeof(BestHTTP.SocketIO.Events.SocketIOAckCallback))
            {
                return new BestHTTP.SocketIO.Events.SocketIOAckCallback(__Gen_Delegate_Imp207);
            }

            if (type == typeof(BestHTTP.SocketIO.Events.SocketIOCallback))
            {
                return new BestHTTP.SocketIO.Events.SocketIOCallback(__Gen_Delegate_Imp207);
            }

            // Action<TransportStates, TransportStates> repeats the same enum type twice. A request
            // with one argument or three does not match.
            if (type == typeof(System.Action<BestHTTP.SignalRCore.TransportStates, BestHTTP.SignalRCore.TransportStates>))
            {
                return new System.Action<BestHTTP.SignalRCore.TransportStates, BestHTTP.SignalRCore.TransportStates>(__Gen_Delegate_Imp208);
            }

            // Action<object[]> matches only a single-dimensional object array argument.
            // Action<string[]> would not match, even though array covariance lets a string[] be
            // passed where an object[] is expected.
            if (type == typeof(System.Action<object[]>))
            {
                return new System.Action<object[]>(__Gen_Delegate_Imp209);
            }

            // The HubConnection Actions here and below have one, two or three arguments. Each
            // arity and argument list is a separate Type with its own target, Imp210 to Imp212.
            if (type == typeof(System.Action<BestHTTP.SignalRCore.HubConnection, Uri, Uri>))
            {
                return new System.Action<BestHTTP.SignalRCore.HubConnection, Uri, Uri>(__Gen_Delegate_Imp210);
            }

            if (type == typeof(System.Action<BestHTTP.SignalRCore.HubConnection>))
            {
                return new System.Action<BestHTTP.SignalRCore.HubConnection>(__Gen_Delegate_Imp211);
            }

            if (type == typeof(System.Action<BestHTTP.SignalRCore.HubConnection, string>))
            {
                return new System.Action<BestHTTP.SignalRCore.HubConnection, string>(__Gen_Delegate_Imp212);
            }

            // Func<HubConnection, Message, bool> takes two arguments and returns bool, so
            // __Gen_Delegate_Imp213 must return a bool.
            if (type == typeof(System.Func<BestHTTP.SignalRCore.HubConnection, BestHTTP.SignalRCore.Messages.Message, bool>))
            {
                return new System.Func<BestHTTP.SignalRCore.HubConnection, BestHTTP.SignalRCore.Messages.Message, bool>(__Gen_Delegate_Imp213);
            }

            // The SignalRCore authentication delegates use Imp214 and Imp215. The delegates with
            // the same names in BestHTTP.SignalR.Authentication further down are other Types with
            // targets Imp226 and Imp227.
            if (type == typeof(BestHTTP.SignalRCore.OnAuthenticationSuccededDelegate))
            {
                return new BestHTTP.SignalRCore.OnAuthenticationSuccededDelegate(__Gen_Delegate_Imp214);
            }

            if (type == typeof(BestHTTP.SignalRCore.OnAuthenticationFailedDelegate))
            {
                return new BestHTTP.SignalRCore.OnAuthenticationFailedDelegate(__Gen_Delegate_Imp215);
            }

            // OnConnectedDelegate and OnClosedDelegate in the next test share Imp216.
            // OnErrorDelegate after them has its own target.
            if (type == typeof(BestHTTP.SignalR.OnConnectedDelegate))
            {
                return new BestHTTP.SignalR.OnConnectedDelegate(__Gen_Delegate_Imp216);
            }

            if (type == typeof(BestHTTP.SignalR.OnClosedDelegate))
            {
                return new BestHTTP.SignalR.OnClosedDelegate(__Gen_Delegate_Imp216);
            }

            if (type == typeof(BestHTTP.SignalR.OnErrorDelegate))
            {
                return new BestHTTP.SignalR.OnErrorDelegate(__Gen_Delegate_Imp217);
            }

            if (type == typeof(BestHTTP.SignalR.OnStateChanged))
            {
                return new BestHTTP.SignalR.OnStateChanged(__Gen_Delegate_Imp218);
            }

            if (type == typeof(BestHTTP.SignalR.OnNonHubMessageDelegate))
            {
                return new BestHTTP.SignalR.OnNonHubMessageDelegate(__Gen_Delegate_Imp219);
            }

            if (type == typeof(BestHTTP.SignalR.Transports.OnTransportStateChangedDelegate))
            {
                return new BestHTTP.SignalR.Transports.OnTransportStateChangedDelegate(__Gen_Delegate_Imp220);
            }

            // The four Hubs delegates from OnMethodCallDelegate on each bind their own target,
            // Imp221 to Imp225, together with the progress delegate below.
            if (type == typeof(BestHTTP.SignalR.Hubs.OnMethodCallDelegate))
            {
                return new BestHTTP.SignalR.Hubs.OnMethodCallDelegate(__Gen_Delegate_Imp221);
            }

            if (type == typeof(BestHTTP.SignalR.Hubs.OnMethodCallCallbackDelegate))
            {
                return new BestHTTP.SignalR.Hubs.OnMethodCallCallbackDelegate(__Gen_Delegate_Imp222);
            }

            if (type == typeof(BestHTTP.SignalR.Hubs.OnMethodResultDelegate))
            {
                return new BestHTTP.SignalR.Hubs.OnMethodResultDelegate(__Gen_Delegate_Imp223);
            }

            if (type == typeof(BestHTTP.SignalR.Hubs.OnMethodFailedDelegate))
            {
                return new BestHTTP.SignalR.Hubs.OnMethodFailedDelegate(__Gen_Delegate_Imp224);
            }

            if (type == typeof(BestHTTP.SignalR.Hubs.OnMethodProgressDelegate))
            {
                return new BestHTTP.SignalR.Hubs.OnMethodProgressDelegate(__Gen_Delegate_Imp225);
            }

            if (type == typeof(BestHTTP.SignalR.Authentication.OnAuthenticationSuccededDelegate))
            {
                return new BestHTTP.SignalR.Authentication.OnAuthenticationSuccededDelegate(__Gen_Delegate_Imp226);
            }

            if (type == typeof(BestHTTP.SignalR.Authentication.OnAuthenticationFailedDelegate))
            {
                return new BestHTTP.SignalR.Authentication.OnAuthenticationFailedDelegate(__Gen_Delegate_Imp227);
            }

            // In BestHTTP.ServerSentEvents, OnMessageDelegate and OnEventDelegate share Imp229.
            // The general, error, retry and state-changed delegates have their own targets.
            if (type == typeof(BestHTTP.ServerSentEvents.OnGeneralEventDelegate))
            {
                return new BestHTTP.ServerSentEvents.OnGeneralEventDelegate(__Gen_Delegate_Imp228);
            }

            // OnMessageDelegate and OnEventDelegate in the next test share Imp229, so any change
            // to that target's parameters affects both.
            if (type == typeof(BestHTTP.ServerSentEvents.OnMessageDelegate))
            {
                return new BestHTTP.ServerSentEvents.OnMessageDelegate(__Gen_Delegate_Imp229);
            }

            if (type == typeof(BestHTTP.ServerSentEvents.OnEventDelegate))
            {
                return new BestHTTP.ServerSentEvents.OnEventDelegate(__Gen_Delegate_Imp229);
            }

            if (type == typeof(BestHTTP.ServerSentEvents.OnErrorDelegate))
            {
                return new BestHTTP.ServerSentEvents.OnErrorDelegate(__Gen_Delegate_Imp230);
            }

            if (type == typeof(BestHTTP.ServerSentEvents.OnRetryDelegate))
            {
                return new BestHTTP.ServerSentEvents.OnRetryDelegate(__Gen_Delegate_Imp231);
            }

            if (type == typeof(BestHTTP.ServerSentEvents.OnStateChangedDelegate))
            {
                return new BestHTTP.ServerSentEvents.OnStateChangedDelegate(__Gen_Delegate_Imp232);
            }

            // Action<byte> is matched exactly. Action<int> or Action<sbyte> are other Types with
            // other targets, or none at all.
            if (type == typeof(System.Action<byte>))
            {
                return new System.Action<byte>(__Gen_Delegate_Imp233);
            }

            // Action<InfinityScrollView, Vector2, float> requires all three arguments in this
            // order. UnityEngine.Vector2 is written with its full namespace.
            if (type == typeof(System.Action<Norrovel.InfinityScrollView.InfinityScrollView, UnityEngine.Vector2, float>))
            {
                return new System.Action<Norrovel.InfinityScrollView.InfinityScrollView, UnityEngine.Vector2, float>(__Gen_Delegate_Imp234);
            }

            // System.Collections.Generic.List here is the same type as the List used with the
            // using directive elsewhere. The fully qualified spelling matches the same requests.
            if (type == typeof(System.Action<System.Collections.Generic.List<Avatar.AvatarCharacterControl>>))
            {
                return new System.Action<System.Collections.Generic.List<Avatar.AvatarCharacterControl>>(__Gen_Delegate_Imp235);
            }

            if (type == typeof(System.Func<Avatar.AvatarCharacterControl, bool>))
            {
                return new System.Func<Avatar.AvatarCharacterControl, bool>(__Gen_Delegate_Imp236);
            }

            // Action<int, AvatarCharacterControl, AvatarCharacterControl> repeats the character
            // type. It is a separate Type from the earlier Action<int, int,
            // AvatarCharacterControl>, which binds Imp9.
            if (type == typeof(System.Action<int, Avatar.AvatarCharacterControl, Avatar.AvatarCharacterControl>))
            {
                return new System.Action<int, Avatar.AvatarCharacterControl, Avatar.AvatarCharacterControl>(__Gen_Delegate_Imp237);
            }

            // Action<List<PartResData>, PartResData> and Action<List<PartResData>,
            // List<AccessoriesResData>> share the first argument but differ in the second, so they
            // bind Imp238 and Imp239.
            if (type == typeof(System.Action<System.Collections.Generic.List<Avatar.PartResData>, Avatar.PartResData>))
            {
                return new System.Action<System.Collections.Generic.List<Avatar.PartResData>, Avatar.PartResData>(__Gen_Delegate_Imp238);
            }

            if (type == typeof(System.Action<System.Collections.Generic.List<Avatar.PartResData>, System.Collections.Generic.List<Avatar.AccessoriesResData>>))
            {
                return new System.Action<System.Collections.Generic.List<Avatar.PartResData>, System.Collections.Generic.List<Avatar.AccessoriesResData>>(__Gen_Delegate_Imp239);
            }

            // Avatar.LoadAssetCompleteDelegate has its own target, Imp240, separate from the
            // download-result Actions that follow.
            if (type == typeof(Avatar.LoadAssetCompleteDelegate))
            {
                return new Avatar.LoadAssetCompleteDelegate(__Gen_Delegate_Imp240);
            }

            // Action<ResQueueDownResult> and Action<ResDownloadResult> differ only in the argument
            // type. Each has its own test and target.
            if (type == typeof(System.Action<Avatar.DownloadPlugin.ResQueueDownResult>))
            {
                return new System.Action<Avatar.DownloadPlugin.ResQueueDownResult>(__Gen_Delegate_Imp241);
            }

            if (type == typeof(System.Action<Avatar.DownloadPlugin.ResDownloadResult>))
            {
                return new System.Action<Avatar.DownloadPlugin.ResDownloadResult>(__Gen_Delegate_Imp242);
            }

            // UnityAction<Vector2> is the one UnityAction here that takes a Vector2. It binds
            // Imp243.
            if (type == typeof(UnityEngine.Events.UnityAction<UnityEngine.Vector2>))
            {
                return new UnityEngine.Events.UnityAction<UnityEngine.Vector2>(__Gen_Delegate_Imp243);
            }

            // The three Action<T, UploadService> entries use float, string and bool as the first
            // argument. Each is a distinct Type bound to its own target, Imp244 to Imp246.
            if (type == typeof(System.Action<float, UploadService>))
            {
                return new System.Action<float, UploadService>(__Gen_Delegate_Imp244);
            }

            if (type == typeof(System.Action<string, UploadService>))
            {
                return new System.Action<string, UploadService>(__Gen_Delegate_Imp245);
            }

            if (type == typeof(System.Action<bool, UploadService>))
            {
                return new System.Action<bool, UploadService>(__Gen_Delegate_Imp246);
            }

            if (type == typeof(System.Action<Avatar.MagicFaceStream, UserFigureVO>))
            {
                return new System.Action<Avatar.MagicFaceStream, UserFigureVO>(__Gen_Delegate_Imp247);
            }

            // Action<UserFigureVO> takes one argument. Action<UserFigureVO, string>,
            // Action<UserFigureVO, int, string, bool> and Action<UserFigureVO,
            // List<AvatarRecommendHeadFigure>> elsewhere in the chain are other Types with their
            // own targets.
            if (type == typeof(System.Action<UserFigureVO>))
            {
                return new System.Action<UserFigureVO>(__Gen_Delegate_Imp248);
            }

            if (type == typeof(System.Action<UserFigureVO, System.Collections.Generic.List<AvatarRecommendHeadFigure>>))
            {
                return new System.Action<UserFigureVO, System.Collections.Generic.List<AvatarRecommendHeadFigure>>(__Gen_Delegate_Imp249);
            }

            // The UI_Avatar entries from here to Action<UI_AvatarSliderItemData,
            // UI_AvatarSliderItem> pair data and item types in many combinations. Each combination
            // is its own Type, with a target numbered in test order from Imp250 to Imp264.
            if (type == typeof(System.Action<UI_AvatarClothItemData, bool>))
            {
                return new System.Action<UI_AvatarClothItemData, bool>(__Gen_Delegate_Imp250);
            }

            if (type == typeof(System.Action<UI_AvatarCategoryItemData, UI_AvatarCategoryItem>))
            {
                return new System.Action<UI_AvatarCategoryItemData, UI_AvatarCategoryItem>(__Gen_Delegate_Imp251);
            }

            if (type == typeof(System.Action<UI_AvatarClothItemData, UI_AvatarClothItem>))
            {
                return new System.Action<UI_AvatarClothItemData, UI_AvatarClothItem>(__Gen_Delegate_Imp252);
            }

            if (type == typeof(System.Action<UI_AvatarColorItemData, UI_AvatarColorItem>))
            {
                return new System.Action<UI_AvatarColorItemData, UI_AvatarColorItem>(__Gen_Delegate_Imp253);
            }

            if (type == typeof(System.Action<UI_AvatarFaceItemData, UI_AvatarFaceItem>))
            {
                return new System.Action<UI_AvatarFaceItemData, UI_AvatarFaceItem>(__Gen_Delegate_Imp254);
            }

            if (type == typeof(System.Action<UI_AvatarSlider, float>))
            {
                return new System.Action<UI_AvatarSlider, float>(__Gen_Delegate_Imp255);
            }

            if (type == typeof(System.Action<UI_AvatarClothItemData>))
            {
                return new System.Action<UI_AvatarClothItemData>(__Gen_Delegate_Imp256);
            }

            if (type == typeof(System.Action<UI_AvatarCategoryItemData>))
            {
                return new System.Action<UI_AvatarCategoryItemData>(__Gen_Delegate_Imp257);
            }

            // In Action<UI_AvatarCategoryItemData, UI_AvatarFaceItemData, UI_AvatarFaceItemData,
            // AvatarPart>, the face data type appears twice. The call passes two values of that
            // type between the category and the part.
            if (type == typeof(System.Action<UI_AvatarCategoryItemData, UI_AvatarFaceItemData, UI_AvatarFaceItemData, AvatarPart>))
            {
                return new System.Action<UI_AvatarCategoryItemData, UI_AvatarFaceItemData, UI_AvatarFaceItemData, AvatarPart>(__Gen_Delegate_Imp258);
            }

            if (type == typeof(System.Action<UI_AvatarCategoryItemData, UI_AvatarSliderItemData>))
            {
                return new System.Action<UI_AvatarCategoryItemData, UI_AvatarSliderItemData>(__Gen_Delegate_Imp259);
            }

            // This four-argument Action matches the face-data one two tests up, except that colour
            // data takes the middle two places. That single difference makes it a separate Type
            // with its own target, Imp260.
            if (type == typeof(System.Action<UI_AvatarCategoryItemData, UI_AvatarColorItemData, UI_AvatarColorItemData, AvatarPart>))
            {
                return new System.Action<UI_AvatarCategoryItemData, UI_AvatarColorItemData, UI_AvatarColorItemData, AvatarPart>(__Gen_Delegate_Imp260);
            }

            if (type == typeof(System.Action<float, HeadSliderMaterialData>))
            {
                return new System.Action<float, HeadSliderMaterialData>(__Gen_Delegate_Imp261);
            }

            if (type == typeof(System.Action<float, UI_AvatarCategoryItemData>))
            {
                return new System.Action<float, UI_AvatarCategoryItemData>(__Gen_Delegate_Imp262);
            }

            // Action<UI_AvatarCategoryItemData, float, float, AvatarPart> keeps the
            // category-first, part-last layout of the entries above but carries two floats in the
            // middle, and binds Imp263.
            if (type == typeof(System.Action<UI_AvatarCategoryItemData, float, float, AvatarPart>))
            {
                return new System.Action<UI_AvatarCategoryItemData, float, float, AvatarPart>(__Gen_Delegate_Imp263);
            }

            if (type == typeof(System.Action<UI_AvatarSliderItemData, UI_AvatarSliderItem>))
            {
                return new System.Action<UI_AvatarSliderItemData, UI_AvatarSliderItem>(__Gen_Delegate_Imp264);
            }

            // VoidDelegateParam is a separate nested type from EventTriggerListener.VoidDelegate,
            // which was tested near the top with Imp3. It gets its own target, Imp265.
            if (type == typeof(global::EventTriggerListener.VoidDelegateParam))
            {
                return new global::EventTriggerListener.VoidDelegateParam(__Gen_Delegate_Imp265);
            }

            if (type == typeof(System.Action<ActBodyData>))
            {
                return new System.Action<ActBodyData>(__Gen_Delegate_Imp266);
            }

            if (type == typeof(System.Action<UI_IMGiftIconElementData>))
            {
                return new System.Action<UI_IMGiftIconElementData>(__Gen_Delegate_Imp267);
            }

            if (type == typeof(System.Action<UI_HomePopMenuElement.PopMenuType>))
            {
                return new System.Action<UI_HomePopMenuElement.PopMenuType>(__Gen_Delegate_Imp268);
            }

            // ShowDelegate is nested in the same MobileInput class as PrepareDelegate but binds
            // Imp269, not Imp3, so their shapes can differ.
            if (type == typeof(Mopsicus.Plugins.MobileInput.ShowDelegate))
            {
                return new Mopsicus.Plugins.MobileInput.ShowDelegate(__Gen_Delegate_Imp269);
            }

            // Written as System.EventHandler, this is the same generic EventHandler as the
            // unqualified EventHandler entries. Only the argument type NIM.LoginResultEventArgs
            // makes it distinct.
            if (type == typeof(System.EventHandler<NIM.LoginResultEventArgs>))
            {
                return new System.EventHandler<NIM.LoginResultEventArgs>(__Gen_Delegate_Imp270);
            }

            // The NIM onSession delegates from here to OnSessionAuRecordInfoNotifyHandler mostly
            // have their own targets. Only onSessionControlNotifyHandler and
            // onSessionPeopleStatusHandler share one, Imp275.
            if (type == typeof(NIM.onSessionHandler))
            {
                return new NIM.onSessionHandler(__Gen_Delegate_Imp271);
            }

            if (type == typeof(NIM.onSessionInviteNotifyHandler))
            {
                return new NIM.onSessionInviteNotifyHandler(__Gen_Delegate_Imp272);
            }

            if (type == typeof(NIM.onSessionCalleeAckNotifyHandler))
            {
                return new NIM.onSessionCalleeAckNotifyHandler(__Gen_Delegate_Imp273);
            }

            if (type == typeof(NIM.onSessionControlResHandler))
            {
                return new NIM.onSessionControlResHandler(__Gen_Delegate_Imp274);
            }

            // onSessionControlNotifyHandler and onSessionPeopleStatusHandler in the next test
            // share Imp275, so they must accept the same parameters.
            if (type == typeof(NIM.onSessionControlNotifyHandler))
            {
                return new NIM.onSessionControlNotifyHandler(__Gen_Delegate_Imp275);
            }

            if (type == typeof(NIM.onSessionPeopleStatusHandler))
            {
                return new NIM.onSessionPeopleStatusHandler(__Gen_Delegate_Imp275);
            }

            if (type == typeof(NIM.onSessionConnectNotifyHandler))
            {
                return new NIM.onSessionConnectNotifyHandler(__Gen_Delegate_Imp276);
            }

            if (type == typeof(NIM.onSessionNetStatusHandler))
            {
                return new NIM.onSessionNetStatusHandler(__Gen_Delegate_Imp277);
            }

            if (type == typeof(NIM.onSessionSyncAckNotifyHandler))
            {
                return new NIM.onSessionSyncAckNotifyHandler(__Gen_Delegate_Imp278);
            }

            if (type == typeof(NIM.onSessionVolumeNotifyHandler))
            {
                return new NIM.onSessionVolumeNotifyHandler(__Gen_Delegate_Imp279);
            }

            if (type == typeof(NIM.onSessionRealtimeInfoNotifyHandler))
            {
                return new NIM.onSessionRealtimeInfoNotifyHandler(__Gen_Delegate_Imp280);
            }

            if (type == typeof(NIM.OnSessionMP4InfoNotifyHandler))
            {
                return new NIM.OnSessionMP4InfoNotifyHandler(__Gen_Delegate_Imp281);
            }

            if (type == typeof(NIM.OnSessionAuRecordInfoNotifyHandler))
            {
                return new NIM.OnSessionAuRecordInfoNotifyHandler(__Gen_Delegate_Imp282);
            }

            // The seven EventHandler<T> entries from here on differ only in T. Each is a distinct
            // closed type bound to its own target, Imp283 to Imp289.
            if (type == typeof(EventHandler<NIM.User.UserNameCardChangedArgs>))
            {
                return new EventHandler<NIM.User.UserNameCardChangedArgs>(__Gen_Delegate_Imp283);
            }

            if (type == typeof(EventHandler<NIM.User.UserRelationshipSyncArgs>))
            {
                return new EventHandler<NIM.User.UserRelationshipSyncArgs>(__Gen_Delegate_Imp284);
            }

            if (type == typeof(EventHandler<NIM.User.UserRelationshipChangedArgs>))
            {
                return new EventHandler<NIM.User.UserRelationshipChangedArgs>(__Gen_Delegate_Imp285);
            }

            if (type == typeof(EventHandler<NIM.Team.NIMTeamEventArgs>))
            {
                return new EventHandler<NIM.Team.NIMTeamEventArgs>(__Gen_Delegate_Imp286);
            }

            if (type == typeof(EventHandler<NIM.SysMessage.NIMSysMsgEventArgs>))
            {
                return new EventHandler<NIM.SysMessage.NIMSysMsgEventArgs>(__Gen_Delegate_Imp287);
            }

            if (type == typeof(EventHandler<NIM.Session.SessionChangedEventArgs>))
            {
                return new EventHandler<NIM.Session.SessionChangedEventArgs>(__Gen_Delegate_Imp288);
            }

            if (type == typeof(EventHandler<NIM.Friend.NIMFriendProfileChangedArgs>))
            {
                return new EventHandler<NIM.Friend.NIMFriendProfileChangedArgs>(__Gen_Delegate_Imp289);
            }

            // The NIMChatRoom queue callback types pair up by target: list and poll share Imp290,
            // drop and offer share Imp291, and the header callback has Imp292.
            if (type == typeof(NIMChatRoom.nim_chatroom_queue_list_cb_func))
            {
                return new NIMChatRoom.nim_chatroom_queue_list_cb_func(__Gen_Delegate_Imp290);
            }

            if (type == typeof(NIMChatRoom.nim_chatroom_queue_poll_cb_func))
            {
                return new NIMChatRoom.nim_chatroom_queue_poll_cb_func(__Gen_Delegate_Imp290);
            }

            // The drop and offer callback types here use Imp291. The ChatRoomQueueDropDelegate and
            // ChatRoomQueueOfferDelegate types tested earlier are separate Types that use Imp192.
            if (type == typeof(NIMChatRoom.nim_chatroom_queue_drop_cb_func))
            {
                return new NIMChatRoom.nim_chatroom_queue_drop_cb_func(__Gen_Delegate_Imp291);
            }

            if (type == typeof(NIMChatRoom.nim_chatroom_queue_offer_cb_func))
            {
                return new NIMChatRoom.nim_chatroom_queue_offer_cb_func(__Gen_Delegate_Imp291);
            }

            if (type == typeof(NIMChatRoom.nim_chatroom_queue_header_cb_func))
            {
                return new NIMChatRoom.nim_chatroom_queue_header_cb_func(__Gen_Delegate_Imp292);
            }

            // CellViewVisibilityChangedDelegate and CellViewWillRecycleDelegate in the next test
            // share Imp293, so both nested EnhancedScroller types must accept its shape.
            if (type == typeof(EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate))
            {
                return new EnhancedUI.EnhancedScroller.CellViewVisibilityChangedDelegate(__Gen_Delegate_Imp293);
            }

            if (type == typeof(EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate))
            {
                return new EnhancedUI.EnhancedScroller.CellViewWillRecycleDelegate(__Gen_Delegate_Imp293);
            }

            if (type == typeof(EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate))
            {
                return new EnhancedUI.EnhancedScroller.ScrollerScrolledDelegate(__Gen_Delegate_Imp294);
            }

            if (type == typeof(EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate))
            {
                return new EnhancedUI.EnhancedScroller.ScrollerSnappedDelegate(__Gen_Delegate_Imp295);
            }

            // ScrollerScrollingChangedDelegate and ScrollerTweeningChangedDelegate in the next
            // test share Imp296. ScrollerScrolledDelegate and ScrollerSnappedDelegate above have
            // their own targets.
            if (type == typeof(EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate))
            {
                return new EnhancedUI.EnhancedScroller.ScrollerScrollingChangedDelegate(__Gen_Delegate_Imp296);
            }

            if (type == typeof(EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate))
            {
                return new EnhancedUI.EnhancedScroller.ScrollerTweeningChangedDelegate(__Gen_Delegate_Imp296);
            }

            // OnUploadProgressDelegate and OnDownloadProgressDelegate in the next test share
            // Imp297, so upload and download progress reach the same method with the same
            // parameter list.
            if (type == typeof(BestHTTP.OnUploadProgressDelegate))
            {
                return new BestHTTP.OnUploadProgressDelegate(__Gen_Delegate_Imp297);
            }

            if (type == typeof(BestHTTP.OnDownloadProgressDelegate))
            {
                return new BestHTTP.OnDownloadProgressDelegate(__Gen_Delegate_Imp297);
            }

            if (type == typeof(BestHTTP.WebSocket.OnWebSocketOpenDelegate))
            {
                return new BestHTTP.WebSocket.OnWebSocketOpenDelegate(__Gen_Delegate_Imp298);
            }

            // OnWebSocketMessageDelegate and OnWebSocketErrorDescriptionDelegate in the next test
            // share Imp299. The other WebSocket delegates here each have their own target.
            if (type == typeof(BestHTTP.WebSocket.OnWebSocketMessageDelegate))
            {
                return new BestHTTP.WebSocket.OnWebSocketMessageDelegate(__Gen_Delegate_Imp299);
            }

            if (type == typeof(BestHTTP.WebSocket.OnWebSocketErrorDescriptionDelegate))
            {
                return new BestHTTP.WebSocket.OnWebSocketErrorDescriptionDelegate(__Gen_Delegate_Imp299);
            }

            if (type == typeof(BestHTTP.WebSocket.OnWebSocketBinaryDelegate))
            {
                return new BestHTTP.WebSocket.OnWebSocketBinaryDelegate(__Gen_Delegate_Imp300);
            }

            if (type == typeof(BestHTTP.WebSocket.OnWebSocketClosedDelegate))
            {
                return new BestHTTP.WebSocket.OnWebSocketClosedDelegate(__Gen_Delegate_Imp301);
            }

            if (type == typeof(BestHTTP.WebSocket.OnWebSocketErrorDelegate))
            {
                return new BestHTTP.WebSocket.OnWebSocketErrorDelegate(__Gen_Delegate_Imp302);
            }

            if (type == typeof(BestHTTP.WebSocket.OnWebSocketIncompleteFrameDelegate))
            {
                return new BestHTTP.WebSocket.OnWebSocketIncompleteFrameDelegate(__Gen_Delegate_Imp303);
            }

            // The four Action<WebSocketResponse, ...> entries differ in the arguments after the
            // response: string, byte[], a frame reader, or ushort with string. Each binds its own
            // target, Imp304 to Imp307.
            if (type == typeof(System.Action<BestHTTP.WebSocket.WebSocketResponse, string>))
            {
                return new System.Action<BestHTTP.WebSocket.WebSocketResponse, string>(__Gen_Delegate_Imp304);
            }

            if (type == typeof(System.Action<BestHTTP.WebSocket.WebSocketResponse, byte[]>))
            {
                return new System.Action<BestHTTP.WebSocket.WebSocketResponse, byte[]>(__Gen_Delegate_Imp305);
            }

            if (type == typeof(System.Action<BestHTTP.WebSocket.WebSocketResponse, BestHTTP.WebSocket.Frames.WebSocketFrameReader>))
            {
                return new System.Action<BestHTTP.WebSocket.WebSocketResponse, BestHTTP.WebSocket.Frames.WebSocketFrameReader>(__Gen_Delegate_Imp306);
            }

            if (type == typeof(System.Action<BestHTTP.WebSocket.WebSocketResponse, ushort, string>))
            {
                return new System.Action<BestHTTP.WebSocket.WebSocketResponse, ushort, string>(__Gen_Delegate_Imp307);
            }

            // Action<NegotiationData> and Action<NegotiationData, string> differ in arity, so they
            // use separate targets, Imp308 and Imp309.
            if (type == typeof(System.Action<BestHTTP.SignalR.NegotiationData>))
            {
                return new System.Action<BestHTTP.SignalR.NegotiationData>(__Gen_Delegate_Imp308);
            }

            if (type == typeof(System.Action<BestHTTP.SignalR.NegotiationData, string>))
            {
                return new System.Action<BestHTTP.SignalR.NegotiationData, string>(__Gen_Delegate_Imp309);
            }

            if (type == typeof(System.Action<BestHTTP.ServerSentEvents.EventSourceResponse, BestHTTP.ServerSentEvents.Message>))
            {
                return new System.Action<BestHTTP.ServerSentEvents.EventSourceResponse, BestHTTP.ServerSentEvents.Message>(__Gen_Delegate_Imp310);
            }

            if (type == typeof(System.Action<BestHTTP.ServerSentEvents.EventSourceResponse>))
            {
                return new System.Action<BestHTTP.ServerSentEvents.EventSourceResponse>(__Gen_Delegate_Imp311);
            }

            // Action<bool, long> is distinct from Action<bool, int> and Action<long>. Only this
            // exact pair reaches Imp312.
            if (type == typeof(System.Action<bool, long>))
            {
                return new System.Action<bool, long>(__Gen_Delegate_Imp312);
            }

            // Func<ResDownloadResult, bool> returns bool, while Action<ResDownloadResult> earlier
            // returns nothing. They are separate Types with targets Imp313 and Imp242.
            if (type == typeof(System.Func<Avatar.DownloadPlugin.ResDownloadResult, bool>))
            {
                return new System.Func<Avatar.DownloadPlugin.ResDownloadResult, bool>(__Gen_Delegate_Imp313);
            }

            // DOGetter<int> and Func<int> in the next test share Imp314. Func<int> fixes its shape
            // as no arguments and an int result, so DOGetter<int> must fit that shape too.
            if (type == typeof(DG.Tweening.Core.DOGetter<int>))
            {
                return new DG.Tweening.Core.DOGetter<int>(__Gen_Delegate_Imp314);
            }

            // For example, a request for Func<int> fails the DOGetter<int> test just above,
            // because the two Type objects differ even with the same shape. It then returns a new
            // Func<int> over Imp314.
            if (type == typeof(Func<int>))
            {
                return new Func<int>(__Gen_Delegate_Imp314);
            }

            // DOGetter<float> has its own target, Imp315, because its result type differs from
            // DOGetter<int>.
            if (type == typeof(DG.Tweening.Core.DOGetter<float>))
            {
                return new DG.Tweening.Core.DOGetter<float>(__Gen_Delegate_Imp315);
            }

            // ImporterFunc<int, long>, <double, float> and <double, int> are the only LitJson
            // importer pairs served. For example, ImporterFunc<long, int>, with the arguments
            // swapped, passes no test and returns null.
            if (type == typeof(LitJson.ImporterFunc<int, long>))
            {
                return new LitJson.ImporterFunc<int, long>(__Gen_Delegate_Imp316);
            }

            if (type == typeof(LitJson.ImporterFunc<double, float>))
            {
                return new LitJson.ImporterFunc<double, float>(__Gen_Delegate_Imp317);
            }

            if (type == typeof(LitJson.ImporterFunc<double, int>))
            {
                return new LitJson.ImporterFunc<double, int>(__Gen_Delegate_Imp318);
            }

            // ExporterFunc<float> is the only ExporterFunc instantiation tested. An exporter for
            // any other type falls through to null.
            if (type == typeof(LitJson.ExporterFunc<float>))
            {
                return new LitJson.ExporterFunc<float>(__Gen_Delegate_Imp319);
            }

            // Predicate<ConstructorInfo> and Func<ConstructorInfo, bool> in the next test share
            // Imp320. A Predicate is not a Func, so each needs its own test even though both take
            // one value and return bool.
            if (type == typeof(System.Predicate<System.Reflection.ConstructorInfo>))
            {
                return new System.Predicate<System.Reflection.ConstructorInfo>(__Gen_Delegate_Imp320);
            }

            if (type == typeof(Func<System.Reflection.ConstructorInfo, bool>))
            {
                return new Func<System.Reflection.ConstructorInfo, bool>(__Gen_Delegate_Imp320);
            }

            // KeyValuePair<string, string> is a struct type argument. Action<KeyValuePair<string,
            // object>> would be a different Type and miss.
            if (type == typeof(System.Action<System.Collections.Generic.KeyValuePair<string, string>>))
            {
                return new System.Action<System.Collections.Generic.KeyValuePair<string, string>>(__Gen_Delegate_Imp321);
            }

            if (type == typeof(Func<System.IO.DirectoryInfo, string>))
            {
                return new Func<System.IO.DirectoryInfo, string>(__Gen_Delegate_Imp322);
            }

            // Func<string, bool> and Predicate<string> in the next test share Imp323, which takes
            // one string and returns bool.
            if (type == typeof(Func<string, bool>))
            {
                return new Func<string, bool>(__Gen_Delegate_Imp323);
            }

            if (type == typeof(System.Predicate<string>))
            {
                return new System.Predicate<string>(__Gen_Delegate_Imp323);
            }

            if (type == typeof(Func<string, string>))
            {
                return new Func<string, string>(__Gen_Delegate_Imp324);
            }

            // The space before the closing bracket in object[] does not change the type. This
            // matches Func<MethodInfo, object[]>, and Imp325 returns an object array.
            if (type == typeof(Func<System.Reflection.MethodInfo, object[] >))
            {
                return new Func<System.Reflection.MethodInfo, object[] >(__Gen_Delegate_Imp325);
            }

            if (type == typeof(Func<object[], bool>))
            {
                return new Func<object[], bool>(__Gen_Delegate_Imp326);
            }

            // Func<MethodInfo, IEnumerable<object>> returns a sequence, not an array. It is a
            // separate Type from the object[] Func two tests up and binds Imp327.
            if (type == typeof(Func<System.Reflection.MethodInfo, System.Collections.Generic.IEnumerable<object >>))
            {
                return new Func<System.Reflection.MethodInfo, System.Collections.Generic.IEnumerable<object >>(__Gen_Delegate_Imp327);
            }

            if (type == typeof(Func<string, string, string>))
            {
                return new Func<string, string, string>(__Gen_Delegate_Imp328);
            }

            // Func<NonConvexMeshCollider.Box, NonConvexMeshCollider.Box> takes and returns the
            // nested Box type. The Box entries near the end of the chain return bool or Vector3Int
            // instead.
            if (type == typeof(Func<NonConvexMeshCollider.Box, NonConvexMeshCollider.Box>))
            {
                return new Func<NonConvexMeshCollider.Box, NonConvexMeshCollider.Box>(__Gen_Delegate_Imp329);
            }

            if (type == typeof(Func<UnityEngine.Collider, bool>))
            {
                return new Func<UnityEngine.Collider, bool>(__Gen_Delegate_Imp330);
            }

            if (type == typeof(Action<UnityEngine.GameObject>))
            {
                return new Action<UnityEngine.GameObject>(__Gen_Delegate_Imp331);
            }

            if (type == typeof(Func<System.Text.RegularExpressions.Match, string>))
            {
                return new Func<System.Text.RegularExpressions.Match, string>(__Gen_Delegate_Imp332);
            }

            // Predicate<UserData> has its own target, Imp333. The Comparison<T> entries that
            // follow return an int, which List<T>.Sort reads by sign, negative, zero or positive,
            // to order two items.
            if (type == typeof(Predicate<UserData>))
            {
                return new Predicate<UserData>(__Gen_Delegate_Imp333);
            }

            if (type == typeof(Comparison<ResultUserData>))
            {
                return new Comparison<ResultUserData>(__Gen_Delegate_Imp334);
            }

            if (type == typeof(Comparison<Player>))
            {
                return new Comparison<Player>(__Gen_Delegate_Imp335);
            }

            // Predicate<FileInfo> and Func<FileInfo, bool> in the next test share Imp336, matching
            // the Predicate and Func pairing used for ConstructorInfo and string.
            if (type == typeof(Predicate<System.IO.FileInfo>))
            {
                return new Predicate<System.IO.FileInfo>(__Gen_Delegate_Imp336);
            }

            if (type == typeof(Func<System.IO.FileInfo, bool>))
            {
                return new Func<System.IO.FileInfo, bool>(__Gen_Delegate_Imp336);
            }

            if (type == typeof(Func<UI_AvatarClothItemData, Avatar.DownloadPlugin.DressDownloadData>))
            {
                return new Func<UI_AvatarClothItemData, Avatar.DownloadPlugin.DressDownloadData>(__Gen_Delegate_Imp337);
            }

            if (type == typeof(Func<ActionInfoVO, Avatar.DownloadPlugin.AssetDownloadData>))
            {
                return new Func<ActionInfoVO, Avatar.DownloadPlugin.AssetDownloadData>(__Gen_Delegate_Imp338);
            }

            // Func<ChatData, DateTime>, Func<ChatListItemData, DateTime> and
            // Func<ChatListItemData, int> differ in input or result type. Each has its own target.
            if (type == typeof(Func<ChatData, System.DateTime>))
            {
                return new Func<ChatData, System.DateTime>(__Gen_Delegate_Imp339);
            }

            if (type == typeof(Func<ChatListItemData, System.DateTime>))
            {
                return new Func<ChatListItemData, System.DateTime>(__Gen_Delegate_Imp340);
            }

            if (type == typeof(Func<ChatListItemData, int>))
            {
                return new Func<ChatListItemData, int>(__Gen_Delegate_Imp341);
            }

            // The notification Funcs pair each of three notification types with a long result, and
            // two of them also with a string result. Every pairing is its own Type and target,
            // Imp342 to Imp346.
            if (type == typeof(Func<TopBarNotification, long>))
            {
                return new Func<TopBarNotification, long>(__Gen_Delegate_Imp342);
            }

            if (type == typeof(Func<TopBarNotification, string>))
            {
                return new Func<TopBarNotification, string>(__Gen_Delegate_Imp343);
            }

            if (type == typeof(Func<FullScreenNotification, long>))
            {
                return new Func<FullScreenNotification, long>(__Gen_Delegate_Imp344);
            }

            if (type == typeof(Func<FullScreenNotification, string>))
            {
                return new Func<FullScreenNotification, string>(__Gen_Delegate_Imp345);
            }

            if (type == typeof(Func<ImportantNotification, long>))
            {
                return new Func<ImportantNotification, long>(__Gen_Delegate_Imp346);
            }

            if (type == typeof(Comparison<UserVO>))
            {
                return new Comparison<UserVO>(__Gen_Delegate_Imp347);
            }

            // Func<KeyValuePair<char, List<UserVO>>, char> and the same input with a List<UserVO>
            // result in the next test differ only in the result type, so they use Imp348 and
            // Imp349.
            if (type == typeof(Func<System.Collections.Generic.KeyValuePair<char, System.Collections.Generic.List<UserVO>>, char>))
            {
                return new Func<System.Collections.Generic.KeyValuePair<char, System.Collections.Generic.List<UserVO>>, char>(__Gen_Delegate_Imp348);
            }

            if (type == typeof(Func<System.Collections.Generic.KeyValuePair<char, System.Collections.Generic.List<UserVO>>, System.Collections.Generic.List<UserVO>>))
            {
                return new Func<System.Collections.Generic.KeyValuePair<char, System.Collections.Generic.List<UserVO>>, System.Collections.Generic.List<UserVO>>(__Gen_Delegate_Imp349);
            }

            // Comparison<NewFriendVO> and Comparison<ChatData> each have their own target.
            // Comparison<UserVO> a few tests above uses Imp347.
            if (type == typeof(Comparison<NewFriendVO>))
            {
                return new Comparison<NewFriendVO>(__Gen_Delegate_Imp350);
            }

            if (type == typeof(Comparison<ChatData>))
            {
                return new Comparison<ChatData>(__Gen_Delegate_Imp351);
            }

            if (type == typeof(Action<LotteryModel>))
            {
                return new Action<LotteryModel>(__Gen_Delegate_Imp352);
            }

            if (type == typeof(Action<double>))
            {
                return new Action<double>(__Gen_Delegate_Imp353);
            }

            // Action<bool, bool> repeats bool. It is distinct from Action<bool> and from
            // Action<bool, string> and the other bool pairs tested earlier.
            if (type == typeof(System.Action<bool, bool>))
            {
                return new System.Action<bool, bool>(__Gen_Delegate_Imp354);
            }

            if (type == typeof(Func<Loom.DelayedQueueItem, bool>))
            {
                return new Func<Loom.DelayedQueueItem, bool>(__Gen_Delegate_Imp355);
            }

            // The reflection Funcs from here to the MethodInfo reducer take Type, ParameterInfo,
            // MethodInfo, FieldInfo, PropertyInfo, EventInfo or IGrouping inputs. Each input and
            // result combination binds its own target.
            if (type == typeof(Func<System.Type, bool>))
            {
                return new Func<System.Type, bool>(__Gen_Delegate_Imp356);
            }

            if (type == typeof(Func<System.Reflection.ParameterInfo, bool>))
            {
                return new Func<System.Reflection.ParameterInfo, bool>(__Gen_Delegate_Imp357);
            }

            if (type == typeof(Func<System.Type, System.Reflection.MethodInfo >))
            {
                return new Func<System.Type, System.Reflection.MethodInfo >(__Gen_Delegate_Imp358);
            }

            if (type == typeof(Func<System.Reflection.MethodInfo, bool>))
            {
                return new Func<System.Reflection.MethodInfo, bool>(__Gen_Delegate_Imp359);
            }

            if (type == typeof(Func<System.Reflection.MethodInfo, int>))
            {
                return new Func<System.Reflection.MethodInfo, int>(__Gen_Delegate_Imp360);
            }

            // Func<DelegateBridgeBase, Delegate> takes a bridge and returns a Delegate, which is
            // the same result type as this method. It binds Imp361.
            if (type == typeof(Func<XLua.DelegateBridgeBase, Delegate>))
            {
                return new Func<XLua.DelegateBridgeBase, Delegate>(__Gen_Delegate_Imp361);
            }

            if (type == typeof(Func<System.Reflection.ParameterInfo, System.Type>))
            {
                return new Func<System.Reflection.ParameterInfo, System.Type>(__Gen_Delegate_Imp362);
            }

            // Action<IntPtr, T> is served only for T equal to byte, sbyte, char, short, ushort and
            // float, each with its own target. Action<IntPtr, int>, for example, passes no test
            // and returns null.
            if (type == typeof(Action<System.IntPtr, byte>))
            {
                return new Action<System.IntPtr, byte>(__Gen_Delegate_Imp363);
            }

            if (type == typeof(Action<System.IntPtr, sbyte>))
            {
                return new Action<System.IntPtr, sbyte>(__Gen_Delegate_Imp364);
            }

            if (type == typeof(Action<System.IntPtr, char>))
            {
                return new Action<System.IntPtr, char>(__Gen_Delegate_Imp365);
            }

            if (type == typeof(Action<System.IntPtr, short>))
            {
                return new Action<System.IntPtr, short>(__Gen_Delegate_Imp366);
            }

            if (type == typeof(Action<System.IntPtr, ushort>))
            {
                return new Action<System.IntPtr, ushort>(__Gen_Delegate_Imp367);
            }

            if (type == typeof(Action<System.IntPtr, float>))
            {
                return new Action<System.IntPtr, float>(__Gen_Delegate_Imp368);
            }

            // Func<IntPtr, int, T> is served for the same six result types as the Action<IntPtr,
            // T> entries above, from Imp369 to Imp374. Func<IntPtr, int, int> is not among them
            // and returns null.
            if (type == typeof(Func<System.IntPtr, int, byte>))
            {
                return new Func<System.IntPtr, int, byte>(__Gen_Delegate_Imp369);
            }

            if (type == typeof(Func<System.IntPtr, int, sbyte>))
            {
                return new Func<System.IntPtr, int, sbyte>(__Gen_Delegate_Imp370);
            }

            if (type == typeof(Func<System.IntPtr, int, char>))
            {
                return new Func<System.IntPtr, int, char>(__Gen_Delegate_Imp371);
            }

            if (type == typeof(Func<System.IntPtr, int, short>))
            {
                return new Func<System.IntPtr, int, short>(__Gen_Delegate_Imp372);
            }

            if (type == typeof(Func<System.IntPtr, int, ushort>))
            {
                return new Func<System.IntPtr, int, ushort>(__Gen_Delegate_Imp373);
            }

            if (type == typeof(Func<System.IntPtr, int, float>))
            {
                return new Func<System.IntPtr, int, float>(__Gen_Delegate_Imp374);
            }

            // Func<Type, IEnumerable<MemberInfo>> and Func<Type, IEnumerable<MethodInfo>> further
            // down differ only in the sequence element type. That makes them distinct Types with
            // targets Imp375 and Imp381.
            if (type == typeof(Func<Type, IEnumerable<System.Reflection.MemberInfo>>))
            {
                return new Func<Type, IEnumerable<System.Reflection.MemberInfo>>(__Gen_Delegate_Imp375);
            }

            if (type == typeof(Func<System.Reflection.FieldInfo, bool>))
            {
                return new Func<System.Reflection.FieldInfo, bool>(__Gen_Delegate_Imp376);
            }

            if (type == typeof(Func<System.Reflection.PropertyInfo, bool>))
            {
                return new Func<System.Reflection.PropertyInfo, bool>(__Gen_Delegate_Imp377);
            }

            if (type == typeof(Func<System.Reflection.MethodInfo, string>))
            {
                return new Func<System.Reflection.MethodInfo, string>(__Gen_Delegate_Imp378);
            }

            if (type == typeof(Func<System.Reflection.EventInfo, bool>))
            {
                return new Func<System.Reflection.EventInfo, bool>(__Gen_Delegate_Imp379);
            }

            if (type == typeof(Func<Type, string>))
            {
                return new Func<Type, string>(__Gen_Delegate_Imp380);
            }

            if (type == typeof(Func<Type, IEnumerable<System.Reflection.MethodInfo>>))
            {
                return new Func<Type, IEnumerable<System.Reflection.MethodInfo>>(__Gen_Delegate_Imp381);
            }

            // Func<IGrouping<Type, MethodInfo>, Type> and the same input with an
            // IEnumerable<MethodInfo> result in the next test use Imp382 and Imp383.
            if (type == typeof(Func<System.Linq.IGrouping<Type, System.Reflection.MethodInfo>, Type>))
            {
                return new Func<System.Linq.IGrouping<Type, System.Reflection.MethodInfo>, Type>(__Gen_Delegate_Imp382);
            }

            if (type == typeof(Func<System.Linq.IGrouping<Type, System.Reflection.MethodInfo>, IEnumerable<System.Reflection.MethodInfo>>))
            {
                return new Func<System.Linq.IGrouping<Type, System.Reflection.MethodInfo>, IEnumerable<System.Reflection.MethodInfo>>(__Gen_Delegate_Imp383);
            }

            // Func<MethodInfo, MethodInfo, MethodInfo> takes two MethodInfo values and returns
            // one. Its last type argument is the result, as in every Func here.
            if (type == typeof(Func<System.Reflection.MethodInfo, System.Reflection.MethodInfo, System.Reflection.MethodInfo>))
            {
                return new Func<System.Reflection.MethodInfo, System.Reflection.MethodInfo, System.Reflection.MethodInfo>(__Gen_Delegate_Imp384);
            }

            // Predicate<Renderer>, Predicate<ECamera>, Predicate<HTTPRequest> and
            // Comparison<HTTPRequest> each bind their own target, Imp385 to Imp388.
            if (type == typeof(Predicate<UnityEngine.Renderer>))
            {
                return new Predicate<UnityEngine.Renderer>(__Gen_Delegate_Imp385);
            }

            if (type == typeof(Predicate<HedgehogTeam.EasyTouch.ECamera>))
            {
                return new Predicate<HedgehogTeam.EasyTouch.ECamera>(__Gen_Delegate_Imp386);
            }

            if (type == typeof(Predicate<BestHTTP.HTTPRequest>))
            {
                return new Predicate<BestHTTP.HTTPRequest>(__Gen_Delegate_Imp387);
            }

            if (type == typeof(Comparison<BestHTTP.HTTPRequest>))
            {
                return new Comparison<BestHTTP.HTTPRequest>(__Gen_Delegate_Imp388);
            }

            if (type == typeof(Func<BestHTTP.Forms.HTTPFieldData, string>))
            {
                return new Func<BestHTTP.Forms.HTTPFieldData, string>(__Gen_Delegate_Imp389);
            }

            // Func<char, bool> is distinct from Predicate<char>. Only the Func form is tested, so
            // a Predicate<char> request returns null.
            if (type == typeof(Func<char, bool>))
            {
                return new Func<char, bool>(__Gen_Delegate_Imp390);
            }

            if (type == typeof(Action<Game.Beast.BeastModel>))
            {
                return new Action<Game.Beast.BeastModel>(__Gen_Delegate_Imp391);
            }

            if (type == typeof(Func<UnityEngine.Vector3, float>))
            {
                return new Func<UnityEngine.Vector3, float>(__Gen_Delegate_Imp392);
            }

            // Func<PartResData, bool> and Predicate<PartResData> in the next test share Imp393,
            // the same pairing used for FileInfo and ConstructorInfo.
            if (type == typeof(Func<Avatar.PartResData, bool>))
            {
                return new Func<Avatar.PartResData, bool>(__Gen_Delegate_Imp393);
            }

            if (type == typeof(Predicate<Avatar.PartResData>))
            {
                return new Predicate<Avatar.PartResData>(__Gen_Delegate_Imp393);
            }

            // Predicate<AvatarAccessoriesType> and Action<AccessoriesResData> are unrelated Types
            // with their own targets, Imp394 and Imp395.
            if (type == typeof(Predicate<Avatar.AvatarAccessoriesType>))
            {
                return new Predicate<Avatar.AvatarAccessoriesType>(__Gen_Delegate_Imp394);
            }

            if (type == typeof(Action<Avatar.AccessoriesResData>))
            {
                return new Action<Avatar.AccessoriesResData>(__Gen_Delegate_Imp395);
            }

            if (type == typeof(Func<UnityEngine.AnimationClip, bool>))
            {
                return new Func<UnityEngine.AnimationClip, bool>(__Gen_Delegate_Imp396);
            }

            if (type == typeof(Predicate<Avatar.DoubleActionData>))
            {
                return new Predicate<Avatar.DoubleActionData>(__Gen_Delegate_Imp397);
            }

            // The four Func<AssetDownloadData, T> entries differ only in their result: long, bool,
            // ResDownData and string. Each binds its own target, Imp398 to Imp401.
            if (type == typeof(Func<Avatar.DownloadPlugin.AssetDownloadData, long>))
            {
                return new Func<Avatar.DownloadPlugin.AssetDownloadData, long>(__Gen_Delegate_Imp398);
            }

            if (type == typeof(Func<Avatar.DownloadPlugin.AssetDownloadData, bool>))
            {
                return new Func<Avatar.DownloadPlugin.AssetDownloadData, bool>(__Gen_Delegate_Imp399);
            }

            if (type == typeof(Func<Avatar.DownloadPlugin.AssetDownloadData, Avatar.DownloadPlugin.ResDownData>))
            {
                return new Func<Avatar.DownloadPlugin.AssetDownloadData, Avatar.DownloadPlugin.ResDownData>(__Gen_Delegate_Imp400);
            }

            if (type == typeof(Func<Avatar.DownloadPlugin.AssetDownloadData, string>))
            {
                return new Func<Avatar.DownloadPlugin.AssetDownloadData, string>(__Gen_Delegate_Imp401);
            }

            // Func<ISingleDownloadTask, bool> takes the interface type. A request naming a class
            // that implements it would be a different Type and miss.
            if (type == typeof(Func<Avatar.DownloadPlugin.Task.ISingleDownloadTask, bool>))
            {
                return new Func<Avatar.DownloadPlugin.Task.ISingleDownloadTask, bool>(__Gen_Delegate_Imp402);
            }

            if (type == typeof(Action<Avatar.DownloadPlugin.Task.MultiDownloadTask>))
            {
                return new Action<Avatar.DownloadPlugin.Task.MultiDownloadTask>(__Gen_Delegate_Imp403);
            }

            // The last three tests cover NonConvexMeshCollider.Box to bool, Box to Vector3Int, and
            // Vector3Int to int. Vector3Int here is the nested type, not UnityEngine.Vector3Int.
            if (type == typeof(Func<NonConvexMeshCollider.Box, bool>))
            {
                return new Func<NonConvexMeshCollider.Box, bool>(__Gen_Delegate_Imp404);
            }

            if (type == typeof(Func<NonConvexMeshCollider.Box, NonConvexMeshCollider.Vector3Int>))
            {
                return new Func<NonConvexMeshCollider.Box, NonConvexMeshCollider.Vector3Int>(__Gen_Delegate_Imp405);
            }

            if (type == typeof(Func<NonConvexMeshCollider.Vector3Int, int>))
            {
                return new Func<NonConvexMeshCollider.Vector3Int, int>(__Gen_Delegate_Imp406);
            }

            // This line is reached when no test matches, including for a null type. The caller
            // gets null rather than an exception, so a type missing from the chain shows up only
            // as a null result the caller must check.
            return null;
        }
    }
}
