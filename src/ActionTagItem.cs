/*
 * Shows one selectable action tag and passes its taps to a handler. Create instantiates the prefab
 * and calls Init, which sets the label, clears the selection and stores the handler.
 * OnPointerClick calls that handler with the tag's data, and SelectState toggles the highlight.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ActionTagItem: MonoBehaviour, IPointerClickHandler{

	static string PATH = "Prefab/IM/ActionList/ActionTagItem";

	#region UI
	[UnityEngine.SerializeField]
	public GameObject Selected;

	[UnityEngine.SerializeField]
	public UnityEngine.UI.Text LabelText;
	#endregion

	ActionTagInfoVO _data;
	Action<ActionTagInfoVO> clickHandle;

	public ActionTagInfoVO data {
		get{ return _data; }
		private set{ _data = value; }
	}

	void Init(ActionTagInfoVO _data,Action<ActionTagInfoVO> _clickHandle){

		this.data = _data;

		LabelText.text = data.name;
		Selected.SetActive(false);

		clickHandle = _clickHandle;
	}

	public static ActionTagItem Create(ActionTagInfoVO _data,Action<ActionTagInfoVO> _clickHandle){
		var gameObject = ResLoader.LoadAndCreat (PATH);
		var view = gameObject.GetComponent<ActionTagItem> ();
		view.Init (_data,_clickHandle);
		return view;
	}
	public bool SelectState{
		get{ return Selected.activeSelf; } 
		set{ 
			Selected.SetActive (value);
			// The label is black at 60% opacity when selected and 40% when not.
			LabelText.color = new Color(0f,0f,0f,value ? 0.6f : 0.4f);
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// clickHandle is set only by Init, so a tag must come through Create before it is clicked.
		clickHandle.Invoke (data);
	}

}
