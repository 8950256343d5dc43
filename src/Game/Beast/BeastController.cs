/*
 * Drives the client side of a two-player animal board game on a 4x4 grid. It keeps the board
 * received from the server, redraws tiles and pieces under the given UI containers, and turns
 * clicks into selection changes or requests sent through JungleModel. ClickAt changes no piece's
 * position, side or life; the board is changed only when the server's step-result message arrives,
 * after which living pieces are counted and a game-over request may be sent. Board, turn-start,
 * step-result, game-result and draw messages arrive through MsgMgr listeners added in the
 * constructor and removed by RemoveAllListeners. The player who moves first plays red.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Beast
{
    /// <summary>
    /// Holds the state for one match. BeastElement must be assigned before any board or turn
    /// message arrives, because TurnColor calls it on every turn change.
    /// </summary>
    public class BeastController
    {
        /// <summary>
        /// The piece the local player has picked to move, or null. Select, Unselect and
        /// MoveChessPiece keep its selected flag and its raised position in step.
        /// </summary>
        private BeastModel _selectBeast = null;

        private Sprite _emptySprite;
        private Sprite _boxSprite;
        
        private Sprite _redSprite;
        private Sprite _blueSprite;
        
        private Sprite _redCircleSprite;
        private Sprite _blueCircleSprite;
        
        private List<Sprite> _animals;

        /// <summary>
        /// Rows of cell models, indexed [row][col]. Dead or vacated cells stay in the lists as
        /// entries marked empty, so each row keeps its length. This is null until
        /// ReceiveCheckerboard stores the server's board, and null again after ResetGame.
        /// </summary>
        private List<List<BeastModel>> _checkerboard = null;

        private Image _mapContainer = null;
        private RectTransform _beastContainer = null;
        
        private UI_BeastSelectElement _beastSelectElement = null;

        private Image _shadow = null;

        /// <summary>
        /// _turnColorType is the colour whose turn it is, set by TurnColor. _currentColorType is
        /// the local player's own colour and is used for ownership checks.
        /// </summary>
        private ColorType _turnColorType = ColorType.Red;
        private ColorType _currentColorType = ColorType.Red;
        
        public UI_BeastElement BeastElement = null;

        /// <summary>
        /// Shared model that sends flip, move, draw and game-over requests.
        /// </summary>
        private JungleModel _jungleModel = Singleton<JungleModel>.Instance;
        //当前操作的玩家Id
        private long _curOperateUser = -1;
        //我Id
        private long _myUserId = Singleton<BaseModel>.Instance.userId;
        /// <summary>
        /// Distance, in local UI units, that a selected piece is raised and later lowered back by.
        /// </summary>
        private float _offsetY = 30;
        /// <summary>
        /// Set by GetGameResult and GameResultEvent; cleared only by ResetGame.
        /// </summary>
        private bool _gameOver = false;
        /// <summary>
        /// -1 until a board message names the first mover; that player plays red.
        /// </summary>
        private long _firstGoUserId = -1;
        /// <summary>
        /// Only GiveUp changes the flag that HandleGameResult sends.
        /// </summary>
        private GameOverType _gameOverType  = GameOverType.Normal;

        /// <summary>
        /// Init runs before the listeners are added, so the containers and sprites exist when the
        /// first message is handled.
        /// </summary>
        public BeastController(Image mapContainer,RectTransform beastContainer,UI_BeastSelectElement beastSelectElement,Image shadow)
        {
            _checkerboard = null;
            Init(mapContainer,beastContainer,beastSelectElement,shadow);
            AddAllListeners();
        }

        private void AddAllListeners()
        {
            MsgMgr.AddListener(UIEventID.JungleReceiveCheckerboard,ReceiveCheckerboard);
            MsgMgr.AddListener(UIEventID.JungleRoundStepStart,RoundStepStart);
            MsgMgr.AddListener(UIEventID.JungleRoundStepResult,RoundStepResult);
            MsgMgr.AddListener(UIEventID.JungleGameResult,GameResultEvent);
            MsgMgr.AddListener(UIEventID.JungleGameDraw,JungleGameDrawEvent);
            MsgMgr.AddListener(UIEventID.JunglGameDrawResult,JunglGameDrawResultEvent);
        }

        /// <summary>
        /// Counterpart of the constructor's registration. It also clears the match state through
        /// ResetGame.
        /// </summary>
        public void RemoveAllListeners()
        {
            MsgMgr.RemoveListener(UIEventID.JungleReceiveCheckerboard, ReceiveCheckerboard);
            MsgMgr.RemoveListener(UIEventID.JungleRoundStepStart,RoundStepStart);
            MsgMgr.RemoveListener(UIEventID.JungleRoundStepResult,RoundStepResult);
            MsgMgr.RemoveListener(UIEventID.JungleGameResult,GameResultEvent);
            MsgMgr.RemoveListener(UIEventID.JungleGameDraw,JungleGameDrawEvent);
            MsgMgr.RemoveListener(UIEventID.JunglGameDrawResult,JunglGameDrawResultEvent);
            ResetGame();
        }
        
        /// <summary>
        /// Hides the selection marker and the shadow until a piece is selected. It loads every
        /// sprite once from BeastHelper, so redraws only swap references.
        /// </summary>
        private void Init(Image mapContainer,RectTransform beastContainer,UI_BeastSelectElement beastSelectElement,Image shadow)
        {
            _mapContainer = mapContainer;
            _beastContainer = beastContainer;
            _beastSelectElement = beastSelectElement;
            this._shadow = shadow;
            beastSelectElement.gameObject.SetActive(false);
            shadow.gameObject.SetActive(false);

            this._emptySprite = BeastHelper.EmptySprite();
            this._boxSprite = BeastHelper.BoxSprite();
            
            this._redSprite = BeastHelper.RedSprite();
            this._blueSprite = BeastHelper.BlueSprite();

            _redCircleSprite = BeastHelper.RedCircleSprite();
            _blueCircleSprite = BeastHelper.BlueCircleSprite();
            this._animals = BeastHelper.Animals();

        }

        /// <summary>
        /// Returns to the state before any board: -1 ids make IsMyTurn false, and a null board
        /// makes FetchBeastAt return null until the next board message.
        /// </summary>
        public void ResetGame()
        {
            _currentColorType = ColorType.Red;
            _turnColorType = ColorType.Red;
            _gameOver = false;
            _gameOverType = GameOverType.Normal;
            _firstGoUserId = -1;
            _curOperateUser = -1;
            this._checkerboard = null;
        }
        
        /// <summary>
        /// These four cell queries read the model through FetchBeastAt, so they need a received
        /// board. IsMyColor compares with the local player's colour, not with whose turn it is.
        /// </summary>
        private bool IsSelected(int row, int col)
        {
            var beast = FetchBeastAt(row, col);
            return beast.selected;
        }
        private bool IsMyColor(int row, int col)
        {
            var beast = FetchBeastAt(row, col);
            return beast.colorType == _currentColorType;
        }

        private bool IsEmpty(int row, int col)
        {
            var beast = FetchBeastAt(row, col);
            return beast.empty;
        }
        
        private bool IsFlipped(int row, int col)
        {
            var beast = FetchBeastAt(row, col);
            return beast.front;
        }

        /// <summary>
        /// Sets each cell's base tile: face-up cells get the empty sprite and face-down cells the
        /// box sprite. Tiles are found by joining the indices, e.g. row 2, col 3 gives Image23.
        /// </summary>
        private void UpdateCheckerboard()
        {
            for (int i = 0; i < this._checkerboard.Count; i++)
            {
                for (int j = 0; j < this._checkerboard[i].Count; j++)
                {
                    var beast = FetchBeastAt(i, j);
                    string name = $"Image{i}{j}";
                    var image = this._mapContainer.transform.Find(name).GetComponent<Image>();
                    image.sprite = beast.front ? _emptySprite : _boxSprite;
                }
            }
        }
        
        //接收棋盘信息
        private void ReceiveCheckerboard(EventMessage message)
        {
            // An explicit cast; a null parameter passes through to the null check below.
            var msg = (BeastCompetitionModel) message.Params.First();
            if (msg != null)
            {
                this._checkerboard = msg.checkerboard;
                this._firstGoUserId = msg.firstGoUserId;
                this._curOperateUser = msg.curOperateUser;
                if (_checkerboard != null)
                {
                    // The local colour is red only when this client's user id equals
                    // firstGoUserId. TurnColor then sets the turn colour, and the two redraws show
                    // the board.
                    _currentColorType = _firstGoUserId == _myUserId ? ColorType.Red : ColorType.Blue;
                    TurnColor(_curOperateUser);
                    this.UpdateCheckerboard();
                    this.UpdateBeast();
                }
            }
        }

        //响应回合开始
        private void RoundStepStart(EventMessage message)
        {
            var msg = (JungleRoundStepStartModel) message.Params.First();
            if (msg != null)
            {
                // Only the first listed player id is taken as the operating player.
                _curOperateUser = msg.currentPlayerIds.First();
                TurnColor(_curOperateUser);
            }
        }

        //响应回合结束
        private void RoundStepResult(EventMessage message)
        {
            var msg = (JungleRoundStepResultModel) message.Params.First();
            if (msg != null)
            {
                // The point's x is used as the row and y as the column.
                var currentPoint = msg.CurrrentPoint();
                var nextPoint = msg.NextPoint();
                // The board is changed here, when the server's result arrives. HandleGameResult
                // runs after each change, so a finished board is reported at once.
                if (msg.type == JungleActionType.Flip)
                {
                    Debug.Log("<color=orange> 翻牌 Round step result </color>");
                    Flip((int) currentPoint.x,(int) currentPoint.y);
                    this.HandleGameResult();
                }
                else if (msg.type == JungleActionType.Move)
                {
                    Debug.Log("<color=orange> 移动 Round step result </color>");
                    MoveTo((int) currentPoint.x,(int) currentPoint.y,(int) nextPoint.x,(int) nextPoint.y);
                    this.HandleGameResult();
                }
            }
        }

        //响应游戏结果
        private void GameResultEvent(EventMessage message)
        {
            // _gameOver is set even when the message carries no model.
            this._gameOver = true;
            var msg = (JungleGameOverModel) message.Params.First();
            if (msg != null)
            {
                var str = "<color=orange>";
                // Results 1 and 2 both treat the first ranking entry as the winner. They only log
                // whether that winner is red or blue and whether it is this player; result 3 logs
                // a draw.
                if (msg.result == 1)
                {
                    var first = msg.rankingList.First();
                    var winUserId = first.userId;
                    str += IsRed(winUserId)  ?  "红方赢了" : "蓝方赢了";
                    str += IsMySelf(winUserId) ? "自己赢了" : "对方赢了";
                }
                else if (msg.result == 2)
                {
                    var first = msg.rankingList.First();
                    var winUserId = first.userId;
                    str += IsRed(winUserId)  ?  "红方赢了" : "蓝方赢了";
                    str += IsMySelf(winUserId) ? "自己赢了" : "对方赢了";
                }
                else if (msg.result == 3)
                {
                    str += "双方平局";
                }

                str += "</color>";
                Debug.Log(str);
            }
        }
        
        //响应游戏请求求和
        private void JungleGameDrawEvent(EventMessage message)
        {
            // Asks the local player whether to accept the opponent's draw offer.
            var ui = UIAdapter.GetUI<UI_GameCommonDialog>(new UI_GameCommonDialogData()
            {
                title = "对方请求和棋，是否同意？",
                leftBtnText = "拒绝",
                rightBtnText = "同意",
            }, true);
            AlertExtension.Dialog(ui, 1f);
            ui.CancelClickCall = () =>
            {
                // 0 declines the draw.
                _jungleModel.GameDrawResultResponse(0);
            };
            ui.SureClickCall = () =>
            {
                // Accepting answers 1, then asks to end the game with code 3, the same code
                // HandleGameResult sends for a tie, with 1 as the second argument.
                _jungleModel.GameDrawResultResponse(1);
                _jungleModel.GameOverRequest(3, 1);
            };
        }
        
        //响应求和结果
        private void JunglGameDrawResultEvent(EventMessage message)
        {
            var msg = (JungleGameDrawResultModel) message.Params.First();
            if (msg != null)
            {
                // Only a refusal shows a tip to the player; both answers are logged.
                if (msg.IsAgree())
                {
                    Debug.Log("<color=orange>对方同意和棋</color>");
                }
                else
                {
                    MessageBoxExtension.ShowTip("对方拒绝了求和请求", 30, 1.5f);
                    Debug.Log("<color=orange>对方拒绝和棋</color>");
                }
            }
        }
        
        /// <summary>
        /// Piece objects are named beastGrid followed by the row and column digits, e.g.
        /// beastGrid10 for row 1, col 0.
        /// </summary>
        private GameObject FetchGameObjectAt(int row, int col)
        {
            string name = $"beastGrid{row}{col}";
            var go = _beastContainer.transform.Find(name).gameObject;
            return go;
        } 

        /// <summary>
        /// Redraws every piece and builds a coloured debug dump of the board. A piece is drawn only
        /// when it is face-up, not empty and not dead. Otherwise its sprites are removed and its
        /// colours set to clear, so the cell shows just the tile set by UpdateCheckerboard.
        /// </summary>
        private void UpdateBeast()
        {
            string str = "动物棋盘:\n";
            for (int i = 0; i < this._checkerboard.Count; i++)
            {
                str += "[ ";
                for (int j = 0; j < this._checkerboard[i].Count; j++)
                {
                    var go = FetchGameObjectAt(i, j);
                    
                    var bg = go.transform.Find("GameObject/bg").GetComponent<Image>();
                    var beast = go.transform.Find("GameObject/beast").GetComponent<Image>();
                    var animalType = go.transform.Find("GameObject/animalType").GetComponent<Button>();
                    var animalTypeText = go.transform.Find("GameObject/animalType/title").GetComponent<Text>();

                    var full = FetchBeastAt(i, j);
                    str += $"<color={(full.colorType == ColorType.Red ? "red" : "#3333ff")}>{full.Color()}</color><color=#006400>{full.Name()}</color>{(full.IsDead ? "<color=white>死</color>" : "<color=orange>活</color>")}";
                    // A separator follows only the first three columns, which fits a four-column
                    // row.
                    if (j < 3)
                    {
                        str += ", ";
                    }
                    if (full.front && !full.empty && !full.IsDead)
                    {
                        bg.color = Color.white;
                        beast.color = Color.white;
                        animalType.image.color = Color.white;

                        animalTypeText.text = full.Name();
                        // The animal sprite list is indexed by the numeric value of animalType.
                        beast.sprite = _animals[(int)full.animalType];
                        
                        // Background and badge sprites follow the piece's colour; any colour other
                        // than red gets the blue pair.
                        if (full.colorType == ColorType.Red)
                        {
                            bg.sprite = _redSprite;
                            animalType.image.sprite = _redCircleSprite;
                        }
                        else
                        {
                            bg.sprite = _blueSprite;
                            animalType.image.sprite = _blueCircleSprite;
                        }
                    }
                    else
                    {
                        bg.sprite = null;
                        beast.sprite = null;
                        animalType.image.sprite = null;
                        animalTypeText.text = null;
                        
                        bg.color = Color.clear;
                        beast.color = Color.clear;
                        animalType.image.color = Color.clear;
                    }
                }
                str += " ]\n";
            }
            Debug.Log(str);
        }

        /// <summary>
        /// A cell that is already face-up is ignored, so a repeated flip result changes nothing.
        /// The log names the local player's colour, not the colour of the player who flipped.
        /// </summary>
        private void Flip(int row, int col)
        {
            var selectBeast = FetchBeastAt(row, col);
            if (selectBeast.front)
            {
                return;
            }
            
            selectBeast.front = true;

            Debug.Log($"{(_currentColorType == ColorType.Red ? "红方" : "蓝方")}翻牌");
            
            UpdateCheckerboard();
            UpdateBeast();
        }

        /// <summary>
        /// Marks the new piece selected, then lowers the previously selected piece's object by
        /// _offsetY and raises the new one by the same amount, so only one piece stands raised.
        /// ClickAt calls this only for a face-up piece of the local colour that is not already
        /// selected.
        /// </summary>
        private void Select(int row, int col)
        {
            var selectBeast = FetchBeastAt(row,col);
            selectBeast.selected = true;
            if (HasSelectBeast())
            {
                this._selectBeast.selected = false;

                var go = FetchGameObjectAt(_selectBeast.Row, _selectBeast.Col);
                var position = go.transform.localPosition;
                go.transform.localPosition = new Vector3(position.x,position.y - _offsetY);
            }

            this._selectBeast = selectBeast;
            
            this._beastSelectElement.gameObject.SetActive(true);
            var go2 = FetchGameObjectAt(row, col);
            var position2  = go2.transform.localPosition;
            go2.transform.localPosition = new Vector3(position2.x,position2.y + _offsetY);
            
            _shadow.gameObject.SetActive(true);
        }

        /// <summary>
        /// Clears the selection and lowers the clicked piece by _offsetY, undoing the raise from
        /// Select. It then hides the marker and the shadow.
        /// </summary>
        private void Unselect(int row, int col)
        {
            var selectBeast = FetchBeastAt(row,col);
            selectBeast.selected = false;

            if (HasSelectBeast())
            {
                this._selectBeast.selected = false;
                this._selectBeast = null;
            }
            this._beastSelectElement.gameObject.SetActive(false);

            var go = FetchGameObjectAt(row, col);
            var position  = go.transform.localPosition;
            go.transform.localPosition = new Vector3(position.x,position.y - _offsetY);
            _shadow.gameObject.SetActive(false);
        }

        /// <summary>
        /// A target is reachable when it is inside the 4x4 board, face-up, empty or holding a piece
        /// of the other colour, and orthogonally next to the selected piece. Face-down cells are
        /// never targets; they are flipped instead.
        /// </summary>
        private bool CanMove(int toRow, int toCol)
        {
            if (toRow < 0 || toCol < 0 || toRow >= 4 || toCol >= 4)
            {
                return false;
            }

            var goBeast = FetchBeastAt(toRow,toCol);
            if (!goBeast.front)
            {
                return false;
            }

            if (goBeast.empty)
            {
                if (IsValidLocation(toRow,toCol))
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (goBeast.colorType == _currentColorType)
                {
                    return false;
                }
                else
                {
                    if (IsValidLocation(toRow,toCol))
                    {
                        return true;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// With the selected piece at (1,1), only (1,0), (2,1), (1,2) and (0,1) pass; diagonals
        /// such as (0,0) and the piece's own cell fail. Returns false when nothing is selected.
        /// </summary>
        private bool IsValidLocation(int toRow,int toCol)
        {
            if(!HasSelectBeast()){
                return false;
            }
            var fromRow = _selectBeast.Row;
            var fromCol = _selectBeast.Col;

            if ((fromRow == toRow && fromCol - 1 == toCol)
                || (fromRow + 1 == toRow && fromCol == toCol) 
                || (fromRow == toRow && fromCol + 1 == toCol)
                || (fromRow - 1 == toRow && fromCol == toCol))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the arrow marker onto the clicked button and sets its arrows, but only while a
        /// piece is selected.
        /// </summary>
        private void UpdateSelectElement(int row, int col,Button button)
        {
            if (HasSelectBeast())
            {
                _beastSelectElement.rectTransform().localPosition = button.rectTransform().localPosition;

                var direction = MoveDirection(row,col);
                Debug.Log("direction :" + direction);
                _beastSelectElement.SetArrowDirection(direction);
            }
        }

        /// <summary>
        /// ORs in one flag for each reachable neighbour of (row,col). Reachability is measured from
        /// the selected piece, so the result fits only when (row,col) is that piece. Example: a
        /// piece selected at (0,0), with face-up empty cells at (1,0) and (0,1), gets Bottom |
        /// Right; Up and Left fail the bounds check.
        /// </summary>
        private UI_BeastSelectElement.ArrowDirection MoveDirection(int row, int col)
        {
            var direction = UI_BeastSelectElement.ArrowDirection.None;
            
            if (CanMove(row - 1,col))
            {
                direction |= UI_BeastSelectElement.ArrowDirection.Up;
            }

            if (CanMove(row,col - 1))
            {
                direction |= UI_BeastSelectElement.ArrowDirection.Left;
            }

            if (CanMove(row + 1,col))
            {
                direction |= UI_BeastSelectElement.ArrowDirection.Bottom;
            }

            if (CanMove(row,col + 1))
            {
                direction |= UI_BeastSelectElement.ArrowDirection.Right;
            }

            return direction;
        }
        
        /// <summary>
        /// Writes the cell's indices onto the model on every fetch, because ExchangeLocation moves
        /// models between cells without updating them. Row and Col are therefore current only as of
        /// the last fetch. Returns null when no board is stored.
        /// </summary>
        private BeastModel FetchBeastAt(int row, int col)
        {
            if (this._checkerboard != null)
            {
                var beast = this._checkerboard[row][col];
                beast.Row = row;
                beast.Col = col;
                return beast;
            }
            
            Debug.Log("<color=orange>棋盘不存在</color>");
            return null;
        }

        private bool HasSelectBeast()
        {
            if (_selectBeast == null)
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Sends the local player's move without changing the board. The selected piece is lowered,
        /// the selection and shadow are cleared, and the predicted outcome is sent with the move.
        /// The board changes in MoveTo when the step result comes back.
        /// </summary>
        private void MoveChessPiece(int fromRow, int fromCol, int toRow, int toCol)
        {
            var fromBeast = FetchBeastAt(fromRow,fromCol);
            var toBeast = FetchBeastAt(toRow,toCol);

            var go = FetchGameObjectAt(fromRow, fromCol);
            var position  = go.transform.localPosition;
            go.transform.localPosition = new Vector3(position.x,position.y - _offsetY);
            _shadow.gameObject.SetActive(false);
            
            _selectBeast.selected = false;
            this._selectBeast = null;
            _beastSelectElement.gameObject.SetActive(false);
                
            //移动
            if (toBeast.empty)
            {
                Debug.Log(fromBeast.Color() + fromBeast.Name() + "吃 " + toBeast.Color() + toBeast.Name());
                _jungleModel.goPiece(_myUserId,JungleActionType.Move, new JunglePointModel(fromRow,fromCol), JungleStatus.Kill,new JunglePointModel(toRow,toCol));
            }
            else if (fromBeast.animalType == AnimalType.Rat && toBeast.animalType == AnimalType.Elephant)
            {
                Debug.Log(fromBeast.Color() + fromBeast.Name() + "吃 " + toBeast.Color() + toBeast.Name());
                _jungleModel.goPiece(_myUserId,JungleActionType.Move, new JunglePointModel(fromRow,fromCol), JungleStatus.Kill,new JunglePointModel(toRow,toCol));
            }
            else if (fromBeast.animalType == AnimalType.Elephant && toBeast.animalType == AnimalType.Rat)
            {
                Debug.Log(fromBeast.Color() + fromBeast.Name() + "被" + toBeast.Color() + toBeast.Name() + "吃");
                _jungleModel.goPiece(_myUserId,JungleActionType.Move, new JunglePointModel(fromRow,fromCol), JungleStatus.Killed,new JunglePointModel(toRow,toCol));
            }
            else
            {
                // Otherwise the numeric order of AnimalType decides: higher wins (Kill), equal
                // trades (Tie), lower loses (Killed).
                var status = JungleStatus.Kill; 
                if (fromBeast.animalType > toBeast.animalType)
                {
                    status = JungleStatus.Kill;
                    Debug.Log(fromBeast.Color() + fromBeast.Name() + "吃" + toBeast.Color() + toBeast.Name());
                }
                else if (fromBeast.animalType == toBeast.animalType)
                {
                    status = JungleStatus.Tie;
                    Debug.Log(fromBeast.Color() + fromBeast.Name() + "与" + toBeast.Color() + toBeast.Name() + "同归于尽");
                }
                else
                {
                    status = JungleStatus.Killed;
                    Debug.Log(fromBeast.Color() + fromBeast.Name() + "被" + toBeast.Color() + toBeast.Name() + "吃");
                }
                _jungleModel.goPiece(_myUserId,JungleActionType.Move, new JunglePointModel(fromRow,fromCol), status,new JunglePointModel(toRow,toCol));
            }
        }
        
        /// <summary>
        /// Applies a server-confirmed move to the local board with the same rules MoveChessPiece
        /// predicts. Losers are not removed but flagged empty and dead. A winner moves by swapping
        /// cells, so the dead target ends up in the attacker's old cell as an empty square.
        /// </summary>
        private void MoveTo(int fromRow, int fromCol, int toRow, int toCol)
        {
            var fromBeast = FetchBeastAt(fromRow,fromCol);
            var toBeast = FetchBeastAt(toRow,toCol);

            //移动
            if (toBeast.empty)
            {
                ExchangeLocation(fromBeast.Row,fromBeast.Col,toBeast.Row,toBeast.Col);
                UpdateBeast();
                return;
            }
            
            //特殊规则
            if (fromBeast.animalType == AnimalType.Rat && toBeast.animalType == AnimalType.Elephant)
            {
                toBeast.empty = true;
                toBeast.IsDead = true;
                ExchangeLocation(fromBeast.Row,fromBeast.Col,toBeast.Row,toBeast.Col);
                Debug.Log(fromBeast.Color() + fromBeast.Name() + "吃 " + toBeast.Color() + toBeast.Name());
                UpdateBeast();
                return;
            }
            
            // Elephant attacking rat: only the attacker dies, and neither piece moves.
            if (fromBeast.animalType == AnimalType.Elephant && toBeast.animalType == AnimalType.Rat)
            {
                fromBeast.empty = true;
                fromBeast.IsDead = true;
                Debug.Log(fromBeast.Color() + fromBeast.Name() + "被" + toBeast.Color() + toBeast.Name() + "吃");
                UpdateBeast();
                return;
            }
            
            if (fromBeast.animalType > toBeast.animalType)
            {
                Debug.Log(fromBeast.Color() + fromBeast.Name() + "吃" + toBeast.Color() + toBeast.Name());
                toBeast.empty = true;
                toBeast.IsDead = true;

                ExchangeLocation(fromBeast.Row,fromBeast.Col,toBeast.Row,toBeast.Col);
                
            }
            else if(fromBeast.animalType == toBeast.animalType)
            {
                Debug.Log(fromBeast.Color() + fromBeast.Name() + "与" + toBeast.Color() + toBeast.Name() + "同归于尽");
                fromBeast.empty = true;
                fromBeast.IsDead = true;
                toBeast.empty = true;
                toBeast.IsDead = true;
            }
            else {
                Debug.Log(fromBeast.Color() + fromBeast.Name() + "被" + toBeast.Color() + toBeast.Name() + "吃");
                fromBeast.empty = true;
                fromBeast.IsDead = true;
            }
            UpdateBeast();
        }

        /// <summary>
        /// Turns the board outcome into this client's view before requesting game over: 1 when the
        /// local colour won, 2 when the other colour won, 3 for a tie. For example, RedWin on the
        /// blue player's client sends 2. The second argument is 1 only for a give-up end, otherwise
        /// 0.
        /// </summary>
        private void HandleGameResult()
        {
            var result = GetGameResult();
            var gameOverType = _gameOverType == GameOverType.GiveUp ? 1 : 0;
            if (result != GameResult.None)
            {
                Debug.Log("游戏结束");
                switch (result)
                {
                    case GameResult.RedWin:
                    {
                        if (IsCurrentRed())
                        {
                            _jungleModel.GameOverRequest(1, gameOverType);
                        }
                        else
                        {
                            _jungleModel.GameOverRequest(2, gameOverType);
                        }
                        break;
                    } 
                    case GameResult.BlueWin:
                    {
                        if (IsCurrentRed())
                        {
                            _jungleModel.GameOverRequest(2, gameOverType);
                        }
                        else
                        {
                            _jungleModel.GameOverRequest(1, gameOverType);
                        }
                        break;
                    } 
                    case GameResult.Tie:
                        _jungleModel.GameOverRequest(3, gameOverType);
                        break;
                }
            }
        }
        

        /// <summary>
        /// Swaps two models by replacing the entry at each index. Because RemoveAt and Insert use
        /// the same index, row lengths and other cells' positions never shift, even when both cells
        /// share a row. The same cell returns early.
        /// </summary>
        private void ExchangeLocation(int row1,int col1,int row2,int col2)
        {
            if (row1 == row2 && col1 == col2)
            {
                return;
            }
            var fromBeast = FetchBeastAt(row1,col1);
            var toBeast = FetchBeastAt(row2,col2);
            var curRow = _checkerboard[row1];
            curRow.RemoveAt(col1);
            curRow.Insert(col1,toBeast);
            var toRow = _checkerboard[row2];
            toRow.RemoveAt(col2);
            toRow.Insert(col2,fromBeast);
        }
        
        /// <summary>
        /// Counts living pieces of each colour, face-down ones included; any piece not red counts
        /// as blue. For example, red 2 and blue 0 gives RedWin, 0 and 0 gives Tie, and 1 and 1
        /// gives None. Any result other than None also sets _gameOver.
        /// </summary>
        private GameResult GetGameResult()
        {
            int redNumber = 0;
            int blueNumber = 0;
            _checkerboard.ForEach(list =>
            {
                list.ForEach(beast =>
                {
                    if (beast.colorType == ColorType.Red)
                    {
                        if (!beast.IsDead)
                        {
                            redNumber++;
                        }
                    }
                    else
                    {
                        if (!beast.IsDead)
                        {
                            blueNumber++;
                        }
                    }
                });
            });

            if (redNumber > blueNumber && blueNumber == 0)
            {
                Debug.Log("红方胜利");
                this._gameOver = true;
                return GameResult.RedWin;
            }

            if (blueNumber > redNumber && redNumber == 0)
            {
                Debug.Log("蓝方胜利");
                this._gameOver = true;
                return GameResult.BlueWin;
            }

            if (redNumber == 0 && blueNumber == 0)
            {
                Debug.Log("平局");
                this._gameOver = true;
                return GameResult.Tie;
            }

            return GameResult.None;
        }
        
        /// <summary>
        /// Handles a click on cell (row,col) using local state only. The shadow is hidden first and
        /// shown again only when a piece ends up selected. A face-down cell sends a flip request
        /// and changes nothing else.
        /// </summary>
        public void ClickAt(int row, int col,Button button)
        {
            this._shadow.gameObject.SetActive(false);

            if (IsFlipped(row, col))
            {
                if (IsEmpty(row, col))
                {
                    if (HasSelectBeast())
                    {
                        if (CanMove(row, col))
                        {
                            Debug.Log("走到空位");
                            MoveChessPiece(_selectBeast.Row, _selectBeast.Col, row, col);
                            UpdateSelectElement(row,col,button);
                        }
                        else
                        {
                            Debug.Log("空位不能走");
                        }
                    }
                    else
                    {
                        Debug.Log("没有选中棋子, 空位不能走");
                    }
                }
                else
                {
                    // On a face-up piece already marked selected, clicking your own piece
                    // deselects it.
                    if (IsSelected(row, col))
                    {
                        if (IsMyColor(row, col))
                        {
                            Debug.Log($"取消选中的棋子");
                            Unselect(row,col);
                            UpdateSelectElement(row,col,button);
                        }
                        else
                        {
                            Debug.Log($"点击了对方选中的棋子");
                        }
                    }
                    else
                    {
                        // With another piece selected, clicking your own piece switches the
                        // selection, and clicking an enemy piece attacks it if it is reachable.
                        if (HasSelectBeast())
                        {
                            if (IsMyColor(row, col))
                            {
                                Debug.Log("切换选中的棋子");
                                Select(row, col);
                                UpdateSelectElement(row,col,button);
                                _shadow.rectTransform().localPosition = button.rectTransform().localPosition;
                            }
                            else
                            {
                                if (CanMove(row, col))
                                {
                                    Debug.Log("吃掉对方的棋子");
                                    MoveChessPiece(_selectBeast.Row, _selectBeast.Col, row, col);
                                    UpdateSelectElement(row,col,button);
                                }
                                else
                                {
                                    Debug.Log("点中对方的棋子 不处理");
                                }
                            }
                        }
                        else
                        {
                            // With nothing selected, only a piece of the local colour can be
                            // picked.
                            if (IsMyColor(row, col))
                            {
                                Debug.Log("选中了自己的棋子");
                                Select(row, col);
                                UpdateSelectElement(row,col,button);
                                _shadow.rectTransform().localPosition = button.rectTransform().localPosition;
                            }
                            else
                            {
                                Debug.Log("点击了对方的棋子");
                            }
                        }
                    }
                }
            }
            else
            {
                Debug.Log("翻牌");
                // Flip requests carry no target point.
                _jungleModel.goPiece(_myUserId,JungleActionType.Flip,new JunglePointModel(row,col),JungleStatus.Flip,null);
            }
        }

        // 认输
        public void GiveUp()
        {
            // Ends the game with code 2, the code HandleGameResult sends when the other side won,
            // and 1 as the give-up flag.
            _jungleModel.GameOverRequest(2, 1);
        }

        public void GameDrawRequest()
        {
            // The tip is shown before the request is sent.
            MessageBoxExtension.ShowTip("已发送求和请求", 30, 1.5f);
            _jungleModel.GameDrawRequest();
        }

        public void GameDrawResultResponse(int status)
        {
        }

        /// <summary>
        /// True only when the operating player is known and is this client's user.
        /// </summary>
        public bool IsMyTurn()
        {
            //操作玩家未知
            if (_curOperateUser < 0)
            {
                return false;
            }
            //非本机玩家操作
            if (_curOperateUser != _myUserId )
            {
                return false;
            }

            return true;
        }

        public bool IsGameOver()
        {
            return _gameOver;
        }

        /// <summary>
        /// The first-go user plays red, so the turn colour comes from comparing the operating user
        /// with that id. The piece element is then asked to refresh its colours.
        /// </summary>
        private void TurnColor(long curOperateUser)
        {
            _turnColorType = (curOperateUser == _firstGoUserId) ? ColorType.Red : ColorType.Blue;
            Debug.LogFormat("<color=red>curOperateUser:[{0}], myUserId:[{1}]</color>", curOperateUser, _myUserId);
            Debug.Log("<color=red>自己是" + (IsCurrentRed() ? "红方" : "蓝方") + "</color>");
            if (_turnColorType == ColorType.Blue)
            {
                Debug.Log("<color=red>轮到蓝方下棋</color>");
            }
            else
            {
                Debug.Log("<color=red>轮到红方下棋</color>");
            }
            BeastElement.UpdatePieceColor();
        }

        /// <summary>
        /// This client plays red only when it moved first.
        /// </summary>
        public bool IsCurrentRed()
        {
            //当前玩家是否第一个落子玩家(即执红方)
            if (_myUserId != _firstGoUserId)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether the given user moved first and so plays red.
        /// </summary>
        public bool IsRed(long userId)
        {
            if (_firstGoUserId != userId)
            {
                return false;
            }
            return true;
        }

        private bool IsMySelf(long userId)
        {
            if (_myUserId != userId)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Static check, against the shared model, that this client's user is in the player list;
        /// returns false otherwise.
        /// </summary>
        public static bool IsPlayer()
        {
            if (Singleton<JungleModel>.Instance.GetMyselfInPlayers() == null)
            {
                return false;
            }
            return true;
        }
    }
}
