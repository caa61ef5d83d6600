using UnityEngine;

/// <summary>
/// 游戏列表项
/// </summary>
public class SelviLinGameItem : MonoBehaviour
{
}
