/*
 * Builds one hang-up task's panel from a prefab under a parent, named task plus its id, and fills
 * its labels and award icons from the server's task dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hang-up task's details from the server: its name, description and awards.
/// </summary>
public class EquipHangUpDescCtrl : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel descLabel;
    public UIGrid awardGrid;

    public static EquipHangUpDescCtrl Show(Dictionary<string, object> taskInfo, int taskId, Transform parent, int addDepth)
    {
        GameObject go = Instantiate(Resources.Load("ScenePrefabs/Fengdi/EquipHangUpDesc")) as GameObject;
        go.name = "task" + taskId;
        Transform tr = go.transform;
        tr.parent = parent;
        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;
        Common.AddDepthOfChilds(go, addDepth);
        EquipHangUpDescCtrl ctrl = go.GetComponent<EquipHangUpDescCtrl>();
        // taskInfo must hold name, desc and awards; a missing key throws KeyNotFoundException.
        ctrl.nameLabel.text = taskInfo["name"].ToString();
        ctrl.descLabel.text = taskInfo["desc"].ToString();
        foreach (AwardData award in AwardSystem.GetAwardListByTypeIdAndNum(taskInfo["awards"].ToString()))
        {
            // Every icon is placed at the origin with the panel's own depth shift, and Reposition
            // runs after all of them are added so the grid lays them out.
            AwardItemUICtrl.Show(award, ctrl.awardGrid.gameObject, Vector3.zero, addDepth, 1f, false, "Default");
        }
        ctrl.awardGrid.Reposition();
        return ctrl;
    }
}
