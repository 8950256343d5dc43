/*
 * Gift config entry that adds a coin price, icon, source URL and name to MaterialCommonData.
 */
using UnityEngine;

public class GiftConfigData : MaterialCommonData
{
    public int coinPrice;

    public string iconUrl;

    public string sourceUrl;

    public string name;
}
