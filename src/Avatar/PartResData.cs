/*
 * Holds one loaded body part or clothing item with its part and clothes types, and maps asset
 * names to those types. Name converters take the text between the first and last underscore.
 * ConvertClothesKeyToPartType then searches that text for clothes keywords and sets both the
 * clothes type and the body part it covers, and IsBody tests that part.
 */
namespace Avatar
{
    using System;
    using System.Runtime.InteropServices;

    public class PartResData : BaseResData
    {
        private AvatarPartType _partType;
        private AvatarClothesType _clothesType;

        public static AvatarPartType ConvertNameToPartType(string name)
        {
            // Needs at least two underscores: "body_head_01" gives start 5 and last underscore 9,
            // so "head", capitalized to "Head". With fewer underscores the length is negative and
            // Substring throws.
            int index = name.IndexOf('_') + 1;
            string typeName = name.Substring(index, name.LastIndexOf('_') - index);
            typeName = typeName.Substring(0, 1).ToUpper() + typeName.Substring(1);
            // Enum.Parse throws ArgumentException when the capitalized text names no
            // AvatarPartType.
            return (AvatarPartType) Enum.Parse(typeof(AvatarPartType), typeName);
        }

        /// <summary>
        /// Checks in a fixed order and returns the first match. Contains is case-sensitive, so only
        /// lowercase keywords match, and "foothand" yields Foot. Returns None when nothing matches.
        /// </summary>
        public AvatarPartType ConvertClothesToPartType(string shortName)
        {
            if (shortName.Contains(AvatarPartType.Foot.ToString().ToLower()))
            {
                return AvatarPartType.Foot;
            }
            if (shortName.Contains(AvatarPartType.Hand.ToString().ToLower()))
            {
                return AvatarPartType.Hand;
            }
            if (shortName.Contains(AvatarPartType.Torso.ToString().ToLower()))
            {
                return AvatarPartType.Torso;
            }
            if (shortName.Contains(AvatarPartType.Leg.ToString().ToLower()))
            {
                return AvatarPartType.Leg;
            }
            if (shortName.Contains(AvatarPartType.Head.ToString().ToLower()))
            {
                return AvatarPartType.Head;
            }
            if (shortName.Contains(AvatarPartType.Sock.ToString().ToLower()))
            {
                return AvatarPartType.Sock;
            }
            if (shortName.Contains(AvatarPartType.Skeleton.ToString().ToLower()))
            {
                return AvatarPartType.Skeleton;
            }
            return AvatarPartType.None;
        }

        /// <summary>
        /// Cuts out the middle segment the same way as ConvertNameToPartType, so "c_coat_02" gives
        /// "coat", which is then mapped by keyword.
        /// </summary>
        public static void ConvertClothesToPartType(string name, out AvatarPartType partType, out AvatarClothesType clothesType)
        {
            int index = name.IndexOf('_') + 1;
            ConvertClothesKeyToPartType(name.Substring(index, name.LastIndexOf('_') - index), out partType, out clothesType);
        }

        public static bool IsBody(string key)
        {
            AvatarPartType type;
            AvatarClothesType type2;
            ConvertClothesKeyToPartType(key, out type, out type2);
            return ((((type == AvatarPartType.Head) || (type == AvatarPartType.Eye)) || ((type == AvatarPartType.Mouth) || (type == AvatarPartType.Torso))) || (((type == AvatarPartType.Leg) || (type == AvatarPartType.Foot)) || (type == AvatarPartType.Hand)));
        }

        public static void ConvertClothesKeyToPartType(string key, out AvatarPartType partType, out AvatarClothesType clothesType)
        {
            // Lowercasing the key makes this match case-insensitive, unlike the instance
            // ConvertClothesToPartType.
            string str = key.ToLower();
            // Both outputs stay None when no keyword is found.
            partType = AvatarPartType.None;
            clothesType = AvatarClothesType.None;
            // The else-if chain stops at the first keyword found, so "shoes_sock" yields Shoes and
            // Foot. Coat and Dress both map to Torso.
            if (str.Contains(AvatarClothesType.Shoes.ToString().ToLower()))
            {
                clothesType = AvatarClothesType.Shoes;
                partType = AvatarPartType.Foot;
            }
            else if (str.Contains(AvatarClothesType.Glove.ToString().ToLower()))
            {
                clothesType = AvatarClothesType.Glove;
                partType = AvatarPartType.Hand;
            }
            else if (str.Contains(AvatarClothesType.Coat.ToString().ToLower()))
            {
                clothesType = AvatarClothesType.Coat;
                partType = AvatarPartType.Torso;
            }
            else if (str.Contains(AvatarClothesType.Dress.ToString().ToLower()))
            {
                clothesType = AvatarClothesType.Dress;
                partType = AvatarPartType.Torso;
            }
            else if (str.Contains(AvatarClothesType.Bottoms.ToString().ToLower()))
            {
                clothesType = AvatarClothesType.Bottoms;
                partType = AvatarPartType.Leg;
            }
            else if (str.Contains(AvatarClothesType.Sock.ToString().ToLower()))
            {
                clothesType = AvatarClothesType.Sock;
                partType = AvatarPartType.Sock;
            }
        }

        public AvatarPartType PartType
        {
            get
            {
                return this._partType;
            }
            set
            {
                this._partType = value;
            }
        }

        public AvatarClothesType ClothesType
        {
            get
            {
                return this._clothesType;
            }
            set
            {
                this._clothesType = value;
            }
        }
    }
}
