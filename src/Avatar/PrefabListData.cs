/*
 * One entry of AvatarPartConfig.prefabList: a prefab name and an integer combineType.
 */
namespace Avatar
{
    public class PrefabListData
    {
        public string name;
        public int combineType;
    }
}
