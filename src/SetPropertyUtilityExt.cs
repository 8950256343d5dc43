/*
 * Assign a new value only when it differs from the current one and report whether it changed,
 * letting property setters skip dirty marking for writes that change nothing.
 */
using UnityEngine;

internal static class SetPropertyUtilityExt
{
  public static bool SetColor(ref Color currentValue, Color newValue)
  {
    if ((double) currentValue.r == (double) newValue.r && (double) currentValue.g == (double) newValue.g && ((double) currentValue.b == (double) newValue.b && (double) currentValue.a == (double) newValue.a))
      return false;
    currentValue = newValue;
    return true;
  }

  public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
  {
    if (currentValue.Equals((object) newValue))
      return false;
    currentValue = newValue;
    return true;
  }

  public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
  {
    // Two nulls count as equal; otherwise equality is the current value's Equals, so a null
    // current value with a non-null new one is a change.
    if ((currentValue == null && (object) newValue == null || (object) currentValue != null && currentValue.Equals((object) newValue)))
      return false;
    currentValue = newValue;
    return true;
  }
}
