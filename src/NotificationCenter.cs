/*
 * Polls every five seconds, once the home screen is initialized and, outside the macOS editor, the
 * NIM session is logged in. On each poll it tries to show, in this order, a stored planet sign, a
 * cached top-bar notification and a cached full-screen notification, and stops at the first one
 * that is shown. Notifications come from IMCacheModel, are attached to the current UIPanel and are
 * removed from the cache only once shown. The planet sign stays in _planetSign and is retried on
 * every poll until it passes the BaseModel state checks or ClearPlanetSign drops it. A separate
 * handler chain, app upgrade first, is run by HandleNotice.
 */
using DG.Tweening;

using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using XLua;

using Object = UnityEngine.Object;

public class NotificationCenter : MonoSingleton<NotificationCenter> {
        /// <summary>
        /// Defaults to true; Start sets it to false only in the macOS editor, where Timer then
        /// waits for hasInitHome alone and ignores NimMgr.IsLogin.
        /// </summary>
        private bool _needNIMLogin = true;
        /// <summary>
        /// Created once in Start and yielded on every loop pass, so no new wait object is allocated
        /// per poll.
        /// </summary>
        private WaitForSeconds _waitForSeconds;
        /// <summary>
        /// Holds the last sign given to ShowPlanetSign, including signs that were blocked by a
        /// state check, so HandlerPlanetSign can retry them on later polls; only ClearPlanetSign
        /// resets it to null.
        /// </summary>
        private PlanetSign _planetSign;
        /// <summary>
        /// Head of the notice chain; the constructor points it at the same object as
        /// _appUpgradeHandler.
        /// </summary>
        private NoticeHandler _noticeHandler;
        /// <summary>
        /// Also kept as its concrete type so UpdateVerUpdateModel can set UpdateModel without
        /// casting the chain head.
        /// </summary>
        private AppUpgradeHandler _appUpgradeHandler;

        /// <summary>
        /// Builds the chain upgrade handler then PlantSignHandler, so HandleNotice always starts
        /// with the upgrade check.
        /// </summary>
        public NotificationCenter() {
                _appUpgradeHandler = new AppUpgradeHandler();
                _appUpgradeHandler.NextHandler = new PlantSignHandler();
                _noticeHandler = _appUpgradeHandler;
        }

        private void Start() {
                // Any platform other than OSXEditor, including the Windows editor and devices,
                // keeps the NIM login requirement.
                _needNIMLogin = Application.platform != RuntimePlatform.OSXEditor;
                _waitForSeconds = new WaitForSeconds(5.0f);
                // The coroutine never ends by itself; it runs for as long as this component stays
                // active.
                StartCoroutine(Timer());
                return;
        }

        /// <summary>
        /// Infinite polling loop; at most one kind of popup is started per pass because each later
        /// step runs only when the earlier one returned false.
        /// </summary>
        IEnumerator Timer() {
                while (true) {
                        // Both branches need hasInitHome; the first also needs NimMgr.IsLogin, so
                        // with _needNIMLogin true and no login nothing is shown, however long home
                        // has been ready.
                        if ((_needNIMLogin && MonoSingleton<NimMgr>.Instance.IsLogin && Singleton<BaseModel>.Instance.hasInitHome) || 
                                (!_needNIMLogin && Singleton<BaseModel>.Instance.hasInitHome)) {
                                // 尝试展示星球口令
                                if (!Singleton<BaseModel>.Instance.IsShowPlanetSign) {
                                        // The order sets the priority: a planet sign wins over a
                                        // top bar, and a top bar wins over a full-screen
                                        // notification in the same pass.
                                        var isShowed = HandlerPlanetSign();
                                        if (!isShowed) {
                                                isShowed = HandlerTopBarNotification();
                                        }
                                        // The full-screen step is also skipped while BaseModel
                                        // reports one already on screen, so two full-screen
                                        // notifications do not stack.
                                        if (!isShowed && !Singleton<BaseModel>.Instance.IsShowFullScreenNotification) {
                                                HandlerFullScreenNotification();
                                        }
                                }
                        }
                        // Reached on every pass, including passes where the condition failed, so
                        // the checks repeat every 5 seconds.
                        yield return _waitForSeconds;
                }
        }

        /// <summary>
        /// Returns false at once when no sign is stored; otherwise reruns ShowPlanetSign with the
        /// stored sign, which stores the same value again and reapplies every state check.
        /// </summary>
        public bool HandlerPlanetSign() {
                if(_planetSign == null) {
                        return false;
                }
                
                return ShowPlanetSign(_planetSign);
        }

