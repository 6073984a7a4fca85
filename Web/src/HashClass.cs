/// <summary>
/// Plain value holder pairing a long with a start and end index.
/// </summary>
public struct HashClass
{
    public long m_fint;
    public int m_startIdx;
    public int m_endIdx;
}
