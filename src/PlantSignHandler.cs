/*
 * Claims the notice if BaseModel's IsShowPlanetSign is set or NotificationCenter handles a planet
 * sign.
 */
using System;

public class PlantSignHandler : NoticeHandler
{
    protected override void HandleBusiness(Action<bool> completionCallback)
    {
        // The || skips HandlerPlanetSign when the flag is already true.
        bool handled = Singleton<BaseModel>.Instance.IsShowPlanetSign || NotificationCenter.Instance.HandlerPlanetSign();
        completionCallback(handled);
    }
}
