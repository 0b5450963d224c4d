namespace SelbeNo.VDraw
{
    /// <summary>
    /// 模型树记录：文件、类别、族与实体ID
    /// </summary>
    public class CategoryFamilyEntityInfo
    {
        public string FileID { get; set; }
        public string Category { get; set; }
        public string Family { get; set; }
        public int EntityID { get; set; }
    }
}
