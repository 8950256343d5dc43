/*
 * Holds the assets and values for one avatar action, loaded by name from an AssetBundle according
 * to an ActionBaseData record. DoubleActionObject just pairs two such actions. SetByConfig fills
 * only the fields whose asset name in data is non-empty, so the others keep any earlier values.
 * Release drops the controller and object references and then asks Unity to unload assets that are
 * no longer referenced.
 */
using System;
using XLua;
using UnityEngine;
using LitJson;

namespace Avatar.Model
{
    [Hotfix]
    public class AvatarActionObject
    {
        public RuntimeAnimatorController BodyControl;//身体动画
        public RuntimeAnimatorController EmotionControl;//面部动画
        public GameObject EffectObject;//特效动作

        public GameObject HumTransform;//摆动处理
        public JsonData EmotionConfig;//面部动画配置
        public Texture2D EmotionTexture;//表情图、面部贴图
        public AvatarGender Gender;
        public string EmotionKey;
        public string BodyKey;
        public int EmotionValue;//表情值
        public int BodyValue;//动作值
        public int CaptureFrameNum = -1;//截图帧
        public int TextFrameNum = -1;//文字震动帧
        public int TextEndFrameNum = -1;//文字消失帧

        /// <summary>
        /// EmotionConfig, EmotionTexture, the keys and the values are not cleared here, so that
        /// texture stays referenced.
        /// </summary>
        public void Release()
        {
            HumTransform = null;
            EmotionControl = null;
            BodyControl = null;
            EffectObject = null;
            Resources.UnloadUnusedAssets();
        }

        public void SetByConfig(AssetBundle bundle, ActionBaseData data, AvatarGender gender = AvatarGender.Female)
        {
            // LoadAsset returns null when the name is not in the bundle, which overwrites any
            // earlier controller.
            if (!string.IsNullOrEmpty(data.prefab))
                BodyControl = bundle.LoadAsset<RuntimeAnimatorController>(data.prefab);
            BodyKey = data.key;
            BodyValue = data.value;

            if (!string.IsNullOrEmpty(data.transform))
                HumTransform = bundle.LoadAsset<GameObject>(data.transform);
            if (!string.IsNullOrEmpty(data.effect))
                EffectObject = bundle.LoadAsset<GameObject>(data.effect);
            // A JSON parse failure is only logged: EmotionConfig keeps its old value and loading
            // goes on with the texture and gender.
            if (!string.IsNullOrEmpty(data.emotionConfig))
            {
                TextAsset textAsset = bundle.LoadAsset<TextAsset>(data.emotionConfig);
                if (textAsset != null)
                {
                    try
                    {
                        EmotionConfig = JsonMapper.ToObject(textAsset.text);
                    }
                    catch(Exception e)
                    {
                        Debug.LogError(e);
                    }
                }
            }
            if (!string.IsNullOrEmpty(data.emotionTexture))
                EmotionTexture = bundle.LoadAsset<Texture2D>(data.emotionTexture);
            // Gender is always set and falls back to Female when no gender is passed.
            Gender = gender;
        }
    }

    public class DoubleActionObject
    {
        public AvatarActionObject FirstActionObject;
        public AvatarActionObject SecondActionObject;
        public DoubleActionObject(AvatarActionObject firstActionObject, AvatarActionObject secondActionObject)
        {
            FirstActionObject = firstActionObject;
            SecondActionObject = secondActionObject;
        }
    }
}
