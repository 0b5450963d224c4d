namespace SelbeNo.VDraw
{
    /// <summary>
    /// 全局设置
    /// </summary>
    public static class C_Globals
    {
        /// <summary>
        /// 选项设置参数
        /// </summary>
        public static SetOptionParam optionParam { get; set; } = new SetOptionParam();
        /// <summary>
        /// 标注字体
        /// </summary>
        public static string FontName { get; set; }
        /// <summary>
        /// 绘图比例
        /// </summary>
        public static double HeightScale { get; set; } = 1;
        /// <summary>
        /// 面积是否显示实际值(否则显示平方米)
        /// </summary>
        public static bool IsMearsureAreaRealValue { get; set; }
    }
}
