using UnityEngine;

/// <summary>
/// The bid's description dialog; its bid button asks the server to bid and hands the new cost and
/// rank to the JingPai panel.
/// </summary>
public class KF_JingPaiDescCtrl : MonoBehaviour
{
    public UILabel descLabel;
    public UILabel btnJingPaiLabel;

    private KuaFu_SYJingPaiCtrl _panel;

    public static KF_JingPaiDescCtrl Show(KuaFu_SYJingPaiCtrl panel)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/KuaFu/KF_JingPaiDesc")) as GameObject;
        KF_JingPaiDescCtrl ctrl = go.GetComponent<KF_JingPaiDescCtrl>();
        ctrl._panel = panel;
        ctrl.descLabel.text = Strings._(Strings.KF_JingPaiDesc);
        ctrl.btnJingPaiLabel.text = Strings._(Strings.JingPai);
        return ctrl;
    }

    void OnClickJingPai()
    {
        DataHelper.GetInstance().RequestCommon(CommonReqType.RequestKuaFuJingPai, false, string.Empty, (m, s, rst) =>
        {
            AwardData cost = AwardSystem.GetAwardListByTypeIdAndNum(rst["hasCost"].ToString())[0];
            _panel.RefreshCostAndRank(cost, rst["currRank"].ToString());
        });
    }

    void OnClickClose()
    {
        Destroy(gameObject);
    }
}
