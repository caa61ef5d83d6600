/*
 * Update prompt whose buttons run callbacks stored by Show. Start wires the buttons once, and each
 * Show replaces both callbacks, so only the latest pair fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class KBUpdatePanel : MonoBehaviour
{
    public delegate void Callback();

    private string tipStr = "新版本内容已更新，请前往官方授权渠道好游快爆App下载更新！";
    public GameObject uiRoot;

    /// <summary>
    /// Both stay null until Show runs, so clicks before then do nothing.
    /// </summary>
    Callback okCallBack;
    Callback cancelCallBack;

    public Text tipText;
    public Button okBtn;
    public Button cancelBtn;
    // Start is called before the first frame update
    void Start()
    {
        okBtn.onClick.AddListener(()=> {
            if(null != okCallBack)
            {
                okCallBack();
            }
        });

        cancelBtn.onClick.AddListener(()=> {
            if (null != cancelCallBack)
            {
                cancelCallBack();
            }
        });
    }
    
    /// <summary>
    /// force_update 1 hides cancel and 2 shows it; any other value leaves cancel as it was. An
    /// empty tiptxt falls back to the built-in message.
    /// </summary>
    public void Show(CheckUpdateData cud, Callback okCB, Callback cancelCB)
    {
        //是否强制更新应该读取强更数据判断强更速度

        uiRoot.SetActive(true);
        okCallBack = okCB;
        cancelCallBack = cancelCB;

        //"#force_update#-1" : 不强更
        //"#force_update#1" : 强更

        if (cud.result.force_update.Equals("1"))
        {
            cancelBtn.gameObject.SetActive(false);
        }
        else if (cud.result.force_update.Equals("2"))
        {
            cancelBtn.gameObject.SetActive(true);
        }

        if (string.IsNullOrEmpty(cud.result.tiptxt))
        {
            tipText.text = tipStr;
        }
        else
        {
            tipText.text = cud.result.tiptxt;
        }

    }
}
