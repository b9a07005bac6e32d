/*
 * Stores ranking lists grouped first by RankType and then by CareerType, along with the active
 * rank type and a reward time.
 */
using System;
using System.Collections.Generic;

public class RankData : IData
{
    public Dictionary<RankType, Dictionary<CareerType, List<RankInfo>>> rankByType = new Dictionary<RankType, Dictionary<CareerType, List<RankInfo>>>();
    public RankType RankType;
    public DateTime RewardTime;
}

public class RankInfo : IData
{
    public RankConfig config;
    int _rank;

    /// <summary>
    /// Queues rank-change only when the value differs, so setting 5 over 5 queues nothing.
    /// </summary>
    public int Rank
    {
        get { return _rank; }
        set
        {
            if (_rank != value)
            {
                _rank = value;
                changeProperty("rank-change");
            }
        }
    }
}
