/*
 * Tags a pooled object with its pool; PoolInfo describes one pool's prefab, size and fixed flag.
 */
using System;
using UnityEngine;

public class PoolObject : MonoBehaviour
{
    public PoolNames poolName;
	public bool isPooled;
}

[Serializable]
public class PoolInfo
{
	public PoolNames poolName;

	public GameObject prefab;

	public int poolSize;

	public bool fixedSize;
}
