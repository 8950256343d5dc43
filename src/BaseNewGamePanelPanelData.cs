/*
 * Carries two asset bundles and a GameScenes value as panel data.
 */
using UnityEngine;

public class BaseNewGamePanelPanelData : UIPanelData
{
    public AssetBundle mapAb;
    public AssetBundle baseAb;
    public GameScenes _GameScenes;
}
