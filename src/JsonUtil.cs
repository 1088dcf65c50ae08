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
        string jsonString = JsonFx.Json.JsonWriter.Serialize(objectValue);

        return jsonString;
    }

    public static T GetDeserialize<T>(string jsonString)
    {

        T objectValue = JsonReader.Deserialize<T>(jsonString);

        return objectValue;
    }
}
