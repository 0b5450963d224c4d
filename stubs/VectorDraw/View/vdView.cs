// Stand-in for VectorDraw's saved view: written from what SelbeNo.VDraw calls; not the vendor's code.
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdPrimaries
{
    /// <summary>
    /// Saved view values. SetFromLayout copies the layout's centre, size, rotation, modes and pixel
    /// aspect, and the document's lens values when the layout has a document.
    /// </summary>
    public class vdView
    {
        public vdView() { }
        public vdView(string name) { Name = name; }
        public vdView(vdLayout layout, string name) : this(name) { SetFromLayout(layout); }

        public string Name { get; set; }
        public double AspectRatioX { get; set; } = 1;
        public gPoint ViewCenter { get; set; } = new gPoint(0, 0, 0);
        public double ViewSize { get; set; } = 100;
        public double ViewFocalLength { get; set; } = 50;
        public double ViewLensAngle { get; set; } = 60;
        public vdRender.VdConstPerspectiveMod ViewPerspectiveMod { get; set; }
        public vdRender.Mode ViewRenderMode { get; set; }
        public Matrix ViewWorldToViewMatrix { get; set; }

        public void SetFromLayout(vdLayout layout)
        {
            ViewCenter = layout.ViewCenter;
            ViewSize = layout.ViewSize;
            ViewWorldToViewMatrix = layout.World2ViewMatrix;
            ViewRenderMode = layout.RenderMode;
            ViewPerspectiveMod = layout.PerspectiveMod;
            AspectRatioX = layout.PixelHeight > 0 ? (double)layout.PixelWidth / layout.PixelHeight : 1;
            vdDocument doc = layout.Document;
            if (doc != null) { ViewFocalLength = doc.FocalLength; ViewLensAngle = doc.LensAngle; }
        }
    }
}
