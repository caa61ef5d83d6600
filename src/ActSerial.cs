/*
 * Plays children one after another in list order and finishes after the last one. m_curIndex
 * points at the child that is playing; each child's finish callback advances it and starts the
 * next child, and once it reaches the list size Finish fires.
 */
using UnityEngine;

/// <summary>
/// 行为表现串行节点
/// </summary>
public class ActSerial : ActList
{

    #region Field

    /// <summary>
    /// 当前播放的子节点下标
    /// </summary>
    private int m_curIndex = 0;

    #endregion

    #region Function

    /// <summary>
    /// 开始播放
    /// </summary>
    public override void Play()
    {
        if (m_playing == true)
        {
            return;
        }

        // Resetting the index before starting makes a replay begin from the first child.
        m_curIndex = 0;

        base.Play();

        m_playing = true;

        PlayNextAct();
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public override void Stop()
    {
        base.Stop();

        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (i >= m_curIndex && m_childAct[i] != null)
            {
                m_childAct[i].Stop();
            }
        }

        // Moving the index past the end means any later child callback starts no further child.
        m_curIndex = m_childAct.Count;

        m_playing = false;
    }

    /// <summary>
    /// 行为结束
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

        m_playing = false;

        for (int i = 0; i < m_childAct.Count; i++)
        {
            if (m_childAct[i] != null)
            {
                m_childAct[i].Release();
            }
        }
        m_childAct.Clear();
    }

    /// <summary>
    /// 子节点播放完毕回调
    /// </summary>
    /// <param name="act"></param>
    public override void OnChildActFinishCallBack(Act act)
    {
        base.OnChildActFinishCallBack(act);

        // The index advances on any child callback, without checking which child sent it. Example:
        // with three children, the third callback moves the index to 3, so nothing more is started
        // and Finish runs.
        m_curIndex++;
        PlayNextAct();
    }

    /// <summary>
    /// 播放下一个行为节点
    /// </summary>
    void PlayNextAct()
    {
        if (m_curIndex < m_childAct.Count && m_childAct[m_curIndex] != null)
        {
            m_childAct[m_curIndex].BeginPlay();
        }

        if (IsAllFinish())
        {
            Finish();
        }
    }

    /// <summary>
    /// 判断该行为是否完成
    /// </summary>
    /// <returns></returns>
    private bool IsAllFinish()
    {
        return m_curIndex >= m_childAct.Count;
    }

    #endregion
}
