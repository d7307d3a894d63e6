using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The equip info screen (not part of this code) raises onNeedReload with an equip it developed
/// and the equips that the development consumed.
/// </summary>
public class EquipInfoCtrl : MonoBehaviour
{
    public static Action<EquipModel, List<EquipModel>> onNeedReload;
}
