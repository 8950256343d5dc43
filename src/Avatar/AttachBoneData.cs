/*
 * Pairs a child bone name with a parent bone name, both stored as given without checks.
 */
namespace Avatar
{
    public class AttachBoneData
    {
        private string _boneChild;
        private string _boneParent;

        public AttachBoneData(string boneChild, string boneParent)
        {
            this.BoneChild = boneChild;
            this.BoneParent = boneParent;
        }

        /// <summary>
        /// Leaves both names null so they can be set later through the properties.
        /// </summary>
        public AttachBoneData()
        {
        }

        public string BoneChild
        {
            get
            {
                return this._boneChild;
            }
            set
            {
                this._boneChild = value;
            }
        }

        public string BoneParent
        {
            get
            {
                return this._boneParent;
            }
            set
            {
                this._boneParent = value;
            }
        }
    }
}
