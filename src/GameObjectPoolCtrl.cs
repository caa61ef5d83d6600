/*
 * Owns a set of GameObjectPool instances keyed by name, all parented under a node created for this
 * controller. GetPool creates a pool on the first request for a name and returns that same
 * instance after that. ReleasePool and ReleaseAll empty pools, and Destroy empties every pool and
 * then removes the controller's node.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 对象池管理类
/// </summary>
public class GameObjectPoolCtrl
{
    private string m_name;

    private Transform m_root;

    private Dictionary<string, GameObjectPool> m_poolDic = new Dictionary<string, GameObjectPool>();

    public GameObjectPoolCtrl(string name, Transform parent)
    {
        m_name = name;

        // m_root is still null at this point, so each controller builds its own node under the
        // given parent.
        if (null == m_root)
        {
            m_root = new GameObject().GetComponent<Transform>();
            m_root.SetParent(parent);
            m_root.localPosition = Vector3.zero;
        }
        m_root.name = m_name;
    }

    public void Destroy()
    {
        ReleaseAll();

        if (m_root != null)
        {
            GameObject.DestroyObject(m_root.gameObject);
            m_root = null;
        }
    }

    /// <summary>
    /// 获取对象池，不存在时创建
    /// </summary>
    /// <param name="name"></param>
    public GameObjectPool GetPool(string name)
    {
        // Null or empty names get no pool.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        if (m_poolDic.ContainsKey(name) == true)
        {
            if (m_poolDic[name] != null)
            {
                return m_poolDic[name];
            }
            else
            {
                GameObjectPool pool1 = new GameObjectPool(name, this, m_root);
                m_poolDic.Add(name, pool1);
                m_poolDic[name] = pool1;
                return pool1;
            }
        }
        else
        {
            GameObjectPool pool = new GameObjectPool(name, this, m_root);
            m_poolDic.Add(name, pool);
            return pool;
        }
    }

    /// <summary>
    /// 释放对象池
    /// </summary>
    /// <param name="pool"></param>
    public void ReleasePool(GameObjectPool pool)
    {
        if (pool == null)
        {
            return;
        }

        // Only the pool's contents are released. The pool stays registered, so GetPool under its
        // name returns this same, now empty, instance.
        pool.Release();
    }

    /// <summary>
    /// 释放对象池
    /// </summary>
    public void ReleasePool(string resource)
    {
        if (string.IsNullOrEmpty(resource))
        {
            return;
        }

        if (m_poolDic.ContainsKey(resource))
        {
            if (m_poolDic[resource] == null)
            {
                return;
            }
            m_poolDic[resource].Release();
            // Unregistering means the next GetPool call with this name builds a fresh pool.
            m_poolDic.Remove(resource);
        }
    }

    /// <summary>
    /// 释放对象池
    /// </summary>
    public void ReleaseAll()
    {
        foreach (KeyValuePair<string, GameObjectPool> pair in m_poolDic)
        {
            if (pair.Value != null)
            {
                pair.Value.Release();
            }
        }
        // Clearing after the loop avoids changing the dictionary while it is being enumerated,
        // which would throw.
        m_poolDic.Clear();
    }
}
