using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 标注参数
    /// </summary>
    public class dimClass
    {
        public VdConstDimType dt;
        public gPoint gp1;
        public gPoint gp2;
        /// <summary>
        /// 标注线位置，null时取两点中点
        /// </summary>
        public gPoint Position;
        public double rotation;
        public double height;
        public string dimtext;
    }
}
