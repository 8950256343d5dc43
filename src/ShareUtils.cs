/*
 * Sends share requests to the game server and hands the result to native share channels. The
 * general GetShareInfo posts a record built by RecordShareInfo. From the reply it either shares a
 * caller-supplied local file, as image or video, or calls StartShare, which shares a versioned
 * link or, without a link, composites avatar and QR code into Capture.png. The overload without a
 * local file handles the INFO position alone: it fetches a server-rendered image, saves it as
 * InfoCapture.png and shares it. ShareLinkOrImage picks a platform helper by type and by whether
 * an image path is set.
 */
using System;
using System.IO;
using Avatar;
using BestHTTP;
using Core.Tool;
using static HttpUtils;
using LitJson;
using UnityEngine;

/// <summary>
/// Server reply to the record-share request, mapped from JSON by field name.
/// </summary>
public class ShareRecordModel
{
	public string desc;

	public string icon;

	public string qrCodeData;

	public string title;

	public string url;

	public string token;
}

public class ShareInfoBackModel
{
    public string schema;
    public long shareUserId;
    public PlanetSign planetSign;
}

public class ShareUtils
	{
		/// <summary>
		/// Posts the record built by RecordShareInfo with a 20-second limit and shares only when
		/// the reply arrives, so the callback fires asynchronously. It gets true only after a share
		/// was handed off and false on every failed reply.
		/// </summary>
		public static void GetShareInfo(LoadAvatarPic uiPannel, SharePosition position, PlatformType type
            , ShareInfoModel infoModel, string localFile, string thumbPath = "", bool thumbIsLocal = false
            , Action<bool> requestCallback = null, bool isVideo = false)
		{
			MonoSingleton<NetMain>.Instance.Send(ShareUtils.RecordShareInfo(position, type, infoModel), AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_RECORD_SHARE_INFO_URI, delegate(JsonData json, int code)
			{
				if (code == 0 && json != null)
				{
					// Round-trips the JsonData through its JSON text so LitJson can map it onto
					// ShareRecordModel.
					ShareRecordModel shareRecordModel = JsonMapper.ToObject<ShareRecordModel>(json.ToJson());
					string qrCodeData = shareRecordModel.qrCodeData;
					string url = shareRecordModel.url;
					// The server title wins and falls back to the caller's shareContent when
					// empty; for the thumbnail it is the reverse, a non-empty thumbPath overrides
					// the server icon.
					string title = StringExtention.IsNotNullAndEmpty(shareRecordModel.title) ? shareRecordModel.title : infoModel.shareContent;
					string desc = shareRecordModel.desc;
					string iconUrl = StringExtention.IsNotNullAndEmpty(thumbPath) ? thumbPath : shareRecordModel.icon;
					if (!url.IsNullOrEmpty())
					{
						Debug.Log("share url: " + url);
					}
					if (!desc.IsNullOrEmpty())
					{
						Debug.Log("share desc: " + desc);
					}
					if (!iconUrl.IsNullOrEmpty())
					{
						Debug.Log("share thumb: " + iconUrl);
					}
					// Only null routes to StartShare; an empty string still takes this branch, and
					// ShareLinkOrImage then treats the empty path as no image and makes a link
					// share.
					if (localFile != null)
					{
						if (isVideo)
						{
							ShareUtils.ShareVideo(localFile, type);
						}
						else
						{
							ShareUtils.ShareLinkOrImage(localFile, "", title, desc, iconUrl, type, thumbIsLocal);
						}
					}
					else
					{
						// No local file: StartShare chooses between the server url and a
						// composited QR picture.
						ShareUtils.StartShare(qrCodeData, url, title, desc, iconUrl, type, uiPannel, thumbIsLocal);
					}
					if (requestCallback == null)
					{
						return;
					}
					requestCallback(true);
					return;
				}
				else
				{
					// PhyErrorCode, from HttpUtils, reports failure to the callback without
					// showing a tip, unlike other errors.
					if (code == PhyErrorCode)
					{
						if (requestCallback == null)
						{
							return;
						}
						ActionExtensions.CanInvoke<bool>(requestCallback)?.Invoke(false);
						return;
					}
					else
					{
						// Default tip text, replaced by the server's bizMessage when the reply
						// carries a non-empty one.
						string text = "分享失败";
						if (json != null)
						{
							HttpFormatHead httpFormatHead = new HttpFormatHead(json);
							if (httpFormatHead != null && !string.IsNullOrEmpty(httpFormatHead.bizMessage))
							{
								text = httpFormatHead.bizMessage;
							}
						}
						MessageBoxExtension.ShowTip(text, 30, 1.5f);
						if (requestCallback == null)
						{
							return;
						}
						ActionExtensions.CanInvoke<bool>(requestCallback)?.Invoke(false);
						return;
					}
				}

			}, methodType: HTTPMethods.Post, seconds: 20);
		}

        /// <summary>
        /// 分享(当分享Position为INFO时，仅支持截图分享)
        /// </summary>
		public static void GetShareInfo(LoadAvatarPic uiPannel, SharePosition position, PlatformType type, ShareInfoModel infoModel, string thumbPath = "", bool thumbIsLocal = false, Action<bool> requestCallback = null)
        {
            // INFO shares only a server-rendered image and never sends the record request; every
            // other position goes to the general overload at the end.
            if (position == SharePosition.INFO)
            {
				///请求合成图片信息
				string requestJson = "{\"userId\":" + infoModel.userId + "}";
				// userId is spliced in unquoted, so it is sent as a JSON number, e.g. userId 42
				// gives {"userId":42}.
				MonoSingleton<NetMain>.Instance.Send(requestJson, AppConfig.HTTP_SERVER_URL + NetCfg.HTTP_GENERATE_PERSONALIMAGE_URI, delegate (JsonData json, int code)
                {

                    if (code == 0 && json != null)
                    {
						//获取合成图片信息
						string base64Img = json["personalImage"]?.ToString();
						// A reply without showText yields an empty share title rather than an
						// error.
						string shareText = json.HasKey("showText")? json["showText"]?.ToString():"";
						Texture2D texture = ImageUtils.Base64ToTexture2d(base64Img);
						/// 存储合成图片
						string savefilePath = Application.persistentDataPath + "/InfoCapture.png";
						// Each INFO share overwrites the same InfoCapture.png in
						// persistentDataPath.
						File.WriteAllBytes(savefilePath, texture.EncodeToPNG());
						NorrovelDebug.InfoGreen("开始合成分享图" + savefilePath);
						// The non-empty path makes ShareLinkOrImage choose the image helper, with
						// showText as its title.
						ShareLinkOrImage(savefilePath, "", shareText, "", "", type);

                        if (requestCallback == null)
                        {
                            return;
                        }
                        ActionExtensions.CanInvoke<bool>(requestCallback)?.Invoke(true);
                        return;
                        
                    }
                    else
                    {
                        if (code == PhyErrorCode)
                        {
                            if (requestCallback == null)
                            {
                                return;
                            }
                            ActionExtensions.CanInvoke<bool>(requestCallback)?.Invoke(false);
                            return;
                        }
                        else
                        {
                            string text = "分享失败";
                            if (json != null)
                            {
                                HttpFormatHead httpFormatHead = new HttpFormatHead(json);
                                if (httpFormatHead != null && !string.IsNullOrEmpty(httpFormatHead.bizMessage))
                                {
                                    text = httpFormatHead.bizMessage;
                                }
                            }
                            MessageBoxExtension.ShowTip(text, 30, 1.5f);
                            if (requestCallback == null)
                            {
                                return;
                            }
                            ActionExtensions.CanInvoke<bool>(requestCallback)?.Invoke(false);
                            return;
                        }
                    }

                }, methodType: HTTPMethods.Post, seconds: 20);
                return;
            }
			// Passing null as localFile forces the record request followed by StartShare.
			GetShareInfo(uiPannel, position, type, infoModel, null, thumbPath, thumbIsLocal, requestCallback);
		}

		/// <summary>
		/// Builds the record request body: the position as a source string, the user id, the
		/// numeric PlatformType value as toChannel, the nickname, and infoModel under data.
		/// </summary>
		private static string RecordShareInfo(SharePosition position, PlatformType type, ShareInfoModel infoModel)
		{
			string source = "";
			// Positions not listed leave source as an empty string; the body is still built and
			// sent.
			switch (position)
			{
			case SharePosition.GAME:
				source = "game";
				break;
			case SharePosition.GAME_RESULT:
				source = "game_result";
				break;
			case SharePosition.INFO:
				source = "home_page";
				break;
			case SharePosition.IM_ACTION:
				source = "im_action";
				break;
			case SharePosition.PHOTO:
				source = "photo";
				break;
			case SharePosition.VIDEO:
				source = "photo_video";
				break;
			case SharePosition.PHOTOROOM:
				source = "house";
				break;
			case SharePosition.INVITE_TASK:
				source = "invite_task";
				break;
			}
			// The nickname is written as an escaped JSON string, so quotes or backslashes in it
			// stay part of the value.
			JSONObject jsonobject = new JSONObject(string.Concat(new object[]
			{
				"{\"source\":\"",
				source,
				"\",\"shareUserId\":",
				Singleton<BaseModel>.Instance.userId,
				",\"toChannel\":",
				(int)type,
				",\"shareNickName\":",
				new JsonData(Singleton<BaseModel>.Instance.nickName ?? "").ToJson(),
				"}"
			}), -2, false, false);
			// The serialized infoModel is parsed back into a JSONObject, so data goes in as a
			// nested object, not as a string.
			jsonobject.AddField("data", new JSONObject(JsonMapper.ToJson(infoModel), -2, false, false));
			return jsonobject.ToString();
		}

		/// <summary>
		/// A non-empty url wins and is shared as a link tagged with the app version; otherwise the
		/// avatar is loaded through uiPannel and composited in its callback, so that share happens
		/// later.
		/// </summary>
		public static void StartShare(string qrCodeData, string url, string title, string desc, string thumb, PlatformType type, LoadAvatarPic uiPannel, bool thumbIsLocal = false)
		{
			if (!url.IsNullOrEmpty())
			{
				url = ShareUtils.AddParamToUrl(url, "v=" + Singleton<BaseModel>.Instance.version);
				ShareUtils.ShareLinkOrImage("", url, title, desc, thumb, type, thumbIsLocal);
				return;
			}
			uiPannel.loadAvatarPic(delegate(Texture2D avatarTexture)
			{
				ShareUtils.CompositeSharePic(qrCodeData, type, avatarTexture);
			});
		}

		public static void CompositeSharePic(string qrCodeData, PlatformType type, Texture2D avTexture)
		{
			Texture2D avatarTexture;
			// Without an avatar texture, a full-screen capture from the camera on the show stage
			// is used instead.
			if (avTexture == null)
			{
				Component character = AvCharacterCompany.Instance.FindShowStage();
				Camera component = character.GetComponent<Camera>();
				Rect rect = new Rect(0f, 0f, (float)Screen.width, (float)Screen.height);
				avatarTexture = component.CaptureCamera(rect, null);
			}
			else
			{
				avatarTexture = avTexture;
			}
			// Background image both overlays are drawn onto; its size drives the offsets below.
			Texture2D logoImage = Resources.Load<Texture2D>("UI/Page/UI_AvatarInfoPanel/grzx_bg 1");
			Texture2D qrTexture = ImageUtils.Base64ToTexture2d(qrCodeData);
			// The offset is built as width × row + column, with row 1.1 × QR height and column
			// logo width minus 1.42 × QR width; e.g. logo width 750 and a 200×200 QR give 750 ×
			// 220 + (750 − 284) = 165466.
			int qrStart = logoImage.width * (int)((float)qrTexture.height * 1.1f) + logoImage.width - (int)((float)qrTexture.width * 1.42f);
			Texture2D tinyLogo = ImageUtils.AddLogo(logoImage, qrTexture, qrStart);
			// Centres the avatar: row (logo height − avatar height) / 2, column (logo width −
			// avatar width) / 2, the row term multiplied before halving. E.g. logo 750×1334,
			// avatar 500×600: 750 × 734 / 2 + 250 / 2 = 275250 + 125 = 275375.
			int avatarStart = logoImage.width * (logoImage.height - avatarTexture.height) / 2 + (logoImage.width - avatarTexture.width) / 2;
			// Order matters: the avatar is drawn onto the image that already carries the QR code.
			Texture2D texture = ImageUtils.AddLogo(tinyLogo, avatarTexture, avatarStart);
			string capturePath = Application.persistentDataPath + "/Capture.png";
			// Capture.png is overwritten on every composite share.
			File.WriteAllBytes(capturePath, texture.EncodeToPNG());
			ShareUtils.ShareLinkOrImage(capturePath, "", "", "", "", type, false);
		}

		private static void ShareLinkOrImage(string imgPath, string url, string title, string desc, string thumb, PlatformType type, bool thumbIsLocal = false)
		{
			// For each platform an empty image path means a link share, otherwise an image share
			// with title as text; other PlatformType values share nothing.
			switch (type)
			{
			case PlatformType.WeChat:
				if (imgPath.IsNullOrEmpty())
				{
					ShareUtils.OnShareWechatLinkClick(url, title, desc, thumb, thumbIsLocal);
					return;
				}
				ShareUtils.OnShareWechatImageClick(imgPath, title);
				return;
			case PlatformType.WxCircle:
				if (imgPath.IsNullOrEmpty())
				{
					ShareUtils.OnShareWCircleLinkClick(url, title, desc, thumb, thumbIsLocal);
					return;
				}
				ShareUtils.OnShareWCircleImageClick(imgPath, title);
				return;
			case PlatformType.QQ:
				if (imgPath.IsNullOrEmpty())
				{
					ShareUtils.OnShareQQLinkClick(url, title, desc, thumb, thumbIsLocal);
					return;
				}
				ShareUtils.OnShareQQImageClick(imgPath, title);
				return;
			case PlatformType.QZone:
				if (imgPath.IsNullOrEmpty())
				{
					ShareUtils.OnShareQZoneLinkClick(url, title, desc, thumb, thumbIsLocal);
					return;
				}
				ShareUtils.OnShareQZoneImageClick(imgPath, title);
				return;
			case PlatformType.Sina:
				if (imgPath.IsNullOrEmpty())
				{
					ShareUtils.OnShareSinaLinkClick(url, title, desc, thumb, thumbIsLocal);
					return;
				}
				ShareUtils.OnShareSinaImageClick(imgPath, title);
				return;
			default:
				return;
			}
		}

		/// <summary>
		/// Appends param with ? or &amp; as needed, unless the url already contains it as a
		/// substring. E.g. "page" and "v=3" give "page?v=3", "page?id=5" gives "page?id=5&amp;v=3",
		/// and "page?v=31" comes back unchanged because it contains "v=3".
		/// </summary>
		public static string AddParamToUrl(string url, string param)
		{
			if (url.Contains(param))
			{
				return url;
			}
			if (url.Contains("?"))
			{
				return url + "&" + param;
			}
			return url + "?" + param;
		}

		/// <summary>
		/// The image helpers differ only in ShareChannel; each passes the title as text.
		/// </summary>
		private static void OnShareQQImageClick(string path, string title)
		{
			UnityCallOtherPlatform.shareImage(path, true, title, "", ShareChannel.QQ);
		}

		private static void OnShareQZoneImageClick(string path, string title)
		{
			UnityCallOtherPlatform.shareImage(path, true, title, "", ShareChannel.QZONE);
		}

		private static void OnShareSinaImageClick(string path, string title)
		{
			UnityCallOtherPlatform.shareImage(path, true, title, "", ShareChannel.SINA);
		}

		private static void OnShareWechatImageClick(string path, string title)
		{
			UnityCallOtherPlatform.shareImage(path, true, title, "", ShareChannel.WXFRIEND);
		}

		private static void OnShareWCircleImageClick(string path, string title)
		{
			UnityCallOtherPlatform.shareImage(path, true, title, "", ShareChannel.WXCIRCLE);
		}

		/// <summary>
		/// The link helpers forward isLocal unchanged; only the QQ and Sina ones log their
		/// arguments first.
		/// </summary>
		private static void OnShareQQLinkClick(string url, string title, string desc, string thumbUrl, bool isLocal = false)
		{
			Debug.Log(string.Concat(new string[]
			{
				"OnShareQQLinkClick url: ",
				url,
				"title ",
				title,
				" desc: ",
				desc,
				" thumbUrl: ",
				thumbUrl
			}));
			UnityCallOtherPlatform.shareLink(url, title, desc, thumbUrl, isLocal, ShareChannel.QQ);
		}

		private static void OnShareQZoneLinkClick(string url, string title, string desc, string thumbUrl, bool isLocal = false)
		{
			UnityCallOtherPlatform.shareLink(url, title, desc, thumbUrl, isLocal, ShareChannel.QZONE);
		}

		private static void OnShareSinaLinkClick(string url, string title, string desc, string thumbUrl, bool isLocal = false)
		{
			Debug.Log(string.Concat(new string[]
			{
				"OnShareSinaLinkClick url: ",
				url,
				"title ",
				title,
				" desc: ",
				desc,
				" thumbUrl: ",
				thumbUrl
			}));
			UnityCallOtherPlatform.shareLink(url, title, desc, thumbUrl, isLocal, ShareChannel.SINA);
		}

		private static void OnShareWechatLinkClick(string url, string title, string desc, string thumbUrl, bool isLocal = false)
		{
			UnityCallOtherPlatform.shareLink(url, title, desc, thumbUrl, isLocal, ShareChannel.WXFRIEND);
		}

		private static void OnShareWCircleLinkClick(string url, string title, string desc, string thumbUrl, bool isLocal = false)
		{
			UnityCallOtherPlatform.shareLink(url, title, desc, thumbUrl, isLocal, ShareChannel.WXCIRCLE);
		}

		/// <summary>
		/// Sina and QZone use shareVideo; QQ, WeChat and WxCircle go through shareFileUseNative,
		/// and any other type takes that native path with the default QQ channel.
		/// </summary>
		private static void ShareVideo(string filePath, PlatformType type)
		{
			if (type == PlatformType.Sina || type == PlatformType.QZone)
			{
				UnityCallOtherPlatform.shareVideo(filePath, (type == PlatformType.QZone) ? ShareChannel.QZONE : ShareChannel.SINA);
				return;
			}
			ShareChannel channel = ShareChannel.QQ;
			switch (type)
			{
			case PlatformType.QQ:
				channel = ShareChannel.QQ;
				break;
			case PlatformType.WeChat:
				channel = ShareChannel.WXFRIEND;
				break;
			case PlatformType.WxCircle:
				channel = ShareChannel.WXCIRCLE;
				break;
			}
			UnityCallOtherPlatform.shareFileUseNative(filePath, channel);
		}
	}
