// Stand-in for VectorDraw's render objects: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Render
{
    // Callers assign both the int 1 and iisDrawSpeed, so this is a value that converts from int.
    public struct iVectorRenderSpeedUpModel
    {
        readonly int value;
        iVectorRenderSpeedUpModel(int v) { value = v; }
        public static iVectorRenderSpeedUpModel iisDrawSpeed => new iVectorRenderSpeedUpModel(1);
        public static implicit operator iVectorRenderSpeedUpModel(int v) => new iVectorRenderSpeedUpModel(v);
        public override string ToString() => value.ToString();
    }

    // The render of one layout: its pixel surface and the view it draws through.
    public class vdRender
    {
        public enum Mode { Wire2d, Wire3d, Hide, Shade, ShadeOn, Render, Wire2dGdiPlus, Custom }
        public enum VdConstPerspectiveMod { PerspectOFF = 0, None = 0, PerspectON = 1, Fixed_Distance_And_Target = 2 }
        public enum RenderingQualityMode { low, HighSpeed, HighQuality, QualityHight }

        internal vdLayout Layout;
        OpenGLRender gl;

        internal vdRender() { }
        internal vdRender(vdLayout layout) { Layout = layout; }

        public vdRenderGlobalProperties GlobalProperties => Layout?.Document?.GlobalRenderProperties ?? new vdRenderGlobalProperties();

        // The engine selected by GlobalProperties.CustomRenderType: an OpenGLRender for the OpenGL types, else this.
        public vdRender ActiveRender
        {
            get
            {
                Type t = GlobalProperties.CustomRenderType;
                if (t == null || !typeof(OpenGLRender).IsAssignableFrom(t)) return this;
                return gl ?? (gl = new opengllist { Layout = Layout });
            }
        }

        public int Width => Layout.PixelWidth;
        public int Height => Layout.PixelHeight;
        public double ViewSize => Layout.ViewSize;
        public gPoint AroundPoint { get => Layout.AroundPoint; set => Layout.AroundPoint = value; }
        public VdConstPerspectiveMod PerspectiveMod { get => Layout.PerspectiveMod; set => Layout.PerspectiveMod = value; }
        public bool IsLock { get; internal set; }
        public void UnLock() => IsLock = false;
        public bool IsMessageQueEmpty() => Control.MouseButtons == MouseButtons.None && Layout.Document?.OwnerControl?.Tracker == null;

        public static void DrawImageUnscaled(Graphics g, Image img, int x, int y) => g.DrawImageUnscaled(img, x, y);
    }

    // Pixel <-> world through the layout's view; depths are the view z in pixel units (larger is nearer).
    public class OpenGLRender : vdRender
    {
        public OpenGLRender GL => this;

        // The world point under the pixel on the nearest painted figure, or null if none is within the pick size.
        public gPoint GetPixel3dProjection(Point pixel)
        {
            double z;
            return Layout.HitDepth(pixel, GlobalProperties.PickSize, out z) == null ? null : Layout.PixelToWorld(pixel.X, pixel.Y, z);
        }

        // A negative depth takes the depth of the model under the pixel, as the overload above.
        public gPoint GetPixel3dProjection(Point pixel, float z) => z < 0 ? GetPixel3dProjection(pixel) : Layout.PixelToWorld(pixel.X, pixel.Y, z);

        public void GetDepthBuffer(ref float[] buffer, out float zmin, out float zmax)
        {
            Layout.DepthRange(out double a, out double b);
            zmin = (float)a; zmax = (float)b;
            if (buffer == null || buffer.Length < 2) buffer = new float[2];
            buffer[0] = zmin; buffer[1] = zmax;
        }

        public gPoint GetProjection2Pixel3D(gPoint world) => Layout.WorldToPixel(world);
    }

    public class opengllist : OpenGLRender { }

    public class vdRenderGlobalProperties
    {
        public enum DynamicRotFlags { DynamicRotAlways, byView, byPoint, byCenterSphere, byPointAndZAxis }
        public enum SelectionPreviewFlags { enabled = 1 }

        public static double MinTextHeight { get; set; }
        public bool PickAdd { get; set; }
        public DynamicRotFlags DynamicRotFlag { get; set; }
        public float EdgePenWidth { get; set; } = 1;
        public bool ShowProgressByForce { get; set; }
        public Type CustomRenderType { get; set; }
        public int TimerBreakForDraw { get; set; }
        public int CurveResolution { get; set; } = 32;
        public iVectorRenderSpeedUpModel SpeedupModel { get; set; }
        public int FirstDrawRange { get; set; }
        public int ShowMinPixels { get; set; }
        public vdRender.RenderingQualityMode RenderingQuality { get; set; }
        public double SmoothAngle { get; set; }
        public SelectionPreviewFlags SelectionPreview { get; set; }
        public bool PointCloudsMode { get; set; }
        public int PickSize { get; set; } = 6;
        public bool ShowPolyHatch { get; set; } = true;
    }
}
