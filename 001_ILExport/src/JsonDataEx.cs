using LitJson;

public static class JsonDataEx
{
    /// <summary>
    /// Like Dictionary.TryGetValue: false, with value null, when json is no object or has no such
    /// key.
    /// </summary>
    public static bool TryGet(this JsonData json, string key, out JsonData value)
    {
        if (json != null && json.IsObject && json.ContainsKey(key))
        {
            value = json[key];
            return true;
        }
        value = null;
        return false;
    }
}
