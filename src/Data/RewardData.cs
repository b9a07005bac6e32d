/*
 * Plain reward records that are not IData and raise no events; Count is a BigInteger, so amounts
 * are not capped by the int range.
 */
using System.Collections.Generic;
using System.Numerics;

public class RewardData
{
    public int getType;
    public List<RewardInfo> rewardList = new List<RewardInfo>();
    public int boxType;
    public int rewardType;
}

public class RewardInfo
{
    public int ItemId { get; set; }
    public BigInteger Count { get; set; }
    public int Level { get; set; }
    public int Quality { get; set; }
}
