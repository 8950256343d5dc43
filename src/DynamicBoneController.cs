/*
 * Finds the ancestor named by root and fills the sibling DynamicBone's collider list with
 * DynamicBoneColliders under it whose object names appear in colliders. Update reruns this search
 * every frame until at least one collider is assigned, and then the component destroys itself.
 */
using UnityEngine;

[RequireComponent(typeof(DynamicBone))]
public class DynamicBoneController : MonoBehaviour
{
	public GameObject rootBone;
	public DynamicBone dynamicBone;
	
	public System.Collections.Generic.List<string> colliders = new System.Collections.Generic.List<string>();
	public string root = "Bip001";

	private void Update()
	{
		this.OnEnable();
	}

	private void OnEnable()
	{
	    {
	        Transform traformer = this.transform.parent;
	        while(traformer!=null)
	        {
	            // No break here, so the outermost ancestor named root wins.
	            if(traformer.name == root)
	            {
	                rootBone = traformer.gameObject;
	            }
	            traformer = traformer.parent;
	        }
	    }

		// With no matching ancestor, the existing collider list is left untouched.
		if(null == rootBone)
		{
			return;
		}
		
		if(null == this.dynamicBone)
			this.dynamicBone = this.GetComponent<DynamicBone>();
		
		var cols = this.rootBone.GetComponentsInChildren<DynamicBoneCollider>();
		// Cleared first so only name-matched colliders remain after each pass.
		this.dynamicBone.m_Colliders.Clear();
		
		for(int i=0;i<cols.Length;i++)
		{
			if( this.colliders.Contains(cols[i].gameObject.name))
			{
				this.dynamicBone.m_Colliders.Add(cols[i]);
			}
		}

	    if (this.dynamicBone.m_Colliders.Count > 0)
	    {
	        Destroy(this);
	    }
	}
	
	private void OnDisable()
	{
		
	}
}
