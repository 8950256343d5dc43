/*
 * Empty class with no fields or methods.
 */
using UnityEngine;
using DG.Tweening;

public class BaseExtend
{
}
