/*
 * Lazily creates one shared stage object (found in the scene by name or built from a prefab) and
 * keeps the user's own character plus a queue of other characters built under its Character node.
 * Callers first pick a stage with SetupStage or SetStage. That records the stage type, swaps the
 * camera's render texture and applies a camera config. SetupDance, StepDoubleDance or
 * SetupCreateOnlyActionList then create or reuse characters through Service and Recruitment, and
 * play actions once their parts are generated. Deferred callbacks compare _lastStageType against
 * the stage they were started for, so a stage switch in between drops the playback. Release
 * destroys the stage and characters and clears the instance.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Avatar.Model;
using HedgehogTeam.EasyTouch;
using Avatar.DownloadPlugin.Utils;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Quaternion = UnityEngine.Quaternion;
using Vector3 = UnityEngine.Vector3;

namespace Avatar
{
    /// <summary>
    /// 角色公司
    /// 角色公司 负责管理 角色 招聘角色 调用角色
    /// </summary>
    [XLua.Hotfix]
    public class AvCharacterCompany
    {
        
        /// <summary>
        /// 规定女生角色枢纽点（因为活动中要用到男女角色比例所以暴露出来方便调比例）
        /// </summary>
        #region 角色控制节点

        public const float MaleePivot = 1.55f; //根据脚到头顶位置的1/2位置设置为枢纽点高度
        /// <summary>
        /// SetRoleScalePivot1 uses these heights: the character is lowered by this amount and its
        /// parent raised by the same amount, so scaling the parent pivots at this height above the
        /// feet.
        /// </summary>
        public const float FemaleePivot = 1.41f;
        #endregion
        /// <summary>
        /// The user's own character. It is only assigned by Service when isMy is true, and it is
        /// kept and reused while the requested gender stays the same.
        /// </summary>
        private AvatarCharacterControl _bossCharacter;
        /// <summary>
        /// Characters made by Recruitment. Service reuses an entry whose Gender and UserId both
        /// match; StaffLeave destroys them all and clears the queue, and no entry is ever removed
        /// singly.
        /// </summary>
        private readonly Queue<AvatarCharacterControl> _staffQueue = new Queue<AvatarCharacterControl>();

            /// 用来导出的
        #region 角色展示区管理

        /// <summary>
        /// 角色舞台-无论何时都有，只是激活与否的问题
        /// </summary>
        public Transform CharacterStage
        {
            
            // Cached after the first lookup; Destroy clears the cache so the next access searches
            // the stage again.
            get
            {
                // Unity's overloaded == also reports destroyed objects as null, so a stale cached
                // transform triggers a fresh Find.
                if (_avatarStage == null)
                {
                    _avatarStage = FindShowStage().Find("Character");
                }
                return _avatarStage;
            }
        }

        public AvatarPinchMoveControl PinchMoveControl
        {
            
            get
            {
                // Cached component on the Character node; Destroy does not clear it, but Unity's
                // null check makes a destroyed component re-fetch.
                if (_pinchMoveControl == null)
                {
                    _pinchMoveControl = CharacterStage.GetComponent<AvatarPinchMoveControl>();
                }

                return _pinchMoveControl;
            }
        }

        /// <summary>
        /// 我的角色
        /// </summary>
        public AvatarCharacterControl MyCharacter
        {
            
            // Stays null until Service has been called with isMy set to true.
            get { return _bossCharacter; }
        }

        /// <summary>
        /// 舞台背景
        /// </summary>
        public Transform StageBackground
        {
            // Looked up by path on every access rather than cached.
            get { return FindShowStage().Find("MallBg"); }
        }

        /// <summary>
        /// 动作字样节点
        /// </summary>
        private Transform StageTextRect
        {
            get { return FindShowStage().Find("Camera/ActionText"); }
        }

        /// <summary>
        /// 动作字样文本
        /// </summary>
        public Text StageText
        {
            // Each access repeats the path lookup and GetComponent, so the multiple uses inside
            // SetStage each pay for a Find.
            get { return FindShowStage().Find("Camera/ActionText/Canvas/Text").GetComponent<Text>(); }
        }


        Transform _avatarStage;
        AvatarPinchMoveControl _pinchMoveControl;
        /// <summary>
        /// Root of the stage; FindShowStage returns its transform, so every relative path in this
        /// class (Character, Camera, Capture, MallBg) is resolved from here.
        /// </summary>
        GameObject _avatarCamera;
        /// <summary>
        /// Filled on first use by FindCaptureCamera from the Capture child.
        /// </summary>
        Camera _captureCamera;
        /// <summary>
        /// Fetched lazily by SetCamera or ActivePostProcess from the stage camera and then shared
        /// by both.
        /// </summary>
        PostProcessVolume _postProcessVolume;
        Transform _lastRenderRectStage;
        /// <summary>
        /// Written by SetStage; SetupDance, StepDoubleDance and OnCaptureCharacterDance compare
        /// against it so work finishing after a stage switch is skipped.
        /// </summary>
        StageType _lastStageType;


        /// <summary>
        /// Backing field for Instance; Release sets it back to null.
        /// </summary>
        private static AvCharacterCompany _avCharacterCompany;
        #endregion

        /// <summary>
        /// 华丽分割线
        /// </summary>
        #region 导出的部分

        /// <summary>
        /// 重置角色
        /// </summary>
        public void ResetCharacter()
        {
            // Undoes any pinch offset, scale or swipe rotation applied to the Character node.
            CharacterStage.localPosition = new Vector3(0, 0, 0);
            CharacterStage.localScale = Vector3.one;
            CharacterStage.localRotation = Quaternion.identity;
        }
        #endregion

        /// <summary>
        /// 华丽分割线
        /// </summary>
        #region 角色管理

        private AvCharacterCompany()
        {
            // The stage must exist before any property runs, because every stage lookup goes
            // through _avatarCamera.
            CreateAvatarCamera();
        }

        public static AvCharacterCompany Instance
        {
            
            // Built on first access; after Release the next access creates a new instance and a
            // new stage.
            get { return _avCharacterCompany ?? (_avCharacterCompany = new AvCharacterCompany()); }
        }

        public static void Release()
        {
            // Destroy hides and removes characters before the stage object itself goes, then the
            // instance is dropped so it cannot be reused.
            _avCharacterCompany?.Destroy();

            _avCharacterCompany = null;
        }

        private void CreateAvatarCamera()
        {
            // A stage already in the scene under this name is adopted instead of instantiating a
            // second one.
            GameObject go = GameObject.Find("AvatarStage");
            if (go == null)
            {
                _avatarCamera = ResLoader.LoadAndCreat("Prefab/Avatar/UI/AvatarCamera");
                FunctionUtil.Reset(_avatarCamera, null);
                // Renamed so later GameObject.Find calls for "AvatarStage" locate this instance.
                _avatarCamera.name = "AvatarStage";
            }
            else
            {
                _avatarCamera = go.transform.gameObject;
            }

            // Activated in both branches, since an adopted stage may have been left inactive.
            _avatarCamera.gameObject.SetActive(true);
        }

        private void Destroy()
        {
            // Runs first because AllLeave hides the action text through a path lookup on the
            // stage, which must still exist.
            AllLeave();
            if (_avatarCamera != null)
            {
                Object.Destroy(_avatarCamera);
                _avatarCamera = null;
            }

            _captureCamera = null;
            _avatarStage = null;

            if (_bossCharacter != null)
            {
                // The own character is released and destroyed only after the stage, leaving the
                // control's own cleanup to run before its component is removed.
                _bossCharacter.Release();
                Object.Destroy(_bossCharacter);
                _bossCharacter = null;
            }
        }

        private void Recruitment(AvatarRequireData requireData, Action<AvatarCharacterControl> createdAction)
        {
            // Staff characters are built under the stage's Character node, the same node that
            // CharacterStage returns.
            GameObject go = _avatarCamera.transform.Find("Character").gameObject;
            AvatarCharacterControl control = new AvatarCharacterControl.Builder()
                .Gender(requireData.Gender)
                .Name(requireData.UserId + "_user")
                .UserId(requireData.UserId)
                .CreatedAction(createdAction)
                .CaptureAction(null)
                .Build(go, true, true, AvatarLayer.PostProcessing);
            // Enqueued right away, before the created callback runs, so the queue also holds
            // characters that are still loading and Service's cache lookup can match them.
            _staffQueue.Enqueue(control);
        }

        /// <summary>
        /// 创建渲染贴图
        /// </summary>
        /// <param name="camera"></param>
        /// <param name="renderRect"></param>
        /// <returns></returns>
        private RenderTexture CreateTargetTexture(Camera camera, Transform renderRect = null)
        {
            // Both parameters are ignored; the texture is always screen sized with a 24-bit depth
            // buffer. Its name is what SetStage checks with Contains to decide whether the Avatar
            // stage needs a new texture.
            return new RenderTexture(Screen.width, Screen.height, 24) { name = "AvatarRenderTexture" };
        }
        #endregion

        /// <summary>
        /// 华丽分割线
        /// </summary>
        #region 出场相关

        /// <summary>
        /// 全部离场 包括自己
        /// </summary>
        public void AllLeave()
        {
            // MyActive with its defaults plays idle and then hides the own character, which is
            // kept, while staff are destroyed outright.
            MyActive();
            StaffLeave();
            StageTextRect.Hide();
        }

        /// <summary>
        /// 全部激活
        /// </summary>
        /// <param name="active"></param>
        public void AllActive(bool active = true)
        {
            // Shows or hides the own character, staff and action text together, playing idle on
            // both characters.
            MyActive(active);
            StaffActive(active);
            OnShowActionText(active);
        }

        /// <summary>
        /// 雇员激活并闲置动作
        /// </summary>
        /// <param name="active"></param>
        /// <param name="idle"></param>
        void StaffActive(bool active = true, bool idle = true)
        {
            // The queue is initialised at declaration and readonly, so in practice this only skips
            // work when it is empty.
            if (_staffQueue == null || _staffQueue.Count <= 0) return;
            foreach (var control in _staffQueue)
            {
                control.gameObject.SetActive(active);
                if (idle)
                {
                    // Idle is played even when hiding, so a character shown later starts from
                    // idle.
                    control.PlayIdle();
                }
            }
        }

        /// <summary>
        /// 雇员离开
        /// </summary>
        public void StaffLeave()
        {
            // Each staff object is destroyed and announced with its control, then the queue is
            // cleared. Object.Destroy takes effect at the end of the frame, so listeners still see
            // a live object.
            if (_staffQueue != null && _staffQueue.Count > 0)
            {
                foreach (var control in _staffQueue)
                {
                    Object.Destroy(control.transform.gameObject);
                    MsgMgr.SendMessage(UIEventID.AvatarCharacterDestory, control);
                }

                _staffQueue.Clear();
            }

            // Runs even when there was nothing to destroy.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 我的角色激活并闲置动作
        /// </summary>
        /// <param name="active"></param>
        /// <param name="idle"></param>
        public void MyActive(bool active = false, bool idle = true)
        {
            // Idle is started before the active flag is set, so the animation is reset whether the
            // character is being shown or hidden.
            if (_bossCharacter == null) return;
            if (idle)
            {
                _bossCharacter.PlayIdle();
            }

            _bossCharacter.transform.gameObject.SetActive(active);
        }

        public void MyJoin()
        {
            // Unlike MyActive this only shows the character and leaves the current animation
            // alone.
            if (_bossCharacter == null) return;
            _bossCharacter.transform.gameObject.SetActive(true);
        }


        /// <summary>
        /// 全部重播一次动作-无论是似有或是雇员
        /// </summary>
        public void AllReplay()
        {
            // Replays the own character and then every queued staff character, passing false to
            // each.
            if (_bossCharacter != null)
            {
                _bossCharacter.Replay(false);
            }

            if (_staffQueue != null && _staffQueue.Count > 0)
            {
                foreach (var control in _staffQueue)
                {
                    control.Replay(false);
                }
            }
        }

        /// <summary>
        /// 全部停止动作-无论是自己或是雇员
        /// </summary>
        public void AllStop()
        {
            // Stops the own character and then every queued staff character.
            if (_bossCharacter != null)
            {
                _bossCharacter.Stop();
            }

            if (_staffQueue != null && _staffQueue.Count > 0)
            {
                foreach (var control in _staffQueue)
                {
                    control.Stop();
                }
            }
        }
        #endregion

        /// <summary>
        /// 生成仅动作列表    用来做考表情界面上的
        /// </summary>
        /// <param name="dir">动作目录</param>
        /// <param name="genders">需要生成的角色</param>
        /// <param name="partList">角色装扮的信息</param>
        /// <param name="action">当这些角色都生成好了的回调</param>
        public void SetupCreateOnlyActionList(string dir, List<AvatarGender> genders, List<Dictionary<long, string>> partList = null,
            bool loop = true, Action<List<AvatarCharacterControl>> action = null,
            Action<int, int, AvatarCharacterControl> playCallback = null, Func<bool> interruptAction = null,
            string extra = null)
        {
            // ProduceHumanoidList calls this only after every requested character has generated
            // its parts; all playback setup below happens inside that callback.
            ProduceHumanoidList(genders, partList, humanoidList =>
            {
                // Nothing is shown or played when no characters were produced.
                if (humanoidList == null || humanoidList.Count <= 0)
                {
                    return;
                }

                // When the interrupt function returns true, the characters stay hidden, nothing
                // plays and action is not invoked.
                if (interruptAction != null && interruptAction.Invoke())
                {
                    return;
                }

                // The first male loads dir and returns an action object that later males reuse; B
                // does the same for females, so each gender loads the action once.
                AvatarActionObject actionObjectA = null;
                AvatarActionObject actionObjectB = null;
                // Counts finished plays across all characters. With three characters the first two
                // finishes raise it from 0 to 2; the third sees 2 == Count - 1, so everyone
                // replays together and it resets to 0.
                var count = 0;
                
                humanoidList.ForEach(humanoid =>
                {
                    // Characters arrive hidden from ProduceHumanoidList and are shown here just
                    // before their action starts.
                    humanoid.gameObject.SetActive(true);

                    if (humanoid.Gender == AvatarGender.Male)
                    {
                        if (actionObjectA == null)
                        {
                            // Plays are started without looping; the repeat comes from the
                            // synchronised Replay below rather than from each character looping on
                            // its own.
                            actionObjectA = humanoid.PlayAction(dir, false, (result, playCount, control) =>
                            {
                                if (result > 0)
                                {
                                    if (count < humanoidList.Count - 1)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                        humanoidList.ForEach(item =>{
                                            // Only the character whose finish completed the round
                                            // passes true to Replay; all the others pass false.
                                            item.Replay(control == item);
                                        });
                                        count = 0;
                                    }
                                }

                                // Forwarded for every result, including non-positive ones that do
                                // not advance the count.
                                playCallback?.Invoke(result, playCount, control);
                            }, extra);
                        }
                        else
                        {
                            // Reuses the male action object instead of loading dir again.
                            humanoid.PlayAction(actionObjectA, false, (result, playCount, control) =>
                            {
                                if (result > 0)
                                {
                                    if (count < humanoidList.Count - 1)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                        humanoidList.ForEach(item =>
                                        {
                                            item.Replay(control == item);
                                        });
                                        count = 0;
                                    }
                                }

                                playCallback?.Invoke(result, playCount, control);
                            }, extra);
                        }
                    }
                    else
                    {
                        if (actionObjectB == null)
                        {
                            // Female counterpart of the male branch: the first female loads dir
                            // and keeps the object for later females.
                            actionObjectB = humanoid.PlayAction(dir, false, (result, playCount, control) =>
                            {
                                if (result > 0)
                                {
                                    if (count < humanoidList.Count - 1)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                            humanoidList.ForEach(item =>
                                            {
                                                item.Replay(control == item);
                                            });
                                        count = 0;
                                    }
                                }

                                playCallback?.Invoke(result, playCount, control);
                            }, extra);
                        }
                        else
                        {
                            // Later females reuse the object loaded by the first female.
                            humanoid.PlayAction(actionObjectB, false, (result, playCount, control) =>
                            {
                                if (result > 0)
                                {
                                    if (count < humanoidList.Count - 1)
                                    {
                                        count++;
                                    }
                                    else
                                    {
                                            humanoidList.ForEach(item =>
                                            {
                                                item.Replay(control == item);
                                            });
                                        count = 0;
                                    }
                                }

                                playCallback?.Invoke(result, playCount, control);
                            }, extra);
                        }
                    }
                });

                // Invoked right after the plays are started, not when they finish.
                action?.Invoke(humanoidList);
            });
        }

        /// <summary>
        /// 设置消息文本
        /// </summary>
        /// <param name="actionText"></param>
        /// <returns></returns>
        public AvCharacterCompany SetupText(string actionText)
        {
            // Returns this so the call can be chained with SetupStage or SetStage.
            var acTextStage = StageText;
            if (acTextStage != null)
            {
                acTextStage.text = actionText;
            }

            return this;
        }

        /// <summary>
        /// 设置表演舞台
        /// </summary>
        /// <param name="stageType"></param>
        /// <param name="rect"></param>
        /// <param name="actionType"></param>
        /// <param name="gender"></param>
        /// <returns></returns>
        public AvCharacterCompany SetupStage(StageType stageType = StageType.None, Transform rect = null,
            int actionType = 1, AvatarGender gender = AvatarGender.Female)
        {
            //简单的来说 我们的角色站在FindShowStage下面的Character上
            ActiveShowStage();

            // Hides staff (playing idle) and the own character so nothing from the previous stage
            // shows while the new one is being set up.
            StaffActive(false);

            if (_bossCharacter != null)
            {
                _bossCharacter.transform.gameObject.SetActive(false);
            }

            StageTextRect.Hide();

            // Swipe is always off on this path, and actionType defaults to 1 here but to 0 in
            // SetStage.
            return SetStage(stageType, rect, false, actionType, gender);
        }

        /// <summary>
        /// 我的角色播放单个动作
        /// </summary>
        /// <param name="isMy"></param>
        /// <param name="dir"></param>
        /// <param name="requireData"></param>
        /// <param name="callback"></param>
        /// <param name="loop"></param>
        /// <param name="actionClipAction"></param>
        public void SetupDance(bool isMy, string dir, AvatarRequireData requireData, Func<AvatarCharacterControl, bool> callback = null,
            bool loop = false, Action<int, int, AvatarCharacterControl> actionClipAction = null, string extra = null, bool frameMode = false, StageType stageType = StageType.Message)
        {
            // Service either reuses an existing character or builds one, calling back here when it
            // is ready.
            Service(isMy, requireData, control =>
                {
                    // Kept hidden until its parts are on, so an unfinished character is never
                    // seen.
                    control.gameObject.SetActive(false);
                    // Without parts the character is shown and played at once, the callback runs
                    // afterwards with its return value ignored, and the stage type is not checked.
                    if (requireData.PartList == null || requireData.PartList.Count <= 0)
                    {
                        control.gameObject.SetActive(true);
                        if (frameMode)
                        {
                            control.PlayActionByFrame(dir, extra);
                        }
                        else
                        {
                            control.PlayAction(dir, loop, actionClipAction, extra);
                        }
                        callback?.Invoke(control);
                        return;
                    }
                    // With parts, playback waits for GeneratePart to finish; by then the stage may
                    // have changed.
                    control.GeneratePart(requireData.PartList, characterControl =>
                    {
                        // A callback that returns true cancels playback and leaves the character
                        // hidden.
                        if (callback != null && (callback.Invoke(control))) return;
                        
                        // Example: started for Message, but the user switched to Avatar before
                        // parts loaded; _lastStageType is now Avatar, so the character stays
                        // hidden and nothing plays.
                        if (_lastStageType != stageType) return;
                        // Shows the control handed to the GeneratePart callback, while the action
                        // plays on the control from Service.
                        characterControl.gameObject.SetActive(true);
                        
                        if (frameMode)
                        {
                            control.PlayActionByFrame(dir, extra);
                        }
                        else
                        {
                            control.PlayAction(dir, loop, actionClipAction, extra);
                        }
                    }, replaceLast: false, ifInvoke: true, layer: AvatarLayer.PostProcessing);

                },
                true);
        }

        /// <summary>
        /// 走合一
        /// </summary>
        /// <param name="firstData"></param>
        /// <param name="secondData"></param>
        /// <param name="loop"></param>
        /// <param name="func"></param>
        public void StepDoubleDance(string animDir, AvatarRequireData firstData, AvatarRequireData secondData, bool loop = false,
            Func<List<AvatarCharacterControl>, bool> func = null, Action<int, AvatarCharacterControl, AvatarCharacterControl> action = null,
            string extra = null, bool frameMode = false, StageType stageType = StageType.Message, bool notMy = false)
        {
            // InternalDoubleDance fills this list in creation order: the first character, then the
            // second.
            var charList = new List<AvatarCharacterControl>();
            InternalDoubleDance(true, firstData, secondData, charList, list =>
            {
                // Nothing plays unless both characters were created.
                if (charList.Count < 2) return;
                // Index 0 came from firstData; it is the own character unless notMy is set.
                var boss = charList[0];
                var control = charList[1];

                // The caller may cancel by returning true; both characters then stay hidden.
                if (func != null && (func.Invoke(list)))
                {
                    return;
                }

                // Skipped when the stage changed while the characters were loading, the same guard
                // as in SetupDance.
                if (boss != null && control != null && (_lastStageType == stageType))
                {
                    boss.gameObject.SetActive(true);
                    control.gameObject.SetActive(true);

                    if (frameMode)
                    {
                        // 播放新规定的动画(帧数固定动画)
                        AvatarActionImpl.PlayActionByFrame(animDir, boss, control, extra);
                    }
                    else
                    {
                        // notMy is passed on to the two-character player as well as to character
                        // creation.
                        AvatarActionImpl.PlayAction(animDir, boss, control, loop, action, extra, notMy);
                    }
                }
            },notMy);
        }

        /// <summary>
        /// 内部实现的双人走合
        /// </summary>
        /// <param name="isMy"></param>
        /// <param name="firstData"></param>
        /// <param name="secondData"></param>
        /// <param name="charList"></param>
        /// <param name="delegate"></param>
        void InternalDoubleDance(bool isMy, AvatarRequireData firstData, AvatarRequireData secondData,
            List<AvatarCharacterControl> charList, Action<List<AvatarCharacterControl>> @delegate = null, bool notMy = false)
        {
            // notMy inverts the own-or-staff choice. Without it the first call builds the own
            // character from firstData and the recursive call builds a staff character from
            // secondData; with it the roles swap.
            Service(notMy ? !isMy: isMy, firstData, control =>
                {
                    // Hidden while loading; StepDoubleDance shows both once they are ready.
                    control.gameObject.SetActive(false);
                    // Only a null PartList skips GeneratePart; an empty list still goes through
                    // it.
                    if (firstData.PartList != null)
                    {
                        control.GeneratePart(firstData.PartList, control2 =>
                        {
                            // Added only after its parts finish, so the second character is not
                            // requested until the first is complete.
                            charList.Add(control);
                            if (!isMy)
                            {
                                // The second call (isMy false) ends the chain by handing the list
                                // of two to the delegate.
                                @delegate?.InvokeGracefully(charList);
                            }
                            else
                                InternalDoubleDance(false, secondData, firstData, charList, @delegate, notMy);
                            
                        }, replaceLast: false, ifInvoke: false, layer:AvatarLayer.PostProcessing);
                    }
                    else
                    {
                        // No parts to wait for, so the character is added and the chain continues
                        // at once.
                        charList.Add(control);
                        if (!isMy)
                        {
                            @delegate?.InvokeGracefully(charList);
                        }
                        else
                            InternalDoubleDance(false, secondData, firstData, charList, @delegate, notMy);
                    }

                },
                true);
        }

        #region 角色调用服务

        /// <summary>
        /// 找到展示用的舞台
        /// </summary>
        /// <returns></returns>
        public Transform FindShowStage()
        {
            // Every stage lookup goes through this, so it depends on _avatarCamera having been set
            // in the constructor.
            return _avatarCamera.transform;
        }

        /// <summary>
        /// 隐藏自定装扮展示舞台
        /// </summary>
        public void ActiveShowStage(bool active = true)
        {
            // SetActive is only called when the state actually changes.
            Transform showStage = FindShowStage();
            if (showStage != null && showStage.gameObject.activeSelf != active)
            {
                showStage.gameObject.SetActive(active);
            }
            
            // Post-processing is also disabled on hide; showing the stage does not turn it back
            // on.
            if (!active)
            {
                ActivePostProcess(false);
            }
        }

        /// <summary>
        /// 更换渲染RawImage 贴图
        /// </summary>
        /// <param name="rt"></param>
        public void ChangeCameraRenderTexture(RenderTexture rt)
        {
            // Targets the first active Camera found under the stage, which is not necessarily the
            // Capture camera.
            _avatarCamera.GetComponentInChildren<Camera>().targetTexture = rt;
        }

        /// <summary>
        /// 创建服务
        /// </summary>
        /// <param name="isMy">是否为我的角色</param>
        /// <param name="requirement">原料</param>
        /// <param name="createdDelegate">创建完成之后的回调</param>
        /// <param name="imperfect">创建出来的角色是否是不完美的</param>
        public void Service(bool isMy, AvatarRequireData requirement,
            Action<AvatarCharacterControl> createdDelegate = null, bool imperfect = true)
        {
            // Every Service call resets the stage's rotation, undoing any swipe rotation left from
            // before.
            Transform stage = CharacterStage;
            if (stage)
            {
                stage.localRotation = Quaternion.identity;
            }
            
            // Other users' characters go through the list overload and its staff cache.
            if (!isMy)
            {
                Service(new List<AvatarRequireData>() { requirement }, createdDelegate);
                return;
            }

            // The own character is recognised by its object name "My" under the Character node.
            Transform transform = stage.Find("My");
            if (transform == null)
            {
                // Only the own character gets the capture and action-text callbacks wired to this
                // class.
                _bossCharacter = new AvatarCharacterControl.Builder()
                    .Gender(requirement.Gender)
                    .Name("My")
                    .UserId(requirement.UserId)
                    .CreatedAction(createdDelegate)
                    .CaptureAction(OnCaptureCharacterDance)
                    .AcTextAction(OnShowActionText)
                    .Build(stage.gameObject, true, imperfect, AvatarLayer.PostProcessing);
            }
            else
            {
                // Reuse path: an existing "My" object is kept when the gender matches.
                _bossCharacter = transform.GetComponent<AvatarCharacterControl>();
                // A gender change needs a different model, so the old one is removed and rebuilt.
                if (_bossCharacter.Gender != requirement.Gender)
                {
                    // DestroyImmediate rather than Destroy, so the old "My" object is gone before
                    // the new one with the same name is built in this frame.
                    Object.DestroyImmediate(transform.gameObject);
                    _bossCharacter = new AvatarCharacterControl.Builder()
                        .Gender(requirement.Gender)
                        .UserId(requirement.UserId)
                        .Name("My")
                        .CreatedAction(createdDelegate)
                        .CaptureAction(OnCaptureCharacterDance)
                        .AcTextAction(OnShowActionText)
                        .Build(stage.gameObject, true, imperfect, AvatarLayer.PostProcessing);
                }
                else
                {
                    // Same gender: shown and returned synchronously. Its parts are not regenerated
                    // here, and a different UserId with the same gender still reuses it.
                    _bossCharacter.transform.gameObject.SetActive(true);

                    createdDelegate?.Invoke(_bossCharacter);
                }
            }
        }

        /// <summary>
        /// A staff request is served from the queue when a character with the same Gender and
        /// UserId exists; otherwise a new one is recruited.
        /// </summary>
        void Service(List<AvatarRequireData> requirementList, Action<AvatarCharacterControl> createdDelegate)
        {
            List<AvatarRequireData> requirementList2 = new List<AvatarRequireData>();
            foreach (var data in requirementList)
            {
                var exist = false;
                foreach (var control in _staffQueue)
                {
                    if (data.Gender == control.Gender && data.UserId == control.UserId)
                    {
                        NorrovelDebug.InfoLightblue("Cache Model：" + control.UserId);
                        // A cached character triggers the callback immediately, while new ones
                        // call back later through Recruitment.
                        createdDelegate?.InvokeGracefully(control);
                        exist = true;
                        break;
                    }
                }

                if (!exist)
                {
                    // Two identical entries in one list both miss the cache, because nothing is
                    // enqueued until the recruit loop below.
                    requirementList2.Add(data);
                }
            }

            if (requirementList2.Count <= 0) return;
            foreach (var requireData in requirementList2)
            {
                NorrovelDebug.InfoLightblue("Create Model：" + requireData.UserId);
                Recruitment(requireData, createdDelegate);
            }
        }
        #endregion

        /// <summary>
        /// 华丽分割线
        /// </summary>
        #region 角色表演区

        /// <summary>
        /// 制造人形列表
        /// </summary>
        /// <param name="requirementList"></param>
        /// <returns></returns>
        void ProduceHumanoidList(List<AvatarGender> requirementList, List<Dictionary<long, string>> partList,
            Action<List<AvatarCharacterControl>> action)
        {
            var humanoidList = new List<AvatarCharacterControl>();
            // Stops at the shorter of the two lists. If partList is shorter than genders, the
            // count below never reaches requirementList.Count, so the callback never fires. A null
            // partList creates the characters without parts.
            for (var i = 0; i < requirementList.Count && (partList == null || i < partList.Count); i++)
            {
                // Copied so each closure reads its own partList entry instead of the loop
                // variable.
                var index = i;
                // Each character is requested from its gender alone; no UserId is set on this
                // data.
                Recruitment(new AvatarRequireData(requirementList[i]), control =>
                {
                    // Kept hidden; SetupCreateOnlyActionList shows them once all are ready.
                    control.gameObject.SetActive(false);
                    // A null partList passes null parts to every character.
                    control.GeneratePart(partList?[index], humanoid =>
                    {
                        // Filled in the order GeneratePart finishes, not in the order of the
                        // genders list.
                        humanoidList.Add(control);
                        // The callback fires once, when the last character finishes; at that point
                        // the list count equals the requested count.
                        if (humanoidList.Count >= requirementList.Count)
                        {
                            action(humanoidList);
                        }
                    }, replaceLast: false, ifInvoke: false, layer: AvatarLayer.PostProcessing);
                });
            }
        }
        #endregion

        /// <summary>
        /// 华丽分割线
        /// </summary>
        #region 活动

        /// <summary>
        /// 显示动作字样
        /// </summary>
        /// <param name="show"></param>
        void OnShowActionText(bool show)
        {
            // Wired into the own character by Service and into others through
            // AddCharActionTextAction.
            if (show)
            {
                StageTextRect.Show();
            }
            else
            {
                StageTextRect.Hide();
            }
        }

        /// <summary>
        /// 添加角色动作捕捉事件
        /// </summary>
        /// <param name="control"></param>
        public void AddCharCaptureAction(AvatarCharacterControl control)
        {
            // Gives a character created elsewhere the same capture handler that Service wires into
            // the own character.
            if (control == null) return;
            control.CaptureAction = OnCaptureCharacterDance;
        }

        /// <summary>
        /// 添加角色动作字样开关事件
        /// </summary>
        /// <param name="control"></param>
        public void AddCharActionTextAction(AvatarCharacterControl control)
        {
            // Gives a character created elsewhere the same action-text handler that Service wires
            // into the own character.
            if (control == null) return;
            control.AcTextAction = OnShowActionText;
        }

        /// <summary>
        /// 截取动作
        /// </summary>
        /// <param name="extra"></param>
        void OnCaptureCharacterDance(string extra)
        {
            // Capture only runs for a non-empty key, on the Message stage, and when no capture
            // file for that key exists yet.
            if (StringExtention.IsNullOrEmpty(extra)) return;

            if (_lastStageType != StageType.Message) return;
            if (AssetStorageHelper.AnimCaptureFileExist(extra))
            {
                return;
            }
            var fc = FindShowStage().Find("Camera").GetComponent<Camera>();
            // The background is switched to its gray tint for the shot and back to white at the
            // end.
            SetBg(true, true);
            if (fc == null) return;

            var mat = ResLoader.Load<Material>("Shader/Avatar/RenderTextureMat");
            // A 400 by 400 pixel rectangle starting at the camera's origin corner is captured.
            var capture = 400;
            var texture2D = CameraExtension.CaptureCamera2(fc,
                new Rect(0, 0, capture, capture), mat);
            SetBg(true);
            // Crop stores the image under the extra key and returns its path, which is sent out
            // together with the key and the texture.
            string path = AvatarCaptureUtility.Crop(texture2D, extra);
            NorrovelDebug.InfoGreen("截图地址：" + path);
            MsgMgr.SendMessage(UIEventID.AvatarIMCapture, extra, path, texture2D);
        }
        #endregion

        #region pinch

        /// <summary>
        /// 规定角色枢纽
        /// 规定的枢纽位置是-规定角色身高的一半
        /// </summary>
        /// <param name="acc"></param>
        void SetRoleScalePivot1(AvatarCharacterControl acc)
        {
            // Example for a male: the character's local y becomes -1.55 and its parent's local y
            // becomes 1.55. The feet stay where they were relative to the grandparent, but scaling
            // the parent now pivots 1.55 above the feet.
            if (acc != null)
            {
                //根据角色生成这个枢纽点
                float charPivot = acc.Gender == AvatarGender.Male ? MaleePivot : FemaleePivot;
                // Only y is changed; x and z of both transforms are kept.
                var ed = acc.transform.localPosition;
                ed.y = -charPivot;
                acc.transform.localPosition = ed; //角色y轴调整到负的枢纽点
                var edd = acc.transform.parent.localPosition;
                edd.y = charPivot;
                acc.transform.parent.localPosition = edd; //角色的父亲节点调整到正的枢纽点
            }
        }

        /// <summary>
        /// 活动
        /// </summary>
        public void EnablePinch()
        {
            // Uses the first character found under the Character node; with none there, pinch is
            // not enabled at all.
            var control = PinchMoveControl.GetComponentInChildren<AvatarCharacterControl>();

            if (control != null)
            {
                SetRoleScalePivot1(control);
                PinchMoveControl.EnablePinch();
            }
        }

        /// <summary>
        /// Same as EnablePinch, but hands the limit on to the pinch control.
        /// </summary>
        public void EnablePinch(Vector2 limit)
        {
            var control = PinchMoveControl.GetComponentInChildren<AvatarCharacterControl>();

            if (control != null)
            {
                SetRoleScalePivot1(control);
                PinchMoveControl.EnablePinch(limit);
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void DisablePinch()
        {
            // Undoes SetRoleScalePivot1 and any pinch: the character goes back to local zero and
            // the stage to zero position and unit scale. Rotation is left as it is.
            var control = PinchMoveControl.GetComponentInChildren<AvatarCharacterControl>();
            if (control != null)
            {
                control.transform.localPosition = Vector3.zero;
            }

            CharacterStage.localPosition = Vector3.zero;
            CharacterStage.localScale = Vector3.one;
            PinchMoveControl.DisablePinch();
        }
        #endregion

        #region 相机调用

        /// <summary>
        /// 当前舞台中的相机的Transform
        /// </summary>
        public Transform FindCameraTransform => FindShowStage().Find("Camera");

        /// <summary>
        /// 当前舞台中的相机
        /// </summary>
        public Camera FindCamera => FindCameraTransform.GetComponent<Camera>();

        /// <summary>
        /// 查找截图相机
        /// </summary>
        /// <param name="gender">性别</param>
        /// <param name="isHalf">截取半身</param>
        public Camera FindCaptureCamera(bool active=true, bool isHalf = false, GenderType gender = GenderType.Girl)
        {
            // Cached after the first lookup of the Capture child.
            if (_captureCamera == null)
            {
                _captureCamera = FindShowStage().Find("Capture").GetComponent<Camera>();
            }

            // Only toggled when the state differs.
            if (_captureCamera.gameObject.activeSelf != active)
            {
                _captureCamera.gameObject.SetActive(active);
            }
            // Half-body shots borrow the main camera's field of view; full-body shots use a fixed
            // 28 degrees.
            if (isHalf)
            {
                if (gender == GenderType.Boy)
                {
                    _captureCamera.transform.localPosition = new Vector3(0f, 1.463f, 2.36f);
                    _captureCamera.transform.localRotation = Quaternion.Euler(0f, 180, 0f);
                    _captureCamera.fieldOfView = FindCamera.fieldOfView;
                    _captureCamera.farClipPlane = 100;
                    _captureCamera.nearClipPlane = 0.3f;
                }
                else
                {
                    _captureCamera.transform.localPosition = new Vector3(0f, 1.3354f, 2.222f);
                    _captureCamera.transform.localRotation = Quaternion.Euler(0f, 180, 0f);
                    _captureCamera.fieldOfView = FindCamera.fieldOfView;
                    _captureCamera.farClipPlane = 100;
                    _captureCamera.nearClipPlane = 0.3f;
                }
            }
            else
            {
                //全身的都一样
                if (gender == GenderType.Boy)
                {
                    _captureCamera.transform.localPosition = new Vector3(0, 1.090f, 4.5f);
                    _captureCamera.transform.localRotation = Quaternion.Euler(3.24f, 180, 0);
                    _captureCamera.fieldOfView = 28;
                    _captureCamera.farClipPlane = 100;
                    _captureCamera.nearClipPlane = 1f;
                }
                else
                {
                    _captureCamera.transform.localPosition = new Vector3(0, 1f, 4.1f);
                    _captureCamera.transform.localRotation = Quaternion.Euler(3.24f, 180, 0);
                    _captureCamera.fieldOfView = 28;
                    _captureCamera.farClipPlane = 100;
                    _captureCamera.nearClipPlane = 1f;
                }
            }

            // Placement above is absolute on each call, so this rotation does not stack. Example:
            // a stage yaw of 30 degrees orbits the camera 30 degrees around the stage's vertical
            // axis so it still faces the character after a swipe.
            Transform trans = CharacterStage;
            var angleY = trans.eulerAngles.y;
            _captureCamera.transform.RotateAround(trans.position, Vector3.up, angleY);
            _lastCaptureAngleY = angleY;
            return _captureCamera;
        }
        #endregion

        public void ResetCameraRect()
        {
            
        }
        #region 相机设置

        /// <summary>
        /// 滑动功能还能不能用
        /// </summary>
        /// <param name="enabled"></param>
        public void EnableSwipe(bool enabled = true)
        {
            // EasyTouch's QuickSwipe on the Character node; a node without it makes this a no-op.
            QuickSwipe quickSwipe = CharacterStage.GetComponent<QuickSwipe>();
            if (quickSwipe == null) return;
            quickSwipe.enabled = enabled;
        }
        #endregion

        #region 相机动画

        /// <summary>
        /// With no character given, the first one under the Character node is used.
        /// </summary>
        public void StartCaptureCameraAnimClip(AvatarCharacterControl characterController = null, bool resetTrans = false)
        {
            if (characterController == null)
            {
                characterController = PinchMoveControl.GetComponentInChildren<AvatarCharacterControl>();
            }
            // resetTrans also undoes the pinch offsets before the animator change, in the same way
            // DisablePinch does.
            if (resetTrans)
            {
                if (characterController != null)
                {
                    characterController.transform.localPosition = Vector3.zero;
                }

                CharacterStage.localPosition = Vector3.zero;
                CharacterStage.localScale = Vector3.one;
                SetBodyAnimator(2, characterController); //1发光身体idle 2素模idle
            }
            else
            {
                SetBodyAnimator(2, characterController); //1发光身体idle 2素模idle
            }
        }

        public void StopCaptureCameraAnimClip(AvatarCharacterControl characterController = null)
        {
            // Sets the body animator's action back to 0.
            SetBodyAnimator(0, characterController); //1发光身体idle 2素模idle
        }

        /// <summary>
        /// 设置身体动画模式
        /// </summary>
        /// <param name="action"></param>
        /// <param name="characterController"></param>
        void SetBodyAnimator(int action, AvatarCharacterControl characterController = null)
        {
            // Falls back to the own character; with neither, nothing happens.
            characterController = characterController ?? _bossCharacter;

            if (characterController == null) return;
            // Passing true also finds an Animator on an inactive child.
            Animator animator = characterController.GetComponentInChildren<Animator>(true);
            animator.SetInteger("action", action); // 1发光身体idle 2素模idle  
            // The animator is enabled in case it had been switched off.
            animator.enabled = true;
        }
        #endregion

        #region 保留以前的转换状态

        /// <summary>
        /// 全身到大头转换
        /// </summary>
        public void A2B()
        {
            // The FOV multiplier grows with taller screens: 1080x1920 gives 1920*9/(1080*16) =
            // 1.0, while 1080x2340 gives about 1.22.
            SetCamera("TeXie", 1f, Screen.height * 9f / (Screen.width * 16f));
            SetBodyAnimator(1);
        }

        /// <summary>
        /// 大头到全身转换
        /// </summary>
        public void B2A()
        {
            // Tweens to the full-body config over one second with an unscaled FOV.
            SetCamera("QuanShen", fov:1);
            SetBodyAnimator(0);
        }
        #endregion

        #region 表演区背景切换

        void SetCamera(string cameraName, float duration = 1f,float fov=1)
        {
            Transform showStage = FindShowStage();
            // Uses the first active camera under the stage, the same one SetStage renders from.
            Camera camera = showStage.GetComponentInChildren<Camera>();
            // The config prefab is loaded once and kept for SetCamera and UpdateCameraConfig.
            if (_cameraConfig == null)
            {
                _cameraConfig = ResLoader.Load<GameObject>("Prefab/Avatar/Camera/AvatarConfig");
            }

            if (_cameraConfig == null)
            {
                return;
            }

            // Enum ToString gives the member name, so with _cameraClipType Man and "QuanShen" the
            // child looked up is "Man_QuanShen". A missing child leaves the camera untouched.
            var configTransform = _cameraConfig.transform.Find(_cameraClipType.ToString() + "_" + cameraName);
            if(configTransform == null) return;
            // Position, rotation and FOV are tweened with DOTween over duration; clip planes and
            // HDR below switch at once. A duration of 0 from ResolveAvatarCameraAnimator makes
            // this a snap.
            camera.transform.DOMove(configTransform.position, duration);
            camera.transform.DORotate(configTransform.eulerAngles, duration);
            var config = configTransform.GetComponent<Camera>();
            DOTween.To(() => { return camera.fieldOfView; }, x => { camera.fieldOfView = x; },
                config.fieldOfView * fov, duration);
            camera.farClipPlane = config.farClipPlane;
            camera.nearClipPlane = config.nearClipPlane;
            camera.allowHDR = config.allowHDR;
            if (_postProcessVolume == null)
            {
                _postProcessVolume = camera.GetComponent<PostProcessVolume>();
            }
            if (_postProcessVolume != null)
            {
                PostProcessVolume volume = configTransform.GetComponent<PostProcessVolume>();
                // A config with an enabled volume lends its shared profile; otherwise
                // post-processing is turned off.
                if (volume != null && volume.enabled)
                {
                    _postProcessVolume.profile = volume.sharedProfile;
                    _postProcessVolume.enabled = true;
                }
                else
                {
                    _postProcessVolume.enabled = false;
                }
            }
        }

        public void ActivePostProcess(bool active)
        {
            if (_postProcessVolume == null)
            {
                // Passing true lets the camera be found even while it is inactive.
                var camera = FindShowStage().GetComponentInChildren<Camera>(true);
                _postProcessVolume = camera.GetComponent<PostProcessVolume>();
            }

            _postProcessVolume.enabled = active;
        }

        //更新相机的Transform
        public void UpdateCameraConfig(Transform cameraRect, Camera camera, AvatarGender gender, int type)
        {
            if (_cameraConfig == null)
            {
                _cameraConfig = ResLoader.Load<GameObject>("Prefab/Avatar/Camera/AvatarConfig");
            }

            if (_cameraConfig == null)
            {
                return;
            }

            // Child names join the gender's enum name with the type, e.g. Female and 1 give
            // "Female1".
            Transform config = _cameraConfig.transform.Find(gender  + type.ToString());
            if (config == null)
            {
                return;
            }

            // Unlike SetCamera this copies local values directly, with no tween.
            cameraRect.transform.localPosition = config.localPosition;
            cameraRect.transform.localRotation = config.localRotation;
            var config2 = config.GetComponent<Camera>();
            camera.fieldOfView = config2.fieldOfView;
            camera.farClipPlane = config2.farClipPlane;
            camera.nearClipPlane = config2.nearClipPlane;
            camera.allowHDR = config2.allowHDR;

            // Resetting to None makes the next ResolveAvatarCameraAnimator see a change for either
            // gender and apply the full-body config again.
            if (_cameraClipType != CameraClipType.None)
            {
                _cameraClipType = CameraClipType.None;
            }
            // Positioned from the config camera's FOV, which was just copied to the stage camera.
            SetStageTextPosition(config2);

        }

        public void SetStageTextPosition(Camera camera)
        {
            // The FOV must equal a table entry exactly; with no match the text keeps its position,
            // and if several entries match, the last one wins.
            for (int i = 0; i < ActionCameraFV.Fv.Length; i++)
            {
                if (ActionCameraFV.Fv[i] == camera.fieldOfView)
                {
                    //加个距离判断
                    if (Util.getStringCount(StageText.text) > 12)
                    {
                        //长动作
                        StageText.rectTransform().localPosition = ActionCameraFV.longActionTextPositon[i];
                    }
                    else
                    {
                        StageText.rectTransform().localPosition = ActionCameraFV.shortActionTextPositon[i];
                    }
                    
                }
            }
        }

        public void SetBg(bool active, bool gray = false)
        {
            if (_bg == null)
            {
                // Cached after the first lookup of Camera/Bg.
                _bg = FindShowStage().Find("Camera/Bg").GetComponent<MeshRenderer>();
            }

            _bg.gameObject.SetActive(active);
            if (gray)
            {
                // Accessing renderer.material gives this renderer its own material instance, so
                // the tint does not change the shared asset.
                _bg.material.color = new Color(0.96862745f, 0.96862745f, 0.96862745f);
            }
            else
            {
                _bg.material.color = Color.white;
            }
        }
        #endregion

        #region 舞台切换

        /// <summary>
        /// 舞台到各种区域
        /// </summary>
        /// <param name="stageType"></param>
        /// <param name="renderRect"></param>
        /// <param name="swipe"></param>
        public AvCharacterCompany SetStage(StageType stageType = StageType.None, Transform renderRect = null, bool swipe = false, int actionType = 0, AvatarGender gender=AvatarGender.Female)
        {
            // The type is recorded before any texture or camera change so callbacks already
            // running see the new stage.
            ActiveShowStage();
            Transform stage = FindShowStage();
            Camera camera= stage.GetComponentInChildren<Camera>();
            Transform cameraRect = stage.Find("Camera");
            _lastRenderRectStage = renderRect;
            _lastStageType = stageType;
            Transform captureRect = stage.Find("Capture");
            Camera captureCamera = captureRect.GetComponent<Camera>();
            EnableSwipe(swipe);
   
            // A new texture is only made when none exists or when the current one's name does not
            // match the target stage. Switching Avatar to Avatar keeps it, and Preview, Music,
            // Game or None never replace an existing texture.
            var textrue = camera.targetTexture;

            //从相机主舞台到自己有质感的渲染图
            var a2SelfAvatarTexture =
                (stageType == StageType.Avatar) && (textrue != null) && !textrue.name.Contains("AvatarRenderTexture");
             
            //从相机主舞台到小助手
            var a2AssTexture =
                (stageType == StageType.Message) && (textrue != null) && !textrue.name.Contains("ChatRenderTexture");
            
            //从相机主舞台到动作预派发
            var a2ActionPreViewTexture =
                (stageType == StageType.ActionPreview) && (textrue != null) && !textrue.name.Contains("ActionPreviewRenderTexture");

            if (textrue == null)
            {
                var targetTexture = CreateTargetTexture(camera,renderRect);
                camera.targetTexture = targetTexture;
              
            }
            else if (a2SelfAvatarTexture)
            {
                // Release frees the old texture's GPU memory before the camera switches to a new
                // full-screen texture.
                textrue.Release();
                var avatarTexture = CreateTargetTexture(camera,renderRect);
                camera.targetTexture = avatarTexture;
            }
            else if (a2AssTexture)
            {
                // Message without a render rect keeps the old texture.
                if (renderRect != null)
                {
                    textrue.Release(); 
                    // Sized to the RawImage's rect with truncation, e.g. 750.6 wide becomes 750.
                    var pp4 = (renderRect as RectTransform).rect;
                    var chatTexture = new RenderTexture((int) pp4.width, (int) pp4.height, 24);
                    chatTexture.name = "ChatRenderTexture";

                    camera.targetTexture = chatTexture;
                }
            }
            else if (a2ActionPreViewTexture)
            {
                textrue.Release(); 
                // This path expects renderRect to be a RectTransform.
                var pp4 = (renderRect as RectTransform).rect;
                var cPreViewTexture = new RenderTexture((int) pp4.width, (int) pp4.height, 24);
                cPreViewTexture.name = "ActionPreviewRenderTexture";

                camera.targetTexture = cPreViewTexture;
            }

            if (renderRect != null)
            {
                // The RawImage shows whatever the camera now renders to, new or kept.
                renderRect.GetComponent<RawImage>().texture = camera.targetTexture;
            }

            // Without an Animator on the camera, the method returns here and the camera config,
            // background and text settings below are skipped.
            Animator animator = camera.GetComponent<Animator>();  //3d空间内的素材
            if (animator == null) return this;
            if (stageType == StageType.Preview || stageType == StageType.Avatar || stageType == StageType.Music ||
                stageType == StageType.Game)
            {
                // These four stage types take their camera from the gender-and-type config, not
                // from the clip-type config.
                UpdateCameraConfig(cameraRect, camera, gender, actionType);
                
                if(stageType != StageType.Game)
                    SetBg(true);
                else
                {
                    SetBg(false);
                }
                StageBackground.gameObject.SetActive(false);
                camera.allowHDR = false;
                StageText.fontSize = 56;
                // The text node follows the FOV. At FOV 20 the offset is 0, giving (0, 0, 2.92);
                // at FOV 25 the offset is -5, giving y = 0.16925 and z = 4.08925.
                var fov = 20 - camera.fieldOfView;

                // Text sits at Camera/ActionText/Canvas/Text, so this moves the ActionText node.
                StageText.transform.parent.parent.localPosition = new Vector3(0,(0 - fov) * 0.03385f,2.92f - fov * 0.23385f);
               
            }
            else
            {
                SetBg(false);
                // Message, ActionPreview, None and other types snap the camera to the gender's
                // full-body clip config instead.
                ResolveAvatarCameraAnimator(animator, gender);
                StageBackground.gameObject.SetActive(true);
                camera.allowHDR = true;
                StageTextRect.Hide();
                captureRect.transform.localPosition = new Vector3(-0.045f, 1.53f, 5.89f);
                captureRect.transform.localRotation = Quaternion.Euler(10f, 180, 0);
                // The capture camera is placed at a fixed spot with its FOV chosen by gender.
                captureCamera.fieldOfView = gender == AvatarGender.Male ? 24 : 26.5f;
            }

            return this;
        }
        float _lastCaptureAngleY;
        MeshRenderer _bg;
        /// <summary>
        /// Selects which config prefix SetCamera reads; UpdateCameraConfig sets it back to None.
        /// </summary>
        CameraClipType _cameraClipType;

        private GameObject _cameraConfig;
        void ResolveAvatarCameraAnimator(Animator animator, AvatarGender gender)
        {
            // Only Man or Woman is chosen here, so a repeat call for the same gender does nothing
            // until UpdateCameraConfig resets the type.
            var index = gender == AvatarGender.Male ? (int) CameraClipType.Man : (int) CameraClipType.Woman;
            if (_cameraClipType != (CameraClipType) (index))
            {
                _cameraClipType = (CameraClipType) index;
                // Duration 0 makes the full-body camera change immediate.
                SetCamera("QuanShen",0);
            }
        }
        #endregion
    }
}
