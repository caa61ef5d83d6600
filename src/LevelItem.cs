/*
 * Button for one entry in the level list. Init decides whether the level is open and shows either
 * the question text or a locked number; clicking an open item hides the level list and starts that
 * level in normal mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    public Button btn;

    public Text levelText;
    public Image lockImage;

    int curLevelId;

    bool isOpen;
    void Start()
    {
        btn.onClick.AddListener(() =>
        {
            if (!isOpen)
            {
                Debug.Log("还没开启");
                return;
            }
            Singleton<UICtrl>.Instance.levelUI.Hide();
            Singleton<GameCtrl>.Instance.StartLevel(GameType.Normal, curLevelId);
        });
    }

    public void Init(LevelDataData ldd)
    {
        int curMaxLevel = Singleton<GameCtrl>.Instance.maxLevel;
        curLevelId = ldd.Id;

        // Levels up to maxLevel are open. The next level opens only when the best score on
        // maxLevel reaches CLEAR_SCORE: with maxLevel 2, a best of 20 opens Id 3.
        if (ldd.Id <= curMaxLevel)
        {
            //关卡已开启
            isOpen = true;
        }
        else if (ldd.Id == curMaxLevel + 1)
        {
            //判断最高关卡是否得分达到要求，达到的话就可以开启当前关卡
            if (Singleton<GameCtrl>.Instance.GetLevelMaxScore(curMaxLevel) >= UConst.CLEAR_SCORE)
            {
                isOpen = true;
            }
        }
        else
        {
            isOpen = false;
        }



        if (isOpen)
        {

            levelText.text = ldd.Question;
            lockImage.gameObject.SetActive(false);
        }
        else
        {
            // Locked items show Id + 1, so Id 4 displays 5.
            levelText.text = (ldd.Id + 1).ToString();
            lockImage.gameObject.SetActive(true);
        }
    }
}
