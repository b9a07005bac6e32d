/// <summary>
/// Clear has an empty body, so calling it changes nothing.
/// </summary>
public static class GMConfig
{
    public static void Clear()
    {
    }
}
