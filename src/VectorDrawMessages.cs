namespace SelbeNo.VDraw
{
    /// <summary>
    /// 3D工具条按钮发送的消息号(与InitMessageMap一致)
    /// </summary>
    public enum VectorDrawMessages
    {
        ID_ORBIT = 1537,
        ID_ORBIT_AROUNDPT = 1538,
        ID_DISTANCE = 1549,
        ID_VERDISTANCE = 1550,
        ID_HORDISTANCE = 1551,
        ID_AREA = 1552
    }
}
