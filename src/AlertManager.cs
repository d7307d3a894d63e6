/*
 * Both static entry points build their prefab through show, which sets the label text. ShowMini
 * then starts a two-second coroutine that destroys the tip. ShowModal keeps the callback, which
 * runs only if OK is clicked.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A short tip that goes by itself, or a dialog whose OK runs its callback and whose cancel
/// closes it.
/// </summary>
public class AlertManager : MonoBehaviour
{
    public UILabel textLabel;
    private Action _onOk;

    public static void ShowMini(string text)
    {
        AlertManager ctrl = show("ScenePrefabs/Common/AlertMini", text);
        ctrl.StartCoroutine(ctrl.closeLater());
    }

    public static AlertManager ShowModal(string text, Action onOk)
    {
        AlertManager ctrl = show("ScenePrefabs/Common/AlertModal", text);
        ctrl._onOk = onOk;
        return ctrl;
    }

    static AlertManager show(string path, string text)
    {
        GameObject go = Instantiate(Resources.Load(path)) as GameObject;
        AlertManager ctrl = go.GetComponent<AlertManager>();
        ctrl.textLabel.text = text;
        return ctrl;
    }

    IEnumerator closeLater()
    {
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }

    void OnClickOk()
    {
        // Unity's Destroy takes effect at the end of the frame, so the callback still runs after
        // this line. A null callback only closes the dialog.
        Destroy(gameObject);
        if (_onOk != null)
        {
            _onOk();
        }
    }

    void OnClickCancel()
    {
        Destroy(gameObject);
    }
}
