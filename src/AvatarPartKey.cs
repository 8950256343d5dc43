/*
 * Translates between string keys and AvatarPart enum values in both directions for Lua and C#
 * callers. A lazily built dictionary holds one entry per key. Key looks a string up directly,
 * while KeyString scans the same dictionary for a value and returns its key. Both go through the
 * partKeyMap getter, so whichever lookup runs first fills the table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using System.Net.Security;
using Newtonsoft.Json;

[LuaCallCSharp]
[ReflectionUse]
public static class AvatarPartKey
{
    /// <summary>
    /// Cache behind partKeyMap; it stays null until the first lookup fills it.
    /// </summary>
    static Dictionary<string, AvatarPart> _parkKeyMap;

    /// <summary>
    /// Returns the cached table when it exists; otherwise it creates the table and adds every
    /// mapping once, so later calls skip the Add sequence.
    /// </summary>
    static Dictionary<string, AvatarPart> partKeyMap
    {
        get
        {
            if (_parkKeyMap != null)
            {
                return _parkKeyMap;
            }

            if (_parkKeyMap == null)
            {
                _parkKeyMap = new Dictionary<string, AvatarPart>();
            }

            // Keys are case-sensitive and must be unique, because Dictionary.Add throws
            // ArgumentException on a repeated key and that would make the first lookup fail.
            // Distinct keys can still sit close together, as "glove" and "gloves" map to Glove and
            // Gloves.
            _parkKeyMap.Add("faceFigure", AvatarPart.FaceFigure);
            _parkKeyMap.Add("face", AvatarPart.Face);
            _parkKeyMap.Add("eye", AvatarPart.Eye);
            _parkKeyMap.Add("nose", AvatarPart.Nose);
            _parkKeyMap.Add("mouth", AvatarPart.Mouth);
            _parkKeyMap.Add("skin", AvatarPart.Skin);
            _parkKeyMap.Add("faceTexture", AvatarPart.FaceTexture);
            _parkKeyMap.Add("faceLength", AvatarPart.FaceLength);
            _parkKeyMap.Add("faceWidth", AvatarPart.FaceWidth);
            _parkKeyMap.Add("jawLength", AvatarPart.JawLength);
            _parkKeyMap.Add("jawWidth", AvatarPart.JawWidth);
            _parkKeyMap.Add("eyeSize", AvatarPart.EyeSize);
            _parkKeyMap.Add("LeyeSize", AvatarPart.LEyeSize);
            _parkKeyMap.Add("ReyeSize", AvatarPart.REyeSize);
            _parkKeyMap.Add("eyeSpacing", AvatarPart.EyeSpacing);
            _parkKeyMap.Add("eyeScale", AvatarPart.EyeScale);
            _parkKeyMap.Add("LeyeScale", AvatarPart.LEyeScale);
            _parkKeyMap.Add("ReyeScale", AvatarPart.REyeScale);
            _parkKeyMap.Add("eyeOpen", AvatarPart.EyeOpen);
            _parkKeyMap.Add("LeyeOpen", AvatarPart.LEyeOpen);
            _parkKeyMap.Add("ReyeOpen", AvatarPart.REyeOpen);
            _parkKeyMap.Add("LeyeAngle", AvatarPart.LEyeAngle);
            _parkKeyMap.Add("ReyeAngle", AvatarPart.REyeAngle);
            _parkKeyMap.Add("eyeAngle", AvatarPart.EyeAngle);
            _parkKeyMap.Add("eyeBrow", AvatarPart.EyeBrow);
            _parkKeyMap.Add("eyelash", AvatarPart.Eyelash);
            _parkKeyMap.Add("eyeBrowShape", AvatarPart.EyeBrowShape);
            _parkKeyMap.Add("eyeBrowSpacing", AvatarPart.EyeBrowSpacing);
            _parkKeyMap.Add("eyeBrowHeight", AvatarPart.EyeBrowHeight);
            _parkKeyMap.Add("LeyeBrowHeight", AvatarPart.LEyeBrowHeight);
            _parkKeyMap.Add("ReyeBrowHeight", AvatarPart.REyeBrowHeight);
            _parkKeyMap.Add("blusher", AvatarPart.Blusher);
            _parkKeyMap.Add("eyeShadow", AvatarPart.EyeShadow);
            _parkKeyMap.Add("lipstick", AvatarPart.Lipstick);
            _parkKeyMap.Add("pupil", AvatarPart.Pupil);
            _parkKeyMap.Add("eyeLine", AvatarPart.EyeLine);
            _parkKeyMap.Add("nosewingWidth", AvatarPart.NosewingWidth);
            _parkKeyMap.Add("noseHeight", AvatarPart.NoseHeight);
            _parkKeyMap.Add("noseSize", AvatarPart.NoseSize);
            _parkKeyMap.Add("mouthSize", AvatarPart.MouthSize);
            _parkKeyMap.Add("mouthHeight", AvatarPart.MouthHeight);
            _parkKeyMap.Add("mouthThick", AvatarPart.MouthThick);
            _parkKeyMap.Add("mouthMask", AvatarPart.MouthMask);
            _parkKeyMap.Add("bronze", AvatarPart.Bronze);
            _parkKeyMap.Add("hair", AvatarPart.Hair);
            _parkKeyMap.Add("dress", AvatarPart.Dress);
            _parkKeyMap.Add("shoes", AvatarPart.Shoes);
            _parkKeyMap.Add("bottoms", AvatarPart.Bottoms);
            _parkKeyMap.Add("coat", AvatarPart.Coat);
            _parkKeyMap.Add("sock", AvatarPart.Sock);
            _parkKeyMap.Add("glove", AvatarPart.Glove);
            _parkKeyMap.Add("necklace", AvatarPart.Necklace);
            _parkKeyMap.Add("cap", AvatarPart.Cap);
            _parkKeyMap.Add("earring", AvatarPart.Earring);
            _parkKeyMap.Add("gloves", AvatarPart.Gloves);
            _parkKeyMap.Add("weapon", AvatarPart.Weapon);
            _parkKeyMap.Add("mask", AvatarPart.Mask);
            _parkKeyMap.Add("wings", AvatarPart.Wings);

            return _parkKeyMap;
        }
    }

    /// <summary>
    /// Reverse lookup by a linear scan over the keys, comparing each mapped value with section. It
    /// returns the first match in enumeration order, or an empty string when no entry maps to the
    /// value; AvatarPart.Unknown is one such value. For example, KeyString(AvatarPart.Eye) returns
    /// "eye".
    /// </summary>
    [LuaCallCSharp]
    [ReflectionUse]
    public static string KeyString(AvatarPart section)
    {
        var map = partKeyMap;

        foreach (string key in map.Keys)
        {
            var element = map[key];
            if (element.Equals(section))
            {
                return key;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Direct lookup where a string without an entry yields AvatarPart.Unknown instead of throwing.
    /// Matching is exact, so Key("eye") gives Eye but Key("Eye") gives Unknown. A null key throws
    /// ArgumentNullException from ContainsKey.
    /// </summary>
    [LuaCallCSharp]
    [ReflectionUse]
    public static AvatarPart Key(string key)
    {
        var map = partKeyMap;

        if (!(map.ContainsKey(key)))
        {
            return AvatarPart.Unknown;
        }

        return map[key];
    }
}
