/*
 * Shared helpers for Unity UI code: static lookups and sprite assignment, plus protected methods
 * that instantiate prefabs, optionally parent and position them, and toggle objects. The parenting
 * overloads build on one another, so a change to LoadPrefab(Transform, string) affects both the
 * positioning and sibling variants.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 提供本类对于Mine项目的通用方法
/// </summary>
public class MineBaseControl : MonoBehaviour
{

    /// <summary>
    /// Finds the component on the descendant at a slash-separated path relative to root.
    /// </summary>
    public static  T GetChildComponent<T>(GameObject root, string path) where T : Component
    {
                 
        Transform transform = root.transform.Find(path);
        if (transform == null)
        {
            Debug.Log(path + "not find");
        }

        return transform.GetComponent<T>();
    }

    public static void SetImageFromRes(GameObject gameObject, string path)
    {
        var sprite=ResLoader.Load<Sprite>(path, false);
        gameObject.GetComponent<Image>().sprite = sprite;
    }

    public static void SetImageFromRes(Image image,string path)
    {
        var sprite = ResLoader.Load<Sprite>(path, false);
        image.sprite = sprite;
    }

    protected GameObject LoadPrefab(string path)
    {
        // Loads directly through Resources and leaves the instance unparented, unlike the overload
        // below.
        GameObject root = Instantiate(Resources.Load<GameObject>(path));
        root.transform.localScale = Vector3.one;
        return root;
    }


    protected GameObject LoadPrefab(Transform parentTransform, string path)
    {
        GameObject root = Instantiate(ResLoader.Load<GameObject>(path,false));
        // SetParent keeps the world transform by default, which can change the local scale, so the
        // scale is reset to one afterwards.
        root.transform.SetParent(parentTransform);
        root.transform.localScale = Vector3.one;
        return root;
    }

    protected GameObject LoadPrefabAndSetPos(Transform parentTransform, string path,Vector2 pos)
    {
        GameObject root = LoadPrefab(parentTransform, path);
        root.transform.GetComponent<RectTransform>().anchoredPosition = pos;
        return root;
    }


    protected RectTransform LoadUiPrefabAndSibling(Transform parentTransform, string path)
    {
        GameObject root = LoadPrefab(parentTransform, path);
        // The first sibling is drawn first, so the new UI element renders behind its siblings.
        root.transform.SetAsFirstSibling();
        return root.GetComponent<RectTransform>();
    }

    protected GameObject GetCanvas()
    {
        return FindObjectOfType<Canvas>().gameObject;
    }

    protected Transform SetChildActive(Transform transform,bool active=false)
    {
        if (transform != null)
        {
            transform.gameObject.SetActive(active);
        }
        return transform;
    }



}
