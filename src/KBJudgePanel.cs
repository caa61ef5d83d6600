/*
 * Blocking notice shown when the install check fails. Start sets the fixed tip and wires OK to
 * open the game's page through HYKBManager and then quit the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class KBJudgePanel : MonoBehaviour
{
    private string tipStr = "该游戏仅授权好游快爆APP独家发布，请前往好游快爆下载安装正版游戏";
    private string kbUrl = "https://www.3839.com/";
    public Transform uiRoot;
    public Button okBtn;
    public Text tipText;

    // Start is called before the first frame update
    void Start()
    {
        tipText.text = tipStr;
        okBtn.onClick.AddListener(()=> {
            //目前适配主玩法1.0.0去下载快爆
            Singleton<HYKBManager>.Instance.OpenOnHYKBApp(Singleton<HYKBManager>.Instance.GetHYKBGameId(Singleton<Main>.Instance.gameType));
            Application.Quit(); //闪退
        });
    }



    public void Show()
    {
        uiRoot.gameObject.SetActive(true);
    }

}
