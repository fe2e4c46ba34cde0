// Stand-in for the cloud-save service (can't be had here): keeps the ints stored under an index
// in a file ($CLOUDSAVE_PATH, else cloudsave.json in the working directory), so a restore finds
// what an earlier run stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class CloudSave
{
    private static string path;

    public static string FilePath
    {
        get { return path ?? (path = Environment.GetEnvironmentVariable("CLOUDSAVE_PATH") ?? "cloudsave.json"); }
        set { path = value; }
    }

    private static Dictionary<int, int> Read()
    {
        return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<int, int>>(File.ReadAllText(FilePath)) : new Dictionary<int, int>();
    }

    public static void Store(int index, int value)
    {
        var data = Read();
        data[index] = value;
        File.WriteAllText(FilePath, JsonSerializer.Serialize(data));
    }

    /// <summary>The value stored under index, or fallback when none is.</summary>
    public static int Load(int index, int fallback)
    {
        int v;
        return Read().TryGetValue(index, out v) ? v : fallback;
    }
}
