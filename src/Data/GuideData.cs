/// <summary>
/// Tracks the shown and the closed guide step. guideIndex queues "show-guide" only on change, and
/// closeIndex queues "close-guide" on every set. isInStep(3) holds when guideIndex is 3 and
/// closeIndex is not 3, and closeAll changes neither index.
/// </summary>
public class GuideData : IData
{
    int _guideIndex;
    int _closeIndex;

    public int guideIndex
    {
        get { return _guideIndex; }
        set
        {
            if (_guideIndex != value)
            {
                _guideIndex = value;
                changeProperty("show-guide", value);
            }
        }
    }

    public int closeIndex
    {
        get { return _closeIndex; }
        set
        {
            _closeIndex = value;
            changeProperty("close-guide", value);
        }
    }

    public bool isInStep(int step)
    {
        return guideIndex == step && closeIndex != step;
    }

    public void jumpToStep(int step)
    {
        guideIndex = step;
    }

    public void closeAll()
    {
        changeProperty("close-all");
    }
}
