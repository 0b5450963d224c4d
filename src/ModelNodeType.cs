namespace SelbeNo.VDraw
{
    /// <summary>
    /// 模型树节点层级
    /// </summary>
    public enum ModelNodeType
    {
        eNodeFile,
        eNodeCategory,
        eNodeFamily
    }
}
