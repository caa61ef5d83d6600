/*
 * Plays every child at once and finishes when each child has reported completion. Play calls
 * BeginPlay on all children, so each one starts after its own delay, and m_finishChildAct collects
 * the children that have reported through OnChildActFinishCallBack. Once that set is as large as
 * the child list, Finish runs, which fires this node's own finish callback and clears m_playing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 行为表现并行节点
/// </summary>
public class ActParallel : ActList
{

    #region Field

    /// <summary>
    /// 完成子节点列表
    /// </summary>
    private List<Act> m_finishChildAct = new List<Act>();

    #endregion

    #region Function

    /// <summary>
    /// 开始播放
    /// </summary>
    public override void Play()
    {
        if (m_playing == true)
        {
            Debug.LogError("行为正在播放中");
            return;
        }

        // An empty list is only logged; Play carries on past this check.
        if (m_childAct.Count < 1)
        {
            Debug.LogError("该行为没有子行为节点");
        }

        base.Play();

        // Clearing the finished set lets the same node be replayed after it has finished.
        m_finishChildAct.Clear();

        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null)
            {
                m_childAct[i].BeginPlay();
            }
        }
        
        m_playing = true;
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public override void Stop()
    {
        base.Stop();

        for (int i = 0; i < m_childAct.Count; i++)
        {
            // Only children that have not yet reported are stopped, and each is then marked
            // finished so a later callback from it is ignored; Stop itself never calls Finish.
            if (m_childAct[i] != null && !m_finishChildAct.Contains(m_childAct[i]))
            {
                m_childAct[i].Stop();
                m_finishChildAct.Add(m_childAct[i]);
            }
        }
        m_playing = false;

    }

    /// <summary>
    /// 播放结束
    /// </summary>
    public override void Finish()
    {
        base.Finish();

        m_playing = false;
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public override void Release()
    {
        base.Release();

        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null)
            {
                m_childAct[i].Release();
            }
        }

        m_childAct.Clear();
        m_finishChildAct.Clear();

        m_playing = false;
    }

    /// <summary>
    /// 子节点播放完毕回调
    /// </summary>
    /// <param name="act"></param>
    public override void OnChildActFinishCallBack(Act act)
    {
        base.OnChildActFinishCallBack(act);

        if (act == null)
        {
            return;
        }

        // A child is counted once, and repeat callbacks from it change nothing. Example: with
        // three children, reports from A, B, A, C give counts 1, 2, 2, 3, and the third distinct
        // report triggers Finish.
        if (!m_finishChildAct.Contains(act))
        {
            m_finishChildAct.Add(act);

            if (IsAllFinish())
            {
                Finish();
            }
        }
    }

    /// <summary>
    /// 子节点是否全部都完成
    /// </summary>
    /// <returns></returns>
    private bool IsAllFinish()
    {
        return m_finishChildAct.Count >= m_childAct.Count;
    }

    #endregion
}
