/*
 * Carries what is needed to build an avatar: gender, user id, and a part list keyed by long id.
 */
namespace Avatar
{
    using System.Collections.Generic;

    public class AvatarRequireData
    {
        private AvatarGender _gender;
        private string _userId;
        /// <summary>
        /// Has the same dictionary shape as the part lists taken by CreatePartsObject and
        /// GeneratePartTaskManager.Regist.
        /// </summary>
        private Dictionary<long, string> _partList;

        /// <summary>
        /// Gender defaults to Female. Neither constructor sets PartList, so it stays null until
        /// assigned.
        /// </summary>
        public AvatarRequireData(AvatarGender gender = AvatarGender.Female)
        {
            this.Gender = gender;
        }

        public AvatarRequireData(AvatarGender gender, string userId)
        {
            this.Gender = gender;
            this.UserId = userId;
        }

        public AvatarGender Gender
        {
            get
            {
                return this._gender;
            }
            set
            {
                this._gender = value;
            }
        }

        public string UserId
        {
            get
            {
                return this._userId;
            }
            set
            {
                this._userId = value;
            }
        }

        public Dictionary<long, string> PartList
        {
            get
            {
                return this._partList;
            }
            set
            {
                this._partList = value;
            }
        }
    }
}
