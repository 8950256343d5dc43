/*
 * Holds one placed prefab: position, rotation and scale as strings, its layer, its linked material
 * id, and navmesh and trigger flags.
 */
using UnityEngine;

public class PrefabModel
{
    public int id { get; set; }
    public string position { get; set; }//预制件坐标
    public string rotation { get; set; }//预制件方向
    public string layerName { get; set; }
    public string scale { get; set; }//缩放
    public int modelId { get; set; }//关联素材id
    public int layerId { get; set; }
    public bool navMesh { get; set; }
    public bool trigger { get; set; }
}
