using VectorDraw.Professional.vdPrimaries;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 选中实体后的回调，figure可能为null
    /// </summary>
    public delegate void AfterFigureSelectedDelegate(vdFigure figure);
}
