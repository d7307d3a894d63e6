/*
 * Shows the waiting-for-battle preview for a user who is only watching. Show instantiates the
 * prefab and calls init. init copies the title, range and two second counters from the "common"
 * section and starts CountDown. Start hides the check button unless a config switch is on. When
 * both countdown phases finish, the parent controller rebuilds the preview. The remaining button
 * hands the group lookup to Common.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  PVP活动预览
/// </summary>
public class KuaFu_SYWaitingFight_ViewerCtrl : MonoBehaviour
{

	public UILabel titleLabel;
	public UILabel duringTimeLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;
	public UILabel endTime2;//倒计时
	public UILabel btnFenZuLabel;
	public GameObject titleTxt_V;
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
		// Start runs after Show has returned, so this is applied after init has filled the labels.
		setBtnStatus ();
	}

	void setBtnStatus()
	{
		// Only the exact text "1" keeps btnChaKan visible; any other value hides it, and nothing
		// here re-enables it.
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
	/// Runs from Awake, before init, so the button text and title texture request come first.
	/// </summary>
	private void initAwake()
	{
		btnFenZuLabel.text = Strings._(Strings.CheckFenzu);
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime);
		TextureLoader.BeginLoad (titleTxt_V, "Language/kf_txt_tszds.png");
		_endTimeTip = Strings._ (Strings.TimeToNextExpired);
		
		endTime2.text = string.Empty;
	}
	
	public static void Show(KuaFu_ShouYeCtrl parentctrl, Dictionary<string,object> rst, Transform anchor)
	{
		GameObject preb = Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYWaitingFight_Viewer")) as GameObject;
		Transform trans = preb.transform;
		trans.parent = anchor;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		
		KuaFu_SYWaitingFight_ViewerCtrl ctrl = preb.GetComponent<KuaFu_SYWaitingFight_ViewerCtrl> ();
		ctrl.init (parentctrl,rst);
	}
	
	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst)
	{
		_parentCtrl = parentCtrl;
		
		// Only "common" is read; a missing "title", "range" or counter key throws.
		Dictionary<string,object> info = rst ["common"] as Dictionary<string,object>;
		string title = info ["title"].ToString ();
		string time = info ["range"].ToString ();
		this.titleLabel.text = title;
		this.duringTimeLabel.text = time;
		
		// Whole seconds; non-numeric text makes int.Parse throw a FormatException.
		int remaintime = int.Parse(info["remainTime"].ToString());
		int remainExpireTime = int.Parse(info["remainExpireTime"].ToString());

		StartCoroutine (CountDown (remainExpireTime,remaintime));
		
	}
	
	/// <summary>
	/// Example: with 2 and 2, the first phase shows 2, 1, 0 and leaves remaintime at -1. The second
	/// phase is skipped and the parent refreshes at once.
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
		// Runs only for the part of remaintime that is longer than the first phase.
		while(remaintime >= 0)
		{
			endTime2.text = _endTimeTip.Replace ("#",TimeSystem.ConvertToTime(remaintime));
			remaintime -= 1;	//每次间隔1秒，故倒计时每次减1秒
			yield return new WaitForSeconds(1.0f);	//生成一次倒计时时间
		}
		_parentCtrl.RefreshShouYe ();
	}
	
	
	
	private void OnClickFenzu()
	{
		// The request and the decision whether to enter the group view are both left to Common.
		Common.RequestAndJudgeEnterKFGroup();
	}
}
