/*
 * Drives one filter button: its label shows the chosen option or the filter title, and a click
 * opens a choice frame that buttons share through the parent filter's FrameCtrl. A choice is
 * written back into the EquipFilterData, the label is refreshed and the value is passed on to the
 * callback given to Show.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipFilterBtnCtrl : MonoBehaviour {
	public UILabel titleLabel;
	public Transform frameAnchor;

	private Transform _parentTrans;
	private EquipFilterCtrl _parentCtrl;
	private CallBackInt _onFilterSuccess;
	private EquipFilterData _data;

	void Start(){
			
	}

	void Update () {

	}
	
	public static void Show(Transform parent , EquipFilterCtrl parentCtrl, EquipFilterData data , int addDepth , string layer , CallBackInt onFilterSuccess){
	
		GameObject go =  Instantiate(Resources.Load("ScenePrefabs/Equipment/EquipFilterBtn")) as GameObject;
		
		Transform tr = go.transform;
		Common.ChangeLayerTo(tr , layer);
		// Objects are named from the filter id padded to at least four digits, so id 7 gives
		// btnItem0007.
		go.name = "btnItem" + data.id.ToString("#0000");
		tr.parent = parent;
		tr.localPosition = Vector3.zero;
		tr.localScale = Vector3.one;
	    Common.AddDepthOfChilds(go , addDepth);
		
		EquipFilterBtnCtrl ctrl = go.GetComponent<EquipFilterBtnCtrl>();
		ctrl.init(parent , parentCtrl , data , addDepth , layer , onFilterSuccess);
	}

	void init(Transform parent ,  EquipFilterCtrl parentCtrl, EquipFilterData data , int addDepth , string layer , CallBackInt onFilterSuccess){
        _addDepth = addDepth;
		_layer = layer;
		_parentTrans = parent;
		_parentCtrl = parentCtrl;
		_onFilterSuccess = onFilterSuccess;
		_data = data;

		refresh();

	}

	/// <summary>
	/// The title stays when the current value is 0 or has no entry in filterValueAndDesc; any other
	/// value shows its description.
	/// </summary>
	void refresh(){
		string title = _data.title;
		if(_data != null){
			Dictionary<int , string> data = _data.filterValueAndDesc;
			if(data != null && data.ContainsKey(_data.currfilterValue)){
				if(_data.currfilterValue == 0){
					title = _data.title;
				}else{
					title = data[_data.currfilterValue];
				}
			}
		}

		titleLabel.text = title;
	}

	void OnClick(){
		// An existing frame is reused and pointed at this button's data and callback, so buttons
		// of the same filter panel share one frame.
		EquipFilterChooseFrameCtrl frameCtrl = _parentCtrl.FrameCtrl;
		if(frameCtrl!= null){
			frameCtrl.InitAndRefresh(frameAnchor , Vector3.zero , _data , new CallBackInt(OnChooseSuccessCallBack));
		}else{
			_parentCtrl.FrameCtrl = EquipFilterChooseFrameCtrl.Show(frameAnchor , Vector3.zero , _data , _addDepth , _layer , new CallBackInt(OnChooseSuccessCallBack));
		}
	}

	private int _addDepth;
	private string _layer;

	void OnChooseSuccessCallBack(int filterValue){
		_data.currfilterValue = filterValue;
		refresh();
		if(_onFilterSuccess != null)
			_onFilterSuccess(filterValue);
	}
}
