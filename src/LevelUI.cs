/*
 * Level-select panel that fills a grid with one LevelItem per row in GameCtrl's LevelData each
 * time it is shown. Items are cloned from a hidden prefab the first time they are needed and
 * reused on later shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelUI : BasePanelUI
{

    [HideInInspector]
    public UIType curUIType = UIType.LevelUI;

    public Text targetText;
    public Transform itemGridTsf;

    public LevelItem levelItemPrefab;

    List<LevelItem> itemList = new List<LevelItem>();
    public override void Show()
    {
        // The template stays inactive; only the clones made in GetLevelItem are activated.
        levelItemPrefab.gameObject.SetActive(false);
        Singleton<UICtrl>.Instance.publicButtonUI.Show(curUIType);
        UpdateUI();
        base.Show();
    }

    public void UpdateUI()
    {
        int count = Singleton<GameCtrl>.Instance.GetLevelCount();
        for (int i = 0; i < count; i++)
        {
            LevelItem li = null;
            // Existing items are reused, and a new one is cloned only when the list is shorter
            // than the level count.
            if (i < itemList.Count)
            {
                li = itemList[i];
            }
            else
            {
                li = GetLevelItem();
            }

            // Rows are fetched by an Id equal to the loop index i.
            li.Init(Singleton<GameCtrl>.Instance.GetLevelDataDataById(i));

            // Moving each item to the end in loop order keeps the grid in level order, even for
            // reused items.
            li.transform.SetAsLastSibling();
        }
    }

    LevelItem GetLevelItem()
    {
        LevelItem lItem = null;

        GameObject gObj = GameObject.Instantiate(levelItemPrefab.gameObject);
        gObj.transform.SetParent(itemGridTsf);
        gObj.transform.localPosition = Vector3.zero;
        gObj.transform.localScale = Vector3.one;
        gObj.SetActive(true);

        lItem = gObj.GetComponent<LevelItem>();
        itemList.Add(lItem);

        return lItem;
    }

}
