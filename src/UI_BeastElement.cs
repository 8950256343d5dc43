/*
 * Builds the board view for a two-player beast game and connects it to a BeastController, which
 * owns the game rules and state. Create loads the prefab and then runs Init. Init finds the arrow
 * selector, wires the sixteen board buttons and the peace and give-up buttons, and builds the
 * controller. Board clicks are filtered here for spectators, finished games and the opponent's
 * turn before a row and column reach the controller. UpdatePieceColor reads the player list from
 * JungleModel to show each seat's colour.
 */
using Game.Beast;
using UnityEngine;
using UnityEngine.UI;

public class UI_BeastElement : MonoBehaviour
{
    #region Prefab字段

    [SerializeField]
    public UnityEngine.UI.Image mapContainer;

    [SerializeField]
    public RectTransform beastContainer;

    [SerializeField]
    public RectTransform gameContainer;

    [SerializeField]
    public Button peaceButton;

    [SerializeField]
    public Button giveUpButton;

    [SerializeField]
    public Image shadow;

    [SerializeField]
    public Image myPieceColor;

    [SerializeField]
    public Image otherPieceColor;

    #endregion

    private BeastController _controller;
    private UI_BeastSelectElement _beastSelectElement;

    /// <summary>
    /// Resource path of the prefab that Create instantiates.
    /// </summary>
    private static string PATH = "Prefab/Game/Beast/AB/UI_BeastElement";
    private long _firstPlayerId;

    /// <summary>
    /// The select element is looked up before the controller is built because the controller's
    /// constructor takes it. The board-button closures read _controller only when a click happens,
    /// so wiring them first is harmless.
    /// </summary>
    private void Init(long firstPlayerId)
    {
        _firstPlayerId = firstPlayerId;
        _beastSelectElement = gameContainer.Find("UI_BeastSelectElement").GetComponent<UI_BeastSelectElement>();
        AddListeners();
        _controller = new BeastController(mapContainer, beastContainer, _beastSelectElement, shadow);
        _controller.BeastElement = this;
        peaceButton.onClick.AddListener(OnClickPeace);
        giveUpButton.onClick.AddListener(OnClickGiveUp);
    }

    /// <summary>
    /// Lets the controller drop its listeners when this view goes away, so it no longer reaches a
    /// destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        _controller.RemoveAllListeners();
    }

    private void AddListeners()
    {
        // Board cells must be children named "Image" plus row plus column, for example "Image23"
        // for row 2, column 3. imageButton is declared inside the loop, so each closure keeps its
        // own button.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                string imageName = "Image" + i + j;
                Button imageButton = mapContainer.transform.Find(imageName).GetComponent<Button>();
                imageButton.onClick.AddListener(() => OnClickBeast(imageButton));
            }
        }
    }

    /// <summary>
    /// Checks run in order: spectators are turned away first, then clicks after the game ends, and
    /// only then is the turn checked.
    /// </summary>
    private void OnClickBeast(Button button)
    {
        if (!BeastController.IsPlayer())
        {
            Debug.Log("观众点击");
            return;
        }
        
        if (_controller.IsGameOver())
        {
            Debug.Log("游戏结束");
            return;
        }
        if (_controller.IsMyTurn())
        {
            var buttonName = button.gameObject.name;
            Debug.Log(buttonName);
            // The row and column are single characters at index 5 and 6 of the name, so "Image23"
            // gives row 2 and column 3.
            var row = buttonName.Substring(5,1).ToInt();
            var col = buttonName.Substring(6,1).ToInt();
            Debug.Log("row : " + row + " col : " + col);
            _controller.ClickAt(row,col,button);
        }
        else
        {
            MessageBoxExtension.ShowTip("当前对方回合");
            if (_controller.IsCurrentRed())
            {
                Debug.Log("<color=#3333ff>对方 蓝方 下棋</color>");
            }
            else
            {
                Debug.Log("<color=red>对方 红方 下棋</color>");
            }
        }
        
    }

    public void OnRoundStart(long currentUserId)
    {
    }

    public void OnRoundResult(PieceData pieceData)
    {
    }


    private void OnClickPeace()
    {
        _controller.GameDrawRequest();
    }

    private void OnClickGiveUp()
    {
        _controller.GiveUp();
    }


    /// <summary>
    /// Init is private, so this is the way to get a working element: it instantiates the prefab
    /// under the given parent, then initialises it with the first player's id.
    /// </summary>
    public static UI_BeastElement Create(Transform transform, long firstPlayerId)
    {
        UI_BeastElement ui_BeastElement = ResLoader.LoadAndCreat( PATH, transform, false, false).GetComponent<UI_BeastElement>();
        ui_BeastElement.Init(firstPlayerId);
        return ui_BeastElement;
    }

    /// <summary>
    /// Seat 0 sets the local icon and seat 1 sets the opponent icon, each red or blue as the
    /// controller reports. Players in any other seat change nothing.
    /// </summary>
    public void UpdatePieceColor()
    {
        foreach (var each in Singleton<JungleModel>.Instance.GetAllPlayer())
        {
            UsersData usersData = each.Value;
            if (usersData.position == 0)
            {
                if (_controller.IsRed(usersData.userId))
                {
                    myPieceColor.sprite = BeastHelper.RedCircleSprite();
                }
                else
                {
                    myPieceColor.sprite = BeastHelper.BlueCircleSprite();
                }
            }
            else if (usersData.position == 1)
            {
                if (_controller.IsRed(usersData.userId))
                {
                    otherPieceColor.sprite = BeastHelper.RedCircleSprite();
                }
                else
                {
                    otherPieceColor.sprite = BeastHelper.BlueCircleSprite();
                }
            }
        }
    }
}
