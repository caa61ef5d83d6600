/// <summary>
/// 广告面板数据
/// </summary>
public class AdsPanelData
{
    public ETipType tipType;
    public EGameType gameType;
    public string appleId;
    public string url;
    public string imageName;

    /// <summary>
    /// Stores the five arguments unchanged in the fields of the same names; nothing is checked, so
    /// nulls are kept as given.
    /// </summary>
    public AdsPanelData(ETipType _tipType, EGameType _gameType, string _appleId, string _url, string _imageName)
    {
        tipType = _tipType;
        gameType = _gameType;
        appleId = _appleId;
        url = _url;
        imageName = _imageName;
    }
}
