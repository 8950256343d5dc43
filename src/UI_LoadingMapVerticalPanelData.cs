/*
 * Panel data that carries one public callback, _finishLoadBack.
 */
using System;

public class UI_LoadingMapVerticalPanelData : UIPanelData
{
    public Action _finishLoadBack;
}
