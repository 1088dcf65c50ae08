using UnityEngine;

/// <summary>
/// システム汎用メソッド群
/// </summary>
public class UtilSystem
{
    /// <summary>
    /// 指定速度で目標に届く発射角(度、低い方)。届かない場合は45度
    /// </summary>
    public static float CalcPitch(Vector3 from, Vector3 to, Vector3 gravity, float speed)
    {
        Vector3 diff = to - from;
        float height = diff.y;
        diff.y = 0;
        float distance = diff.magnitude;
        float g = gravity.magnitude;
        float v2 = speed * speed;
        float root = v2 * v2 - g * (g * distance * distance + 2 * height * v2);
        if (root < 0 || distance <= 0)
        {
            return 45.0f;
        }
        return Mathf.Atan((v2 - Mathf.Sqrt(root)) / (g * distance)) * Mathf.Rad2Deg;
    }
}
