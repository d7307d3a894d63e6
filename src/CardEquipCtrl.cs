/*
 * Drives the card equipment panel: a left column with one slot per equip position on the current
 * card, and a right grid of owned equips that pass the use-status filter. Show instantiates the
 * prefab, and Init reads the owner's equip cap, builds the filter and creates the left slots.
 * Static events from the filter are routed to BeforeEquipFilter, which supplies candidate equips,
 * and to OnFilterResult, which redraws the right grid. Right-grid controls are pooled in
 * _existItem and indexed by peid in _existItemDic, so a develop event can update or hide single
 * items. Left slots report focus through FocusNewItem.
 */
using System.Collections;
using System.Collections.Generic;
using DashFire;
using UnityEngine;
using ZENDADOR.GameLogic;
using Scenes = UI_Config.Scenes;
public class CardEquipCtrl:MonoBehaviour
{
    public Transform filterBtnAnchor;
    public UIGrid rightItemAnchor;
    public UILabel title;
    public UILabel changeEquipTip;
    public UILabel equipCountLabel;
    
    /***********左边装备部分的部分*********************************************/
    public UIGrid leftItemAnchor;
    public UIDraggablePanel dragPanelRight;
    public UIDraggablePanel dragPanelLeft;

    /// <summary>
    /// Number of left slots, set in Awake from DataDef.kMaxEquipCount, so it is known before Init
    /// builds the slots.
    /// </summary>
    private int _maxUseCountForOneCard;
    private CardModel _currCardModel;
    /// <summary>
    /// Group whose equips fill the left slots and which is passed to every item control; may be
    /// null, in which case every slot starts empty.
    /// </summary>
    private CardGroupModel _currGroup;//这个group是给别人的
    private GroupModelType _groupType;
    private CardInfoBehaviour _parentCtrl;
    private int _addDepth = 0;
    private EquipFilterCtrl _filterCtrl = null;
    private LoadCard _leftLoadCardCtrl = null;

    /// <summary>
    /// Current contents of the right grid; after the first filter result it is never null, because
    /// a null result is replaced by an empty list.
    /// </summary>
    private List<EquipModel> _currChooseList = null;
    /// <summary>
    /// Pool of right-grid item controls in creation order; entries are reused across filter
    /// results, and surplus ones are hidden rather than destroyed.
    /// </summary>
    private List<CardEquipItemCtrl> _existItem = null;
    /// <summary>
    /// Maps an equip peid to the right-grid control currently showing it; rebuilt on every filter
    /// result.
    /// </summary>
    private Dictionary<int, CardEquipItemCtrl> _existItemDic = null;
    private Dictionary<int, CardEquipLoadItemCtrl> _existCtrlDic = null;//index(0开始的)Ctrl

    /******************下边是左边装备部分的引用字段**********************************/
    private List<CardEquipLoadItemCtrl> _existCtrlList = null;    

    /***************共用部分*********************************************/
    private CardEquipLoadItemCtrl _currFocusItem = null;

    /// <summary>
    /// Sets the localized captions and hides the change-equip tip until a left slot takes focus
    /// (see FocusNewItem).
    /// </summary>
    void Awake()
    {
        title.text = Strings._(Strings.EquipStore);
        changeEquipTip.text = Strings._(Strings.ChangeEquipTip);
        changeEquipTip.gameObject.SetActive(false);
        _maxUseCountForOneCard = DataDef.kMaxEquipCount;
    }

    /// <summary>
    /// Attaches the static filter and develop handlers while enabled, and OnDisable removes the
    /// same ones, so a hidden or destroyed panel is no longer called. Instantiate runs Awake and
    /// OnEnable on an active prefab, so these handlers are attached before Show calls Init.
    /// </summary>
    void OnEnable()
    {
        EquipFilterCtrl.onFilterResult += this.OnFilterResult;
        EquipFilterCtrl.onBeforeFilterResult += this.BeforeEquipFilter;
        EquipInfoCtrl.onNeedReload += this.RefreshUIAfterDevelopEquip;
    }
    void OnDisable()
    {
        EquipFilterCtrl.onFilterResult -= this.OnFilterResult;
        EquipFilterCtrl.onBeforeFilterResult -= this.BeforeEquipFilter;
        EquipInfoCtrl.onNeedReload -= this.RefreshUIAfterDevelopEquip;
    }



