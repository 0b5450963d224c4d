namespace SelbeNo.VDraw
{
    /// <summary>
    /// 代表一段文本的范围
    /// </summary>
    public class TextExtents
    {
        /// <summary>
        /// 文本
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// 文本左下角点
        /// </summary>
        public double[] Min { get; set; }
        /// <summary>
        /// 文本右上角点
        /// </summary>
        public double[] Max { get; set; }
    }
}
