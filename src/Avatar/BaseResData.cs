/*
 * Base record for a loaded resource: id, name and its GameObject, which Release destroys
 * immediately when present.
 */
namespace Avatar
{
    using System;
    using UnityEngine;

    public class BaseResData
    {
        public long Id = 0L;
        public string Name = null;
        public GameObject Part = null;

        public void Release()
        {
            if (this.Part != null)
            {
                UnityEngine.Object.DestroyImmediate(this.Part, false);
            }
        }
    }
}
