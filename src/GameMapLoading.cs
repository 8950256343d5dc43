/*
 * Unity component exposing a GameMap reference; its lifecycle methods are empty.
 */
using UnityEngine;

public class GameMapLoading : MonoBehaviour
{
	public GameObject GameMap;

	public void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
