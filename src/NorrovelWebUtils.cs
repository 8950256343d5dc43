/*
 * Static helpers built on BestHTTP. Two of them download an image and set it as a UI sprite when
 * the response arrives. The third POSTs a raw body and, if none is given, writes a JSON body with
 * the current user's id.
 */
using BestHTTP;
using LitJson;
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class NorrovelWebUtils
{
    /// <summary>
    /// A true result only means the request was sent. Failed or empty responses are ignored without
    /// notice, and the Image is looked up only once the response arrives.
    /// </summary>
    public static bool LoadImageFromUrl(GameObject gameObject, string headUrl)
    {
        if (string.IsNullOrEmpty(headUrl))
        {
            return false;
        }
        // The callback reads the response as a texture only when the request
        // succeeded and returned data.
        HTTPRequest req = new HTTPRequest(new Uri(headUrl), (request, response) => 
        {
            if (response == null || !response.IsSuccess || response.DataAsTexture2D == null)
            {
                return;
            }
            Image img = gameObject.GetComponent<Image>();
            Rect rect = new Rect(new Vector2(0, 0), new Vector2(response.DataAsTexture2D.width, response.DataAsTexture2D.height));
            img.sprite = Sprite.Create(response.DataAsTexture2D, rect, new Vector2(0.5f, 0.5f));
        });
        req.Send();
        return true;
    }

    public static void LoadImageFromUrl(Image image, string headUrl)
    {
        // Only null is filtered here. Unlike the GameObject overload, an empty string still
        // reaches the Uri constructor.
        if (headUrl != null)
        {
            HTTPRequest req = new HTTPRequest(new Uri(headUrl), (request, response) =>
            {
                if (response == null || !response.IsSuccess || response.DataAsTexture2D == null)
                {
                    return;
                }
                // The sprite uses the whole texture with its pivot at the centre. For example, a
                // 128×64 texture gives a 128×64 rect.
                Rect rect = new Rect(new Vector2(0, 0), new Vector2(response.DataAsTexture2D.width, response.DataAsTexture2D.height));
                image.sprite = Sprite.Create(response.DataAsTexture2D, rect, new Vector2(0.5f, 0.5f));
            });
            req.Send();
        }
    }

    public static void PostRequest(OnRequestFinishedDelegate onRequestFinished, string path, string fieldValue = "", string host = "")
    {
        // The URL is host followed by path. With the default empty host, path must be a full
        // absolute URL.
        HTTPRequest httpRequest = new HTTPRequest(new Uri(host + path), HTTPMethods.Post, onRequestFinished);
        // An empty fieldValue becomes an object with a single "openId" property holding
        // MineData.Me.userId.
        if (string.IsNullOrEmpty(fieldValue))
        {
            JsonWriter writer = new JsonWriter();
            writer.WriteObjectStart();
            writer.WritePropertyName("openId");
            writer.Write(MineData.Me.userId);
            writer.WriteObjectEnd();
            fieldValue = writer.ToString();
        }
        // Whatever string is used is sent as UTF-8 bytes in the raw request body.
        httpRequest.RawData = Encoding.UTF8.GetBytes(fieldValue);
        httpRequest.Send();
    }
}
