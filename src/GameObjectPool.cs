/*
 * Keeps deactivated clones for reuse under one name, parented to a root node that is created on
 * first use. Recycle stores an object until Size objects are held and destroys any object beyond
 * that. Get hands back the oldest stored object, activated, or null when the pool is empty.
 * Release destroys the stored objects and the root node.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对象池类
/// </summary>
public class GameObjectPool
{
    /// <summary>
    /// 对象池管理类
    /// </summary>
    private GameObjectPoolCtrl m_poolCtrl;

    /// <summary>
    /// 对象缓存池的名字
    /// </summary>
    private string m_name;
    /// <summary>
    /// 获取缓存池的名字
    /// </summary>
    public string Name
    {
        get { return m_name; }
    }

    /// <summary>
    /// 获取对象池的大小
    /// </summary>
    public int Size
    {
        set { m_size = value; }
        get { return m_size; }
    }

    /// <summary>
    /// Every pool starts with the shared default capacity from PoolManager; Size can change it for
    /// a single pool.
    /// </summary>
    private int m_size = PoolManager.GameObjectPoolSize;

    private Transform m_root;

    private Transform m_rootParent;

    private Transform Root
    {
        get
        {
            // The node is created on first use under the parent passed to the constructor, and it
            // is named after the pool.
            if (null == m_root)
            {
                m_root = new GameObject().GetComponent<Transform>();
                m_root.SetParent(m_rootParent);
                m_root.localPosition = Vector3.zero;
                m_root.name = m_name;
            }
            return m_root;
        }
        set { m_root = value; }
    }

    private List<GameObject> m_GameObjectList = new List<GameObject>();

    public GameObjectPool(string name, GameObjectPoolCtrl ctrl, Transform parent)
    {
        if (string.IsNullOrEmpty(name))
        {
            // An empty name leaves the name, controller and parent unset.
            return;
        }
        m_name = name;

        m_poolCtrl = ctrl;

        m_rootParent = parent;
    }

    /// <summary>
    /// 释放并不是把缓存池里面预设体给释放了，而是预设的一个克隆物
    /// </summary>
    /// <param name="gameObject"></param>
    public void Recycle(GameObject gameObject)
    {
        if (null == gameObject)
        {
            return;
        }

        // Example: with Size 10 and ten objects already stored, the eleventh recycled object is
        // destroyed instead of stored.
        if (m_GameObjectList.Count >= Size)
        {
            GameObject.Destroy(gameObject);
            return;
        }

        gameObject.SetActive(false);
        // Passing false keeps the object's local position, rotation and scale relative to the new
        // parent.
        gameObject.transform.SetParent(Root, false);
        m_GameObjectList.Add(gameObject);
    }

    public GameObject Get()
    {
        if (m_GameObjectList.Count > 0)
        {
            GameObject go = m_GameObjectList[0];
            m_GameObjectList.RemoveAt(0);
            // A stored object destroyed elsewhere compares equal to null under Unity's equality,
            // so it is returned as is without being activated.
            if (null != go)
            {
                go.SetActive(true);
            }
            return go;
        }
        return null;
    }

    /// <summary>
    /// 清空缓存池
    /// </summary>
    public void Release()
    {
        if (m_GameObjectList != null)
        {
            int count = m_GameObjectList.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject.Destroy(m_GameObjectList[i]);
            }
            m_GameObjectList.Clear();
            if (null != Root)
            {
                if (null != Root.gameObject)
                {
                    GameObject.Destroy(Root.gameObject);
                }
                Root = null;
            }
        }
    }
}
