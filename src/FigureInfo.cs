namespace SelbeNo.VDraw
{
    /// <summary>
    /// 实体信息：文件(图层)、#guid与实体ID
    /// </summary>
    public class FigureInfo
    {
        public string FileID { get; set; }
        public string Guid { get; set; }
        public int EntityID { get; set; }
    }
}
