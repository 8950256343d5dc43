/*
 * Abstract base for IAvAssetLoadStrategy that leaves every loading operation to subclasses. These
 * operations build body parts from a directory or from existing GameObjects, build accessories and
 * parts from name lists, and create single and double action objects.
 */
namespace Avatar
{
    using Avatar.Model;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class AvAssetBaseStrategy : IAvAssetLoadStrategy
    {
        protected AvAssetBaseStrategy()
        {
        }

        /// <summary>
        /// Results arrive through the callback, not as a return value, and the optional
        /// MonoBehaviour defaults to null.
        /// </summary>
        public abstract void CreateAllBodyObject(string bodyDir, Action<List<PartResData>, PartResData> completeDelegate, MonoBehaviour mono = null);
        public abstract void CreateAllBodyObject(GameObject[] partList, Action<List<PartResData>, PartResData> completeDelegate, MonoBehaviour mono = null);
        public abstract void CreateAccessoriesGameObject(List<string> partList, Action<List<PartResData>, List<AccessoriesResData>> partCompleteDelegate, MonoBehaviour mono = null);
        public abstract AvatarActionObject CreateActionObject(string dir, AvatarGender gender = AvatarGender.Female);
        public abstract DoubleActionObject CreateDoubleActionObject(string dir, AvatarGender firstGender, AvatarGender secondGender);
        public abstract void CreatePartsObject(Dictionary<long, string> partList, Action<List<PartResData>, List<AccessoriesResData>> @delegate, MonoBehaviour mono = null);
    }
}
