/*
 * Provides bone helpers for avatar parts. One does a depth-first search for a named transform.
 * Another compares a part's bone tree with a shared skeleton and collects the bones that exist
 * only in the part, each paired with its matching shared parent. AddChildRecursion then reparents
 * those pairs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Avatar
{
    /// <summary>
    /// Pairs a bone that exists only in a part skeleton with the shared-skeleton node it is to be
    /// attached under.
    /// </summary>
    public class ExtendBoneNode
    {
        /// <summary>
        /// 纯子骨骼节点
        /// </summary>
        public Transform child;

        /// <summary>
        /// 可挂载父骨骼节点
        /// </summary>
        public Transform parent;

        public ExtendBoneNode(Transform child, Transform parent)
        {
            this.child = child;
            this.parent = parent;
        }
    }

    public abstract class AvatarBase
    {
        public abstract void Release();

        /// <summary>
        /// 递归找子节点
        /// </summary>
        internal Transform FindChildRecursion(Transform t, string name)
        {
            // The subtree below a Bip001 node whose parent name lacks skeleton is not searched.
            if (t.name == "Bip001" && !t.parent.name.Contains("skeleton"))
            {
                return null;
            }

            Transform result = null;
            // Checks each child by name and then searches that child's subtree before the next
            // sibling. A deep match under an earlier child therefore wins over a direct match
            // under a later one.
            foreach (Transform child in t)
            {
                if (child.name == name)
                {
                    result = child;
                    break;
                }
                result = FindChildRecursion(child, name);
                if (result != null)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 拆解节点到数组
        /// </summary>
        /// <param name="shareSkeleton"> 源骨骼节点</param>
        /// <param name="partSkeleton">参照骨骼节点</param>
        /// <param name="nodes">结果骨骼节点</param>
        /// <remarks>
        /// 递归出源骨骼节点下包含的除参照骨骼节点体系下的骨骼节点
        /// </remarks>
        internal void FindBoneNodesRecursion(Transform shareSkeleton, Transform partSkeleton,
            List<ExtendBoneNode> nodes)
        {
            // If the shared node has a same-named child, the walk descends into both. Otherwise
            // the part child is recorded with the shared node as its parent, and its own subtree
            // is not walked.
            for (var i = 0; i < partSkeleton.childCount; i++)
            {
                var isMatch = false;
                var child = partSkeleton.GetChild(i);
                for (var j = 0; j < shareSkeleton.childCount; j++)
                {
                    var target = shareSkeleton.GetChild(j);
                    if (child.name == target.name)
                    {
                        isMatch = true;
                        break;
                    }
                }

                if (isMatch)
                {
                    var find = shareSkeleton.Find(child.name);
                    FindBoneNodesRecursion(find, child, nodes);
                }
                else
                {
                    nodes.Add(new ExtendBoneNode(child, shareSkeleton));
                }
            }
        }

        /// <summary>
        /// 把单个骨骼关系链路上的子节点附加到父节点
        /// </summary>
        internal void AddChildRecursion(List<ExtendBoneNode> nodes)
        {
            if (nodes == null)
            {
                return;
            }

            foreach (var node in nodes)
            {
                // With worldPositionStays false, each bone keeps its local position, rotation and
                // scale relative to the new parent. A null list does nothing.
                node.child.SetParent(node.parent, false);
            }
        }

        protected AvatarBase()
        {
        }
    }
}
