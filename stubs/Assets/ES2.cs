// Stand-in for the Easy Save 2 asset (global class ES2): real saving of tagged values.
// "<file>?tag=<tag>" addresses one value in a JSON file under Application.persistentDataPath;
// each Save rewrites the file, so values survive the program's end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
    public static bool Exists(string path)
    {
        string tag;
        string file = FilePath(path, out tag);
        if (!File.Exists(file)) return false;
        return tag == null || ReadFile(file).ContainsKey(tag);
    }

    /// <summary>
    /// Values are stored as JSON through System.Text.Json with default options, unlike Easy Save 2,
    /// which writes its own binary format, so files saved by Easy Save 2 cannot be read here;
    /// default options skip public fields, so types that keep their data in fields, such as
    /// Vector3, do not round-trip.
    /// </summary>
    public static void Save<T>(T data, string path)
    {
        string tag;
        string file = FilePath(path, out tag);
        JsonObject values = File.Exists(file) ? ReadFile(file) : new JsonObject();
        values[tag ?? ""] = JsonSerializer.SerializeToNode(data);
        WriteFile(file, values);
    }

    public static T Load<T>(string path)
    {
        return ReadValue(path).Deserialize<T>();
    }

    public static List<T> LoadList<T>(string path)
    {
        return ReadValue(path).Deserialize<List<T>>();
    }

    public static void Delete(string path)
    {
        string tag;
        string file = FilePath(path, out tag);
        if (!File.Exists(file)) return;
        if (tag == null)
        {
            File.Delete(file);
            return;
        }
        JsonObject values = ReadFile(file);
        if (values.Remove(tag)) WriteFile(file, values);
    }

    // The file's full path; tag is null for a bare file name.
    internal static string FilePath(string path, out string tag)
    {
        tag = null;
        string name = path;
        int q = path.IndexOf('?');
        if (q >= 0)
        {
            name = path.Substring(0, q);
            foreach (string part in path.Substring(q + 1).Split('&'))
            {
                if (part.StartsWith("tag=", StringComparison.Ordinal)) tag = part.Substring(4);
            }
        }
        return Path.Combine(Application.persistentDataPath, name);
    }

    static JsonNode ReadValue(string path)
    {
        string tag;
        string file = FilePath(path, out tag);
        if (!File.Exists(file)) throw new FileNotFoundException("ES2: no file " + file);
        JsonObject values = ReadFile(file);
        JsonNode node;
        if (!values.TryGetPropertyValue(tag ?? "", out node)) throw new KeyNotFoundException("ES2: no tag '" + tag + "' in " + file);
        return node;
    }

    static JsonObject ReadFile(string file)
    {
        string text = File.ReadAllText(file);
        if (text.Trim().Length == 0) return new JsonObject();
        return JsonNode.Parse(text).AsObject();
    }

    static void WriteFile(string file, JsonObject values)
    {
        string dir = Path.GetDirectoryName(file);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllText(file, values.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }
}
