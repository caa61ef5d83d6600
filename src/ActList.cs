/*
 * Holds an ordered list of child Act nodes that a subclass plays as a group, and routes each
 * child's completion back to the list. Adding a child installs this list's
 * OnChildActFinishCallBack as that child's finish callback, so subclasses react to completions by
 * overriding it; the base handler does nothing. Adding and removing are refused while m_playing is
 * true, and subclasses set that flag during playback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 行为表现列表节点
/// </summary>
public class ActList : Act
{

    #region Field

    /// <summary>
    /// 是否正在播放
    /// true 正在播放
    /// false 没有播放
    /// </summary>
    public bool m_playing = false;

    /// <summary>
    /// 子行为节点列表
    /// </summary>
    public List<Act> m_childAct = new List<Act>();

    #endregion

    #region Function

    /// <summary>
    /// 新增子行为节点
    /// </summary>
    /// <param name="act"></param>
    public void AddChildAct(Act act)
    {
        if (act == null)
        {
            Debug.LogError("行为节点为空");
            return;
        }

        if (m_playing == true)
        {
            Debug.LogError("行为正在播放中，不能新增子节点");
            return;
        }

        // Duplicates are skipped. SetFinishCallBack replaces the child's single callback, so a
        // child added to a second list reports only to the last list that added it.
        if (!m_childAct.Contains(act))
        {
            act.SetFinishCallBack(OnChildActFinishCallBack);
            m_childAct.Add(act);
            Debug.Log("新增行为节点");
        }
    }

    /// <summary>
    /// 新增行为节点列表
    /// </summary>
    /// <param name="actList"></param>
    public void AddChildAct(List<Act> actList)
    {
        if (actList == null)
        {
            Debug.LogError("行为节点列表为空");
            return;
        }

        if (m_playing == true)
        {
            Debug.LogError("行为正在播放中，不能新增子节点列表");
            return;
        }

        // Each element goes through the single-item overload, so null entries are logged and
        // skipped and duplicates are skipped without stopping the loop.
        for (int i = 0; i < actList.Count; i++)
        {
            AddChildAct(actList[i]);
        }
    }

    /// <summary>
    /// 移除子节点
    /// </summary>
    /// <param name="act"></param>
    public void RemoveChildAct(Act act)
    {
        if (act == null)
        {
            Debug.LogError("要移除的子节点为null");
            return;
        }

        if (m_playing == true)
        {
            Debug.LogError("行为正在播放，不能移除子节点");
            return;
        }

        if (m_childAct.Contains(act))
        {
            m_childAct.Remove(act);
        }
    }

    /// <summary>
    /// 移除子节点列表
    /// </summary>
    /// <param name="listAct"></param>
    public void RemoveChildAct(List<Act> listAct)
    {
        if (listAct == null)
        {
            Debug.LogError("行为节点列表为空");
            return;
        }

        if (m_playing == true)
        {
            Debug.LogError("行为正在播放中，不能移除子节点列表");
            return;
        }

        for (int i = 0; i < listAct.Count; i++)
        {
            RemoveChildAct(listAct[i]);
        }
    }

    /// <summary>
    /// 子节点播放完毕回调
    /// </summary>
    /// <param name="act"></param>
    public virtual void OnChildActFinishCallBack(Act act)
    {

    }

    #endregion
}
