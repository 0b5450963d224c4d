using VectorDraw.Professional.vdFigures;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 线集实体：VertexList为各点，FaceList中每一项为一条线(两个点的序号)
    /// </summary>
    public class beLines : vdPolyface
    {
    }
}
