/*
 * Stretches this aiming guide along z so that it reaches from its origin to the first ball that
 * the Line child's box overlaps. With no such ball, it reaches to the point where a ray along the
 * shooting ball's CurDir hits the border. Start must find the Line and Plane children. The Plane's
 * material gets the same length through _Len_Scale.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BilliardLengthenControl : MonoBehaviour
{
    Transform LinTran;
    public Transform CurShootTran;
    Transform DicPlane;
    Material DicMaterial;
    void Start()
    {
        LinTran=transform.Find("Line");
        DicPlane=transform.Find("Plane");
        DicMaterial=DicPlane.GetComponent<MeshRenderer>().material;
    }
    void LateUpdate()
    {
        // The box half-extents are half the Line's world scale, which fits a unit cube.
        List<Collider> cs= Physics.OverlapBox(LinTran.position, LinTran.GetWorldScale()/2, LinTran.GetRotation(), LayerMask.GetMask("Billiard")).ToList();
        Transform target=null;
        for (int i = 0; i < cs.Count; i++)
        {
            // After a target is found, the remaining colliders are skipped, so the first collider
            // other than CurShootTran wins.
            if (target) continue;
            if (cs[i].transform != CurShootTran)
            {
                target = cs[i].transform;
            }else if (cs[i].transform != CurShootTran && Vector3.Distance(transform.position,target.position)<Vector3.Distance(transform.position,cs[i].transform.position))
            {
                target=cs[i].transform;
            }
        }
        if (target)
        {
            SetScale(target, target.position);
        }
        else if (cs.Count==1&&Physics.Raycast(new Ray(transform.position,CurShootTran.GetComponent<BilliardPlayerBaseControl>().CurDir ), out RaycastHit r, 1000f, LayerMask.GetMask("Border")))
        {   
            target = r.transform;
            SetScale(null, r.point);
        }
    }

    void SetScale(Transform target,Vector3 pos)//台球的世界坐标
    {
        if (target)
        {
            // Length is world distance, so an origin at (0,0,0) and a ball at (3,0,4) give a z
            // scale of 5.
            var len = Vector3.Distance(transform.position, target.position);
            transform.localScale = new Vector3(1, 1, len );
            DicMaterial.SetFloat("_Len_Scale", len);
        }
        else
        {
            var len = Vector3.Distance(transform.position, pos);
            transform.localScale = new Vector3(1, 1, len );
            DicMaterial.SetFloat("_Len_Scale", len);
        }
    }
}
