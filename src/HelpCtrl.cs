using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A help dialog showing the text of one help id from Resources/help.json.
/// </summary>
public class HelpCtrl : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel contentLabel;

    /// <summary>
    /// An empty title shows the default help title.
    /// </summary>
    public static HelpCtrl GetInstance(bool canClickMaskClose, string title, int helpId)
    {
        CommonDialogFrameCtrl frame = CommonDialogFrameCtrl.ShowFrameWithoutCommonBg("ScenePrefabs/Common/Help");
        frame.canClickMaskClose = canClickMaskClose;
        HelpCtrl ctrl = frame.GetComponentInChildren<HelpCtrl>();
        ctrl.titleLabel.text = string.IsNullOrEmpty(title) ? Strings._(Strings.HelpTitle) : title;
        ctrl.contentLabel.text = (DataService.GetData("help.json") as Dictionary<string, object>)[helpId.ToString()].ToString();
        return ctrl;
    }
}
