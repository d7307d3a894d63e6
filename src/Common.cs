/*
 * Helpers shared by the screens: shifting widget depths, setting a layer over a subtree, clearing
 * children, and the KuaFu group entry request.
 */
using UnityEngine;

public class Common
{
    public static void AddDepthOfChilds(GameObject go, int addDepth)
    {
        // Inactive widgets shift too, so hidden parts keep their order: addDepth 5 on depths 0 and
        // 2 gives 5 and 7.
        foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true))
        {
            widget.depth += addDepth;
        }
    }

    public static void ChangeLayerTo(Transform tr, string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        foreach (Transform child in tr.gameObject.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = layer;
        }
    }

    public static void ClearAllOldContents(Transform tr)
    {
        // Going backwards keeps indices valid, because Destroy can take a child out of the list at
        // once.
        for (int i = tr.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(tr.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Asks the server for the KuaFu groups; enters their scene when the answer's canEnter is 1,
    /// else shows the answer's message.
    /// </summary>
    public static void RequestAndJudgeEnterKFGroup()
    {
        DataHelper.GetInstance().RequestCommon(CommonReqType.RequestKuaFuGroup, false, string.Empty, (m, s, rst) =>
        {
            // Comparing as text matches canEnter whether the answer holds the number 1 or the
            // string "1".
            if (rst["canEnter"].ToString() == "1")
            {
                App.Forward(UI_Config.Scenes.KuaFuGroup);
            }
            else
            {
                AlertManager.ShowMini(rst["msg"].ToString());
            }
        });
    }
}
