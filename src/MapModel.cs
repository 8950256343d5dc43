/*
 * Holds a map's id, display name and the resource name it loads from.
 */
using UnityEngine;

public class MapModel
{
    public int id { get; set; }
    public string source { get; set; }//资源名
    public string name { get; set; }
}
