/// <summary>
/// Empty singleton that adds no members beyond what Singleton&lt;AdmobSDK&gt; provides.
/// </summary>
public class AdmobSDK : Singleton<AdmobSDK> { }
