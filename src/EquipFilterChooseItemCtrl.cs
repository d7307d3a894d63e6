/*
 * Shows one option in the filter choice frame and, when clicked, passes its filter value to the
 * callback it was given. Refresh also reactivates the object, so an existing item can be reused
 * for a new option.
 */
using UnityEngine;

public class EquipFilterChooseItemCtrl : MonoBehaviour {

	public UILabel title;
	private CallBackInt _callBack;
	private int _filterValue;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public static EquipFilterChooseItemCtrl Show(Transform parent , int filterValue , string name , int addDepth  , string layer , CallBackInt callBack){
		
		GameObject go =  Instantiate(Resources.Load("ScenePrefabs/Equipment/EquipChooseBoxItem")) as GameObject;
		
		Transform tr = go.transform;
		Common.ChangeLayerTo(tr , layer);
		tr.parent = parent;
		tr.localPosition = Vector3.zero;
		tr.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
		
		
		EquipFilterChooseItemCtrl ctrl = go.GetComponent<EquipFilterChooseItemCtrl>();
		ctrl.Refresh(filterValue , name , callBack);
		return ctrl;
	}
	
	public void Refresh(int filterValue, string name, CallBackInt callBack){
		gameObject.SetActive(true);

		_filterValue = filterValue;
		_callBack = callBack;
		title.text = name;
	}

	/// <summary>
	/// With a null callback the click does nothing.
	/// </summary>
	void OnClick(){
		if(_callBack != null)
			_callBack(_filterValue);
	}
}
