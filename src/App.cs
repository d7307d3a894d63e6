using System.Collections.Generic;
using DashFire;
using UnityEngine;
using ZENDADOR.GameLogic;

/// <summary>
/// The class the host starts first: it loads the player's data from the server.
/// </summary>
public class App : MonoBehaviour
{
    void Start()
    {
        DataHelper.GetInstance().RequestCommon(CommonReqType.RequestRoleInfo, false, string.Empty, (m, s, rst) =>
        {
            RoleData.Own().Init(rst["role"] as Dictionary<string, object>);
            // Equips first: the line-ups look their equips up among the owned ones.
            EquipSystem.GetInstance().InitOwnEquips(rst["equips"] as List<object>);
            ShiLiCardSystem.inst.Init(rst["shili"] as List<object>);
        });
    }

    public static void Forward(UI_Config.Scenes scene)
    {
        SceneManager.GetInstance().CurSceneCmd = scene;
        Application.LoadLevel(scene.ToString());
    }
}
