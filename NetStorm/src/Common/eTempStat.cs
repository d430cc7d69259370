namespace NetStorm.Common
{
    /// <summary>
    /// The temperature statistic that censors precipitation; the values are the ones saved under
    /// "tempparam".
    /// </summary>
    public enum eTempStat
    {
        eMean = 0,
        eMax = 1,
        eMin = 2
    }
}
