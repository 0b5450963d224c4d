/*
 * Plain data holder for a viewport's camera and display state, with each value a get/set property
 * over a private backing field and no checks or conversion. Numbers default to 0.0, the
 * perspective flag to false and strings to empty, so a fresh instance carries no null text.
 */
namespace SelbeNo.VDraw
{
    /// <summary>
    /// ViewPort的简单序列化类
    /// </summary>
    public class ViewPortInfo
    {
        private string m_ViewName = "";
        /// <summary>
        /// 视图名称
        /// </summary>
        public string ViewName
        {
            get { return m_ViewName; }
            set { m_ViewName = value; }
        }

        /// <summary>
        /// Aspect ratio, focal length and lens angle accept any double, including zero or negative
        /// values; nothing here checks them.
        /// </summary>
        private double m_AspectRatioX = 0.0;
        public double AspectRatioX
        {
            get { return m_AspectRatioX; }
            set { m_AspectRatioX = value; }
        }

        private double m_ViewFocalLength = 0.0;
        public double ViewFocalLength
        {
            get { return m_ViewFocalLength; }
            set { m_ViewFocalLength = value; }
        }

        private double m_ViewLensAngle = 0.0;
        public double ViewLensAngle
        {
            get { return m_ViewLensAngle; }
            set { m_ViewLensAngle = value; }
        }

        public bool ViewPerspectiveMod
        {
            get { return m_ViewPerspectiveMod; }
            set { m_ViewPerspectiveMod = value; }
        }

        private bool m_ViewPerspectiveMod = false;

        public string ViewRenderMode
        {
            get { return m_ViewRenderMode; }
            set { m_ViewRenderMode = value; }
        }

        private string m_ViewRenderMode = "";

        /// <summary>
        /// The matrix, render mode and center are kept as text rather than structured values. Their
        /// format is whatever the code that fills them writes, and nothing here parses or validates
        /// it.
        /// </summary>
        public string ViewWorldToViewMatrix
        {
            get { return m_ViewWorldToViewMatrix; }
            set { m_ViewWorldToViewMatrix = value; }
        }

        private string m_ViewWorldToViewMatrix = "";

        public string ViewCenter
        {
            get { return m_ViewCenter; }
            set { m_ViewCenter = value; }
        }

        private string m_ViewCenter = "";

        public double ViewSize
        {
            get { return m_ViewSize; }
            set { m_ViewSize = value; }
        }

        private double m_ViewSize = 0.0;
    }
}
