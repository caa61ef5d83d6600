/*
 * Serializable holder for one question with a single right option and a single wrong option, set
 * by its constructor.
 */
using UnityEngine;
[System.Serializable]
public class SingleLevelData
{
    public int id;
    public string question;

    public string rightOptions;
    public string wrongOptions;

    public SingleLevelData(int _id, string _q, string _right, string _wrong)
    {
        id = _id;
        question = _q;

        rightOptions = _right;
        wrongOptions = _wrong;
    }

}
