/*
 * Holds an image's path, thumbnail and compressed paths, and pixel size.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class ImageJsonInfo
{
	public string path;
	public string thumbPath;
    public string compressPath;
    public int width;
	public int height;
}
