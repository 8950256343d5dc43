/*
 * On start, hands this object's transform to ETCInput for each of the two axis names that is not
 * null or empty.
 */
using UnityEngine;

[AddComponentMenu("EasyTouch Controls/Set Direct Action Transform ")]
public class ETCSetDirectActionTransform : MonoBehaviour {	

	public string axisName1;
	public string axisName2;
	
	void Start(){
		if (!string.IsNullOrEmpty( axisName1))
			ETCInput.SetAxisDirecTransform( axisName1, this.transform);
		
		if (!string.IsNullOrEmpty( axisName2))
			ETCInput.SetAxisDirecTransform( axisName2, this.transform);
	}
}
