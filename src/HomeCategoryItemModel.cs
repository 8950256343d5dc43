/*
 * Data for one category tile. IsFake marks placeholders, and the second constructor fills the tile
 * from a lobby game.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeCategoryItemModel
{
    public string videoUrl;
    public string coverUrl;
    public long id;
    public string name;
    public string schema;
    /// <summary>
    /// string.IsNullOrEmpty already covers null, so this is true only for a non-empty videoUrl.
    /// </summary>
    public bool VideoAvailable => videoUrl != null && !string.IsNullOrEmpty(videoUrl);

    public HomeCategoryItemModel()
    {
    }

    /// <summary>
    /// Built from a game entry, name is set to empty and videoUrl is left null, so VideoAvailable
    /// is false.
    /// </summary>
    public HomeCategoryItemModel(HomeGameData arg)
    {
        coverUrl = arg.coverUrl;
        id = arg.gId;
        name = "";
        schema = arg.schemaUrl;
    }
    
    public bool IsFake;
}
