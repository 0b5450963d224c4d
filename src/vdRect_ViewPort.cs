using Newtonsoft.Json;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 图纸上的视口：矩形范围(InsertionPoint/Width/Height)及其与三维模型平面的对应关系。
    /// 模型平面坐标以英尺为单位，图纸坐标以毫米为单位。
    /// </summary>
    public class vdRect_ViewPort : vdRect
    {
        private gPoint _midPT;

        public vdRect_ViewPort() { }

        /// <summary>
        /// 视口名称
        /// </summary>
        public string Name { get; set; } = "";
        /// <summary>
        /// 视口标题，为空时视为无视口
        /// </summary>
        public string Title { get; set; } = "";
        /// <summary>
        /// 是否裁剪；false为当前(活动)视口
        /// </summary>
        public bool NeedClip { get; set; }
        /// <summary>
        /// 模型到图纸的变换，A00为比例
        /// </summary>
        public Matrix ClipMatrix { get; set; } = new Matrix();
        /// <summary>
        /// 视口中心(图纸坐标)，未设置时为矩形中心
        /// </summary>
        public gPoint MidPT
        {
            get { return _midPT ?? InsertionPoint + new gPoint(Width / 2, Height / 2); }
            set { _midPT = value; }
        }
        /// <summary>
        /// 模型平面的中心、最小点、最大点
        /// </summary>
        public gPoint PlaneMid_PT { get; set; } = new gPoint();
        public gPoint PlaneMin_PT { get; set; } = new gPoint();
        public gPoint PlaneMax_PT { get; set; } = new gPoint();
        /// <summary>
        /// 平面移动或旋转后的中心、最小点、最大点；null表示未变化
        /// </summary>
        public gPoint PlaneMid_PT_New { get; set; }
        public gPoint PlaneMin_PT_New { get; set; }
        public gPoint PlaneMax_PT_New { get; set; }
        /// <summary>
        /// 视图范围顶部高度(拾取点的z值)
        /// </summary>
        public double ViewRange_Top { get; set; }
        /// <summary>
        /// 是否显示视口边框
        /// </summary>
        [JsonIgnore]
        public bool DrawRect
        {
            get { return Visibility == VisibilityEnum.Visible; }
            set { Visibility = value ? VisibilityEnum.Visible : VisibilityEnum.Invisible; }
        }

        public override void Transformby(Matrix m)
        {
            base.Transformby(m);
            if (_midPT != null) _midPT = m.Transform(_midPT);
        }
    }
}
