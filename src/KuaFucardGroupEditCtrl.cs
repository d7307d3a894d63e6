using UnityEngine;

/// <summary>
/// The controller of the KuaFu line-up editor's scene (its screen is not part of this code).
/// </summary>
public class KuaFucardGroupEditCtrl : MonoBehaviour
{
    public static KuaFucardGroupEditCtrl inst;

    public int curGroupNum;

    void Awake()
    {
        inst = this;
    }
}
