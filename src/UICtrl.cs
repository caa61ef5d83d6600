using UnityEngine;

/// <summary>
/// UI管理类
/// </summary>
public class UICtrl : Singleton<UICtrl>
{
    /// <summary>
    /// 主菜单UI
    /// </summary>
    public MainUI mainUI;

    /// <summary>
    /// 选关UI
    /// </summary>
    public LevelUI levelUI;

    /// <summary>
    /// 游戏中UI
    /// </summary>
    public PlayUI playUI;

    /// <summary>
    /// 结算UI
    /// </summary>
    public ResultUI resultUI;

    /// <summary>
    /// 公共UI
    /// </summary>
    public PublicButtonUI publicButtonUI;

    /// <summary>
    /// 数字图片
    /// </summary>
    public Sprite[] numberSprite;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        mainUI.Show();
    }

    /// <summary>
    /// 获取图片
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public Sprite GetNumberSprite(int num)
    {
        if (num < numberSprite.Length)
        {
            return numberSprite[num];
        }
        return null;
    }
}
