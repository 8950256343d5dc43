using Core;
using Core.Tool;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;

public static class AppUtils
{
    public const float HEADER_IPHONEX_HEIGHT = 176;
    public const float FOOTER_IPHONEX_HEIGHT = 68;
    public const int PictureMaxSize = 304;  //最长边最大值   viwe
    public const int PictureMinSize = 64;   //最长边最小值


    //头像背景颜色配置
    private static List<Color> avatarBgColorList = new List<Color>
    {
        "ECEEFF".HexToColor(),
        "F3F7E8".HexToColor(),
        "FFE3E3".HexToColor(),
        "ECFCF6".HexToColor(),
        "F6F2CF".HexToColor(),

        "EDF5FB".HexToColor(),
        "F3EAF8".HexToColor(),
        "F4F1FF".HexToColor(),
        "EDFBED".HexToColor(),
        "FFFDE6".HexToColor(),

        "FFF1E3".HexToColor(),
        
        "FFF1F8".HexToColor(),
    };

    static long exitTime = 0;

    public static Color AvatarBgColor 
    {
        get
        {
            int random = UnityEngine.Random.Range(0, avatarBgColorList.Count);
            return avatarBgColorList[random];
        }
    }

    /// <summary>
    /// 初始化app配置
    /// </summary>
    public static void InitApp()
    {
        URLMap.RootFolderName = BaseModel.Instance.userId.ToString();

        if (!System.IO.Directory.Exists(URLMap.ArchiveUrl))
        {
            System.IO.Directory.CreateDirectory(URLMap.ArchiveUrl);
        }
        if (!System.IO.Directory.Exists(URLMap.ImageCacheUrl))
        {
            System.IO.Directory.CreateDirectory(URLMap.ImageCacheUrl);
        }
    }

