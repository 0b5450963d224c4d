namespace SelbeNo.VDraw
{
    /// <summary>
    /// 公共常量
    /// </summary>
    public static class CommonDefine
    {
        /// <summary>
        /// 三角标记
        /// </summary>
        public const string TRIANGLE_STRING = "▲";
        /// <summary>
        /// 标记文字所在图层
        /// </summary>
        public const string BILL_BOARD_LAYER_NAME = "_BillBoardLayer";
    }
}
