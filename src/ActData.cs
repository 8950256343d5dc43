/*
 * Plain data holder for an act entry: id, name, type number and path.
 */
using UnityEngine;

public class ActData{
    public int id { get; set; }
    public string Name { get; set; }
    public int Type { get; set; }
    public string Path { get; set; }
}
