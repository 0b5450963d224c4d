using VectorDraw.Professional.vdPrimaries;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 隐藏实体列表中的一行
    /// </summary>
    public class HidedEntity
    {
        public bool Check { get; set; }
        public vdFigure Figure { get; set; }
        public string Name { get; set; }
    }
}
