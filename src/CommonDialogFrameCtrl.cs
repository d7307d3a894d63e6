/*
 * Builds a dialog frame prefab and puts one content prefab at the origin, at unit scale, under its
 * contentAnchor. A mask click closes it only when canClickMaskClose is set, and closing destroys
 * the frame together with its content.
 */
using UnityEngine;

/// <summary>
/// A dialog frame holding one prefab under its content anchor.
/// </summary>
public class CommonDialogFrameCtrl : MonoBehaviour
{
    public Transform contentAnchor;
    public bool canClickMaskClose = true;

    public static CommonDialogFrameCtrl ShowFrameWithoutCommonBg(string contentPath)
    {
        GameObject frame = Instantiate(Resources.Load("ScenePrefabs/Common/CommonDialogFrame")) as GameObject;
        CommonDialogFrameCtrl ctrl = frame.GetComponent<CommonDialogFrameCtrl>();
        GameObject content = Instantiate(Resources.Load(contentPath)) as GameObject;
        Transform tr = content.transform;
        tr.parent = ctrl.contentAnchor;
        tr.localPosition = Vector3.zero;
        tr.localScale = Vector3.one;
        return ctrl;
    }

    void OnClickMask()
    {
        if (canClickMaskClose)
        {
            OnClickClose();
        }
    }

    public void OnClickClose()
    {
        Destroy(gameObject);
    }
}
