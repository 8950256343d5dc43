/*
 * Stores a user's avatar customisation as a dictionary of per-key entries and round-trips it
 * through JSON. Each entry holds an item id, a category id, a bone slider value, a color and an
 * alpha. The UserFigureVO constructor parses materialSetting into Info and OppositeBones, the
 * Update methods add or change single entries, and SettingJson writes the same three keys back
 * out. Alpha, BoneValue and Color return sentinel initial values when a key has no entry, so
 * callers can tell an untouched setting from a set one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;


public class AvatarPinchSetting
{
    private const string List_KEY = "list";

    private const string UIHeadFigureNum_KEY = "UIHeadFigureNum";

    private const string OppositeBones_KEY = "oppositeBones";

    public static float EPSINON = 0.00001f; // 精度

    /// <summary>
    /// Sentinel for a bone slider that was never set: BoneValue returns it for a missing key, and
    /// every new AvatarPinchData starts with it.
    /// </summary>
    public static float BoneInitValue = -999;

    /// <summary>
    /// Sentinel for an alpha that was never set, used the same way as BoneInitValue.
    /// </summary>
    public static float AlphaInitValue = -1;

    /// <summary>
    /// Written by SettingJson and read back by the UserFigureVO constructor; ModifyRecommendFigure
    /// resets it to -1.
    /// </summary>
    public int UIHeadFigureNum;

	/// <summary>
	/// Copied from UserFigureVO.headFigureNum and not written by SettingJson. It stays -1 when the
	/// setting is built without a figure or from a null one.
	/// </summary>
	public int headFigureNum = -1;
	
	/// <summary>
	/// Keyed by part or category key. Each value's k field repeats its key, which lets the
	/// constructor rebuild the dictionary from the serialized list.
	/// </summary>
	public Dictionary<string, AvatarPinchData> Info;

    /// <summary>
    /// Per-key lists of doubles. UpdateOppositeBone replaces them whole, and SettingJson writes
    /// them only when there is at least one key.
    /// </summary>
    public Dictionary<string, List<double>> OppositeBones;

	
    /// <summary>
    /// Both collections start empty, so the readers and updaters work on a fresh setting without
    /// null checks.
    /// </summary>
    public AvatarPinchSetting()
    {
        Info = new Dictionary<string, AvatarPinchData>();
        OppositeBones = new Dictionary<string, List<double>>();
    }

    /// <summary>
    /// Reads a saved figure: headFigureNum, and materialSetting in the form SettingJson writes.
    /// </summary>
    public AvatarPinchSetting(UserFigureVO userFigureVo) : this()
    {
        // A null figure keeps the empty defaults with headFigureNum at -1. An empty
        // materialSetting keeps the figure number but loads no entries.
        if (userFigureVo == null) return;
        headFigureNum = userFigureVo.headFigureNum;
        if (string.IsNullOrEmpty(userFigureVo.materialSetting)) return;
        JsonData json = JsonMapper.ToObject(userFigureVo.materialSetting);
        // Each key is read only if present, so JSON that lacks some keys still loads, with
        // defaults for the rest.
        if (json.ContainsKey(UIHeadFigureNum_KEY)) UIHeadFigureNum = (int)json[UIHeadFigureNum_KEY];
        if (json.ContainsKey(List_KEY))
        {
            // The list is serialized again and mapped to typed entries. Assigning by k means a
            // duplicate key overwrites the earlier entry instead of throwing as Dictionary.Add
            // would.
            foreach (var p in JsonMapper.ToObject<List<AvatarPinchData>>(json[List_KEY].ToJson()))
                Info[p.k] = p;
        }
        if (json.ContainsKey(OppositeBones_KEY))
            OppositeBones = JsonMapper.ToObject<Dictionary<string, List<double>>>(json[OppositeBones_KEY].ToJson());
    }

    /// <summary>
    /// Unknown keys return -1. An existing entry whose alpha was never set also returns -1, because
    /// AvatarPinchData defaults a to that value.
    /// </summary>
    public float Alpha(string key)
    {
        if (!Info.ContainsKey(key))
        {
            return AlphaInitValue;
        }

        return Info[key].a;
    }

    /// <summary>
    /// -999 means no bone adjustment. It is returned for a missing key and also for entries made by
    /// UpdateItemId or UpdateColor, which leave b at its default.
    /// </summary>
    public float BoneValue(string key)
    {
        if (!Info.ContainsKey(key))
        {
            return BoneInitValue;
        }

        return Info[key].b;
    }

    /// <summary>
    /// Missing keys give an empty string, the same as the co default of an entry whose color was
    /// never set.
    /// </summary>
    public string Color(string key)
    {
        if (!Info.ContainsKey(key))
        {
            return "";
        }

        return Info[key].co;
    }

    public long ItemId(AvatarPart part)
    {
        // Converts the part to its key string first, so it finds the same entry the key-based
        // setters write; 0 means no item.
        var key = AvatarPartKey.KeyString(part);
        if (Info.ContainsKey(key))
        {
            return Info[key].i;
        }

        return 0L;
    }

    /// <summary>
    /// 因为有可能UIHead的编辑项和Avatar的编辑项有重合的地方，为了这部分的微调效果一致，习惯性地继续沿用之前的key
    /// </summary>
    /// <param name="data"></param>
    public void UpdateItemId(HeadItemMaterialData data)
    {
        // A new entry gets key, item id and category id, with bone, color and alpha at their
        // sentinels. An existing entry only has its item id replaced, keeping its category and any
        // slider or color values.
        if (!Info.ContainsKey(data.key))
        {
            Info.Add(data.key, new AvatarPinchData() { k = data.key, i = data.id, c = data.categoryId });
        }
        else
        {
            var p = Info[data.key];
            if (p != null)
            {
                p.i = data.id;
            }
        }
    }

    /// <summary>
    /// Same upsert as the HeadItemMaterialData overload, applied to a body material.
    /// </summary>
    public void UpdateItemId(FigureMaterial data)
    {
        if (!Info.ContainsKey(data.key))
        {
            Info.Add(data.key, new AvatarPinchData() { k = data.key, i = data.id, c = data.categoryId });
        }
        else
        {
            var p = Info[data.key];
            if (p != null)
            {
                p.i = data.id;
            }
        }
    }

    /// <summary>
    /// Same upsert again, applied to a makeup item.
    /// </summary>
    public void UpdateItemId(FigureMakeup data)
    {
        if (!Info.ContainsKey(data.key))
        {
            Info.Add(data.key, new AvatarPinchData() { k = data.key, i = data.id, c = data.categoryId });
        }
        else
        {
            var p = Info[data.key];
            if (p != null)
            {
                p.i = data.id;
            }
        }
    }

    public void UpdateItemId(string key, long id)
    {
        // Unlike the other overloads, this one never creates an entry: an unknown key is ignored.
        if (!Info.ContainsKey(key))
        {
            return;
        }

        var p = Info[key];
        if (p != null)
        {
            p.i = id;
        }
    }

    /// <summary>
    /// 因为有可能UIHead的编辑项和Avatar的编辑项有重合的地方，为了这部分的微调效果一致，习惯性地继续沿用之前的key
    /// </summary>
    /// <param name="data"></param>
    /// <param name="boneValue"></param>
    public void UpdateBone(HeadSliderMaterialData data, float boneValue)
    {
        // Rounds to four decimals before storing, so 0.123456 is stored and serialized as 0.1235.
        boneValue = (float)Math.Round(boneValue, 4);

        if (!Info.ContainsKey(data.key))
        {
            // On the first write the entry takes its id and category from the slider data; later
            // writes change only b.
            Info.Add(data.key,
                new AvatarPinchData() { k = data.key, i = data.id, c = data.categoryId, b = boneValue });
        }
        else
        {
            var p = Info[data.key];
            if (p != null)
            {
                p.b = boneValue;
            }
        }
    }

    /// <summary>
    /// 因为有可能UIHead的编辑项和Avatar的编辑项有重合的地方，为了这部分的微调效果一致，习惯性地继续沿用之前的key
    /// </summary>
    /// <param name="color"></param>
    public void UpdateColor(HeadCategoryData categoryData, HeadItemMaterialData itemData, string color)
    {
        // Keyed by the category, not the item. itemData may be null, in which case a new entry's
        // item id is 0. Existing entries only have their color replaced.
        if (!Info.ContainsKey(categoryData.key))
        {
            Info.Add(categoryData.key,
                new AvatarPinchData()
                {
                    k = categoryData.key, i = itemData != null ? itemData.id : 0, c = categoryData.id, co = color
                });
        }
        else
        {
            var p = Info[categoryData.key];
            if (p != null)
            {
                p.co = color;
            }
        }
    }

    /// <summary>
    /// 因为有可能UIHead的编辑项和Avatar的编辑项有重合的地方，为了这部分的微调效果一致，习惯性地继续沿用之前的key
    /// </summary>
    /// <param name="alpha"></param>
    public void UpdateAlpha(HeadCategoryData categoryData, HeadItemMaterialData itemData, float alpha)
    {
        // Same pattern as UpdateColor. The alpha is stored exactly as given, without the rounding
        // UpdateBone applies.
        if (!Info.ContainsKey(categoryData.key))
        {
            Info.Add(categoryData.key,
                new AvatarPinchData()
                {
                    k = categoryData.key, i = itemData != null ? itemData.id : 0, c = categoryData.id, a = alpha
                });
        }
        else
        {
            var p = Info[categoryData.key];
            if (p != null)
            {
                p.a = alpha;
            }
        }
    }

    public void RemoveKey(string key)
    {
        // Removing a missing key does nothing.
        if (Info.ContainsKey(key))
        {
            Info.Remove(key);
        }
    }

    
    
    /// <summary>
    /// Builds the materialSetting string that the UserFigureVO constructor reads: UIHeadFigureNum,
    /// the entries as a list under list, and oppositeBones only when it is non-empty. headFigureNum
    /// is left out, since the constructor takes it from the figure itself.
    /// </summary>
    public string SettingJson()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add(UIHeadFigureNum_KEY, UIHeadFigureNum);
        // Entries are listed in dictionary enumeration order, which does not matter because each
        // entry is re-keyed by its k on reload.
        hashtable.Add(List_KEY, new List<AvatarPinchData>(Info.Values));
        if (OppositeBones?.Count > 0)
        {
            hashtable.Add(OppositeBones_KEY, OppositeBones);
        }
        
        return JsonMapper.ToJson(hashtable);
    }

    public void ModifyRecommendFigure()
    {
        UIHeadFigureNum = -1;
    }

    public void UpdateOppositeBone(string key, List<double> values)
    {
        // Overwrites any list already stored for the key. The null-conditional skips the call when
        // OppositeBones is null.
        OppositeBones?.AddOrReplace(key, values);
    }
}



/// <summary>
/// One serialized entry, with LitJson using the field names as JSON property names. b and a start
/// at the -999 and -1 sentinels, so an unset slider or alpha survives a save and reload unchanged.
/// </summary>
public class AvatarPinchData
{
	public string k;
	public float b = AvatarPinchSetting.BoneInitValue;
	public long c;
	public string co = "";
	public long i;
	public float a = AvatarPinchSetting.AlphaInitValue;
}
