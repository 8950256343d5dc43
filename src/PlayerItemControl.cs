/*
 * Drives one seat in the room UI. The constructor caches the seat's child objects, and
 * OnDataChanged stores the seat's user and redraws the seat as empty, player or viewer. The
 * countdown methods toggle a gray-tinted avatar with a looping, bouncing arrow. Clicking the
 * header opens a gift or animation element for the occupant; for an empty seat it opens the share
 * panel or sends a role switch request for that seat. GetId, the click handler and the crown
 * update all read the user stored in userData, so OnDataChanged must run before they reflect a new
 * occupant.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class PlayerItemControl
{
    private Transform roomTransform;
    public UIUserData userData = new UIUserData();
    private bool isStop = true;
    private GameObject header, crownIcon, queueUp, NickAreaBg, nickArea;
    private Text nickname, ScoreText;
    private Image headerImage, ImageK, Arrow, IconBg, Avatar;
    private Text CountDownText;
    private Image CountDownImg;
    private Tweener ArrowTweener;

    /// <summary>
    /// Returns 0 when no user is stored; the click handler treats 0 as an empty seat.
    /// </summary>
    public int GetId()
    {
        if (userData == null || userData.UserData == null)
        {
            return 0;
        }
        return userData.UserData.userId;
    }

    public bool CanEnableCountDown()
    {
        return userData != null && userData.UserData != null && userData.UserData.role == MineData.Role.Player;
    }
    /// <summary>
    /// Pairs a score label with a gender icon; ActiveScoreValue shows exactly one of the two.
    /// </summary>
    class ScoreItem
    {
        public GameObject root;
        public GameObject sexIcon;
        public Text scoreValue;
        public ScoreItem(GameObject root, GameObject sexIcon, Text scoreValue)
        {
            this.root = root;
            this.sexIcon = sexIcon;
            this.scoreValue = scoreValue;
        }

        public void SetActive(bool active)
        {
            if (root != null)
            {
                root.SetActive(active);
            }

        }

        public void ActiveScoreValue(bool active)
        {
            sexIcon.SetActive(!active);
            scoreValue.transform.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Every path below must exist under parent, otherwise Find returns null and construction
    /// fails.
    /// </summary>
    public PlayerItemControl(Transform parent)
    {
        roomTransform = parent;
        header = parent.Find("Header").gameObject;
        NickAreaBg = header.transform.Find("NickAreaBg").gameObject;
        nickArea = header.transform.Find("NickAreaBg/NickArea").gameObject;
        nickname = nickArea.transform.Find("NameText").GetComponent<Text>();
        ScoreText = nickArea.transform.Find("ScoreText").GetComponent<Text>();
        queueUp = header.transform.Find("QueueUpIcon").gameObject;
        crownIcon = header.transform.Find("CrownIcon").gameObject;
        ImageK = parent.Find("ImageK").GetComponent<Image>();

        IconBg = parent.Find("IconBg").GetComponent<Image>();
        Avatar= parent.Find("IconBg/Mask/Avatar").GetComponent<Image>();

        Arrow = parent.Find("Arrow").GetComponent<Image>();

        CountDownImg = header.transform.Find("CountDownImg").GetComponent<Image>();
        CountDownText = header.transform.Find("CountDownImg/CountDownText").GetComponent<Text>();

        headerImage = header.transform.GetComponent<Image>();

        header.transform.GetComponent<Button>().onClick.AddListener(OnClickIconBtn);
        IconBg.color = AppUtils.AvatarBgColor;
    }


    void OnClickIconBtn()
    {
        if (GetId() > 0)
        {
            // Copies only the name, half-body image and id into the data for the gift or animation
            // element.
            var user_data = new UsersData();
            user_data.nickName = userData.UserData.nickName;
            user_data.halfBodyImg = userData.UserData.halfBodyImg;
            user_data.userId = userData.UserData.userId;

            UI_CommonGiveGiftOrAnimationElement.Create(UIAdapter.GetUI<UI_MinePlayPanel>().transform, user_data);
            MsgMgr.SendMessage(UIEventID.ChangeUIPanel, false);
        }

        // Also true when no user data is stored, hence the null check before reading the position
        // below; a negative id matches neither branch.
        if (GetId() == 0)
        {
            if (MineData.MyselfIsPlayer)
            {
                var data = new ShareInfoModel();
                data.gId = BaseModel.Instance.gameId;
                data.groupId = BaseModel.Instance.groupId;
                data.roomId = (int)BaseModel.Instance.roomId;
                data.gameType = BaseModel.Instance.gameType;
                UI_CommonSharePannel iu =
                        UIAdapter.GetUI<UI_CommonSharePannel>(new UI_CommonSharePannelData
                        {
                            sharePosition = SharePosition.GAME,
                            infoModel = data
                        }, true);
                iu.Dialog(1f);
            }
            else if (userData != null && userData.UserData != null)
            {
                var sw = new SwitchRoleRequestReq();
                // Sends a role switch request with role value 1 and this seat's position.
                sw.role = 1;
                sw.position = userData.UserData.position;

                NetMain.Instance.Send(WSMsgFactory.NetMsg(PRO.SWITCH_ROLE_REQUEST.ToString(), LitJson.JsonMapper.ToJson(sw)));
            }
        }
    }

    public void OnDataChanged(UserData user, bool isActiveScore)
    {
        // Stored before dispatch so GetId and the click handler see the new user even for the None
        // and viewer layouts.
        userData.UserData = user;
        if (user.role == MineData.Role.None)
        {
            ChangeItemWithNone();
        }
        else if (user.role == MineData.Role.Player)
        {
            ChangeItemWithPlayer(userData, isActiveScore);
        }
        else
        {
            // Any role other than None and Player falls through to the viewer layout.
            ChangeItemWihViewer();
        }
    }

    //更新倒计时UI
    public void ShowCountDownUI(int curTime)
    {
		if (CountDownText) {
			CountDownText.text = curTime.ToString ();
		}
        // A value of 0 hides the countdown and restores the avatar colors.
        if (curTime == 0)
        {
            IsShowCountDownUI(false);
        }
        //显示提示信息给自己
        if (curTime == 15 && GetId() == BaseModel.Instance.userId && Arrow.gameObject.activeInHierarchy)
        {
            MessageBoxExtension.ShowTip("轮到你了",30, 1.5f);
        }
    }

    public void IsShowCountDownUI(bool isShow = false)
	{
		if (CountDownImg) {
			CountDownImg.gameObject.SetActive(isShow);
		}
        if (isShow)
        {
            Arrow.Show();
            // Created lazily on first show and reused; SetLoops(-1) makes the 1-second move to
            // local Y 20 repeat indefinitely.
            if (ArrowTweener == null)
            {
                ArrowTweener = Arrow.transform.DOLocalMoveY(20, 1);
                ArrowTweener.SetLoops(-1);
            }
            // Resets the arrow to Y 42 before each play so it restarts from a fixed position.
            Arrow.rectTransform().localPosition = new Vector3(0,42,0); ;
            ArrowTweener.Play();
            Avatar.color = Color.gray;
            IconBg.color = Color.gray;
        } else
        {
            Avatar.color = Color.white;
            IconBg.color = AppUtils.AvatarBgColor;
            Arrow.Hide();
            // Paused rather than killed so the same tweener is reused on the next show.
            if (ArrowTweener != null) ArrowTweener.Pause();
        }
    }

    //停止倒计时并隐藏倒计时UI
    public void StopCountdown()
    {
        // isStop records the state; the UI change goes through IsShowCountDownUI with its default
        // of false.
        isStop = true;
        IsShowCountDownUI();
    }

    //开始倒计时并显示倒计时UI
    public void StartCountDown()
    {
        isStop = false;
        IsShowCountDownUI(true);
    }

    //替换动画和分数
    public void UpdateScoreAndAnimclipParent(GameObject animGameObject, int animScoreValue, UserData userData)
    {
        animGameObject.SetActive(true);
        // worldPositionStays is false, so the clip keeps its local layout relative to the seat.
        animGameObject.transform.SetParent(roomTransform, false);

        Animator animator = animGameObject.GetComponent<Animator>();
        // Jumps to NormalState, then sets the value integer parameter to the score to show.
        animator.Play("NormalState");
        animator.SetInteger("value", animScoreValue);
        // Reads the score from the userData parameter, which shadows the field.
        UpdateItemScoreWitchData(userData.score);
    }

    public void UpdateItemScoreWitchData(int score)
    {
        // Zero and negative scores clear the label: 12 shows "12", 0 shows nothing.
        if (score > 0)
        {
            ScoreText.text = score + "";
        }
        else
        {
            ScoreText.text = "";
        }
    }

    public void UpdateItemOfKing()
    {
        // Shows the crown only while the stored IsShowCrown flag is true.
        if (userData.IsShowCrown)
        {
            crownIcon.SetActive(true);

        }
        else
        {
            crownIcon.SetActive(false);
        }
    }

    private void ResolveScoreItem(UserData user)
    {
        // Unknown and Male share one color; any gender other than these three leaves the current
        // color unchanged.
        if (user.gender == MineData.Gender.Unknown || user.gender == MineData.Gender.Male)
        {
            ScoreText.color = ColorExtension.HexToColor("009CBDFF");
        }
        else if (user.gender == MineData.Gender.Female)
        {
            ScoreText.color = ColorExtension.HexToColor("F9618AFF");
        }
    }

    private void ChangeItemWithNone()
    {
        NickAreaBg.SetActive(false);
        queueUp.SetActive(false);
        // ImageK is shown in place of the avatar whenever no avatar is displayed.
        ImageK.Show();
        IconBg.Hide();
    }

    private void ChangeItemWihViewer()
    {
        ChangeItemWithNone();
        // The nickname is set although its area stays hidden by ChangeItemWithNone.
        nickname.text = "显示错误";
    }

    private void ChangeItemWithPlayer(UIUserData user, bool isActiveScore)
    {

        // An empty head URL shows ImageK instead of an avatar; otherwise a cropped URL is loaded
        // and the callback assigns the sprite when it arrives.
        if (string.IsNullOrEmpty(user.UserData.headUrl))
        {
            ImageK.Show();
            IconBg.Hide();
        }
        else
        {
            IconBg.Show();
			ImageK.Hide();

			Avatar.Load (
				ImageUtils.CropQiNiuImageUrl (user.UserData.headUrl, ImageUtils.CropImagePage.Header, DeviceLevel.Middle),
				(x) => { this.Avatar.sprite = x.ToSprite();},
				LRUCacheGCLevel.High
			);
        }
        NickAreaBg.SetActive(true);

        ResolveScoreItem(user.UserData);
        UpdateItemScoreWitchData(user.UserData.score);
        queueUp.SetActive(user.UserData.lineUp);
        // Reads the field userData, which OnDataChanged passes in as user, and passes a limit of 8
        // to Util.SubUnistr.
        nickname.text = Util.SubUnistr(userData.UserData.nickName, 8);
    }
}
