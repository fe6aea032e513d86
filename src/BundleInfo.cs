/// <summary>
/// What a panel is opened with: its tip and one extra parameter of any type.
/// </summary>
public class BundleInfo
{
    public string tipInfo;
    private object m_addParam;

    public void SetAddParam<T>(T param)
    {
        m_addParam = param;
    }

    public T GetAddParam<T>()
    {
        return (T)m_addParam;
    }
}
