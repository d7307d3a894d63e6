using System.Collections.Generic;
using GameServer;
using UnityEngine;

public enum CommonReqType
{
    RequestRoleInfo,
    RequestFenjieEquip,
    RequestAllEquipHangUpTask,
    RequestEquipHangUpTaskInfo,
    RequestKuaFuShouYe,
    RequestKuaFuCards,
    RequestKuaFuGroup,
    RequestKuaFuJingPai,
}

public class NetLoading
{
    /// <summary>
    /// While set, the awards of an answer are shown to the player before its callback runs.
    /// </summary>
    public static bool needShowAwardsDialog;

    internal static void ShowAwards(string awards)
    {
        AlertManager dialog = AlertManager.ShowModal(Strings._(Strings.GetAwards), null);
        foreach (AwardData award in AwardSystem.GetAwardListByTypeIdAndNum(awards))
        {
            AwardItemUICtrl.Show(award, dialog.gameObject, Vector3.zero, 10, 1f, false, "Default");
        }
    }
}

/// <summary>
/// Sends requests to the game's server and hands its JSON answer, as a dictionary, to the callback.
/// </summary>
public class DataHelper
{
    private static readonly DataHelper _inst = new DataHelper();
    private ushort _sequence;

    public static DataHelper GetInstance()
    {
        return _inst;
    }

    /// <summary>
    /// The answer is null when the server has none for the request.
    /// </summary>
    public void RequestCommon(CommonReqType type, bool isShowLoading, string param, CallBackRequest callBack)
    {
        Dictionary<string, object> rst = DataService.FromJson(Server.Request(type.ToString(), param)) as Dictionary<string, object>;
        if (NetLoading.needShowAwardsDialog && rst != null && rst.ContainsKey("awards"))
        {
            NetLoading.ShowAwards(rst["awards"].ToString());
        }
        _sequence++;
        if (callBack != null)
        {
            callBack((ushort)type, _sequence, rst);
        }
    }
}
