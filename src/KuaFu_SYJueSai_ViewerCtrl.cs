/*
 * Shows the final-round preview for a user who is only watching. Show instantiates the prefab and
 * calls init. init reads the title, range and both second counters from the "common" section and
 * starts CountDown. When both countdown phases are done, the parent controller rebuilds the
 * preview. The single button hands the group lookup to Common.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  PVP活动预览  错失决赛观众
///  幸存者  决赛时间未过 未进入总决赛。
/// </summary>
public class KuaFu_SYJueSai_ViewerCtrl : MonoBehaviour
{

	public UILabel titleLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;
	public UILabel endTime2;//倒计时
	public UILabel btnSaikuangLabel;

	public GameObject titleTxt_V;
	public UILabel duringTimeLabel_v;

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
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Runs from Awake, before Show calls init, so the button text and title texture are set first.
	/// </summary>
	private void initAwake()
	{
		btnSaikuangLabel.text = Strings._(Strings.CheckSaiKuang);
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime);
		TextureLoader.BeginLoad (titleTxt_V, "Language/kf_txt_tszds.png");
		_endTimeTip = Strings._ (Strings.TimeToNextExpired);
		
		endTime2.text = string.Empty;
	}
	
	public static void Show(KuaFu_ShouYeCtrl parentctrl, Dictionary<string,object> rst, Transform anchor)
	{
		GameObject preb = Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYJueSai_Viewer")) as GameObject;
		Transform trans = preb.transform;
		trans.parent = anchor;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		
		KuaFu_SYJueSai_ViewerCtrl ctrl = preb.GetComponent<KuaFu_SYJueSai_ViewerCtrl> ();
		ctrl.init (parentctrl,rst);
	}
	
	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst)
	{
		_parentCtrl = parentCtrl;
		
		// Only the "common" section is read; a missing "title", "range" or counter key throws.
		Dictionary<string,object> info = rst ["common"] as Dictionary<string,object>;
		string title = info ["title"].ToString ();
		string time = info ["range"].ToString ();
		this.titleLabel.text = title;
		this.duringTimeLabel_v.text = time;
		
		// Both are whole seconds; non-numeric text makes int.Parse throw a FormatException.
		int remaintime = int.Parse(info["remainTime"].ToString());
		int remainExpireTime = int.Parse(info["remainExpireTime"].ToString());
		
		StartCoroutine (CountDown (remainExpireTime,remaintime));
		
	}
	
	/// <summary>
	/// Example: with 1 and 4, the first phase shows 1, 0 and leaves remaintime at 2. The second
	/// phase shows 2, 1, 0, then the parent refreshes.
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
		// Skipped when remaintime is already negative after the first phase, so the refresh runs
		// immediately.
		while(remaintime >= 0)
		{
			endTime2.text = _endTimeTip.Replace ("#",TimeSystem.ConvertToTime(remaintime));
			remaintime -= 1;	//每次间隔1秒，故倒计时每次减1秒
			yield return new WaitForSeconds(1.0f);	//生成一次倒计时时间
		}

		//刷新预览界面
		_parentCtrl.RefreshShouYe ();
	}
	
	private void OnClickCheckSaiKuang()
	{
		// The request and the decision whether to enter the group view are both left to Common.
		Common.RequestAndJudgeEnterKFGroup();
	}
}
