using UnityEngine;

/// <summary>
/// The KuaFu event's home: shows under its anchor the panel of the stage that the server names.
/// </summary>
public class KuaFu_ShouYeCtrl : MonoBehaviour
{
    public static bool IsNeedShowJingPaiFrame;

    public Transform anchor;

    void Start()
    {
        RefreshShouYe();
    }

    /// <summary>
    /// The new panel takes the place of the last one.
    /// </summary>
    public void RefreshShouYe()
    {
        DataHelper.GetInstance().RequestCommon(CommonReqType.RequestKuaFuShouYe, false, string.Empty, (m, s, rst) =>
        {
            Common.ClearAllOldContents(anchor);
            switch (rst["stage"].ToString())
            {
                case "TiaoZheng":
                    KuaFu_SYTiaoZhengCtrl.Show(this, rst, anchor);
                    break;
                case "JingPai":
                    KuaFu_SYJingPaiCtrl.Show(this, rst, anchor);
                    break;
                case "WaitingFight_Player":
                    KuaFu_SYWaitingFight_PlayerCtrl.Show(this, rst, anchor);
                    break;
                case "WaitingFight_Viewer":
                    KuaFu_SYWaitingFight_ViewerCtrl.Show(this, rst, anchor);
                    break;
                case "JueSai_Player":
                    KuaFu_SYJueSai_PlayerCtrl.Show(this, rst, anchor);
                    break;
                case "JueSai_Viewer":
                    KuaFu_SYJueSai_ViewerCtrl.Show(this, rst, anchor);
                    break;
                case "MingRenTang":
                    KuaFu_SYMingRenTangCtrl.Show(this, rst, anchor);
                    break;
            }
        });
    }
}
