/*
 * Waits logoDurTime seconds after Start, then loads the scene named in NextScene.
 */
using UnityEngine;

public class LogoPanel : MonoBehaviour
{
    //LOGO界面持续时间
    public float logoDurTime;

    //进入正式游戏场景名字
    public string NextScene;

    void Start()
    {
        Invoke("LoadGameScene", logoDurTime);
    }

    void LoadGameScene()
    {
        Application.LoadLevel(NextScene);
    }
}
