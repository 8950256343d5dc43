/*
 * Names one DragonBones armature slot by its display and slot name, with fields kept in declared
 * order by sequential layout.
 */
using System;
using System.Runtime.InteropServices;
using DragonBones;
using UnityEngine;
using Avatar;
using Object = UnityEngine.Object;

#region struct

#region Avatar-struct

/// <summary>
/// 化身界面-化身贴图
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public struct AvatarTexture
{
    public ArmatureDisplay armatureDisplay;
    public string slotName;
}

#endregion

#endregion
