/*
 * Wraps JsonFx so request DTOs become JSON strings and JSON replies become typed response objects,
 * public fields included.
 */
using JsonFx.Json;
using Net.Manage;

/// <summary>
/// JSONユーティリティ
/// 2013.04.23
/// </summary>
public class JsonUtil
{

    public static string GetSerialize<T>(T objectValue)
    {
        return JsonFx.Json.JsonWriter.Serialize(objectValue);
    }

    public static T GetDeserialize<T>(string jsonString)
    {
        return JsonReader.Deserialize<T>(jsonString);
    }
}
