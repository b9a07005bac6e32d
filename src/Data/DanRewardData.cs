/*
 * Plain containers: DanRewardData holds a list of DanRewardInfo, and each of those wraps one
 * DanConfig.
 */
using System.Collections.Generic;

public class DanRewardData : IData
{
    public List<DanRewardInfo> list = new List<DanRewardInfo>();
}

public class DanRewardInfo : IData
{
    public DanConfig config;
}
