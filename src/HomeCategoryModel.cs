/*
 * Data for one home category and its items. ContainVideo tells whether any item has a playable
 * video, and IsFake marks placeholder entries.
 */
using System.Collections.Generic;

public class HomeCategoryModel
{
    public long categoryId;
    public string iconUrl;
    public List<HomeCategoryItemModel> itemList;
    public string name;
    public string schema;
    private bool _filtered;
    private bool _containVideo;

    public bool ContainVideo
    {
        get
        {
            // The result is cached on the first read. Later changes to itemList are not reflected,
            // and itemList must be non-null at that first read.
            if (_filtered)
            {
                return _containVideo;
            }
            bool hasVideo = false;
            foreach (var itemModel in itemList)
            {
                // The scan stops at the first item with a video, so one such item is enough for a
                // true result.
                if (itemModel.VideoAvailable)
                {
                    hasVideo = true;
                    break;
                }
            }

            this._filtered = true;
            this._containVideo = hasVideo;
            return this._containVideo;
        }
    }

    public bool IsFake;
}
