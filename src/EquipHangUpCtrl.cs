/*
 * Shows a dialog that lists equipment hang-up tasks from the server as title items and loads one
 * task's details into a content area when its title is clicked. Show builds the frame, keeps it
 * and calls Init, which sends the task-list request. The reply builds title items keyed by task id
 * and checks the lowest id's item. Each title click sends a second request whose reply replaces
 * the detail view.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipHangUpCtrl : MonoBehaviour {
	//--------public--------
	public UILabel titleLabel;
	public Transform contentAnchor;
	public UIGrid titleGrid;
	//--------private-------
	private CommonDialogFrameCtrl _frameCtrl;
	//保存已有的(分类)标题项
	private Dictionary<int,EquipHangUpTitleItemCtrl> _existTitleItem;

	#region mono

	private void Awake(){
		this.titleLabel.text = Strings._(Strings.TaskListHangUp);
	}

	// Use this for initialization
	private void Start () {

	}

	// Update is called once per frame
	private void Update () {
	
	}

	#endregion

	//弹出挂机任务页面
	public static EquipHangUpCtrl Show(){
		CommonDialogFrameCtrl frmCtrl = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/Fengdi/EquipHangUp");
		EquipHangUpCtrl ctrl = frmCtrl.GetComponentInChildren<EquipHangUpCtrl>();
		// Clicking the mask won't close this dialog, so closing runs through the frame kept on the
		// next line.
		frmCtrl.canClickMaskClose = false;
		ctrl._frameCtrl = frmCtrl;
		ctrl.Init();
		return ctrl;
	}

	private void Init(){
		this.requestAllTask();
	}

	//向服务器请求所有任务,并生成列表
	private void requestAllTask(){
		DataHelper.GetInstance().RequestCommon(CommonReqType.RequestAllEquipHangUpTask, false, string.Empty, delegate(ushort moduleType, ushort sequence, Dictionary<string,object> rst){
			if(rst != null){
				// Rebuilt on each reply, so the id lookup only holds items from the latest list.
				this._existTitleItem = new Dictionary<int, EquipHangUpTitleItemCtrl>();
				List<EquipHangUpTitleData> titleData = new List<EquipHangUpTitleData>();
				Dictionary<string,object> allTask = rst["all_task"] as Dictionary<string,object>;
				if(allTask != null){
					// Tracks the smallest id, since dictionary order need not be sorted; keys "5",
					// "2", "9" leave firstTaskId at 2.
					int firstTaskId = 0;
					int taskCount = 0;
					foreach(KeyValuePair<string,object> pair in allTask){
						int taskId = int.Parse(pair.Key);
						if(taskCount == 0){
							firstTaskId = taskId;
						}else{
							if(taskId < firstTaskId){
								firstTaskId = taskId;
							}
						}
						taskCount ++;
						Dictionary<string,object> taskData = pair.Value as Dictionary<string,object>;
						string taskTitleName = taskData["name"].ToString();
						bool taskRedPoint = taskData["redpoint"].ToString() == "1";
						EquipHangUpTitleData data = new EquipHangUpTitleData(taskId,taskTitleName,0,taskRedPoint);
						titleData.Add(data);
					}
					Transform grid = this.titleGrid.transform;
					for(int i=0;i<titleData.Count;i++){
						EquipHangUpTitleItemCtrl titleItemCtrl = EquipHangUpTitleItemCtrl.Show(titleData[i], grid, 200, (int clickedId)=>{
							DataHelper.GetInstance().RequestCommon(CommonReqType.RequestEquipHangUpTaskInfo, false, clickedId + string.Empty, delegate(ushort m, ushort n, Dictionary<string, object> taskInfo) {
								// Clears the previous task's details when the new ones arrive, so only
								// one detail view sits under contentAnchor.
								Common.ClearAllOldContents(this.contentAnchor);
								EquipHangUpDescCtrl.Show(taskInfo, clickedId, this.contentAnchor, 200);
							});
						});
						this._existTitleItem[titleData[i].id] = titleItemCtrl;
					}
					// Lays out the title items just added under the grid.
					this.titleGrid.Reposition();
					// With no tasks, firstTaskId stays 0 and has no item, so nothing is checked.
					if(taskCount > 0){
						this._existTitleItem[firstTaskId].checkBox.isChecked = true;
					}
				}
			}
		});
	}

	//退出
	private void OnClickReturn(){
		// Closes through the frame kept by Show.
		this._frameCtrl.OnClickClose();
	}

	private void OnClickHelp(){
		HelpCtrl.GetInstance (false, string.Empty, 39);
	}


}
