using VectorDraw.Professional.vdPrimaries;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 由选中实体生成二维码文本
    /// </summary>
    public delegate string GenerateQrCodeFromFigure(vdFigure figure);
}
