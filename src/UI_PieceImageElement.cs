/*
 * Renders one placed gobang piece. Create instantiates the prefab under the given parent, sets the
 * black or white sprite, and anchors the piece at its cell using the board constants of
 * UI_GobangPlayingElement. UpdatePieceData then toggles the last-move dot or shows the winning
 * circle.
 */
using UnityEngine;

public class UI_PieceImageElement : MonoBehaviour
{
    private static string PATH = "Prefab/Game/Gobang/AB/UI_PieceImageElement";

    private bool isBlack;

    [SerializeField] public GameObject PointImage;

    [SerializeField] public GameObject CircleImage;

    private void Init(Vector2 position, bool isBlack)
    {
        var imageName = "white_piece";
        if (isBlack)
        {
            imageName = "black_piece";
        }

        this.isBlack = isBlack;
        GetComponent<UnityEngine.UI.Image>().sprite =
            ResLoader.Load<Sprite>("UI/Game/Gobang/AB/" + imageName);
        InitPieceData(position, true);
    }

    public static UI_PieceImageElement Create(Vector2 position, bool isBlack, Transform transform)
    {
        var ui_PieceImageElement = ResLoader.LoadAndCreat(PATH, transform).GetComponent<UI_PieceImageElement>();

        ui_PieceImageElement.Init(position, isBlack);

        return ui_PieceImageElement;
    }

    /// <summary>
    /// A new piece starts as the last move; e.g. cell (2, 0) is anchored at (122, 29).
    /// </summary>
    private void InitPieceData(Vector2 position, bool isLast)
    {
        PointImage.SetActive(isLast);
        position.x = UI_GobangPlayingElement.BEGINPOSITION + position.x * UI_GobangPlayingElement.CLENGTH;
        position.y = UI_GobangPlayingElement.BEGINPOSITION + position.y * UI_GobangPlayingElement.CLENGTH;
        gameObject.transform.rectTransform().anchoredPosition = position;
    }

    /// <summary>
    /// With showCircle, the circle is shown and the dot is left as it was; otherwise only the dot
    /// follows isLast.
    /// </summary>
    public void UpdatePieceData(bool isLast,bool showCircle = false)
    {
        if (showCircle)
        {
            CircleImage.SetActive(true);
        }
        else
        {
            PointImage.SetActive(isLast);
        }
    }

    public bool isBlackPiece()
    {
        return isBlack;
    }
}
