// Stand-in for the AndroidStatusBar script (the Android status bar's visibility): written from the callers in src/; it keeps the state set.
public static class AndroidStatusBar
{
    public enum States
    {
        Visible,
        Hidden
    }

    public static States statusBarState { get; set; }
}
