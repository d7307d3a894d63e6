/*
 * Runs the equipment melting screen: equipment offered by the filter fills a bottom grid of
 * checkable items, picked items move to a top grid, and a centre grid shows the merged yield of
 * everything picked. Show builds the prefab and calls init, which opens the filter panel, and
 * filter results arrive through OnFilterResult, which drops items already picked and redraws the
 * bottom grid. ChangeChoose and removeFromChosen move single items between _chooseEquips and
 * _myEquips and adjust _awardResources by that one item's yield, while chooseAll moves everything
 * and recomputes the totals. Confirming sends the picked peids to the server and, on reply,
 * removes them locally and clears the screen.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 装备分解界面控制脚本
/// </summary>

public class EquipFenjieCtrl : MonoBehaviour {


	public UIGrid topGrid;
	public GameObject adjustLabel;
	public UIGrid centerGrid;
	public UIGrid bottomGrid;
	public UILabel huode;
	public UILabel btnRonglianLabel;
	public UILabel btnChooseAllLabel;
	public UILabel btnTouruRongluLabel;
	public Transform btnParent;
	public UIDraggablePanel bottomPanel;
	public UIDraggablePanel topPanel;
	public UILabel chooseNum;
	public int topShowNum;

	/// <summary>
	/// Items picked for melting, shown in the top grid; the order matches _topItemCtrls index by
	/// index, which afterSucceed relies on when hiding top controls.
	/// </summary>
	private List<EquipModel> _chooseEquips = new List<EquipModel>();
	/// <summary>
	/// Candidates not yet picked, shown in the bottom grid.
	/// </summary>
	private List<EquipModel> _myEquips = new List<EquipModel>();
	/// <summary>
	/// Merged melt yield of all picked items, one entry per award type, or per id for equipment
	/// materials.
	/// </summary>
	private List<AwardData> _awardResources = new List<AwardData>();
	/// <summary>
	/// What the choose-all button does on its next click: true picks every candidate, false returns
	/// every pick.
	/// </summary>
	private bool _isChooseAll = true;

	private Vector3 _bottomGridLocalPosition;

	/// <summary>
	/// Pooled award icons for the centre grid; surplus icons are hidden, not destroyed.
	/// </summary>
	private List<AwardItemUICtrl> _awardResourceItemCtrls = new List<AwardItemUICtrl>();

	/// <summary>
	/// Bottom items keyed by peid, rebuilt on each refreshBottomUI and used by afterSucceed to hide
	/// melted items.
	/// </summary>
	Dictionary<int , EquipItemWithCheckCtrl> checkDic;

	/// <summary>
	/// Scratch list of totals that fell to zero, cleared and refilled by deleteResourceForOne.
	/// </summary>
	private List<AwardData> _zeroAward = new List<AwardData>();
	private List<AwardData> _alreadyExistAward = new List<AwardData>();

	/// <summary>
	/// Subscribing here puts the handlers in place before init asks the filter for results, since
	/// Instantiate enables an active prefab before Show calls init.
	/// </summary>
	void OnEnable(){

		EquipFilterCtrl.onFilterResult += OnFilterResult;
		EquipFilterCtrl.onBeforeFilterResult += BeforeEquipFilter;

	}

	/// <summary>
	/// The filter events are static, so without unsubscribing they would keep holding and calling
	/// this screen after it is disabled.
	/// </summary>
	void OnDisable(){
		EquipFilterCtrl.onFilterResult -= OnFilterResult;
		EquipFilterCtrl.onBeforeFilterResult -= BeforeEquipFilter;
	}

	/// <summary>
	/// Start runs after Show's init call, so the melt table is not loaded while init runs;
	/// getMeltResource, its only reader, logs an error and returns an empty list if the table is
	/// missing.
	/// </summary>
	void Start () {		
		_dicEquipMelt = DataService.GetData("equipment_melt.json") as Dictionary<string , object>;
		_bottomGridLocalPosition = bottomGrid.transform.localPosition;
	}


	void Update () {

	}

	/// <summary>
	/// Called once by Show; it caches the transforms that removeToLeftOrRight moves and creates
	/// checkDic, which refreshBottomUI needs, before the first filter pass.
	/// </summary>
	void init(List<EquipModel> itemDatas, int addDepth){	
		_myEquips = itemDatas;
		_addDepth = addDepth;
		huode.text = Strings._(Strings.HuoDe);
		btnRonglianLabel.text = Strings._(Strings.RongLian);
		btnChooseAllLabel.text = Strings._(Strings.OneKeyChooseAll);
		btnTouruRongluLabel.text = Strings._(Strings.TouruRonglu);
		chooseNum.text = Strings._(Strings.FenJieTip[2]) + ":0";
		_topGridTrans = topGrid.transform;
		_adjustTrans = adjustLabel.transform;
		checkDic = new Dictionary<int, EquipItemWithCheckCtrl>();

		// FilterResult is requested right away so the bottom grid gets filled without any user
		// action.
		EquipFilterCtrl filter = EquipFilterCtrl.Show(btnParent , null , 20 , "Default" , false , 120);
		if(filter != null)
			filter.FilterResult();
	}

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="itemDatas"></param>
    /// <param name="isMyEquip"></param>
    /// <returns></returns>
	public static EquipFenjieCtrl Show(Transform parent, List<EquipModel> itemDatas , bool isMyEquip , int addDepth = 0){
		
		// Instantiates the screen prefab under parent, raises the depth of all its children by
		// addDepth and runs init with the given list.
		GameObject go =  Instantiate(Resources.Load("ScenePrefabs/Equipment/EquipFenjie")) as GameObject;
		
		Transform tr = go.transform;
		tr.parent = parent;
		tr.localPosition = Vector3.zero;
		tr.localScale = Vector3.one;

		Common.AddDepthOfChilds(go , addDepth);

		EquipFenjieCtrl ctrl = go.GetComponent<EquipFenjieCtrl>();
		ctrl.init(itemDatas , addDepth);
		return ctrl;
	}

	/// <summary>
	/// Reuses top controls by index: with 5 controls and 3 picks, controls 0 to 2 show the picks
	/// and 3 to 4 are hidden; with 3 controls and 5 picks, two new ones are created, each calling
	/// removeFromChosen when selected.
	/// </summary>
	void refreshTopUI(){
		if(_topItemCtrls == null)
			_topItemCtrls = new List<EquipItemCtrl>();

		Transform gridTr = topGrid.transform;

		if(_chooseEquips.Count >= _topItemCtrls.Count){
			for(int i = 0 ; i < _topItemCtrls.Count ; i ++){
				_topItemCtrls[i].RefreshDataAndUI(_chooseEquips[i] , true , false);
			}

			for(int i = _topItemCtrls.Count ; i < _chooseEquips.Count ; i ++){
				EquipItemCtrl itemCtrl = EquipItemCtrl.Show(_chooseEquips[i] , gridTr , Vector3.zero , 1 , 30 , true, false,  onSelect: new CallBackGameObject(removeFromChosen));
				_topItemCtrls.Add(itemCtrl);
			}
		}else{
			for(int i = 0 ; i < _chooseEquips.Count ; i ++){
				_topItemCtrls[i].RefreshDataAndUI(_chooseEquips[i] , true , false);
			}

			for(int i = _chooseEquips.Count; i < _topItemCtrls.Count ; i ++){
				_topItemCtrls[i].gameObject.SetActive(false);
			}
		}

		topGrid.repositionNow = true;
	}

	private List<EquipItemCtrl> _topItemCtrls;

	/// <summary>
	/// Replaces _myEquips with the given list and redraws the bottom grid with the same
	/// reuse-by-index scheme as refreshTopUI, refilling checkDic on the way.
	/// </summary>
	void refreshBottomUI(List<EquipModel> equips){
		_myEquips = equips;
		// An empty list leaves nothing to pick, so the toggle is set to the return-all state.
		if(_myEquips.Count == 0){
			_isChooseAll = false;
			btnChooseAllLabel.text = Strings._(Strings.OneKeyCancelAll);
		}
		// peids must be unique in the list, because Dictionary.Add throws on a repeated key.
		checkDic.Clear();
		if(_myEquipItemCtrls == null)
			_myEquipItemCtrls = new List<EquipItemWithCheckCtrl>();
		
		Transform gridTr = bottomGrid.transform;
		if(_myEquips.Count >= _myEquipItemCtrls.Count){
			for(int i = 0 ; i < _myEquipItemCtrls.Count ; i ++){
				_myEquipItemCtrls[i].InitOrRefresh(_myEquips[i] , this , _addDepth);
                checkDic.Add(_myEquips[i].peid , _myEquipItemCtrls[i]);
			}
			for(int i = _myEquipItemCtrls.Count; i < _myEquips.Count ; i ++){
				EquipItemWithCheckCtrl itemCtrl = EquipItemWithCheckCtrl.Show(this , gridTr , _myEquips[i] , _index , 50);
				_index ++;
				checkDic.Add(_myEquips[i].peid , itemCtrl);
				_myEquipItemCtrls.Add(itemCtrl);
			}
		}else{
			for(int i = 0 ; i < _myEquips.Count ; i ++){
				_myEquipItemCtrls[i].InitOrRefresh(_myEquips[i] , this , _addDepth);
				checkDic.Add(_myEquips[i].peid , _myEquipItemCtrls[i]);
			}
			for(int i = _myEquips.Count; i < _myEquipItemCtrls.Count ; i ++){
				_myEquipItemCtrls[i].gameObject.SetActive(false);
			}
		}

		bottomPanel.ResetPosition();
		
		bottomGrid.repositionNow = true;
	}

	/// <summary>
	/// Filter results can include items already picked; these are stripped by peid before the
	/// bottom grid is redrawn, so picks do not reappear below.
	/// </summary>
	private void refreshAfterFilter(List<EquipModel> equips){
		if(_myEquipItemCtrls != null)
			setCheckBoxState(false);
		List<EquipModel> removeList = new List<EquipModel>();
		for(int i = 0 ; i < equips.Count ; i ++){
			if(_chooseEquips.Contains(equips[i]))
				removeList.Add(equips[i]);
		}

		equips = equipsRemove(equips , removeList);
		refreshBottomUI(equips);
		
		setCheckBoxState(true);
	}

	/// <summary>
	/// True once any bottom item is active in the hierarchy; pooled items hidden by refreshBottomUI
	/// do not count, so an empty filter result reads as empty.
	/// </summary>
	private bool isBottomNotNull(){
		if(_myEquipItemCtrls == null)
			return false;
		for(int i = 0 ; i < _myEquipItemCtrls.Count ; i ++){
			if(_myEquipItemCtrls[i].gameObject.activeInHierarchy)
				return true;
		}

		return false;
	}

	/// <summary>
	/// After each filter pass the toggle is reset from what is visible: no candidates means the
	/// next click returns all picks, otherwise it picks all.
	/// </summary>
	void OnFilterResult(List<EquipModel> resultList){
		refreshAfterFilter(resultList);




		if(!isBottomNotNull()){	
			_isChooseAll = false;
			btnChooseAllLabel.text = Strings._(Strings.OneKeyCancelAll);
		}else{
			_isChooseAll = true;
			btnChooseAllLabel.text = Strings._(Strings.OneKeyChooseAll);
		}
	}


	/// <summary>
	/// Supplies the filter with its source list, the equipment EquipSystem reports as meltable.
	/// </summary>
	List<EquipModel> BeforeEquipFilter(){
		return EquipSystem.GetInstance().getCanMeltEquips();
	}

	/// <summary>
	/// The label is the third FenJieTip text followed by the count, so a count of 3 ends in ":3".
	/// </summary>
	void setChooseNumText(int num){
		chooseNum.text = Strings._(Strings.FenJieTip[2]) + ":" + num;
	}

	/// <summary>
	/// Called by bottom check items, which are given this screen as owner; nothing happens when the
	/// item is already picked. Otherwise the item moves to the front of the picks, its yield is
	/// added to the totals, and all three grids are redrawn.
	/// </summary>
	public void ChangeChoose(EquipModel equip){

		if(!isChosen(equip)){
			_chooseEquips.Add(equip);

			setChooseNumText(_chooseEquips.Count);

			_myEquips.Remove(equip);

			// Add put the item at the end; setNewToFirst rotates it to index 0 so the newest pick
			// is shown first.
			setNewToFirst(_chooseEquips);

			changeResource(equip , true);

			refreshTopUI();

			refreshBottomUI(_myEquips);

			
			topPanel.ResetPosition();
			
			bottomGrid.repositionNow = true;

			refreshMeltResource();
		}
	}

	/// <summary>
	/// Slides the top grid and the adjust label together by one cell width over 0.2 seconds, by a
	/// negative offset when moving left, so the two stay aligned.
	/// </summary>
	void removeToLeftOrRight(bool isToLeft){

		Vector3 vector = _topGridTrans.localPosition;	

		Vector3 adjustLabelVector = _adjustTrans.localPosition;

		float offSet = isToLeft ? -topGrid.cellWidth : topGrid.cellWidth;

		Vector3 goToPosition = new Vector3(vector.x + offSet , vector.y , vector.z);

		Vector3 adjustToPosition = new Vector3(adjustLabelVector.x + offSet , adjustLabelVector.y , adjustLabelVector.z);

		TweenPosition.Begin(topGrid.gameObject , 0.2f , goToPosition);

		TweenPosition.Begin(adjustLabel , 0.2f , adjustToPosition);

	}

	/// <summary>
	/// Shows a short notice and stops when nothing is picked; otherwise asks for confirmation,
	/// prefixed with a warning when any pick has rarity 4 or higher, and melts only after the
	/// player accepts.
	/// </summary>
	void OnClickRonglian(){
		if(_chooseEquips.Count == 0){
            AlertManager.ShowMini(Strings._(Strings.PleaseChooseEquip));
			return;
		}

        AlertManager.ShowModal(hasHighRarityEquip() ? Strings._(Strings.HasHighEquip) + " " + Strings._(Strings.SureToMelt) : Strings._(Strings.SureToMelt), () =>
        {
            ConfirmMelt();
        });
	}

	void ConfirmMelt(){
		// The payload is "1" followed by each picked peid, comma separated; picks with peids 12
		// and 34 give "1,12,34".
		string str = "1";
		for(int i = 0 ; i < _chooseEquips.Count ; i ++){
			str += "," + _chooseEquips[i].peid;
		}

		// Raised before the request and cleared in its reply callback, so it covers just this
		// request.
		NetLoading.needShowAwardsDialog = true;
		DataHelper.GetInstance().RequestCommon(CommonReqType.RequestFenjieEquip, false, str, (m, s, rst) =>
		{
			NetLoading.needShowAwardsDialog = false;
			afterSucceed();
		});
	}

    /// <summary>
    /// Checks rarityInfo.rarity, while getMeltResource looks yields up by equip.rarity.
    /// </summary>
    private bool hasHighRarityEquip()
    {
        for (int i = 0; i < _chooseEquips.Count; i++)
        {
            if (_chooseEquips[i].rarityInfo.rarity >= 4)
            {
                return true;
            }
        }

        return false;
    }

	void OnClickChooseAll(){
		chooseAll(_isChooseAll);
	}

	/// <summary>
	/// Performs the move for the current toggle, shows the label for the opposite action, then
	/// flips _isChooseAll; with true, every candidate is picked, the label offers cancel-all and
	/// the next click returns the picks.
	/// </summary>
	void chooseAll(bool isChooseAll){
		afterChooseAll(isChooseAll);

		if(isChooseAll){
			btnChooseAllLabel.text = Strings._(Strings.OneKeyCancelAll);
		}else{
			btnChooseAllLabel.text = Strings._(Strings.OneKeyChooseAll);
		}

		_isChooseAll = !isChooseAll;

		setCheckBoxState(true);
	}
	/// <summary>
	/// Running count of bottom items created by refreshBottomUI, passed to each new item and never
	/// reset.
	/// </summary>
	private int _index;

	/// <summary>
	/// Moves every item across in one step and rebuilds the totals from scratch with getAllResource
	/// instead of per-item updates, then redraws all grids.
	/// </summary>
	void afterChooseAll(bool isChooseAll){
		if(isChooseAll){
			_chooseEquips.AddRange(_myEquips);

			setChooseNumText(_chooseEquips.Count);

			_myEquips.Clear();
		}else{
			_myEquips.AddRange(_chooseEquips);

			_chooseEquips.Clear();
			setChooseNumText(_chooseEquips.Count);
		}

		_awardResources = getAllResource();
				
		refreshTopUI();

		refreshBottomUI(_myEquips);

		refreshMeltResource();
	}

	void setCheckBoxState(bool isClick){
	}

	void OnClickTouruRonglu(){
		Debug.LogError("OnClickTouruRonglu");
	}

	/// <summary>
	/// Melt table from equipment_melt.json, nested by rarity, then grade, then equipment level,
	/// each keyed by the number as a string.
	/// </summary>
	Dictionary<string, object> _dicEquipMelt;

	/// <summary>
	/// Callback of a top item: the item goes back to the front of the candidates and its yield is
	/// subtracted from the totals.
	/// </summary>
	void removeFromChosen(GameObject go){
		EquipItemCtrl equipCtrl = go.GetComponent<EquipItemCtrl>();
		EquipModel equip = equipCtrl.getCurEquip();
		_chooseEquips.Remove(equip);

		setChooseNumText(_chooseEquips.Count);

		_myEquips.Add(equip);

		setNewToFirst(_myEquips);

		bottomPanel.ResetPosition();
		
		refreshBottomUI(_myEquips);

		changeResource(equip , false);

		refreshTopUI();

		topGrid.repositionNow = true;
		bottomGrid.repositionNow = true;

		refreshMeltResource();

		// With no picks left, the toggle goes back to picking all.
		if(_chooseEquips.Count == 0){
			//设置全选按钮
			_isChooseAll = true;
			btnChooseAllLabel.text = Strings._(Strings.OneKeyChooseAll);
		}
	}

	/// <summary>
	/// Runs in the server reply: each melted item is dropped from EquipSystem and the local lists,
	/// its top control is hidden by the same index, and its bottom item is hidden if one exists.
	/// The totals and picks are then cleared, which hides every award icon.
	/// </summary>
	void afterSucceed(){
		for(int i = 0 ; i < _chooseEquips.Count ; i ++){

			EquipModel equip = _chooseEquips[i];
			EquipSystem.GetInstance().RemoveOwnEquipByPeid(equip.peid);
			_myEquips.Remove(equip);
			_topItemCtrls[i].gameObject.SetActive(false);
			if(checkDic.ContainsKey(equip.peid)){
				checkDic[equip.peid].gameObject.SetActive(false);
			}
		}

		_awardResources.Clear();

		refreshMeltResource();

		_chooseEquips.Clear();
		setChooseNumText(0);
		bottomGrid.repositionNow = true;
	}

	/// <summary>
	/// Builds one item's yield: the table entry for its rarity, grade and level, parsed by
	/// AwardSystem, plus a violesoul, tongqian and soul entry for each nonzero melt field on the
	/// item. A missing key at any level leaves only those extra entries.
	/// </summary>
	List<AwardData> getMeltResource(EquipModel equip){
        List<AwardData> list = new List<AwardData>();
        if (_dicEquipMelt == null)
        {
            Debug.LogError("Error : json表equipment_melt.json出错");
            return list;
        }
        if (_dicEquipMelt.ContainsKey(equip.rarity.ToString()))
        {
            Dictionary<string, object> raritys = _dicEquipMelt[equip.rarity.ToString()] as Dictionary<string, object>;
            if (raritys.ContainsKey(equip.grade.ToString()))
            {
                Dictionary<string, object> grades = raritys[equip.grade.ToString()] as Dictionary<string, object>;
                if (grades.ContainsKey(equip.equipLevel.ToString()))
                {
                    string resource = grades[equip.equipLevel.ToString()].ToString();
                    list = AwardSystem.GetAwardListByTypeIdAndNum(resource);
                }
            }
        }
        if (equip.melt_violeSoul != 0)
        {
            AwardData violeSoul = new AwardData(AwardType.Violesoul, equip.melt_violeSoul);
            list.Add(violeSoul);
        }
        if (equip.melt_tongqian != 0)
        {
            AwardData tongqian = new AwardData(AwardType.Tongqian, equip.melt_tongqian);
            list.Add(tongqian);
        }

        if (equip.melt_soul != 0)
        {
            AwardData soul = new AwardData(AwardType.Soul, equip.melt_soul);
            list.Add(soul);
        }

		return list;
	}


	void changeResource(EquipModel equip , bool isAdd){
		if(isAdd){
			addResourceForOne(equip);
		}else{
			deleteResourceForOne(equip);
		}
	}

	/// <summary>
	/// Shows _awardResources in the centre grid with the same pooling as refreshTopUI, but reused
	/// icons are also reactivated, since an earlier shorter list may have hidden them.
	/// </summary>
	void refreshMeltResource(){
		GameObject parent = centerGrid.gameObject;
		if(_awardResources.Count >= _awardResourceItemCtrls.Count){
			for(int i = 0 ; i < _awardResourceItemCtrls.Count ; i ++){
				_awardResourceItemCtrls[i].gameObject.SetActive(true);
				_awardResourceItemCtrls[i].RefreshAwardItemByData(_awardResources[i]);
			}

			for(int i = _awardResourceItemCtrls.Count ; i < _awardResources.Count ; i ++){
				GameObject go = AwardItemUICtrl.Show(_awardResources[i] , parent , Vector3.zero , 20 , 1 , false , "Default" , AwardItemType.TypeDefault , false);
				AwardItemUICtrl ctrl = go.GetComponent<AwardItemUICtrl>();
				_awardResourceItemCtrls.Add(ctrl);
			}
		}else{
			for(int i = 0 ; i < _awardResources.Count ; i ++){
				_awardResourceItemCtrls[i].gameObject.SetActive(true);
				_awardResourceItemCtrls[i].RefreshAwardItemByData(_awardResources[i]);
			}

			for(int i = _awardResources.Count ; i < _awardResourceItemCtrls.Count ; i ++){
				_awardResourceItemCtrls[i].gameObject.SetActive(false);
			}
		}
		centerGrid.repositionNow = true;
	}

	/// <summary>
	/// Returns a new list without the entries whose type and id match any entry in exceptList; a
	/// null exceptList returns oldList itself, not a copy.
	/// </summary>
	public List<AwardData> awardsRemove(List<AwardData> oldList , List<AwardData> exceptList){
		if(exceptList == null)
			return oldList;

		List<AwardData> newList = new List<AwardData>();

		foreach(AwardData award in oldList){
			bool isExist = false;
			foreach(AwardData exceptAward in exceptList){
				if(exceptAward != null && exceptAward.type == award.type && exceptAward.id == award.id){
					isExist = true;
					break;
				}
			}

			if(!isExist)
				newList.Add(award);
		}

		return newList;
	}

	/// <summary>
	/// Works like awardsRemove for equipment, matching by peid alone; a null exceptList returns
	/// oldList itself.
	/// </summary>
	public List<EquipModel> equipsRemove(List<EquipModel> oldList , List<EquipModel> exceptList){
		if(exceptList == null)
			return oldList;
		List<EquipModel> newList = new List<EquipModel>();
	
		foreach(EquipModel equip in oldList){
			bool isExist = false;
			foreach(EquipModel exceptEquip in exceptList){
				if(exceptEquip != null && exceptEquip.peid == equip.peid){
					isExist = true;
					break;
				}
			}
			
			if(!isExist)
				newList.Add(equip);
		}
		
		return newList;
	}

	/// <summary>
	/// Uses List.Contains, so matching follows EquipModel's equality, unlike equipsRemove, which
	/// compares peid.
	/// </summary>
	bool isChosen(EquipModel equip){
		return _chooseEquips.Contains(equip);
	}


	/// <summary>
	/// Subtracts this item's yield, merged as the totals are, from each matching total. Totals
	/// that reach exactly 0 are dropped, while negative totals remain.
	/// </summary>
	void deleteResourceForOne(EquipModel equip){


		// Merging first reduces this item's yield to one entry per key, so the single subtraction
		// per total below removes all of it; two 50 tongqian entries become 100 before being taken
		// from a total of 300, leaving 200.
		List<AwardData> meltAwards = mergeSameAward(getMeltResource(equip));

		for(int i = 0 ; i < _awardResources.Count ; i ++){
			for(int j = 0 ; j < meltAwards.Count ; j ++){
				if(_awardResources[i].type == meltAwards[j].type && _awardResources[i].id == meltAwards[j].id){
					_awardResources[i].num -= meltAwards[j].num;
					break;
				}
			}
		}

		_zeroAward.Clear();

		for(int i = 0 ; i < _awardResources.Count  ; i ++){
			if(_awardResources[i].num == 0){
				_zeroAward.Add(_awardResources[i]);
			}
		}

		_awardResources = awardsRemove(_awardResources , _zeroAward);
	}

	/// <summary>
	/// Appends the item's raw yield and re-merges the whole list, so a new type or material id adds
	/// an entry and a known one only raises its num.
	/// </summary>
	void addResourceForOne(EquipModel equip){
		List<AwardData> awards = getMeltResource(equip);



		_awardResources.AddRange(awards);

		_awardResources = mergeSameAward(_awardResources);
	}

	/// <summary>
	/// Equipment materials are merged by id, every other award by type alone. The first entry seen
	/// for a key is kept and later nums are added into it, so those AwardData objects change in
	/// place. Tongqian 100, material 5 x2, tongqian 50, material 5 x1 gives tongqian 150 and
	/// material 5 x3, with non-material entries listed first.
	/// </summary>
	List<AwardData> mergeSameAward(List<AwardData> awards){
        Dictionary<AwardType, AwardData> dicOther = new Dictionary<AwardType, AwardData>();
        Dictionary<int, AwardData> dicCaiLiao = new Dictionary<int, AwardData>();
		for(int i = 0 ; i < awards.Count ; i ++){
            if (awards[i].type == AwardType.EquipCaiLiao)
            {
                if(!dicCaiLiao.ContainsKey(awards[i].id))
                {
                    dicCaiLiao.Add(awards[i].id, awards[i]);
                }else
                {
                    dicCaiLiao[awards[i].id].num += awards[i].num;
                }
            }else {
                if (!dicOther.ContainsKey(awards[i].type))
                {
                    dicOther.Add(awards[i].type, awards[i]);
                }
                else
                {
                    dicOther[awards[i].type].num += awards[i].num;
                }
            }
		}

		List<AwardData> newList = new List<AwardData>();

        foreach (KeyValuePair<AwardType, AwardData> pair in dicOther){
			newList.Add(pair.Value);
		}

        foreach (KeyValuePair<int, AwardData> pair in dicCaiLiao)
        {
            newList.Add(pair.Value);
        }
        return newList;
	}

	/// <summary>
	/// Recomputes the totals from every pick, stores them in _awardResources and returns that same
	/// list.
	/// </summary>
	List<AwardData> getAllResource(){
		_awardResources.Clear();
		for(int i = 0 ; i < _chooseEquips.Count ; i ++){
			_awardResources.AddRange(getMeltResource(_chooseEquips[i]));
		}

		_awardResources = mergeSameAward(_awardResources);

		return _awardResources;
	}

	/// <summary>
	/// Pooled bottom check items, created on the first refreshBottomUI.
	/// </summary>
	private List<EquipItemWithCheckCtrl> _myEquipItemCtrls = null;

	/// <summary>
	/// Depth offset given to Show, passed on to reused bottom items.
	/// </summary>
	int _addDepth;

	/// <summary>
	/// 需要把新分解的装备放到最前面
	/// </summary>
	/// <param name="equips">Equips.</param>
	private void setNewToFirst(List<EquipModel> equips){
		// Rotates the last element to the front and shifts the rest back one, so A, B, C becomes
		// C, A, B; an empty list is left as it is.
		if(equips.Count > 0){
			EquipModel equip = equips[equips.Count - 1];
			for(int i = equips.Count - 1 ; i >= 1 ; i --){
				equips[i] = equips[i-1];
			}
			equips[0] = equip;
		}
	}


	/// <summary>
	/// Cached by init for removeToLeftOrRight.
	/// </summary>
	private Transform _topGridTrans;
	private Transform _adjustTrans;
}