        /// <summary>
        /// Fetches the next full-screen notification from the cache and shows it only when the
        /// current page is a UI_AvatarInfoPanel or UI_IMFrameworkPanel; on any other page it
        /// returns false and the notification stays cached for the next poll.
        /// </summary>
        public bool HandlerFullScreenNotification() {
                var notification = Singleton<IMCacheModel>.Instance.FetchFullScreenNotification();
                if (notification == null) {
                        return false;
                }

                // The as cast yields null when there is no current page or when it is not a
                // UIPanel, and either case counts as not shown.
                var panel = UIAdapter.CurrPage as UIPanel;
                if (panel == null) {
                        return false;
                } else {
                        Debug.Log(notification.allowShowScenes);
                        if (panel is UI_AvatarInfoPanel || panel is UI_IMFrameworkPanel) {
                                ShowFullScreenNotification(notification);
                                // Removed only after the element is created, so a notification
                                // that cannot be shown yet is not lost.
                                Singleton<IMCacheModel>.Instance.RemoveNotification(notification);
                                return true;
                        } else {
                                return false;
                        }
                }
        }

        /// <summary>
        /// Same flow as the full-screen path but for top-bar notifications: fetch, require one of
        /// the two panel types, show, then remove from the cache and return true.
        /// </summary>
        public bool HandlerTopBarNotification() {
                var notification = Singleton<IMCacheModel>.Instance.FetchTopBarNotification();
                if (notification == null) {
                        return false;
                }

                var panel = UIAdapter.CurrPage as UIPanel;
                if (panel == null) {
                        return false;
                } else {
                        Debug.Log(notification.allowShowScenes);
                        if (panel is UI_AvatarInfoPanel || panel is UI_IMFrameworkPanel) {
                                ShowTopBarNotification(notification);
                                // Removing it here keeps the next poll from fetching and showing
                                // the same top-bar notification again.
                                Singleton<IMCacheModel>.Instance.RemoveNotification(notification);
                                return true;
                        } else {
                                return false;
                        }
                }
        }

        /// <summary>
        /// Stores the sign and then runs the state checks in a fixed order; the first one that
        /// blocks logs a reason and returns false, leaving the sign stored so Timer retries it. On
        /// success it sets IsShowPlanetSign and, after a 1.5 second delay, attaches a
        /// UI_PlanetSignElement to the current panel. That flag also stops Timer from running any
        /// of its three handlers.
        /// </summary>
        public bool ShowPlanetSign(PlanetSign sign) {
                // A null argument returns before the assignment, so it does not clear a stored
                // sign; ClearPlanetSign does that.
                if (sign == null) {
                        return false;
                }
                _planetSign = sign;

                // Blocks the sign while the user still has needGenFace set.
                if (Singleton<BaseModel>.Instance.selfInfo.user.needGenFace) {
                        NorrovelDebug.InfoWhite("新人流程, 星球口令不展示");
                        return false;
                }

                if (Singleton<BaseModel>.Instance.IsCreatingImage) {
                        NorrovelDebug.InfoWhite("形象创建中, 星球口令不展示");
                        return false;
                }

                if (Singleton<BaseModel>.Instance.IsHallToAvater) {
                        NorrovelDebug.InfoWhite("个人中心进入大厅动画中, 星球口令不展示");
                        return false;
                }

                // The next checks block it while BaseModel reports a game in progress, a lottery,
                // or a full-screen notification on screen.
                if (Singleton<BaseModel>.Instance.HasInGame) {
                        NorrovelDebug.InfoWhite("在游戏中, 星球口令不展示");
                        return false;
                }
                if (Singleton<BaseModel>.Instance.IsLottery) {
                        NorrovelDebug.InfoWhite("抽奖中, 星球口令不展示");
                        return false;
                }
                if (Singleton<BaseModel>.Instance.IsShowFullScreenNotification) {
                        NorrovelDebug.InfoWhite("展示全屏通知, 星球口令不展示");
                        return false;
                }

                // These two checks are negated: the sign is shown only after IsArriveHall and
                // IsFinishedHallAnimator have both become true.
                if (!Singleton<HomeHallModel>.Instance.IsArriveHall) {
                        NorrovelDebug.InfoWhite("新用户第一次在个人中心, 星球口令不展示");
                        return false;
                }

                if (!Singleton<BaseModel>.Instance.IsFinishedHallAnimator) {
                        NorrovelDebug.InfoWhite("大厅动画没有结束, 星球口令不展示");
                        return false;
                }

                // Stops a second sign while one is already pending in the delay below or on
                // screen.
                if (Singleton<BaseModel>.Instance.IsShowPlanetSign) {
                        NorrovelDebug.InfoWhite("正在展示星球口令, 星球口令不展示");
                        return false;
                }

                NorrovelDebug.InfoWhite("星球口令展示");
                // Set before the delay so polls and repeated calls during the 1.5 second wait
                // already see a sign in progress.
                Singleton<BaseModel>.Instance.IsShowPlanetSign = true;

                // The callback reads the _planetSign field when it fires, not the sign parameter,
                // so it uses whatever sign is stored at that moment.
                this.Delay(1.5f, () => {
                        var panel = UIAdapter.CurrPage as UIPanel;
                        if (panel == null) {
                                // With no UIPanel when the delay ends, the flag is reset so a
                                // later poll can try again; the stored sign is kept.
                                Singleton<BaseModel>.Instance.IsShowPlanetSign = false;
                                return;
                        }
                        var elmt = UI_PlanetSignElement.Create(_planetSign);
                        // worldPositionStays false keeps the element's local position and scale
                        // relative to the panel.
                        elmt.transform.SetParent(panel.transform, false);
                        elmt.gameObject.SetActive(true);
                });

                return true;
        }

