/*
 * Working copy of one question row for a normal-mode level, with its right and wrong options held
 * as lists. Each GetSingleLevelData call draws and removes one random right option and one random
 * wrong option, so options do not repeat while both lists last. When either list runs dry, both
 * are refilled from a fresh GameCtrl copy of the row and the draw is retried.
 */
using System.Collections.Generic;
using UnityEngine;
public class MultipleLevelData
{
    public int id;
    public string question;

    public List<string> rightOptionsList;
    public List<string> wrongOptionsList;


    public MultipleLevelData(int _id, string _q,string[] rightOptionsArray,string[] wrongOptionsArray)
    {
        id = _id;
        question = _q;

        // The lists copy the arrays, so removing items here leaves the LevelData asset untouched.
        rightOptionsList = new List<string>(rightOptionsArray);
        wrongOptionsList = new List<string>(wrongOptionsArray);
    }


    /// <summary>
    /// 获取一条单个关卡信息
    /// </summary>
    /// <returns></returns>
    public SingleLevelData GetSingleLevelData()
    {
        SingleLevelData sld = null;
        string rightOption = GetRanomRightOptions();
        string wrongOption = GetRandomWrongOptions();

        sld = new SingleLevelData(id, question, rightOption, wrongOption);

        // An empty result means a list was already exhausted. With 3 right and 5 wrong options,
        // the fourth call finds no right option and triggers the refill.
        if (string.IsNullOrEmpty(rightOption) || string.IsNullOrEmpty(wrongOption))
        {
            MultipleLevelData mld = Singleton<GameCtrl>.Instance.GetMultipleLevelData( id);
            rightOptionsList = mld.rightOptionsList;
            wrongOptionsList = mld.wrongOptionsList;
            sld = GetSingleLevelData();
        }

        return sld;
    }

    /// <summary>
    /// 随机获取一个正确选项
    /// </summary>
    /// <returns></returns>
    public string GetRanomRightOptions()
    {
        string rightOption = string.Empty;
        if (rightOptionsList.Count > 0)
        {
            // Random.Range with int arguments excludes the upper bound, so the index always lies
            // inside the list.
            int rInt = Random.Range(0, rightOptionsList.Count);
            rightOption = rightOptionsList[rInt];

            rightOptionsList.RemoveAt(rInt);
        }
        return rightOption;
    }

    /// <summary>
    /// 随机获得一个错误选项
    /// </summary>
    /// <returns></returns>
    public string GetRandomWrongOptions()
    {
        string wrongOption = string.Empty;
        if (wrongOptionsList.Count > 0)
        {
            int rInt = Random.Range(0, wrongOptionsList.Count);
            wrongOption = wrongOptionsList[rInt];
            wrongOptionsList.RemoveAt(rInt);
        }
        return wrongOption;
    }


}
