using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;


/// <summary>
/// A tappable emoji cell in a picker. setEmojiData loads the picture from the model's URL over
/// BestHTTP and stores a selection callback, and a tap on the child button passes the same model
/// back through it.
/// </summary>
public class Emoji : MonoBehaviour
{
	private Button EmojiBtn;
	private EmojiModel model;
	private SelectCallback callback;
	private void Awake () {
		EmojiBtn = this.GetComponentInChildren<Button>();
		EmojiBtn.onClick.AddListener(Onselect);

	}


	public void setEmojiData(EmojiModel model,SelectCallback b) {
		this.model = model;
		// The reply lands in cat, which ignores failed or missing responses and puts the picture
		// on the first child Image.
		HTTPRequest request = new HTTPRequest(new Uri(model.url), HTTPMethods.Get, cat);
		request.AddHeader("Referer", "http://www.chat-app.example");
		request.Send();
		// 给当前实例添加委托
		setCallback(b);
	}
    
	/// <summary>
	/// Coroutine path that waits for the download to finish before building the sprite; a null
	/// image only logs.
	/// </summary>
	IEnumerator DownloadImage(Image image, string url)
	{
		Debug.Log("DownloadImage start " +url);
		// 创建一个request
		UnityWebRequest uwr = new UnityWebRequest(url);
		uwr.SetRequestHeader("Referer","http://www.chat-app.example");
		DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
		uwr.downloadHandler = texDl;
		// 发送请求返回
		yield return uwr.SendWebRequest();
		// 将 DownloadHandlerTexture 返回的内容存储到纹理对象
		Texture2D t = texDl.texture;
		Debug.Log("DownloadImage succesee " + url);
		Sprite sprite = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0, 0));
		if (image != null)
		{
			image.sprite = sprite;
		}else{
			Debug.Log("图片为空");
		}
	}
	public delegate void SelectCallback(EmojiModel model);
	private void setCallback(SelectCallback b) {
		callback = b;
	}
	public void Onselect() {
		// Invoked without a null check, so setEmojiData must have supplied a callback before the
		// button is tapped.
		callback(model);
	}
	private void cat(HTTPRequest req,HTTPResponse resp)
	{
		if (resp == null || !resp.IsSuccess)
			return;
		Texture2D texture = resp.DataAsTexture2D;
		Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
		GetComponentInChildren<Image>().sprite = sprite;
	}
	
	void Update () {
		
	}
}
