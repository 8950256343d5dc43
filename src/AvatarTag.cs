/*
 * Pairs an avatar edit tag with the texture slot it targets, in sequential layout.
 */
using System.Runtime.InteropServices;
using UnityEngine;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public struct AvatarTag
{
    public AvatarEditTag avatarTag;
    public AvatarTexture avatarTexture;
}
