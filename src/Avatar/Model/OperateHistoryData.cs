/*
 * Records avatar edit operations by operation type and avatar part, together with the category
 * item they came from. SliderOperateHistoryData narrows the data to a list of SliderRevokeData,
 * each holding a slider item, its material data and a float value.
 */
using System.Collections.Generic;
using XLua;

namespace Avatar.Model
{
    [Hotfix]
    public class OperateHistoryData
    {
        public enum OpType
        {
            Item,
            Bone,
            Color,
            Alpha
        }
        public OpType Type;
        public object Data;
        public AvatarPart PartKey;
        public UI_AvatarCategoryItemData CategoryData;
        public OperateHistoryData(OpType type,AvatarPart part, object data, UI_AvatarCategoryItemData categoryData)
        {
            Type = type;
            PartKey = part;
            Data = data;
            CategoryData = categoryData;
        }
    }
    [Hotfix]
    public class SliderOperateHistoryData: OperateHistoryData
    {
        /// <summary>
        /// This field hides the base Data. The constructor fills it from the base field, so both
        /// refer to the same list, but reassigning one later does not update the other.
        /// </summary>
        public List<SliderRevokeData> Data;
        public SliderOperateHistoryData(OperateHistoryData.OpType type, AvatarPart part, List<SliderRevokeData> data, UI_AvatarCategoryItemData categoryData = null) : base(type, part, data,categoryData)
        {
            // The cast cannot fail here, since the constructor passes only a
            // List<SliderRevokeData> to the base.
            Data = base.Data as List<SliderRevokeData>;
        }
    }
    [Hotfix]
    public class SliderRevokeData
    {
        public UI_AvatarSliderItemData ItemData;
        public HeadSliderMaterialData NetData;
        public float Value;

        public SliderRevokeData(UI_AvatarSliderItemData itemData,HeadSliderMaterialData netData, float value)
        {
            ItemData = itemData;
            NetData = netData;
            Value = value;
        }
    }
}
