// Stand-in for the save library (ES3): typed values kept under string keys in one JSON file,
// SaveFile.es3 in Application.persistentDataPath, written on every save and read again at start.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES3
{
    static string loadedFrom;
    static JsonObject values;

    static string FilePath => Path.Combine(Application.persistentDataPath, "SaveFile.es3");

    static JsonObject Values
    {
        get
        {
            if (values == null || loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = File.Exists(loadedFrom) ? JsonNode.Parse(File.ReadAllText(loadedFrom)).AsObject() : new JsonObject();
            }
            return values;
        }
    }

    public static bool KeyExists(string key) => Values.ContainsKey(key);

    /// <summary>Keeps the value with its type and writes the whole file.</summary>
    public static void Save<T>(string key, T value)
    {
        Values[key] = new JsonObject
        {
            ["type"] = typeof(T).FullName,
            ["value"] = JsonSerializer.SerializeToNode(value)
        };
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllText(FilePath, Values.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }

    /// <summary>The saved value, or defaultValue when the key is not saved.</summary>
    public static T Load<T>(string key, T defaultValue)
    {
        if (!Values.TryGetPropertyValue(key, out var entry)) return defaultValue;
        return entry["value"].Deserialize<T>();
    }
}

namespace ES3Types
{
    /// <summary>The save library's namespace of type serialisers, which FacebookPopup imports.</summary>
    class Placeholder { }
}
