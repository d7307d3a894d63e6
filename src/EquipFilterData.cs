/*
 * Holds one filter's settings: its id, current value, value-to-label map, title and a method name;
 * the filter button shows the title while the value is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipFilterData{
    public int id;
    public int currfilterValue;
    public Dictionary<int, string> filterValueAndDesc;
    public string title;
    public string filterMethodName;

    public EquipFilterData(int id, int currfilterValue, string title, Dictionary<int, string> filterValueAndDesc, string filterMethodName)
    {
        this.id = id;
        this.currfilterValue = currfilterValue;
        this.title = title;
        this.filterValueAndDesc = filterValueAndDesc;
        this.filterMethodName = filterMethodName;
    }
}
