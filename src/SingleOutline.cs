/*
 * An outline effect whose mesh override adds no outline vertices, so the graphic's mesh is left
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/SingleOutline", 16)]
public class SingleOutline : Outline {
    protected SingleOutline() {
    }

    public override void ModifyMesh(VertexHelper vh) {
        if (!IsActive()) return;
    }
}
