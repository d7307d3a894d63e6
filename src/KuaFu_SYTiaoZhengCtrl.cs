/*
 * Shows the deck-adjustment preview panel. Show instantiates the prefab under an anchor and calls
 * init. init copies the title and range from the "common" section and starts CountDown with the
 * two second counters. CountDown runs two per-second phases and then has the parent controller
 * rebuild the preview. The button loads card data before opening the deck editor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  PVP活动·预览
/// </summary>
public class KuaFu_SYTiaoZhengCtrl : MonoBehaviour
{

	public GameObject titleTxt;
	public UILabel btnLable;
	
	public UILabel titleLabel;
	public UILabel duringTimeLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;
	public UILabel endTime2;//倒计时
	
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
	/// Runs from Awake, before init, so the fixed texts and the title texture request come first.
	/// </summary>
	private void initAwake()
	{
		btnLable.text = Strings._(Strings.GroupTiaoZheng);
		
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime);
		TextureLoader.BeginLoad (titleTxt, "Language/kf_txt_tszds.png");
		_endTimeTip = Strings._ (Strings.TimeToNextExpired);
		
		endTime2.text = string.Empty;
	}

	public static void Show(KuaFu_ShouYeCtrl parentctrl, Dictionary<string,object> rst, Transform anchor)
	{
		// Awake runs during Instantiate for an active prefab, so initAwake has finished when init
		// is called below.
		GameObject preb = Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYTiaoZheng")) as GameObject;
		
		Transform trans = preb.transform;
		trans.parent = anchor;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		
		KuaFu_SYTiaoZhengCtrl ctrl = preb.GetComponent<KuaFu_SYTiaoZhengCtrl> ();
		ctrl.init (parentctrl,rst);
	}
	
	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst)
	{
		_parentCtrl = parentCtrl;
		
		// Only "common" is read; a missing key throws, and a non-dictionary value becomes null and
		// fails on the next index.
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
	/// Example: with 1 and 3, the first phase shows 1, 0 and leaves remaintime at 1. The second
	/// phase shows 1, 0, then the parent refreshes.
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
		// Skipped when the first phase has already used up remaintime.
		while(remaintime >= 0)
		{
			endTime2.text = _endTimeTip.Replace ("#",TimeSystem.ConvertToTime(remaintime));
			remaintime -= 1;	//每次间隔1秒，故倒计时每次减1秒
			yield return new WaitForSeconds(1.0f);	//生成一次倒计时时间
		}
		_parentCtrl.RefreshShouYe ();
	}

	private void OnClickCheckGroup()
	{
		// The editor scene opens only from the callback, after KuaFuCardSystem has returned the
		// card data.
		KuaFuCardSystem.inst.RequestKuaFuCards (new CallBackDic (delegate(Dictionary<string, object> rst) {
			App.Forward (UI_Config.Scenes.KuaFuCardGroupEdit);
		}),null);
	}

}
