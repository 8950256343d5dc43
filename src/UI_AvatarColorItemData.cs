/*
 * Holds one color choice for an avatar part, or a cancel entry whose color is empty.
 */
using UnityEngine;

public class UI_AvatarColorItemData
{
    public string color;
    public bool isSelect;            // 选中
    private readonly bool ars;
    public bool isCancelItem{ get { return ars; }}
    public AvatarPart part;
    public bool IsGetColor;
    public Avatar.DownloadPlugin.AssetDownloadData DownloadData;
    // 头发材质名称
    public string hairMaterialPath = "";
    public Color HairColor = Color.clear;
    // 颜色贴图，加载后缓存
    public Texture texture;
    public UI_AvatarColorItemData(string color ,AvatarPart part, bool isCancelItem = false)
    {
        ars = isCancelItem;
        this.part = part;
        // Cancel entries get an empty color and no download data.
        if (isCancelItem)
        {
            this.color = "";
            return;
        }
        this.color = color;  
        
        if (part == AvatarPart.Hair)
        {
            // For hair, the color string is passed in the download-URL position and its md5 hash
            // serves as the asset key, so hair colors are fetched as downloadable assets; other
            // parts get no DownloadData.
            DownloadData = new Avatar.DownloadPlugin.AssetDownloadData(0, "0", color, Util.md5(color),
                Avatar.DownloadPlugin.AssetType.Dress, -999 + "");
        }
    }
}
