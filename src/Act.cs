using UnityEngine;

/// <summary>
/// 行为表现节点
/// </summary>
public class Act
{

    #region Filed

    /// <summary>
    /// 行为完成回调函数
    /// </summary>
    public delegate void OnFinishCallBack(Act act);

    /// <summary>
    /// 行为完成回调函数
    /// </summary>
    private OnFinishCallBack m_finishCallBack = null;
    
    /// <summary>
    /// 延期播放时间
    /// </summary>
    private float m_delayTime = 0;

    /// <summary>
    /// 是否完成标志
    /// </summary>
    private bool m_finish = false;

    /// <summary>
    /// 资源释放标志
    /// </summary>
    private bool m_release = false;
    /// <summary>
    /// 计时器
    /// </summary>
    private vp_Timer.Handle m_timer = new vp_Timer.Handle();

    #endregion

    #region Function

    /// <summary>
    /// 开始播放
    /// </summary>
    public void BeginPlay()
    {
        vp_Timer.In(m_delayTime, Play, m_timer);
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    public virtual void Play()
    {
        m_finish = false;
        m_release = false;
    }

    /// <summary>
    /// 停止播放
    /// </summary>
    public virtual void Stop()
    {
        if (m_timer != null && m_timer.Active == true)
        {
            m_timer.Cancel();
            m_timer = null;
        }
    }

    /// <summary>
    /// 播放结束
    /// </summary>
    public virtual void Finish()
    {
        if (m_finish == true)
        {
            return;
        }

        m_finish = true;

        if (m_finishCallBack != null)
        {
            m_finishCallBack(this);
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public virtual void Release()
    {
        if (m_release == true)
        {
            return;
        }

        m_release = true;
        m_finishCallBack = null;
        m_timer = null;
        m_delayTime = 0f;
    }

    /// <summary>
    /// 设置行为完成回调
    /// </summary>
    /// <param name="callBack"></param>
    public void SetFinishCallBack(OnFinishCallBack callBack)
    {
        m_finishCallBack = callBack;
    }

    /// <summary>
    /// 设置延期播放时间
    /// </summary>
    /// <param name="delyTime"></param>
    public void SetDely(float delyTime)
    {
        m_delayTime = delyTime;
    }

    #endregion

   
}
