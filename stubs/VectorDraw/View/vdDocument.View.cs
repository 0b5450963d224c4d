// Stand-in for the view part of VectorDraw's document: written from what SelbeNo.VDraw calls; not the vendor's code.
using System.Windows.Forms;
using Newtonsoft.Json;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Render;

namespace VectorDraw.Professional.vdObjects
{
    public partial class vdDocument
    {
        /// <summary>
        /// Most view settings forward to the active layout, so they follow whichever layout is
        /// active. Redraw and the zoom calls reach the screen only through OwnerControl, and Redraw
        /// returns at once when no control owns the document.
        /// </summary>
        public enum KeyWithMouseStroke { CTRL = 2 }

        public class WalkThroughKeySet
        {
            public Keys MovementSpeedIncrease { get; set; } = Keys.Add;
            public Keys MovementSpeedDecrease { get; set; } = Keys.Subtract;
        }

        [JsonIgnore] internal VectorDrawBaseControl OwnerControl;
        [JsonIgnore] public vdRenderGlobalProperties GlobalRenderProperties { get; } = new vdRenderGlobalProperties();
        [JsonIgnore] public vdRender ActiveRender => ActiveLayOut.ActiveRender;
        [JsonIgnore] public vdRender.Mode RenderMode { get => ActiveLayOut.RenderMode; set => ActiveLayOut.RenderMode = value; }
        [JsonIgnore] public vdRender.VdConstPerspectiveMod PerspectiveMod { get => ActiveLayOut.PerspectiveMod; set => ActiveLayOut.PerspectiveMod = value; }
        [JsonIgnore] public vdRender.RenderingQualityMode RenderingQuality { get => GlobalRenderProperties.RenderingQuality; set => GlobalRenderProperties.RenderingQuality = value; }
        [JsonIgnore] public bool LineWeightDisplay { get; set; }
        [JsonIgnore] public double FocalLength { get; set; } = 50;
        [JsonIgnore] public double LensAngle { get; set; } = 60;
        [JsonIgnore] public WalkThroughKeySet WalkThroughKeys { get; } = new WalkThroughKeySet();
        [JsonIgnore] public KeyWithMouseStroke OrbitActionKey { get; set; }

        [JsonIgnore] public Matrix World2ViewMatrix { get => ActiveLayOut.World2ViewMatrix; set => ActiveLayOut.World2ViewMatrix = value; }
        [JsonIgnore] public Matrix View2PixelMatrix => ActiveLayOut.View2PixelMatrix;
        [JsonIgnore] public Matrix User2WorldMatrix => ActiveLayOut.User2WorldMatrix;
        [JsonIgnore] public gPoint ViewCenter { get => ActiveLayOut.ViewCenter; set => ActiveLayOut.ViewCenter = value; }
        [JsonIgnore] public double ViewSize { get => ActiveLayOut.ViewSize; set => ActiveLayOut.ViewSize = value; }

        // Paints the active layout into its MemoryBitmap at the control's size now, and repaints the control.
        public void Redraw(bool now)
        {
            VectorDrawBaseControl c = OwnerControl;
            if (c == null) return;
            ActiveLayOut.SetPixelSize(c.ClientSize.Width, c.ClientSize.Height);
            ActiveLayOut.Paint();
            if (now && c.IsHandleCreated && c.Visible) c.Refresh(); else c.Invalidate();
        }

        // For loading code: raises the control's Progress event (0..100).
        internal void ReportProgress(long percent, string job) => OwnerControl?.RaiseProgress(percent, job);

        public void UpdateFastVisible() => OwnerControl?.Invalidate();

        public vdSelection GetGripSelection() => ActiveLayOut.GripSelection;

        public void ZoomExtents() { SizeToControl(); ActiveLayOut.ZoomExtents(); OwnerControl?.Invalidate(); }
        public void ZoomScale(double factor) { ActiveLayOut.ZoomScale(factor); OwnerControl?.Invalidate(); }
        public void ZoomWindow(gPoint p1, gPoint p2) { SizeToControl(); ActiveLayOut.ZoomWindow(p1, p2); OwnerControl?.Invalidate(); }

        internal void SizeToControl()
        {
            if (OwnerControl != null) ActiveLayOut.SetPixelSize(OwnerControl.ClientSize.Width, OwnerControl.ClientSize.Height);
        }
    }
}
