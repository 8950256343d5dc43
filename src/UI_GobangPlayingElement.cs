/*
 * Drives one view of a 15 by 15 gobang board for a player or a watcher. Clicks are turned into
 * grid cells, and a piece is placed and sent only after a second click on the same cell. Pieces
 * from the server arrive through OnRoundResult or the MAP_INFO board snapshot. Every piece is
 * stored in a dictionary keyed by cell, which the win check and withdraw removals both read. Draw,
 * withdraw and surrender requests go out over the network behind a Watting overlay with a
 * six-second timer, and MsgMgr events either clear that overlay or open an accept/reject dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_GobangPlayingElement : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Board inset in local units: click handling subtracts half of it, and piece placement adds
    /// all of it, when mapping between cells and positions.
    /// </summary>
    public static float BEGINPOSITION = 29;

    /// <summary>
    /// Spacing between grid lines; a cell index times this gives the offset from the inset, e.g.
    /// cell 2 sits at 29 + 2 * 46.5 = 122.
    /// </summary>
    public static float CLENGTH = 46.5f;

    private static string PATH = "Prefab/Game/Gobang/AB/UI_GobangPlayingElement";

    /// <summary>
    /// Timer behind the Watting overlay after a draw or withdraw request; StartCountDownWating adds
    /// it as a component the first time it is needed.
    /// </summary>
    private TimeControler CurTimerWating;

    private TimeControler CurTimerResponse;

    private bool isMyTurn;

    private bool myPieceBlack;

    [SerializeField] public Button QhButton;

    [SerializeField] public Button HqButton;

    [SerializeField] public Button RsButton;

    [SerializeField] public Image PreImage;

    [SerializeField] public Image MyPieceImage;

    [SerializeField] public Image OtherPieceImage;

    [SerializeField] public Transform BG;

    [SerializeField] public GameObject Watting;

    /// <summary>
    /// Cell picked by the first click; a second click on the same cell confirms the move, and x =
    /// -1 marks no pending pick.
    /// </summary>
    private Vector2 PrePiecePosition = new Vector2(-1, -1);

    /// <summary>
    /// Placed pieces keyed by grid cell; it rejects clicks on occupied cells, feeds the win check
    /// and is trimmed by withdraws.
    /// </summary>
    private readonly Dictionary<Vector2, UI_PieceImageElement> _pieceImageElements =
        new Dictionary<Vector2, UI_PieceImageElement>();

    private bool IsPlayer;

    private bool isGameOver;
    /// <summary>
    /// Remaining withdraw requests; Init overwrites it, and it is decremented before each request
    /// is sent.
    /// </summary>
    private int WithdrawTimes = 3;

    private readonly string whitePiecePath = "UI/Game/Gobang/AB/white_piece";

    private readonly string blackPiecePath = "UI/Game/Gobang/AB/black_piece";

    /// <summary>
    /// Runs right after Create instantiates the prefab. Only a player gets the button listeners and
    /// the colour tip, while players and watchers both subscribe to the six server events that
    /// OnDestroy unsubscribes.
    /// </summary>
    private void Init(long firstPlayerId, int withdrawTimes, bool isPlayer)
    {
        WithdrawTimes = withdrawTimes;
        IsPlayer = isPlayer;
        // The first player plays black; InitMap may later set this again from the start message.
        myPieceBlack = firstPlayerId == Singleton<BaseModel>.Instance.userId;
        if (IsPlayer)
        {
            QhButton.onClick.AddListener(OnQhButtonClick);
            HqButton.onClick.AddListener(OnHqButtonClick);
            RsButton.onClick.AddListener(OnRsButtonClick);
            MessageBoxExtension.ShowTip("游戏开始你执" + (myPieceBlack ? "黑" : "白") + "棋");
        }

        MsgMgr.AddListener(UIEventID.GAME_DRAW, DrawRequest);
        MsgMgr.AddListener(UIEventID.GAME_DRAW_RESULT, DrawResult);
        MsgMgr.AddListener(UIEventID.GAME_WITHDRAW, WithDrawRequest);
        MsgMgr.AddListener(UIEventID.GAME_WITHDRAW_REPLY, WithDrawResult);
        MsgMgr.AddListener(UIEventID.GAME_WITHDRAW_STEP, WithDrawStep);
        MsgMgr.AddListener(UIEventID.MAP_INFO, InitMap);
        ShowPieceColor();
        Watting.GetComponentInChildren<Image>().color = new Color(0, 0, 0, .6f);
        Watting.GetComponentInChildren<Image>().sprite =
            ResLoader.Load<Sprite>("UI/Common/Bg/common_bg_24_64");
    }

    /// <summary>
    /// Chooses the two indicator sprites. When the local user's record in GobangModel has position
    /// 0, the own image shows the user's colour; otherwise, including when there is no record, the
    /// two colours are swapped.
    /// </summary>
    void ShowPieceColor()
    {
        Singleton<GobangModel>.Instance.GetAllPlayer().TryGetValue($"{Singleton<BaseModel>.Instance.userId}", out var userdata);
        if (userdata != null && userdata.position == 0)
        {
            if (myPieceBlack)
            {
                this.MyPieceImage.sprite = ResLoader.Load<Sprite>(blackPiecePath);
                this.OtherPieceImage.sprite = ResLoader.Load<Sprite>(whitePiecePath);
            }
            else
            {
                this.MyPieceImage.sprite = ResLoader.Load<Sprite>(whitePiecePath);
                this.OtherPieceImage.sprite = ResLoader.Load<Sprite>(blackPiecePath);
            }
        }
        else
        {
            if (myPieceBlack)
            {
                this.MyPieceImage.sprite = ResLoader.Load<Sprite>(whitePiecePath);
                this.OtherPieceImage.sprite = ResLoader.Load<Sprite>(blackPiecePath);
            }
            else
            {
                this.MyPieceImage.sprite = ResLoader.Load<Sprite>(blackPiecePath);
                this.OtherPieceImage.sprite = ResLoader.Load<Sprite>(whitePiecePath);
            }
        }
    }

    /// <summary>
    /// Replays a board snapshot through OnRoundResult, so each stored piece gets the same placement
    /// and win check as a live move, and then recomputes the local colour from firstUserId.
    /// </summary>
    private void InitMap(EventMessage evt)
    {
        var startGameRes = (GobangGameStartRes) evt.Params[0];
        if (startGameRes.checkerboard != null)
        {
            foreach (var pieceData in startGameRes.checkerboard)
            {
                OnRoundResult(pieceData);
            }
        }

        myPieceBlack = startGameRes.firstUserId == Singleton<BaseModel>.Instance.userId;
    }

    public static UI_GobangPlayingElement Create(Transform transform, long firstPlayerId, int withdrawTimes,
        bool isFindSelf)
    {
        var ui_GobangPlaningElement = ResLoader.LoadAndCreat(PATH, transform).GetComponent<UI_GobangPlayingElement>();

        ui_GobangPlaningElement.Init(firstPlayerId, withdrawTimes, isFindSelf);
        return ui_GobangPlaningElement;
    }

    private void OnQhButtonClick()
    {
        // Ignored while an earlier request is still waiting or after the game has ended.
        if (Watting.active || isGameOver) return;
        if (!isMyTurn)
        {
            MessageBoxExtension.ShowTip("当前是对方回合");
            return;
        }

        Watting.SetActive(true);
        // The overlay blocks further input until the draw reply arrives or the six seconds run
        // out.
        StartCountDownWating(6);
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GAME_DRAW_REQUEST", "{}"));
    }

    private void OnHqButtonClick()
    {
        if (Watting.active || isGameOver) return;
        if (!isMyTurn)
        {
            MessageBoxExtension.ShowTip("当前是对方回合");
            return;
        }

        if (WithdrawTimes <= 0)
        {
            MessageBoxExtension.ShowTip("悔棋次数已用完");
            return;
        }

        // The count drops when the request is sent, whatever the opponent answers; e.g. with 3
        // left, the tip reports 2.
        WithdrawTimes--;
        MessageBoxExtension.ShowTip("还有" + WithdrawTimes + "次悔棋机会");
        Watting.SetActive(true);
        StartCountDownWating(6);
        MonoSingleton<NetMain>.Instance.Send(WSMsgFactory.NetMsg("GAME_WITHDRAW_REQUEST", "{}"));
    }

    private void OnRsButtonClick()
    {
        if (Watting.active || isGameOver) return;
        if (!isMyTurn)
        {
            MessageBoxExtension.ShowTip("当前是对方回合");
            return;
        }

        //投降
        SendGameOver(2, 1);
    }

    /// <summary>
    /// Turns a click into a grid cell and applies a two-click rule. The first click on an empty
    /// cell shows a preview there, a second click on that same cell places and sends the piece, and
    /// a click on another cell moves the preview.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (Watting.active || !IsPlayer || isGameOver)
        {
            return;
        }

        if (!isMyTurn)
        {
            MessageBoxExtension.ShowTip("当前是对方回合");
            return;
        }

        // The screen point is converted into the parent's local space through the UI camera.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.rectTransform(), eventData.position,
            UIAdapter.Camera, out var localPoint);

        // Adding pivot times size moves the origin to the board's lower-left corner, and
        // subtracting half the inset centres each cell on a grid line; e.g. with pivot 0.5 and
        // width 700, local x 0 becomes 350 - 14.5 = 335.5, and 335.5 / 46.5 truncates to cell 7.
        localPoint.x += transform.rectTransform().pivot.x * transform.rectTransform().sizeDelta.x - BEGINPOSITION / 2f;
        localPoint.y += transform.rectTransform().pivot.y * transform.rectTransform().sizeDelta.y - BEGINPOSITION / 2f;
        localPoint.x = (int) (localPoint.x / CLENGTH);
        localPoint.y = (int) (localPoint.y / CLENGTH);

        // Occupied cells are ignored without moving the preview.
        if (_pieceImageElements.ContainsKey(localPoint)) return; //重复点击
        if (localPoint == PrePiecePosition)
        {
            // Clearing x ends the pending pick, so the next click starts a new preview.
            PrePiecePosition.x = -1;
            AddOnePiece(localPoint, myPieceBlack);
            //下棋发送
            MonoSingleton<NetMain>.Instance.Send(
                WSMsgFactory.NetMsg("GAME_GO_PIECE_REQUEST",
                    JsonMapper.ToJson(new PieceData(localPoint, myPieceBlack))));
            // The local turn ends at once; OnRoundStart sets it again when the next round is
            // announced.
            isMyTurn = false;
            return;
        }

        UpdatePrePiecePosition(localPoint);
    }

    /// <summary>
    /// The preview is anchored at 10 plus cell times CLENGTH, e.g. cell (3, 4) lands at (149.5,
    /// 196).
    /// </summary>
    private void UpdatePrePiecePosition(Vector2 position)
    {
        PrePiecePosition = position;
        var myPieceColor = "pre_chess_white_icon";
        if (myPieceBlack)
        {
            myPieceColor = "pre_chess_black_icon";
        }

        PreImage.sprite = ResLoader.Load<Sprite>("UI/Game/Gobang/AB/" + myPieceColor);
        PreImage.gameObject.SetActive(true);
        var pos = new Vector2(10 + position.x * CLENGTH, 10 + position.y * CLENGTH);
        PreImage.transform.rectTransform().anchoredPosition = pos;
    }

    /// <summary>
    /// Used by local moves, server moves and snapshot replay. It hides the preview, takes the
    /// last-move marker off the dictionary's last entry, and creates the new piece. It then checks
    /// for five in a row or a full board.
    /// </summary>
    private void AddOnePiece(Vector2 vector2, bool isBlack)
    {
        PreImage.gameObject.SetActive(false); //隐藏辅助 点
        if (_pieceImageElements.Count > 0)
        {
            var last = _pieceImageElements.Last();
            last.Value.UpdatePieceData(false);
        }

        var ui_PieceImageElement = UI_PieceImageElement.Create(vector2, isBlack, BG);
        if (!_pieceImageElements.ContainsKey(vector2))
        {
            _pieceImageElements.Add(vector2, ui_PieceImageElement);
        }


        var joinedPieces = GoBangHelper.getJoinedPieces(_pieceImageElements);
        // Five or more joined pieces end the game, and the first five keys returned get the circle
        // highlight.
        if (joinedPieces != null && joinedPieces.Count >= 5)
        {
            Debug.LogFormat("{0} 子胜", isBlack ? "黑" : "白");
            // The game-over message goes out one second later, through the coroutine.
            StartCoroutine(WaitToSendOver(isBlack));
            var keys = new List<Vector2>(joinedPieces.Keys);
            for (var i = 0; i < 5; i++)
            {
                joinedPieces[keys[i]].UpdatePieceData(false, true);
            }
        }
        else
        {
            // A count of 225 means every cell of the 15 by 15 board is filled with no winner, so a
            // draw (result 3) is sent.
            if (_pieceImageElements.Count == 15 * 15)
            {
                SendGameOver(3, 0);//和棋
            }
        }
    }

    /// <summary>
    /// Reports a win (1) if the winning colour matches the local colour and a loss (2) otherwise,
    /// using the result codes documented on SendGameOver.
    /// </summary>
    private IEnumerator WaitToSendOver(bool isBlack)
    {
        yield return new WaitForSeconds(1);
        SendGameOver(myPieceBlack == isBlack ? 1 : 2, 0);
    }

    /// <summary>
    /// Removes the withdrawn cells from the dictionary and destroys their objects, skipping cells
    /// that are not present. Afterwards the dictionary's last entry gets the last-move marker back.
    /// </summary>
    private void DeletePieces(List<PieceData> list)
    {
        PreImage.gameObject.SetActive(false); //隐藏辅助 点
        foreach (var pieceData in list)
        {
            var vector2 = new Vector2(pieceData.point.x, pieceData.point.y);
            if (_pieceImageElements.ContainsKey(vector2))
            {
                _pieceImageElements.TryGetValue(vector2, out var ui_PieceImageElement);
                _pieceImageElements.Remove(vector2);
                if (ui_PieceImageElement != null)
                {
                    ui_PieceImageElement.gameObject.DestroySelf();
                }
            }
        }

        if (_pieceImageElements.Count > 0)
        {
            var last = _pieceImageElements.Last();
            last.Value.UpdatePieceData(true);
        }
    }

    /// <summary>
    /// Reuses one TimeControler component and stops any running countdown before restarting it, so
    /// a new request restarts the full window.
    /// </summary>
    private void StartCountDownWating(int totalTime)
    {
        if (CurTimerWating == null)
        {
            CurTimerWating = gameObject.AddComponent<TimeControler>();
        }

        CurTimerWating.StopCountDown();
        CurTimerWating.InitTotalSecond(totalTime, null, WatingCountDownFinish);
    }

    /// <summary>
    /// Follows the same reuse pattern for the response timer; its tick and finish callbacks below
    /// have empty bodies.
    /// </summary>
    public void StartCountDownResponse(int totalTime)
    {
        if (CurTimerResponse == null)
        {
            CurTimerResponse = gameObject.AddComponent<TimeControler>();
        }

        CurTimerResponse.StopCountDown();
        CurTimerResponse.InitTotalSecond(totalTime, ResponseUpdateCountDown, ResponseCountDownFinish);
    }

    private void ResponseCountDownFinish()
    {
    }

    private void ResponseUpdateCountDown(string obj)
    {
    }

    /// <summary>
    /// Hides the overlay; called on timeout and also directly when a draw or withdraw reply
    /// arrives.
    /// </summary>
    private void WatingCountDownFinish()
    {
        if (Watting.active)
        {
            Watting.SetActive(false);
        }
    }

    /// <summary>
    /// Input is enabled only when the announced user id matches the local user.
    /// </summary>
    public void OnRoundStart(long currentUserId)
    {
        isMyTurn = currentUserId == Singleton<BaseModel>.Instance.userId;
    }

    /// <summary>
    /// Piece type 0 is drawn as black, and any other value as white.
    /// </summary>
    public void OnRoundResult(PieceData pieceData)
    {
        AddOnePiece(new Vector2(pieceData.point.x, pieceData.point.y), pieceData.type == 0);
    }

    /// <summary>
    /// Dialog for an opponent's draw request. Rejecting sends status 0; accepting sends status 1
    /// plus a game-over message with result 3 and type 1.
    /// </summary>
    private void DrawRequest(EventMessage evt)
    {
        var dialog = UIAdapter.GetUI<UI_GameCommonDialog>(new UI_GameCommonDialogData()
        {
            title = "对方请求和棋，是否同意？",
            leftBtnText = "拒绝",
            rightBtnText = "同意",
            dissAfterTime = true
        }, true);
        AlertExtension.Dialog(dialog, 1);
        dialog.CancelClickCall = () => { ReplyRequest("GAME_DRAW_RESULT_REQUEST", 0); };
        dialog.SureClickCall = () =>
        {
            ReplyRequest("GAME_DRAW_RESULT_REQUEST", 1);
            SendGameOver(3, 1);
        };
    }

    /// <summary>
    /// Withdraw replies carry the answer under isAgree and other replies under status; e.g.
    /// accepting a withdraw sends {"isAgree":1}.
    /// </summary>
    private void ReplyRequest(string replyType, int status)
    {
        if (replyType == "GAME_WITHDRAW_REPLY_REQUEST")
        {
            MonoSingleton<NetMain>.Instance.Send(
                WSMsgFactory.NetMsg(replyType, "{\"isAgree\":" + status + "}"));
        }
        else
        {
            MonoSingleton<NetMain>.Instance.Send(
                WSMsgFactory.NetMsg(replyType, "{\"status\":" + status + "}"));
        }
    }

    /// <param name="result">结果 0:断线退出 1:胜利 2:失败 3:和棋</param>
    /// <param name="type">结束类型 0.手动结束 1.投降</param>
    private void SendGameOver(int result, int type)
    {
        // The result and type codes are serialised with LitJson as the GAME_OVER_REQUEST body.
        var over = new GobangGameOverRes();
        over.result = result;
        over.type = type;
        MonoSingleton<NetMain>.Instance.Send(
            WSMsgFactory.NetMsg("GAME_OVER_REQUEST",
                JsonMapper.ToJson(over)));
    }

    /// <summary>
    /// The first event parameter is the status, with 1 meaning agreed; the overlay is hidden either
    /// way.
    /// </summary>
    private void DrawResult(EventMessage evt)
    {
        var status = (int) evt.Params[0];
        WatingCountDownFinish();
        MessageBoxExtension.ShowTip("对方" + (status == 1 ? "同意" : "拒绝了你的和棋请求!"));
    }

    private void WithDrawResult(EventMessage evt)
    {
        var status = (int) evt.Params[0];
        WatingCountDownFinish();
        MessageBoxExtension.ShowTip("对方" + (status == 1 ? "同意" : "拒绝了你的悔棋请求!"));
    }

    /// <summary>
    /// Dialog for an opponent's withdraw request; only the reply is sent here, and pieces are
    /// removed when GAME_WITHDRAW_STEP arrives.
    /// </summary>
    private void WithDrawRequest(EventMessage evt)
    {
        var dialog = UIAdapter.GetUI<UI_GameCommonDialog>(new UI_GameCommonDialogData()
        {
            title = "对方请求悔棋，是否同意？",
            leftBtnText = "拒绝",
            rightBtnText = "同意",
            dissAfterTime = true
        }, true);
        AlertExtension.Dialog(dialog, 1);
        dialog.CancelClickCall = () => { ReplyRequest("GAME_WITHDRAW_REPLY_REQUEST", 0); };
        dialog.SureClickCall = () => { ReplyRequest("GAME_WITHDRAW_REPLY_REQUEST", 1); };
    }

    /// <summary>
    /// Null or empty step lists are ignored; otherwise the listed cells are removed.
    /// </summary>
    private void WithDrawStep(EventMessage evt)
    {
        var step = (WithDrawStep) evt.Params[0];

        if (step != null && step.step.Count > 0)
        {
            DeletePieces(step.step);
        }
    }

    /// <summary>
    /// Unsubscribes the six handlers Init registered, so a destroyed element stops receiving these
    /// events.
    /// </summary>
    private void OnDestroy()
    {
        MsgMgr.RemoveListener(UIEventID.GAME_DRAW, DrawRequest);
        MsgMgr.RemoveListener(UIEventID.GAME_DRAW_RESULT, DrawResult);
        MsgMgr.RemoveListener(UIEventID.GAME_WITHDRAW, WithDrawRequest);
        MsgMgr.RemoveListener(UIEventID.GAME_WITHDRAW_REPLY, WithDrawResult);
        MsgMgr.RemoveListener(UIEventID.GAME_WITHDRAW_STEP, WithDrawStep);
        MsgMgr.RemoveListener(UIEventID.MAP_INFO, InitMap);
    }

    /// <summary>
    /// Called from outside this class; afterwards clicks and all three buttons are ignored.
    /// </summary>
    public void OnGameOver()
    {
        isGameOver = true;
    }
}
