using UnityEngine;

/// <summary>
/// The controller of the ShiLi line-up editor's scene (its screen is not part of this code).
/// </summary>
public class ShiLiCardGroupEditCtrl : MonoBehaviour
{
    public static ShiLiCardGroupEditCtrl inst;

    public bool isYuanjunView;
    public int curGroupNum;

    void Awake()
    {
        inst = this;
    }
}
