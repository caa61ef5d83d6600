/*
 * Builds three pool controllers, for models, effects and UI, under a scene object named
 * PoolManager, and tears them down on Release.
 */
using UnityEngine;

public class PoolManager : Singleton<PoolManager>
{
    /// <summary>
    /// Default capacity that every GameObjectPool starts with.
    /// </summary>
    public const int GameObjectPoolSize = 10;

    /// <summary>
    /// 缓存池管理节点
    /// </summary>
    private Transform m_root;

    /// <summary>
    /// 管理model缓存池
    /// </summary>
    public GameObjectPoolCtrl ModelControler = null;

    /// <summary>
    /// 管理Effect缓存池
    /// </summary>
    public GameObjectPoolCtrl EffectControler = null;

    /// <summary>
    /// 管理UI缓存池
    /// </summary>
    public GameObjectPoolCtrl UIControler = null;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        GameObject buf = GameObject.Find("PoolManager");
        // Without that scene object, Init logs an error and returns, leaving all three controllers
        // null.
        if (buf == null)
        {
            Debug.LogError("没有找到对象池GameObject");
            return;
        }

        m_root = buf.transform;

        // Each controller is created only when it is missing, so calling Init again keeps the
        // existing pools.
        if (ModelControler == null)
        {
            ModelControler = new GameObjectPoolCtrl("Model", m_root);
        }

        if (EffectControler == null)
        {
            EffectControler = new GameObjectPoolCtrl("Effect", m_root);
        }

        if (UIControler == null)
        {
            UIControler = new GameObjectPoolCtrl("UI", m_root);
        }
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    public void Release()
    {
        if (ModelControler != null)
        {
            ModelControler.Destroy();
            // Setting each controller to null after Destroy lets a later Init create fresh ones.
            ModelControler = null;
        }

        if (EffectControler != null)
        {
            EffectControler.Destroy();
            EffectControler = null;
        }

        if (UIControler != null)
        {
            UIControler.Destroy();
            UIControler = null;
        }
    }
}
