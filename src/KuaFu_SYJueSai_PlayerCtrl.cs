/*
 * Shows the final-round preview for a participant. Show instantiates the prefab and calls init.
 * init reads the title, range and both counters from "common". It also reads the self and enemy
 * records from "juesaiinfo", which setPlayerContent writes into two parallel label sets. CountDown
 * then runs two per-second phases and finally asks the parent to rebuild the preview. The fight
 * button forwards straight to the battle scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  PVP活动预览 玩家的  决赛
/// </summary>
public class KuaFu_SYJueSai_PlayerCtrl : MonoBehaviour
{

	public UILabel titleLabel;
	public UILabel endTimeTipTitleLabel;
	public UILabel endTimeTipLabel;
	public UILabel endTime2;//倒计时

	public UILabel btnBattleLabel;

	//己方
	public UILabel victoryTimeLabel_s;
	public UILabel starCountLabel_s;
	public UILabel totalTimeLabel_s;

	//敌方
	public UILabel victoryTimeLabel_e;
	public UILabel starCountLabel_e;
	public UILabel totalTimeLabel_e;
	public GameObject txtSelf;
	public GameObject txtEnemy;
	public GameObject titleTxt_P;
	public UILabel duringTimeLabel_P;
	
	private KuaFu_ShouYeCtrl _parentCtrl;
	/// <summary>
	/// Localized template whose "#" is replaced by the formatted remaining time in the second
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
	/// Called from Awake, so the button text and the title, "our" and "enemy" textures are
	/// requested before init runs.
	/// </summary>
	private void initAwake()
	{
		btnBattleLabel.text = Strings._(Strings.fight);
		endTimeTipTitleLabel.text = Strings._ (Strings.EndTime);
		TextureLoader.BeginLoad (titleTxt_P, "Language/kf_txt_tszds.png");
		TextureLoader.BeginLoad (txtSelf, "Language/kf_our.png");
		TextureLoader.BeginLoad (txtEnemy, "Language/kf_enemy.png");
		_endTimeTip = Strings._ (Strings.TimeToNextExpired);
		
		endTime2.text = string.Empty;
	}
	
	public static void Show(KuaFu_ShouYeCtrl parentctrl, Dictionary<string,object> rst, Transform anchor)
	{
		// Awake has already run inside Instantiate for an active prefab, so the fixed labels are
		// set when init is called below.
		GameObject preb = Instantiate (Resources.Load ("ScenePrefabs/KuaFu/KuaFu_SYJueSai_Player")) as GameObject;
		Transform trans = preb.transform;
		trans.parent = anchor;
		trans.localPosition = Vector3.zero;
		trans.localScale = Vector3.one;
		
		KuaFu_SYJueSai_PlayerCtrl ctrl = preb.GetComponent<KuaFu_SYJueSai_PlayerCtrl> ();
		ctrl.init (parentctrl,rst);
	}
	
	void init(KuaFu_ShouYeCtrl parentCtrl,Dictionary<string,object> rst)
	{
		_parentCtrl = parentCtrl;
		
		// init needs "common" and "juesaiinfo" dictionaries, and "juesaiinfo" must hold
		// "personInfo_self" and "personInfo_enemy"; a missing key throws.
		Dictionary<string,object> info = rst ["common"] as Dictionary<string,object>;
		string title = info ["title"].ToString ();
		string time = info ["range"].ToString ();
		this.titleLabel.text = title;
		this.duringTimeLabel_P.text = time;
		
		Dictionary<string,object> juesaiInfo = rst ["juesaiinfo"] as Dictionary<string,object>;
		
		// Counters are whole seconds; non-numeric text makes int.Parse throw.
		int remaintime = int.Parse(info["remainTime"].ToString());
		int remainExpireTime = int.Parse(info["remainExpireTime"].ToString());
		
		Dictionary<string,object> personInfo_self = juesaiInfo ["personInfo_self"] as Dictionary<string,object>;
		Dictionary<string,object> personInfo_enemy = juesaiInfo ["personInfo_enemy"] as Dictionary<string,object>;

		// The record labels are filled before the countdown starts, so they are already set on the
		// first tick.
		setPlayerContent (personInfo_self, personInfo_enemy);



		StartCoroutine (CountDown (remainExpireTime,remaintime));
		
	}

	/// <summary>
	/// Copies victoryTime, starCount and totalTime as plain text with no formatting. Both
	/// dictionaries need all three keys, and a null value fails on ToString.
	/// </summary>
	void setPlayerContent(Dictionary<string,object> selfPlayerInfo , Dictionary<string,object> enemyPlayerInfo)
	{
		string victoryTime = selfPlayerInfo["victoryTime"].ToString();
		string starCount = selfPlayerInfo["starCount"].ToString();
		string totalTime = selfPlayerInfo["totalTime"].ToString();


		this.victoryTimeLabel_s.text = victoryTime;
		this.starCountLabel_s.text = starCount;
		this.totalTimeLabel_s.text = totalTime;

		// Same three keys, read from the enemy record into the labels ending in _e.
		string victoryTime1 = enemyPlayerInfo["victoryTime"].ToString();
		string starCount1 = enemyPlayerInfo["starCount"].ToString();
		string totalTime1 = enemyPlayerInfo["totalTime"].ToString();


		this.victoryTimeLabel_e.text = victoryTime1;
		this.starCountLabel_e.text = starCount1;
		this.totalTimeLabel_e.text = totalTime1;
	}

	/// <summary>
	/// Example: remainExpireTime 0 and remaintime 3. The first phase shows 0 once and leaves
	/// remaintime at 2. The second phase shows 2, 1, 0, then the parent refreshes. A negative
	/// remainExpireTime marks the stage as ended immediately.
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
		// When remaintime started no larger than remainExpireTime it is already below zero here,
		// so this loop is skipped.
		while(remaintime >= 0)
		{
			endTime2.text = _endTimeTip.Replace ("#",TimeSystem.ConvertToTime(remaintime));
			remaintime -= 1;	//每次间隔1秒，故倒计时每次减1秒
			yield return new WaitForSeconds(1.0f);	//生成一次倒计时时间
		}
		_parentCtrl.RefreshShouYe ();
	}

	private void OnClickBattle()
	{
		// Goes to the battle scene directly, with no request made first.
		App.Forward(UI_Config.Scenes.KuaFuBeginbattle);
	}

}
