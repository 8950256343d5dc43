/*
 * Handles avatar animation callbacks. When an animation finishes, it dismisses the characters and
 * broadcasts completion messages. Around a capture animation, a "Will" state starts a coroutine
 * that renders the player's avatar through a full-body camera and then a half-body camera and
 * writes both renders as PNG files. A later "Did" state broadcasts whatever paths are stored at
 * that moment and clears them.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using XLua;

namespace Avatar
{
    public class AvatarAnimEvent : MonoBehaviour
    {
        /// <summary>
        /// Filled only at the very end of Capture. Both stay null if Capture stops early or has not
        /// finished yet.
        /// </summary>
        private string _fullBodyPath;
        private string _halfBodyPath;

        /// <summary>
        /// 动画结束回调
        /// </summary>
        public static void OnAnimComplete()
        {
            AvCharacterCompany.Instance.AllLeave();
			MsgMgr.SendMessage(UIEventID.PlayAnimationOver);
            MsgMgr.SendMessage(UIEventID.CheckIMCahtPlayState);
        }

        /// <summary>
        /// 开始生成头像回调
        /// </summary>
        /// <param name="value"></param>
        public void OnCaptureAnimState(string value)
        {
            if (value == "Will")
            {
                
                NorrovelDebug.InfoNavy("头像截图");
                _fullBodyPath = null;
                _halfBodyPath = null;
                // The paths are cleared first, so a "Did" that arrives before the coroutine ends
                // sends nulls rather than a previous capture's files.
                StartCoroutine(Capture());
            }
            else if (value == "Did")
            {
                MsgMgr.SendMessage(UIEventID.PlayCaptureOver, _fullBodyPath, _halfBodyPath);
                _fullBodyPath = null;
                _halfBodyPath = null;
            }
        }

        /// <summary>
        /// 截图
        /// </summary>
        /// <returns></returns>
        private IEnumerator Capture()
        {
            yield return new WaitForEndOfFrame();

            var gender = (GenderType) Singleton<BaseModel>.Instance.selfInfo.user.figure.gender;
            var capture = AvCharacterCompany.Instance.FindCaptureCamera(true, false, gender);
            if (capture == null)
            {
                // Both path fields stay null here, so the next "Did" reports no files.
                yield break;
            }

            var mat = ResLoader.Load<Material>("Shader/Avatar/RenderTextureMat", true);

            var lights = FindObjectsOfType<Light>();
            var stage = AvCharacterCompany.Instance.FindShowStage().Find("Character");
            
            // Each light is turned about Y by the stage's Y rotation for both shots, and its
            // original angles are kept so they can be restored afterwards.
            Vector3[] oldre = new Vector3[lights.Length];
            for (var i = 0; i < lights.Length; i++)
            {
                oldre[i] = lights[i].transform.localEulerAngles;
                lights[i].transform.localEulerAngles = new Vector3(oldre[i].x, oldre[i].y + stage.localEulerAngles.y, oldre[i].z);
            }
            
            var width = Screen.width;
            var height = Screen.height;
            
            ScaleScreenSize(ref width, ref height);

            // FullBody
            var t2d = capture.CaptureCamera2(new Rect(0, 0, width, height), mat);
            Debug.Log("截图1");
            // HalfBody
            capture = AvCharacterCompany.Instance.FindCaptureCamera(true, true, gender);
            var t2d2 = capture.CaptureCamera2(new Rect(0, 0, width, height), mat);
            Debug.Log("截图2");

            for (var i = 0; i < lights.Length; i++)
            {
                lights[i].transform.localEulerAngles = oldre[i];
            }
            
            AvCharacterCompany.Instance.FindCaptureCamera(false, false, GenderType.Girl);

            var path = ABDownloadCfg.TempDownloadPath() + ".png";
            File.WriteAllBytes(path, t2d.EncodeToPNG());
            Debug.Log("写入截图1");

            var path2 = ABDownloadCfg.TempDownloadPath() + ".png";
            File.WriteAllBytes(path2, t2d2.EncodeToPNG());
            Debug.Log("写入截图2");

            // Both paths are published together, and only after both writes return.
            _fullBodyPath = path;
            _halfBodyPath = path2;
        }

        private void ScaleScreenSize(ref int width, ref int height)
        {
            // Screens 750 pixels wide or narrower keep their size. Wider ones scale to 750 wide
            // with the same aspect ratio: 1080x1920 gives 1920*750/1080 = 1333.33, which is
            // truncated to 1333.
            if (Screen.width <= 750) return;
            
            width = 750;
            height = (int) (Screen.height * 750f / Screen.width);
        }

    }
}