    // Use this for initialization
    void Start ()
    {
        StartCoroutine(ActiveFalseJueXingEffect());
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
    /// <summary>
    /// Waits one frame via yield return 0, then hides the JueXing effect anchor on the left card
    /// control if Show supplied one.
    /// </summary>
    public IEnumerator ActiveFalseJueXingEffect()
    {
        yield return 0;
        if (_leftLoadCardCtrl != null)
        {
            _leftLoadCardCtrl.SetJueXingEffectAnchorActiveStatus(false);
        }
    }

    /// <summary>
    /// Owned-equip cap, shown as the denominator of equipCountLabel; Init replaces the 500 with the
    /// "equip_num" growth attribute for the player's level.
    /// </summary>
    private int _maxOwnEquipCount = 500;


    /// <summary>
    /// Instantiates the CardEquip prefab under parentTr at zero local position and unit scale,
    /// raises all child depths by addDepth, stores the left card control and runs Init. The left
    /// control is stored before Init so that Start's coroutine can find it.
    /// </summary>
    public static CardEquipCtrl Show(CardInfoBehaviour parentCtrl,Transform parentTr, CardModel cm, CardGroupModel group,GroupModelType groupType, int addDepth,LoadCard leftLoadCardCtrl)
    {
        GameObject go = GameObject.Instantiate(Resources.Load("ScenePrefabs/CardInfo/CardEquip")) as GameObject;
        Transform goTransform = go.transform;
        goTransform.parent = parentTr;
        goTransform.localPosition = Vector3.zero;
        goTransform.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        CardEquipCtrl equipCtrl = go.GetComponent<CardEquipCtrl>();
        equipCtrl._leftLoadCardCtrl = leftLoadCardCtrl;
        equipCtrl.Init(parentCtrl,cm, group, groupType, addDepth);
        return equipCtrl;
    }

    void Init(CardInfoBehaviour parentCtrl,CardModel cm, CardGroupModel group, GroupModelType groupType, int addDepth)
    {
        // The cap is read first, so the count label has it whenever the first filter result
        // arrives.
        _maxOwnEquipCount = (int)RoleData.GetGrowAttri(RoleData.Own().Lv, "equip_num");
        _parentCtrl = parentCtrl;
        _currCardModel = cm;
        _currGroup = group;
        _groupType = groupType;
        _addDepth = addDepth;
        // The order matters: initBtnFilter uses the group and depth set above, and
        // showEquipForCurCm also uses the card and group type.
        initBtnFilter();
        showEquipForCurCm();
    }
    /// <summary>
    /// Builds a single use-status filter with three options (all, used, not used), drawn 20 depth
    /// units above this panel. The filter receives the current group and is asked for an initial
    /// result.
    /// </summary>
    void initBtnFilter()
    {
        Dictionary<int, string> dicLabelTexts = new Dictionary<int, string>();
        dicLabelTexts[0] = Strings._(Strings.EquipALl);
        dicLabelTexts[1] = Strings._(Strings.EquipUsed);
        dicLabelTexts[2] = Strings._(Strings.EquipNotUsed);
        EquipFilterData fData = new EquipFilterData(4, 0, Strings._(Strings.EquipStatus), dicLabelTexts, "FilterByUseStatus");
        List<EquipFilterData> filterDatas = new List<EquipFilterData>();
        filterDatas.Add(fData);
        _filterCtrl = EquipFilterCtrl.Show(filterBtnAnchor, filterDatas, _addDepth + 20, "Default",true,110f);
        _filterCtrl.group = _currGroup;
        if (_filterCtrl!=null)
        {
            _filterCtrl.FilterResult();
        }

    }
    /// <summary>
    /// Exposes the peid-to-control map of the right grid; null until the first filter result.
    /// </summary>
    public Dictionary<int,CardEquipItemCtrl> GetExistItemDic
    {
        get { return _existItemDic; }
    }
    /// <summary>
    /// Redraws the right grid from a filter result, reusing pooled controls by position and
    /// creating new ones only past the end of the pool. Example: with a pool of 6 and 4 results,
    /// controls 0–3 are refreshed with display indexes 1–4 and controls 4–5 are hidden; with 8
    /// results, 6 are refreshed and 2 are created.
    /// </summary>
    void refreshUIAfterFilter(List<EquipModel> equipList)
    {
        _currChooseList = equipList;
        int count = 0;
        if (_currChooseList != null)
        {
            count = _currChooseList.Count;
        }
        else
        {
            _currChooseList = new List<EquipModel>();
        }

        // Shows the result count against the cap, e.g. 37 results and a cap of 120 give "37/120";
        // a null result shows 0.
        equipCountLabel.text = count + "/" + _maxOwnEquipCount; 

        if (_existItem == null)
        {
            _existItem = new List<CardEquipItemCtrl>();
        }
        if (_existItemDic == null)
        {
            _existItemDic = new Dictionary<int, CardEquipItemCtrl>();
        }
        // Rebuilt from this list, so no peid keeps pointing at a control reused for another equip.
        _existItemDic.Clear();

        Transform rightGridTransForm = rightItemAnchor.transform;
        for (int i = 0; i < _currChooseList.Count; i++)
        {
            EquipModel equipTemp = _currChooseList[i];
            // A pooled control exists at this position, so it is refreshed in place instead of a
            // new one being instantiated.
            if (_existItem.Count > i)
            {
                _existItem[i].RefreshUi(equipTemp, i + 1);
                _existItemDic[equipTemp.peid] = _existItem[i];
            }
            else
            {
                // A new control gets display index i + 1 and is parented to the right grid.
                CardEquipItemCtrl tempCtrl = CardEquipItemCtrl.Show(this,rightGridTransForm, equipTemp,_currGroup, _currCardModel, 
                    _addDepth, i+1);

                _existItemDic[equipTemp.peid] = tempCtrl;
                _existItem.Add(tempCtrl);
            }
        }
        //*显示的内容的个数小于之前已经存在的个数部分*/
        for (int i = _currChooseList.Count; i < _existItem.Count; i++)
        {
            _existItem[i].gameObject.SetActive(false);
        }
        // Lays out the grid again and scrolls the right panel back to its start, so the new list
        // begins at the top.
        rightItemAnchor.Reposition();
        dragPanelRight.ResetPosition();
    }

    /// <summary>
    /// Builds the left slots once: one control per position up to _maxUseCountForOneCard, filled
    /// from the group's equips for this card's pcId. A null group or null array yields an array of
    /// nulls, so every slot is shown empty.
    /// </summary>
    void showEquipForCurCm()//左边
    {
        _existCtrlDic = new Dictionary<int, CardEquipLoadItemCtrl>();
        _existCtrlList = new List<CardEquipLoadItemCtrl>();
        EquipModel[] curEquipArray = null;
        if (_currGroup != null)
        {
            curEquipArray = _currGroup.GetEquips(_currCardModel.pcId);
        }
        if (curEquipArray == null)
        {
            curEquipArray = new EquipModel[_maxUseCountForOneCard];
        }
        //左边显示的个数大于4时,底部弹性提示动画
        if (_maxUseCountForOneCard > 4)
        {
            dragPanelLeft.enabled = true;
        }
        else
        {
            dragPanelLeft.enabled = false;
        }
        Transform leftGridTransForm = leftItemAnchor.transform;
        for (int i = 0; i < _maxUseCountForOneCard; i++)
        {
            EquipModel equip = curEquipArray[i];
            CardEquipLoadItemCtrl tempLoadCtrl = CardEquipLoadItemCtrl.Show(this._parentCtrl,this, leftGridTransForm, _currGroup, _groupType,
                _currCardModel, equip, i, _addDepth);

            // Keys are i + 1 while the slot receives i, so 6 slots have keys 1 to 6; the list
            // holds the same controls in slot order.
            _existCtrlDic[i+1] = tempLoadCtrl;
            _existCtrlList.Add(tempLoadCtrl);
            // Flags the grid to lay out its children again after each slot is added.
            leftItemAnchor.repositionNow = true;
        }

    }
    /// <summary>
    /// Supplies the filter's candidate list: every owned equip except those fitted in the collected
    /// groups. In the ShiLi edit scene, groups whose num differs add both groupNormal and
    /// groupYuanjun, while the group with the current num adds groupNormal when isYuanjun is true
    /// and groupYuanjun otherwise. In the KuaFu edit scene, every group except the current num is
    /// added. In any other scene no group is collected, so all owned equips are returned.
    /// </summary>
    List<EquipModel> BeforeEquipFilter()
    {
        List<CardGroupModel> allGroupList = new List<CardGroupModel>();
        if (SceneManager.GetInstance().CurSceneCmd == Scenes.ShiLiCardGroupEdit)
        {
            bool isYuanjun = ShiLiCardGroupEditCtrl.inst.isYuanjunView;
            int cmGroupNum = ShiLiCardGroupEditCtrl.inst.curGroupNum;
            Dictionary<int, ShiliGroupModel> shiliList = ShiLiCardSystem.inst.dicShiliGroups;
            foreach (KeyValuePair<int, ShiliGroupModel> pair in shiliList)
            {
                if (pair.Value == null)
                {
                    continue;
                }
                else if (pair.Value.groupNormal.num == cmGroupNum) 
                {
                    if (isYuanjun)
                    {
                        allGroupList.Add(pair.Value.groupNormal);
                    }
                    else
                    {
                        allGroupList.Add(pair.Value.groupYuanjun);
                    }
                }else
                {
                    allGroupList.Add(pair.Value.groupNormal);
                    allGroupList.Add(pair.Value.groupYuanjun);
                }
            }
        }
        else if (SceneManager.GetInstance().CurSceneCmd == Scenes.KuaFuCardGroupEdit)
        {
            int cmGroupNum = KuaFucardGroupEditCtrl.inst.curGroupNum;
            Dictionary<int, CardGroupModel> kuafuList = KuaFuCardSystem.inst.dicKuaFuGroups;
            foreach (KeyValuePair<int, CardGroupModel> pair in kuafuList)
            {
                if (pair.Value == null)
                {
                    continue;
                }
                else if (pair.Value.num != cmGroupNum)
                {
                    allGroupList.Add(pair.Value);
                }
                
            }
        }
        // Merges the equips of every collected group into one list, then asks EquipSystem for
        // owned equips that are not in it.
        List<EquipModel> allUsed = new List<EquipModel>();
        for (int i = 0; i < allGroupList.Count; i++)
        {
            allUsed.AddRange(allGroupList[i].GetEquipModelList());
        }
        return EquipSystem.GetInstance().GetOwnEquipExceptList(allUsed);
    }

    /// <summary>
    /// Handler for the filter result event; it only forwards the list to refreshUIAfterFilter.
    /// </summary>
    void OnFilterResult(List<EquipModel> resultList)
    {
        this.refreshUIAfterFilter(resultList);
    }

    /// <summary>
    /// 这个方法时用于刷新点击左下方的”强化“按钮后刷新当前显示的状态
    /// </summary>
    void RefreshUIAfterDevelopEquip(EquipModel beDevelopequip,List<EquipModel> usedMaterialEquips)
    {
        // After a develop, redraws only the affected controls. The developed equip's right-grid
        // control is refreshed with index -1, each consumed material's control is hidden, and the
        // first left slot holding the developed equip refreshes itself. Controls are found by
        // peid, so only equips in the current filter result are touched.
        if (_existItemDic != null)
        {
            if (_existItemDic.ContainsKey(beDevelopequip.peid))
            {
                _existItemDic[beDevelopequip.peid].RefreshUi(beDevelopequip,-1);
            }
            // A null material list skips this loop.
            for (int i = 0; usedMaterialEquips != null && i < usedMaterialEquips.Count;i++ )
            {
                EquipModel model = usedMaterialEquips[i];
                if (model!=null&&_existItemDic.ContainsKey(model.peid))
                {
                    _existItemDic[model.peid].gameObject.SetActive(false);
                }
            }
        }

        if (_existCtrlList != null)
        {
            for (int i = 0; i < _existCtrlList.Count; i++ )
            {
                if (_existCtrlList[i] != null)
                {
                    CardEquipLoadItemCtrl ctrlTemp = _existCtrlList[i];
                    if ((ctrlTemp.GetCurrModel != null) && (ctrlTemp.GetCurrModel.peid == beDevelopequip.peid))
                    {
                        ctrlTemp.RefreshUIWhenModelUp();
                        // Only one left slot is updated, because the loop stops at the first peid
                        // match.
                        break;
                    }
                }
            }
        }
        // Re-lays out the grid after the material controls are hidden, and resets the scroll
        // position.
        rightItemAnchor.Reposition();
        dragPanelRight.ResetPosition();
    }

    public CardEquipLoadItemCtrl GetCurrFocusItem
    {
        get { return _currFocusItem; }
    }

    /// <summary>
    /// Records the left slot that now has focus, first unfocusing the previous slot if it differs.
    /// Passing null clears the focus; the change-equip tip is visible exactly while some slot is
    /// focused.
    /// </summary>
    public void FocusNewItem(CardEquipLoadItemCtrl item)
    {
        if (_currFocusItem != null && _currFocusItem != item)
        {
            _currFocusItem.FocusThis(false);
        }
        _currFocusItem = item;
        if (_currFocusItem!=null)
        {
            changeEquipTip.gameObject.SetActive(true);
        }
        else
        {
            changeEquipTip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first slot control, in dictionary enumeration order, whose isCurrNoEquip is
    /// true, skipping null entries. Returns null if the slots are not built yet or every slot holds
    /// an equip.
    /// </summary>
    public CardEquipLoadItemCtrl GetAnNoEquipItem()
    {
        if (_existCtrlDic == null)
        {
            return null;
        }
        foreach (KeyValuePair<int, CardEquipLoadItemCtrl> pair in _existCtrlDic)
        {
            CardEquipLoadItemCtrl ctrlTemp = pair.Value;
            if (ctrlTemp == null)
            {
                continue;
            }
            if (ctrlTemp.isCurrNoEquip)
            {
                return ctrlTemp;
            }


        }
        return null;
    }

    /// <summary>
    /// Opens the help panel through HelpCtrl with the arguments shown.
    /// </summary>
    private void OnClickHelp()
    {
        HelpCtrl.GetInstance(false, "", 35);
    }
}
