/*
 * Holds one loaded accessory with its AvatarAccessoriesType, and converts between that type and
 * text.
 */
namespace Avatar
{
    using System;

    public class AccessoriesResData : BaseResData
    {
        private AvatarAccessoriesType _accessoriesType;

        public string AccessoriesTypeString()
        {
            return this.AccessoriesType.ToString();
        }

        public AvatarAccessoriesType ConvertToAccessoriesType(string name)
        {
            // Enum.Parse here is case-sensitive and throws ArgumentException for a name that
            // matches no member.
            return (AvatarAccessoriesType) Enum.Parse(typeof(AvatarAccessoriesType), name);
        }

        public static AvatarAccessoriesType ConvertNameToAccessoriesType(string name)
        {
            // The name needs at least two underscores, and the text between the first and last one
            // is taken: "acc_hat_01" yields "hat", then "Hat". With fewer underscores the length
            // is negative and Substring throws.
            int index = name.IndexOf('_') + 1;
            string typeName = name.Substring(index, name.LastIndexOf('_') - index);
            typeName = typeName.Substring(0, 1).ToUpper() + typeName.Substring(1);
            return (AvatarAccessoriesType) Enum.Parse(typeof(AvatarAccessoriesType), typeName);
        }

        public AvatarAccessoriesType AccessoriesType
        {
            get
            {
                return this._accessoriesType;
            }
            set
            {
                this._accessoriesType = value;
            }
        }
    }
}
