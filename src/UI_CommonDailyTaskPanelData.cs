#if !SERVER

public class UI_CommonDailyTaskPanelData : UIPanelData
{
}

#endif
