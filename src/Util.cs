using UnityEngine;

/// <summary>
/// 工具类
/// </summary>
public class Util
{
    /// <summary>
    /// 随机获取数组中的一个元素
    /// </summary>
    public static T GetRandomValueInArray<T>(T[] array)
    {
        return array[Random.Range(0, array.Length)];
    }
}
