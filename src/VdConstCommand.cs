namespace SelbeNo.VDraw
{
    /// <summary>
    /// 2D测量命令的消息号(与InitMessageMap一致)
    /// </summary>
    public enum VdConstCommand
    {
        cDIST = 1539,
        cORTHO = 1542,
        cPANDTARGET = 1544,
        cUSER = 1545,
        cMARKCORD = 1560
    }
}
