using System.Collections.Generic;
using UnityEngine;

public delegate void CallBackInt(int value);
public delegate void CallBackIntAndDesc(IdAndDescItemData data);
public delegate void CallBackGameObject(GameObject go);
public delegate void CallBackDic(Dictionary<string, object> dic);
public delegate void CallBackRequest(ushort moduleType, ushort sequence, Dictionary<string, object> rst);

/// <summary>
/// An id with its text, as a choose row shows it.
/// </summary>
public class IdAndDescItemData
{
    public int id;
    public string desc;

    public IdAndDescItemData(int id, string desc)
    {
        this.id = id;
        this.desc = desc;
    }
}
