/*
 * Holds a material's id, name, resource path and integer type code.
 */
using UnityEngine;

public class MaterialModel
{
    public int id { get; set; }
    public string Name { get; set; }
    public string Resouce { get; set; }
    public int Type { get; set; }//素材类型
}
