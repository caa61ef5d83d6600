using UnityEngine;

public class HYKBManagerTrigger : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        //根据不同的平台执行对应的方法
        if (Singleton<Main>.Instance.channelType != EChannelType.AppleStore)
        {
            if (Singleton<Main>.Instance.channelType != EChannelType.GitHub)
            {
                Singleton<HYKBManager>.Instance.Init();
            }
        }
    }

}