        /// <summary>
        /// Dropping the stored sign is the only way to stop HandlerPlanetSign from retrying it on
        /// every poll.
        /// </summary>
        public void ClearPlanetSign() {
                _planetSign = null;
        }

        /// <summary>
        /// Returns without showing anything when the current page is not a UIPanel; the caller has
        /// already removed nothing at that point.
        /// </summary>
        private void ShowTopBarNotification(TopBarNotification notification) {
                var panel = UIAdapter.CurrPage as UIPanel;
                if (panel == null) {
                        return;
                }

                // Always uses the Wathet style for top-bar notifications shown from this class.
                var notificionElemt = UI_TaskDoneNotificationElement.Create(notification, UI_TaskDoneNotificationElement.NotificationStyle.Wathet);
                notificionElemt.transform.SetParent(panel.transform, false);

                // Unlike the full-screen path, which only activates its GameObject, this element
                // is started through its own Show method.
                notificionElemt.Show();
        }

        private void ShowFullScreenNotification(FullScreenNotification notification) {
                var panel = UIAdapter.CurrPage as UIPanel;
                if (panel == null) {
                        return;
                }

                // worldPositionStays false below keeps the element's local layout under the panel.
                var notificionElemt = UI_NotificationFullScreenElement.Create(notification);
                notificionElemt.transform.SetParent(panel.transform, false);

                notificionElemt.gameObject.SetActive(true);
        }

        /// <summary>
        /// Runs the handler chain from the upgrade handler; each callback call receives a handler
        /// and whether it handled the notice, and this callback only logs, with an extra line when
        /// the upgrade handler reports.
        /// </summary>
        public void HandleNotice() {
                _noticeHandler.Handle((NoticeHandler handler, bool handled) => {
                        if(handler is AppUpgradeHandler) {
                                Debug.Log("app 升级：" + (handled ? "成功" : "失败"));
                        }
                        Debug.Log(handled ? "处理了" : "没有处理");
                });
        }

        /// <summary>
        /// Replaces the model on the upgrade handler, which is the head of the chain HandleNotice
        /// runs, so set it before calling HandleNotice.
        /// </summary>
        public void UpdateVerUpdateModel(VerUpdate updateModel) {
                _appUpgradeHandler.UpdateModel = updateModel;
        }

        /// <summary>
        /// Fills _planetSign with a fixed sample sign, so the next poll in Timer tries to show it
        /// through HandlerPlanetSign and the full set of state checks.
        /// </summary>
        private void TestPlanetSign() {
                _planetSign = new PlanetSign {
                        imgUrl = "https://static.example/img/testfaceshop/200424/1444/de18071796e045cd.jpg",
                        headUrl = "https://static.example/img/faceshop/20200426/1702/ac65cec8879c11eaa27a02420a40090c.png",
                        nickName = "测试用户",
                        showText = "邀请你加入",
                        buttonTitle = "加入游戏",
                        schema = "jcnyoyo://activity/game?shareUserId=16832959&roomId=0&gId=3&groupId=1038238&gameType=2",
                        shareUserId = 16832959L
                };
        }

        /// <summary>
        /// Static, so it is shared by all test methods and instances; each sample increments it
        /// before use, giving ids "1", "2", "3" and so on in creation order within a run.
        /// </summary>
        private static int noticeId = 0;

        /// <summary>
        /// Inserts twelve sample top-bar notifications into the cache in four groups of three, one
        /// bizType per group. Group priorities run from 1 to 4, with strategies newest, oldest,
        /// onlyLastOne and onlyFirstOne. Expiry offsets passed to IMDB.TestTimestamp vary within a
        /// group, so the cache's ordering and expiry handling can be watched as Timer drains them
        /// one per poll.
        /// </summary>
        public void TestTopBarNotification() {
                noticeId++;
                var noti = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished",
                        schemaUrl = "",
                        showStrategy = "newest",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 1,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(-3 * 1000),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容000"
                };

