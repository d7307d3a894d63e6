/*
 * Spawns a description popup from a prefab under an anchor and sets its label text; OnClose only
 * hides it, so callers keep the returned instance and call Refresh to reuse it.
 */
using UnityEngine;

public class ShowDescCtr : MonoBehaviour
{
    public UILabel descLabel;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static ShowDescCtr Show(Transform anchor, int addDepth, string content,Vector3 pos)
    {
        GameObject clone = GameObject.Instantiate(Resources.Load("ScenePrefabs/Common/ShowDesc")) as GameObject;

        Transform cloneTransform = clone.transform;
        // Parenting comes first so the scale and position set next are relative to the anchor.
        cloneTransform.parent = anchor;
        cloneTransform.localScale = Vector3.one;
        cloneTransform.localPosition = pos;
        Common.AddDepthOfChilds(clone, addDepth);

        ShowDescCtr ctrl = clone.GetComponent<ShowDescCtr>();
        ctrl.Init(content);
        return ctrl;
    }

    private void Init(string content)
    {
        descLabel.text =content;
    }

    public void Refresh(string content)
    {
        Init(content);
        // Reactivation is needed because OnClose deactivates the popup rather than destroying it.
        gameObject.SetActive(true);
    }

    private void OnClose()
    {
        gameObject.SetActive(false);
    }
}
