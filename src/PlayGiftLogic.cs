/*
 * Shows one gift animation at a time on the UI's Interactive layer. PlayGift loads an asset bundle
 * from file and instantiates the first asset in it, while IsLoad blocks new requests until the
 * load fails or the TimeControler calls back. A gift removes itself when its Spine event reports a
 * non-looping finish, and DestroyGift deletes it and asks for a play-state check.
 */
using Avatar;
using UnityEngine;

public class PlayGiftLogic : MonoSingleton<PlayGiftLogic>
{
    private NrAssetBundleService _assetBundleService;
    public PlayGiftLogic()
    {
        _assetBundleService = NrAssetBundleService.Create();
    }
    /// <summary>
    /// True when a new gift may start; cleared while a load is under way.
    /// </summary>
    private bool IsLoad = true;
    private GameObject CurGift = null;
    public void PlayGift(string path)
    {
        // Calls made while IsLoad is false are dropped, not queued.
        if (IsLoad)
        {
            DestroyGift();
            if (!string.IsNullOrEmpty(path))
            {
                IsLoad = false;
                _assetBundleService.LoadAssetBundleFromFileSync(path, (objects) =>
                     {
                         if (null == objects)
                         {
                             IsLoad = true;
                             return;
                         }
                         GameObject gift = null;
                         // Only the first asset in the loaded collection is used.
                         foreach (var item in objects)
                         {
                             gift = item.Value;
                             break;
                         }
                         if (gift != null)
                         {
                             CurGift = GameObject.Instantiate(gift, UIAdapter.Instance.transform.Find("Interactive"), false);
                             CurGift.transform.LocalPosition(Vector3.zero);
                             CurGift.transform.LocalScale(Vector3.one);
                             CurGift.AddSpineEvent((tempObj, loop) =>
                             {
                                 if (tempObj == CurGift && !loop)
                                     DestroyGift();
                             });
                             if (null == tempTC)
                             {
                                 tempTC = gameObject.AddComponent<TimeControler>();
                             }

                             // After a successful load, IsLoad is restored only by this callback,
                             // so new gifts stay blocked until it fires.
                             tempTC.Init(1, null,()=> { IsLoad = true; });
                         }
                         else
                         {
                             IsLoad = true;
                         }
                     });
            }
        }
    }
    private TimeControler tempTC;
    /// <summary>
    /// Reports whether a gift object exists now, not whether a load is in progress.
    /// </summary>
    public bool IsLoading()
    {
        return CurGift != null;
    }
    public void DestroyGift()
    {
        if (CurGift)
        {
            MsgMgr.SendMessage(UIEventID.CheckIMCahtPlayState);
            GameObject.Destroy(CurGift);
            CurGift = null;
        }
    }
}
