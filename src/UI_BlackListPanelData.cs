/*
 * Panel data holding a backAction value for a blacklist panel.
 */
using Google.Protobuf.Collections;

public class UI_BlackListPanelData : UIPanelData
{
    public AvatarBackAction backAction;

    public UI_BlackListPanelData()
    {

    }
}
