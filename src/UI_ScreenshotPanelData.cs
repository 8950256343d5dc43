/*
 * Inputs for the screenshot card: image paths, display name and body mode.
 */
using System;

public class UI_ScreenshotPanelData : UIPanelData
{
    public String FullBodyFilePath;
    public String HalfBodyFilePath;
    public String Name;
    public Boolean IsFullBody;
}
