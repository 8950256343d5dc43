/*
 * Fills in a rank panel from GameSegmentData: a name, an icon loaded from a URL, and either a
 * plain star count or a row of star icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameLevelElement : MonoBehaviour
{

    public Image GameLevelIcon;
    public Text GamelevelMsg;
    public Transform GameStars;
    public Transform MaxStars;
    public Text MaxStarsText;

    public void SetGameLevel(GameSegmentData data)
    {
        // If the text component is already destroyed, the method stops before touching any of the
        // UI.
        if (GamelevelMsg.IsDestroyed())
            return;
        GamelevelMsg.text = data.segmentName;
        this.Load(data.levelImageUrl, (x) =>
        {
            this.GameLevelIcon.sprite = x.ToSprite();

        });
        // A maxStarCount of 0 selects the numeric view: the star-icon row is hidden and the count
        // is shown as text.
        if (data.maxStarCount == 0)
        {
            MaxStars.Show();
            GameStars.Hide();
            MaxStarsText.text = data.starCount + "";
        }
        else
        {
            // One StarItem is created for each URL, parented under GameStars, and its sprite is
            // set when that image finishes loading.
            foreach (string starUrl in data.starImageUrl)
            {
                var starItem = Instantiate(Resources.Load("Prefab/UIPrefab/Element/StarItem")) as GameObject;
                this.Load(starUrl, (x) =>
                {
                    // The load may finish after the star is destroyed; the null check skips the
                    // sprite assignment then.
                    if(starItem!= null)
                        starItem.GetComponent<Image>().sprite = x.ToSprite();
                });
                if (starItem != null)
                    starItem.transform.SetParent(GameStars, false);
            }
        }
    }
}
