/*
 * Text keys whose values are their own names, and _ which turns a key into the game's text.
 * Screens pass a key such as NoEquip to _, and _ looks it up in the strings.json table from
 * DataService on every call. Because each constant equals its name, a key missing from the table
 * still prints as readable text. FenJieTip groups three numbered keys so a screen can pick one by
 * index.
 */
using System.Collections.Generic;

/// <summary>
/// Text keys, and the text of a key in the game's language from Resources/strings.json.
/// </summary>
public class Strings
{
    public const string EquipStore = "EquipStore";
    public const string ChangeEquipTip = "ChangeEquipTip";
    public const string EquipALl = "EquipALl";
    public const string EquipUsed = "EquipUsed";
    public const string EquipNotUsed = "EquipNotUsed";
    public const string EquipStatus = "EquipStatus";
    public const string EquipInfo = "EquipInfo";
    public const string NoEquip = "NoEquip";
    public const string CostLabel = "CostLabel";
    public const string HuoDe = "HuoDe";
    public const string RongLian = "RongLian";
    public const string OneKeyChooseAll = "OneKeyChooseAll";
    public const string OneKeyCancelAll = "OneKeyCancelAll";
    public const string TouruRonglu = "TouruRonglu";
    /// <summary>
    /// Indexed 0 to 2; any other index throws IndexOutOfRangeException.
    /// </summary>
    public static readonly string[] FenJieTip = { "FenJieTip0", "FenJieTip1", "FenJieTip2" };
    public const string PleaseChooseEquip = "PleaseChooseEquip";
    public const string HasHighEquip = "HasHighEquip";
    public const string SureToMelt = "SureToMelt";
    public const string GetAwards = "GetAwards";
    public const string TaskListHangUp = "TaskListHangUp";
    public const string HelpTitle = "HelpTitle";
    public const string GroupTiaoZheng = "GroupTiaoZheng";
    public const string CheckJingPaiDesc = "CheckJingPaiDesc";
    public const string KF_JingPaiDesc = "KF_JingPaiDesc";
    public const string JingPai = "JingPai";
    public const string EndTime = "EndTime";
    public const string TimeToNextExpired = "TimeToNextExpired";
    public const string HasEnd = "HasEnd";
    public const string CostForJingPai = "CostForJingPai";
    public const string JingPairank = "JingPairank";
    public const string fight = "fight";
    public const string CheckSaiKuang = "CheckSaiKuang";
    public const string CheckFenzu = "CheckFenzu";
    public const string Champion = "Champion";
    public const string MingRenTang = "MingRenTang";
    public const string KF_MRTdesc = "KF_MRTdesc";

    /// <summary>
    /// A key missing from the table shows as the key itself.
    /// </summary>
    public static string _(string key)
    {
        // The table is fetched again on every call. If the data is not a dictionary, table is null
        // and the lookup throws.
        Dictionary<string, object> table = DataService.GetData("strings.json") as Dictionary<string, object>;
        object text;
        // The value's ToString is used, so non-string entries print as well.
        return table.TryGetValue(key, out text) ? text.ToString() : key;
    }
}
