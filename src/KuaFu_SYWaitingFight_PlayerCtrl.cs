/*
 * Shows the waiting-for-battle preview for a participant. Show instantiates the prefab and calls
 * init. init fills the title, range and group description from the "common" and "waitingFight"
 * sections and starts CountDown. Start then hides the check button unless a config switch is on.
 * When both countdown phases finish, the parent controller rebuilds the preview. The two buttons
 * open the deck editor or the group view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  PVP活动预览
/// </summary>
public class KuaFu_SYWaitingFight_PlayerCtrl : MonoBehaviour
{

	public UILabel titleLabel;
	public UILabel duringTimeLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;
	public UILabel endTime2;//倒计时
	public UILabel btnFenZuLabel;
	public UILabel btnTiaoZhengLable ;
	public UILabel fenzu;
	public GameObject titleTxt_P;
	public GameObject btnChaKan;

	
	private KuaFu_ShouYeCtrl _parentCtrl;
	/// <summary>
	/// Localized template whose "#" is replaced by the formatted remaining time.
	/// </summary>
	string _endTimeTip = string.Empty;
	
	void Awake()
	{
		initAwake ();
	}
	
	// Use this for initialization
	void Start ()
	{
		// Start runs after Show has returned, so the button state is applied after init has filled
		// the panel.
		setBtnStatus ();
	}

	void setBtnStatus()
	{
		// Only the exact text "1" counts as on; any other value hides btnChaKan. Nothing here
		// shows the button again.
		bool isShowCaiPiaoReleated = ConfigSystem.GetInstance().GetParamByKey("IsShowCaiPiaoReleated").ToString() == "1";
		if(!isShowCaiPiaoReleated)
		{
			btnChaKan.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Runs from Awake, before init, so the button texts and title texture request come first.
	/// </summary>
	private void initAwake()
	{
		btnTiaoZhengLable.text = Strings._(Strings.GroupTiaoZheng);
		btnFenZuLabel.text = Strings._(Strings.CheckFenzu);
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime);
		TextureLoader.BeginLoad (titleTxt_P, "Language/kf_txt_tszds.png");
		_endTimeTip = Strings._ (Strings.TimeToNextExpired);
		
		endTime2.text = string.Empty;
	}
	
	public static void Show(KuaFu_ShouYeCtrl parentctrl, Dictionary<string,object> rst, Transform anchor)
	{
		GameObject preb = Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYWaitingFight_Player")) as GameObject;
		Transform trans = preb.transform;
		trans.parent = anchor;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		
		KuaFu_SYWaitingFight_PlayerCtrl ctrl = preb.GetComponent<KuaFu_SYWaitingFight_PlayerCtrl> ();
		ctrl.init (parentctrl,rst);
	}
	
	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst)
	{
		_parentCtrl = parentCtrl;
		
		// Both "common" and "waitingFight" must be present, and "waitingFight" must hold
		// "groupDesc"; a missing key throws.
		Dictionary<string,object> info = rst ["common"] as Dictionary<string,object>;
		string title = info ["title"].ToString ();
		string time = info ["range"].ToString ();
		this.titleLabel.text = title;
		this.duringTimeLabel.text = time;
		
		Dictionary<string,object> waitingInfo = rst ["waitingFight"] as Dictionary<string,object>;
		// Whole seconds; non-numeric text makes int.Parse throw.
		int remaintime = int.Parse(info["remainTime"].ToString());
		int remainExpireTime = int.Parse(info["remainExpireTime"].ToString());
		
		string groupDesc = waitingInfo ["groupDesc"].ToString ();
		this.fenzu.text = groupDesc;
		
		StartCoroutine (CountDown (remainExpireTime,remaintime));
		
	}
	
	/// <summary>
	/// Example: with 0 and 2, the first phase shows 0 and leaves remaintime at 1. The second phase
	/// shows 1, 0, then the parent refreshes.
	/// </summary>
	IEnumerator CountDown(int remainExpireTime , int remaintime)
	{
		while(remainExpireTime >= 0)
		{
			endTimeTipLabel.text = TimeSystem.ConvertToTime(remainExpireTime);
			remainExpireTime -= 1;
			remaintime -= 1;
			yield return new WaitForSeconds(1.0f);
		}
		endTimeTipTitleLabel.text = Strings._ (Strings.HasEnd);
		endTimeTipLabel.text = string.Empty;
		// Skipped when remaintime is negative after the first phase.
		while(remaintime >= 0)
		{
			endTime2.text = _endTimeTip.Replace ("#",TimeSystem.ConvertToTime(remaintime));
			remaintime -= 1;	//每次间隔1秒，故倒计时每次减1秒
			yield return new WaitForSeconds(1.0f);	//生成一次倒计时时间
		}
		_parentCtrl.RefreshShouYe ();
	}
	
	
	private void OnClickTiaoZheng()
	{
		// The deck editor opens only from the callback, after KuaFuCardSystem has returned the
		// card data.
		KuaFuCardSystem.inst.RequestKuaFuCards (new CallBackDic (delegate(Dictionary<string, object> rst) {
			App.Forward (UI_Config.Scenes.KuaFuCardGroupEdit);
		}),null);
		
	}
	
	private void OnClickFenzu()
	{
		// The request and the decision whether to enter the group view are both left to Common.
		Common.RequestAndJudgeEnterKFGroup();
	}
		
}
