using System.Collections.Generic;

/// <summary>
/// Home page data: focus entries, categories, nextCollarTime and a placeholder marker.
/// </summary>
public class HomeModel
{
    public List<FocusModel> focusList;
    public List<HomeCategoryModel> list;
    public long nextCollarTime;
    public bool IsFake;
}