   /// <summary>
   /// 刷新
   /// </summary>
   /// <param name="component"></param>
   /// <param name="arg"></param>
   /// <param name="delay"></param>
	public static void RefreshLayout(this MonoBehaviour component, RectTransform arg, float delay = 0.02f, Action Callback = null)
    {
        if (component.gameObject.activeInHierarchy)
        {
            component.Delay(delay, () =>
            {
                var fitter = arg.GetComponent<ContentSizeFitter>();
                if (fitter != null)
                {
                    do
                    {
                        LayoutRebuilder.ForceRebuildLayoutImmediate(fitter.rectTransform());
                        if (fitter.transform.parent != null)
                        {
                            fitter = fitter.transform.parent.GetComponentInParent<ContentSizeFitter>();
                        }
                        else fitter = null;
                    } while (fitter != null);

                    Canvas.ForceUpdateCanvases();
                }

                Callback?.Invoke();
            });
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="component"></param>
    /// <param name="arg"></param>
    /// <param name="delay"></param>
	public static void RefreshLayout(this MonoBehaviour component, Transform arg, float delay = 0.02f, Action Callback = null)
    {
        component.Delay(delay, () =>
        {
            var fitter = arg.GetComponent<ContentSizeFitter>();
            if (fitter != null)
            {
                do
                {
                    if (fitter.rectTransform() == null)
                        break;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(fitter.rectTransform());
                    if (fitter.transform.parent != null)
                    {
                        fitter = fitter.transform.parent.GetComponentInParent<ContentSizeFitter>();
                    }
                    else fitter = null;
                } while (fitter != null);

                Canvas.ForceUpdateCanvases();
            }

            Callback?.Invoke();

        });
    }


    public static void RefreshLayoutNotDelay(MonoBehaviour component, Transform arg, Action Callback = null)
    {
            var fitter = arg.GetComponent<ContentSizeFitter>();
            if (fitter != null)
            {
                do
                {
                    if (fitter.rectTransform() == null)
                        break;
                    LayoutRebuilder.ForceRebuildLayoutImmediate(fitter.rectTransform());
                    if (fitter.transform.parent != null)
                    {
                        fitter = fitter.transform.parent.GetComponentInParent<ContentSizeFitter>();
                    }
                    else fitter = null;
                } while (fitter != null);

                Canvas.ForceUpdateCanvases();
            }

            Callback?.Invoke();
     
    }



    public static string ParseDataTime(DateTime CurStartTime)
    {
        if (CurStartTime.Date == DateTime.Now.Date)
        {
            if (CurStartTime.Hour > 12)
                return "下午 " + (CurStartTime.Hour - 12).ToString().ToString() + ":" +
                       (CurStartTime.Minute > 9 ? "" : "0") + CurStartTime.Minute;
            return "上午 " + CurStartTime.Hour + ":" + (CurStartTime.Minute > 9 ? "" : "0") + CurStartTime.Minute;
        }
        if (CurStartTime.Date == DateTime.Now.AddDays(-1).Date)
        {
            return "昨天 ";
        }
        if (AppUtils.IsInSameWeek(CurStartTime, DateTime.Now))
        {
            switch (CurStartTime.DayOfWeek)
            {
                case DayOfWeek.Friday:
                    return "星期五";
                case DayOfWeek.Monday:
                    return "星期一";
                case DayOfWeek.Saturday:
                    return "星期六";
                case DayOfWeek.Sunday:
                    return "星期天";
                case DayOfWeek.Thursday:
                    return "星期四";
                case DayOfWeek.Tuesday:
                    return "星期二";
                case DayOfWeek.Wednesday:
                    return "星期三";
            }
        }

        return CurStartTime.Year + "/" + CurStartTime.Month + "/" + CurStartTime.Day;
    }

    public static bool IsInSameWeek(DateTime dtmS, DateTime dtmE)
    {
        TimeSpan span = dtmE - dtmS;
        double dayofweek = span.TotalDays;
        int i = Convert.ToInt32(dtmE.DayOfWeek);
        if (i == 0)
        {
            i = 7;
        }
        if (dayofweek >= 7 || dayofweek >= i)
        {
            return false;
        }
        return true;
    }

    public static Vector2 InverseRectTransformPoint(Transform trans, RectTransform parentRect)
    {
        Vector2 point = InverseRectTransformPoint(trans.position, parentRect);
        return point;
    }

    public static Vector2 InverseRectTransformPoint(Vector3 worldPosition, RectTransform parentRect)
    {
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(UIAdapter.Camera, worldPosition);
        Vector2 outPud;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(parentRect, screenPos, UIAdapter.Camera, out outPud);
        return outPud;
    }


    public static bool IsPointerOverGameObject(string goName)
    {
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current)
        {
            pressPosition = Input.mousePosition,
            position = Input.mousePosition
        };
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, raycastResults);

        if (raycastResults.Count > 0)
        {
            var res = raycastResults[0];
            if (res.gameObject.name == goName)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }


    public static bool IsPointerOverGameObjectByTag(string tagName)
    {
        PointerEventData pointerEventData = new PointerEventData(EventSystem.current)
        {
            pressPosition = Input.mousePosition,
            position = Input.mousePosition
        };
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointerEventData, raycastResults);

        if (raycastResults.Count > 0)
        {
            var res = raycastResults[0];
            if (res.gameObject.tag == tagName)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }


    public static Rect RectTransformToScreenSpace(RectTransform trans)
    {
        Vector2 size = Vector2.Scale(trans.rect.size, trans.lossyScale);
        Rect rect = new Rect(trans.position.x, Screen.height - trans.position.y, size.x, size.y);
        rect.x -= (trans.pivot.x * size.x);
        rect.y -= ((1.0f - trans.pivot.y) * size.y);
        return rect;
    }


    /// <summary>
    /// 根据url地址获取文件名称
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public static string FileName(string url, bool hasExtension = true)
    {
        if (string.IsNullOrEmpty(url))
            return "";

        string nameAndEx = System.IO.Path.GetFileName(url);
        if (hasExtension)
            return nameAndEx;

        return System.IO.Path.GetFileNameWithoutExtension(url);
    }


    public static Vector2Int GetThumbnailSize(int w, int h)
    {
        var retSize = new Vector2Int();
        if (w > h)
        {
            float howPropor = w * 1.0f / PictureMaxSize;
            int calcH = Mathf.CeilToInt(h / howPropor);

            retSize.y = calcH < AppUtils.PictureMinSize ? AppUtils.PictureMinSize : calcH;
            retSize.x = AppUtils.PictureMaxSize;
        }
        else
        {
            float howPropor = h * 1.0f / AppUtils.PictureMaxSize;
            int calcW = Mathf.CeilToInt(w / howPropor);

            retSize.y = AppUtils.PictureMaxSize;
            retSize.x = calcW < AppUtils.PictureMinSize ? AppUtils.PictureMinSize : calcW;
        }

        return retSize;
    }

    public static string GetImageCacheName(string code)
    {
        var fileName = string.Empty;
        if (string.IsNullOrEmpty(code))
            return fileName;

        var ex = System.IO.Path.GetExtension(code);
        var md5Key = UrlToUniqueKey.createUrlkey(code);
        fileName = md5Key.ToString();
        ex = string.IsNullOrEmpty(ex) ? ".png" : ex;
        fileName = fileName + ex;
        return fileName;
    }


    public static T CloneObject<T>(T source)
    {
        return source;
    }


    public static bool IsWebPath(string path)
    {
        return path.Trim().StartsWith("http:") || path.Trim().StartsWith("https:");
    }

    public static bool QuitApp() {
#if UNITY_ANDROID

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<bool>("moveTaskToBack", new object[] { true });
#else
        return false;
#endif
    }

    static void OnDestroy()
    {
        IMCacheModel.Instance.DoLogout();
    }

    /// <summary>
    /// 设置横屏模式
    /// </summary>
    public static void SetLandscape()
    {
        //横屏显示
        Screen.orientation = ScreenOrientation.Landscape;
        if(Application.platform == RuntimePlatform.Android)
        {
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.orientation = ScreenOrientation.AutoRotation; //设置成真正的横屏
            UnityCallOtherPlatform.UseDisplayCutoutMode(true); //使屏幕向四周扩展开
        }
    }

    /// <summary>
    /// 设置竖屏模式
    /// </summary>
    public static void SetPortrait()
    {
        //强制旋转竖屏
        UIAdapter.Instance.StartCoroutine(RotateToPortrait());

        UnityCallOtherPlatform.UseDisplayCutoutMode(false);
    }

    static IEnumerator RotateToPortrait()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            //设置竖屏
            Screen.orientation = ScreenOrientation.Portrait;
            yield return null;
            //再次设置竖屏
            Screen.orientation = ScreenOrientation.Portrait;
            yield break;
        }
        Screen.orientation = ScreenOrientation.Portrait;
       
    }


}
