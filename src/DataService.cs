using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// The JSON data files under Resources, as Dictionary&lt;string,object&gt;, List&lt;object&gt;,
/// strings, whole numbers (long), other numbers (double) and bools.
/// </summary>
public class DataService
{
    private static readonly Dictionary<string, object> _files = new Dictionary<string, object>();

    /// <summary>
    /// Each file is read once and kept.
    /// </summary>
    public static object GetData(string fileName)
    {
        object data;
        if (!_files.TryGetValue(fileName, out data))
        {
            data = FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", fileName)));
            _files[fileName] = data;
        }
        return data;
    }

    public static object FromJson(string json)
    {
        using (JsonDocument doc = JsonDocument.Parse(json))
        {
            return convert(doc.RootElement);
        }
    }

    static object convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    dic[p.Name] = convert(p.Value);
                }
                return dic;
            case JsonValueKind.Array:
                List<object> list = new List<object>();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(convert(item));
                }
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                long whole;
                return e.TryGetInt64(out whole) ? (object)whole : e.GetDouble();
            case JsonValueKind.True:
            case JsonValueKind.False:
                return e.GetBoolean();
            default:
                return null;
        }
    }
}

/// <summary>
/// Values of the config table Resources/config.json.
/// </summary>
public class ConfigSystem
{
    private static readonly ConfigSystem _inst = new ConfigSystem();

    public static ConfigSystem GetInstance()
    {
        return _inst;
    }

    /// <summary>
    /// Null for a key the table does not hold.
    /// </summary>
    public object GetParamByKey(string key)
    {
        object value;
        (DataService.GetData("config.json") as Dictionary<string, object>).TryGetValue(key, out value);
        return value;
    }
}

public class TimeSystem
{
    /// <summary>
    /// Seconds as HH:mm:ss; 3725 gives "01:02:05".
    /// </summary>
    public static string ConvertToTime(int seconds)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }
}

public class DataDef
{
    /// <summary>
    /// Equip slots of one card.
    /// </summary>
    public const int kMaxEquipCount = 6;
}
