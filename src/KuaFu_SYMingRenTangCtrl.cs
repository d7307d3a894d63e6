/*
 * Shows the hall-of-fame panel. init takes the title, description, champion name and portrait from
 * the "mingrentang" section and the two second counters from "common". CountDown runs the same two
 * per-second phases as the other preview panels and then asks the parent controller to rebuild the
 * preview. The button forwards to the hall-of-fame scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  PVP活动名人堂
/// </summary>
public class KuaFu_SYMingRenTangCtrl : MonoBehaviour
{
	public GameObject peopleTxt;
	public UILabel guanJunLabel ;
	public UILabel nickName;
	public UILabel titleLabel;
	public UILabel descLabel;
	public UILabel btnLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;
	public UILabel endTime2;
	
	private KuaFu_ShouYeCtrl _parentCtrl;
	string _endTimeTip = string.Empty;
	
	void Awake()
	{
		initAwake ();
	}

	/// <summary>
	/// Unlike the other preview panels, no title texture is loaded here; the champion portrait is
	/// requested in init instead.
	/// </summary>
	private void initAwake()
	{
		guanJunLabel.text = Strings._(Strings.Champion);
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime);
		btnLabel.text = Strings._ (Strings.MingRenTang);
		
		_endTimeTip = Strings._ (Strings.TimeToNextExpired);
	
		endTime2.text = string.Empty;
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	public static void Show(KuaFu_ShouYeCtrl parentctrl, Dictionary<string,object> rst, Transform anchor)
	{
		GameObject preb = Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYMingRenTang")) as GameObject;
		Transform trans = preb.transform;
		trans.parent = anchor;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		
		KuaFu_SYMingRenTangCtrl ctrl = preb.GetComponent<KuaFu_SYMingRenTangCtrl> ();
		ctrl.init (parentctrl,rst);
	}
	
	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst)
	{
		_parentCtrl = parentCtrl;
		Dictionary<string,object> info = rst ["common"] as Dictionary<string,object>;
		// Both "common" and "mingrentang" must be present; a missing key throws.
		Dictionary<string,object> mingrentangInfo = rst ["mingrentang"] as Dictionary<string,object>;
		string title = mingrentangInfo ["title"].ToString ();
		// Read with "as string" rather than ToString, so a missing or non-string value becomes
		// null and the localized default text is used.
		string desc = mingrentangInfo ["desc"] as string;
		string playerName = mingrentangInfo ["playerName"].ToString();
		string faceId = mingrentangInfo["faceId"].ToString();
		
		// faceId is joined into the path, e.g. "12" gives "Persons/king_p_12.png".
		TextureLoader.BeginLoad (peopleTxt, "Persons/king_p_"+faceId+".png");
		
		this.nickName.text = playerName;
		this.titleLabel.text = title;
		if(string.IsNullOrEmpty(desc))
		{
			this.descLabel.text = Strings._ (Strings.KF_MRTdesc);
		}else
		{
			this.descLabel.text = desc;
		}
		
		// Whole seconds; non-numeric text makes int.Parse throw.
		int remaintime = int.Parse(info["remainTime"].ToString());
		int remainExpireTime = int.Parse(info["remainExpireTime"].ToString());
		
		StartCoroutine (CountDown (remainExpireTime,remaintime));
		
	}
	
	/// <summary>
	/// The first phase counts remainExpireTime down and takes the same seconds off remaintime.
	/// Example: with 3 and 3, the first phase shows 3, 2, 1, 0 and leaves remaintime at -1. The
	/// second phase is then skipped and the parent refreshes at once.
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
		// Runs only while the part of remaintime beyond the first phase remains.
		while(remaintime >= 0)
		{
			endTime2.text = _endTimeTip.Replace ("#",TimeSystem.ConvertToTime(remaintime));
			remaintime -= 1;	//每次间隔1秒，故倒计时每次减1秒
			yield return new WaitForSeconds(1.0f);	//生成一次倒计时时间
		}
		_parentCtrl.RefreshShouYe ();
	}
	
	
	private void OnClickMingRenTang()
	{
		// Opens the hall-of-fame scene without any request first.
		App.Forward(UI_Config.Scenes.KuaFuMingRenTangMain);
	}
}
