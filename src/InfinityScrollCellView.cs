/*
 * Base cell holding an identifier, plus a runtime index and active flag that are unserialized and
 * cleared by Reset.
 */
using UnityEngine;

public class InfinityScrollCellView : MonoBehaviour
{
	public string cellIdentifier;

	[System.NonSerialized]
	public int dataIndex;

	[System.NonSerialized]
	public bool active;

	// Updates elements of the cell.
	public virtual void RefreshCellView()
	{

	}

	public virtual void Reset()
	{
		dataIndex = 0;
		active = false;
	}
}
