/*
 * Gives each derived MonoBehaviour type one static instance, found on first use. The first read of
 * Instance searches the scene for a component of that type and, if none exists, creates a new
 * GameObject carrying one.
 */
using UnityEngine;

/// <summary>
/// 自定义单例基类,想使用单例模式注意:
/// 1.保证场景中有的对象具有该单例脚本;
/// 2.在代码中不能直接存在构造函数new出来的对象;
/// </summary>
public class Singleton<T> : UnityEngine.MonoBehaviour where T : class, new()
{
    //保存instance
    private static T mInstance;

    /// <summary>
    /// 初始化instance的属性
    /// </summary>
    /// <value>The instance.</value>
    public static T Instance
    {
        get
        {
            // The search runs only while the stored reference is null; the setter can replace or
            // clear it.
            if (mInstance == null)
            {
                //根据Unity中类型获取场景中对象
                mInstance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
                //如果为空
                if (mInstance == null)
                {
                    //创建游戏对象
                    mInstance = new UnityEngine.GameObject("Singleton of " + typeof(T).ToString(), new System.Type[]
					{
						typeof(T)
					}).GetComponent<T>();
                }
            }
            return mInstance;
        }
        set
        {
            mInstance = value;
        }
    }
}
