/// <summary>
/// Seed text, title, placeholder and character limit for the multiline text panel.
/// </summary>
public class UI_MultilineTextPanelData : UIPanelData
{
    public string Title;
    public string Text;
    public string Placeholder;
    public int Limit;
}
