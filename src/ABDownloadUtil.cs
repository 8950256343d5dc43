/*
 * Extension methods that overwrite a key: an existing entry is removed before Add, so a duplicate
 * key replaces the old value instead of making Add throw.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public static class ABDownloadUtil
{
	#region  设置键值
	public static void AddKeyValue(this Dictionary<long, long> target, long key, long value)
	{
		if (target.ContainsKey(key)) target.Remove(key);
		target.Add(key, value);
	}
	public static void AddKeyValue(this Hashtable hashtable, long key, UserFigureVO value)
	{
		if (hashtable.Contains(key)) hashtable.Remove(key);
		hashtable.Add(key, value);
	}
	#endregion
}