                // Each sample goes into the cache right after it is built; later polls pick them
                // up through HandlerTopBarNotification.
                Singleton<IMCacheModel>.Instance.InsertNotification(noti);

                noticeId++;
                var noti1 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished",
                        schemaUrl = "",
                        showStrategy = "newest",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 1,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(4 * 1000),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容0001"
                };

                Singleton<IMCacheModel>.Instance.InsertNotification(noti1);

                noticeId++;
                var noti2 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished",
                        schemaUrl = "",
                        showStrategy = "newest",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 1,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(5 * 1000),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容00002"
                };
                Singleton<IMCacheModel>.Instance.InsertNotification(noti2);


                noticeId++;
                // Second group: priority 2 with the oldest strategy, expiry offsets 1000, 4000 and
                // 5000.
                var noti3 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished1",
                        schemaUrl = "",
                        showStrategy = "oldest",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 2,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(1000),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容00003"
                };

                Singleton<IMCacheModel>.Instance.InsertNotification(noti3);

                noticeId++;
                var noti4 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished1",
                        schemaUrl = "",
                        showStrategy = "oldest",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 2,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(4000),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容00004"
                };
                Singleton<IMCacheModel>.Instance.InsertNotification(noti4);

                noticeId++;
                var noti5 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished1",
                        schemaUrl = "",
                        showStrategy = "oldest",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 2,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(5000),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容00005"
                };
                Singleton<IMCacheModel>.Instance.InsertNotification(noti5);

                noticeId++;
                // Third group: priority 3 with onlyLastOne; two of its samples share the same
                // content text and differ only in id and expiry.
                var noti6 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished2",
                        schemaUrl = "",
                        showStrategy = "onlyLastOne",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 3,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(6000),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容00006"
                };
                Singleton<IMCacheModel>.Instance.InsertNotification(noti6);

                noticeId++;
                var noti7 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished2",
                        schemaUrl = "",
                        showStrategy = "onlyLastOne",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 3,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(5000),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容00006"
                };
                Singleton<IMCacheModel>.Instance.InsertNotification(noti7);

                noticeId++;
                var noti8 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished2",
                        schemaUrl = "",
                        showStrategy = "onlyLastOne",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 3,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(0),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容00008"
                };
                Singleton<IMCacheModel>.Instance.InsertNotification(noti8);

                noticeId++;
                // Fourth group: priority 4 with onlyFirstOne, all three with an expiry offset of
                // 0.
                var noti9 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished3",
                        schemaUrl = "",
                        showStrategy = "onlyFirstOne",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 4,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(0),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容00009"
                };
                Singleton<IMCacheModel>.Instance.InsertNotification(noti9);

                noticeId++;
                var noti10 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished3",
                        schemaUrl = "",
                        showStrategy = "onlyFirstOne",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 4,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(0),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容000010"
                };
                Singleton<IMCacheModel>.Instance.InsertNotification(noti10);

                noticeId++;
                var noti11 = new TopBarNotification {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished3",
                        schemaUrl = "",
                        showStrategy = "onlyFirstOne",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 4,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(0),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        iconUrl = "",
                        iconLocation = "",
                        title = "标题",
                        content = "显示的内容000011"
                };
                Singleton<IMCacheModel>.Instance.InsertNotification(noti11);
        }

        /// <summary>
        /// Inserts one sample full-screen notification, with the next shared id, into the cache for
        /// HandlerFullScreenNotification to pick up on a later poll.
        /// </summary>
        public void TestFullScreenNotification() {
                noticeId++;
                var noti = new FullScreenNotification() {
                        noticeId = noticeId.ToString(),
                        type = "SYS_NOTICE_TOP_BAR",
                        bizType = "userCoinTaskFinished",
                        schemaUrl = "",
                        showStrategy = "newest",// "oldest" | "onlyFirstOne" | "onlyLastOne" | "newest",
                        showPriority = 1,
                        showDurationMs = 3 * 1000,
                        showIntervalMs = 1 * 1000,
                        showDelayMs = 1 * 1000,
                        sendTimestamp = IMDB.TestTimestamp(0),
                        expireTimestamp = IMDB.TestTimestamp(-3 * 1000),
                        notAllowShowScenes = new List<string>(),
                        allowShowScenes = new List<string>() { "homePage", "userCenter" },
                        imageUrl = "https://ss0.baidu.com/6ONWsjip0QIZ8tyhnq/it/u=2512300194,3353362832&fm=173&app=25&f=JPEG?w=500&h=625&s=538C6EA6640352F091A6CC2E0300F04B"
                };
                // Set after the initializer, which has the same effect as setting it inside it;
                // the sample is created without a close control flag set to true.
                noti.showClose = false;

                Singleton<IMCacheModel>.Instance.InsertNotification(noti);
        }
}
