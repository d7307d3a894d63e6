/*
 * Shows the auction-stage preview panel. Show instantiates the prefab under an anchor and calls
 * init. init fills the title, time range, cost item and rank from the "common" and "jingpai"
 * sections of the result dictionary, then starts CountDown. CountDown runs two per-second phases
 * and, once both finish, asks the parent controller to rebuild the preview. RefreshCostAndRank
 * lets outside code update the cost item and rank later. The static IsNeedShowJingPaiFrame flag on
 * the parent class opens the description frame for one init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  PVP活动预览
/// </summary>
public class KuaFu_SYJingPaiCtrl : MonoBehaviour
{

	public GameObject titleTxt;
	public UILabel btnTiaoZhengLable ;
	public UILabel btnJingPaiLabel;
	public UILabel titleLabel;
	public UILabel duringTimeLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;
	public UILabel endTime2;//倒计时
	public UILabel costTitle;
	public GameObject costAnchor;
	public UILabel jingpaiRank;
	
	private KuaFu_ShouYeCtrl _parentCtrl;
	/// <summary>
	/// Null until init or RefreshCostAndRank finds a cost to show; after that it is reused in
	/// place.
	/// </summary>
	private AwardItemUICtrl _costItem;
	/// <summary>
	/// Localized template whose "#" is replaced by the formatted remaining time during the second
	/// countdown phase.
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
	/// Called from Awake, so the fixed button labels and the title texture request are in place
	/// before Show calls init.
	/// </summary>
	private void initAwake()
	{
		btnTiaoZhengLable.text = Strings._(Strings.GroupTiaoZheng);
		btnJingPaiLabel.text = Strings._(Strings.CheckJingPaiDesc);
		TextureLoader.BeginLoad (titleTxt, "Language/kf_txt_tszds.png");
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime);
		_endTimeTip = Strings._ (Strings.TimeToNextExpired);

		// Kept empty until the first countdown phase has finished.
		endTime2.text = string.Empty;
	}
	
	public static void Show(KuaFu_ShouYeCtrl parentctrl, Dictionary<string,object> rst, Transform anchor)
	{
		// Awake runs inside Instantiate for an active prefab, so initAwake has already filled the
		// fixed labels by the time init is called below.
		GameObject preb = Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYJingPai")) as GameObject;
		Transform trans = preb.transform;
		// Local position and scale are reset after parenting so the panel sits at the anchor's
		// origin at its own size.
		trans.parent = anchor;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		
		KuaFu_SYJingPaiCtrl ctrl = preb.GetComponent<KuaFu_SYJingPaiCtrl> ();
		ctrl.init (parentctrl,rst);
	}

	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst)
	{
		_parentCtrl = parentCtrl;
		
		// A missing key throws, and a value that is not a dictionary becomes null and fails on the
		// next index, so both "common" and "jingpai" must be present.
		Dictionary<string,object> info = rst ["common"] as Dictionary<string,object>;
		string title = info ["title"].ToString ();
		string time = info ["range"].ToString ();
		this.titleLabel.text = title;
		this.duringTimeLabel.text = time;
		
		Dictionary<string,object> jingpaiInfo = rst ["jingpai"] as Dictionary<string,object>;
		// Both values are whole seconds parsed from text; non-numeric text makes int.Parse throw a
		// FormatException.
		int remaintime = int.Parse(info["remainTime"].ToString());
		int remainExpireTime = int.Parse(info["remainExpireTime"].ToString());
		// Only the first parsed award is used as the cost; a null or empty list leaves cost null.
		List<AwardData> costList = AwardSystem.GetAwardListByTypeIdAndNum(jingpaiInfo["hasCost"].ToString());
		AwardData cost = null;
		if(costList != null && costList.Count > 0)
		{
			cost = costList[0];
		}
		
		string currRank = jingpaiInfo["currRank"].ToString();
		
		// With no cost entry no cost item is created, and _costItem stays null until
		// RefreshCostAndRank builds one.
		if(cost != null)
		{
			// A negative count is displayed as zero, e.g. -3 becomes 0; the shared AwardData
			// object itself is changed.
			if(cost.num <= 0)
			{
				cost.num = 0;
			}
			GameObject go = AwardItemUICtrl.ShowCost (cost, this.costAnchor) ;
			_costItem = go.GetComponent <AwardItemUICtrl>();
		}
		
		costTitle.text = Strings._ (Strings.CostForJingPai);
		// The "#" in the localized rank template is replaced by the rank text.
		jingpaiRank.text = Strings._ (Strings.JingPairank).Replace ("#", currRank);
		
		StartCoroutine (CountDown (remainExpireTime,remaintime));

		// The flag is cleared before the frame opens, so only one init after it is set shows the
		// description.
		if(KuaFu_ShouYeCtrl.IsNeedShowJingPaiFrame)
		{
		   KuaFu_ShouYeCtrl.IsNeedShowJingPaiFrame = false;
		   OnClickCheckJingPaiDesc();
		}
	}

	/// <summary>
	/// Updates the existing cost item, or builds one under costAnchor when init had no cost to
	/// show.
	/// </summary>
	public void RefreshCostAndRank(AwardData award,string rank)
	{
		if(_costItem != null)
		{
			_costItem.RefreshAwardItemByData(award);
		}else
		{
			GameObject go = AwardItemUICtrl.ShowCost (award, this.costAnchor) ;
			_costItem = go.GetComponent <AwardItemUICtrl>();
		}
		jingpaiRank.text = Strings._ (Strings.JingPairank).Replace ("#", rank);
	}

	
	/// <summary>
	/// The first phase shows remainExpireTime and decrements both counters each second. The second
	/// phase shows what is left of remaintime. Example: with 2 and 5, the first phase shows 2, 1, 0
	/// and leaves remaintime at 2. The second phase then shows 2, 1, 0, and the parent refreshes. A
	/// negative remainExpireTime skips the first phase.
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
		// If remaintime started no larger than remainExpireTime it is already negative here, so
		// the refresh follows at once.
		while(remaintime >= 0)
		{
			endTime2.text = _endTimeTip.Replace ("#",TimeSystem.ConvertToTime(remaintime));
			remaintime -= 1;	//每次间隔1秒，故倒计时每次减1秒
			yield return new WaitForSeconds(1.0f);	//生成一次倒计时时间
		}
		_parentCtrl.RefreshShouYe ();
	}
	
	private void OnClickCheckJingPaiDesc()
	{
		KF_JingPaiDescCtrl.Show(this);
	}
	
	private void OnClickCheckGroup()
	{
		// The deck editing scene opens only from the callback, after KuaFuCardSystem has returned
		// the card data.
		KuaFuCardSystem.inst.RequestKuaFuCards (new CallBackDic (delegate(Dictionary<string, object> rst) {
			App.Forward (UI_Config.Scenes.KuaFuCardGroupEdit);
		}),null);
	}

}
