// Stand-in for MiniJSON (the JSON script the game imported): objects as Hashtable, arrays as
// ArrayList, numbers as double, through System.Text.Json.
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
    public static string jsonEncode(object json)
    {
        return JsonSerializer.Serialize(json);
    }

    public static object jsonDecode(string json)
    {
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(json)) return convert(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = convert(p.Value);
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in e.EnumerateArray()) list.Add(convert(item));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number: return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
        }
        return null;
    }
}

// Stand-in for the Union SDK's JSON object.
public class SFJSONObject
{
    Hashtable values;

    public SFJSONObject(string json)
    {
        values = MiniJSON.jsonDecode(json) as Hashtable ?? new Hashtable();
    }

    public object get(string key)
    {
        return values[key];
    }
}
