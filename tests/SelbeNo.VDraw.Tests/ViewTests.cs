using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Render;
using Xunit;

namespace SelbeNo.VDraw.Tests
{
    public class ViewTests
    {
        static vdDocument Doc(Host h) => h.Viewer.vDraw.ActiveDocument;

        static Host Open(string json = Host.Plan)
        {
            var host = new Host();
            host.Viewer.OpenDwgFile(Host.Drawing(json));
            Host.Pump();
            return host;
        }

        static void Near(gPoint expected, gPoint actual, double tol = 1e-6)
            => Assert.True(actual != null && expected.Distance3D(actual) <= tol, "expected " + expected + " got " + actual);

        // The direction from the scene to the viewer, as the signs of its world components.
        static string Eye(Host h)
        {
            gPoint z = Doc(h).ActiveLayOut.View2WorldMatrix.Transform(new gPoint(0, 0, 1));
            return string.Join(",", new[] { z.x, z.y, z.z }.Select(v => Math.Sign(Math.Round(v, 6))));
        }

        sealed class Tolerance : IEqualityComparer<double>
        {
            public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
            public int GetHashCode(double v) => 0;
        }

        static void Move(Host h, int x, int y) => h.Raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        static void Down(Host h, int x, int y) => h.Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        static Color Shown(Host h, Point p) => Doc(h).ActiveLayOut.MemoryBitmap.GetPixel(p.X, p.Y);

        // Job 5: zoom and pan.
        [Fact]
        public void Job05_ZoomAndPan()
        {
            using (var host = Open())
            {
                var doc = Doc(host);
                host.Press("btnZoomAll");
                double all = doc.ViewSize;
                Near(new gPoint(2500, 2000), doc.ViewCenter);
                host.Press("btnZoomIn_2D");
                Assert.Equal(all / 1.3, doc.ViewSize, 6);
                host.Press("btnZoomOut_2D");
                Assert.Equal(all, doc.ViewSize, 6);

                host.Input(() => host.Press("buttonItem5"), () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(1000, 1000)));
                Near(new gPoint(500, 500), doc.ViewCenter, 10);
                Assert.InRange(doc.ViewSize, 990, 1010);

                Point p = host.Pixel(new gPoint(500, 500));
                host.Input(() => host.Press("btnPan_2D"), () => Move(host, p.X, p.Y), () => Move(host, p.X + 200, p.Y + 50), () => Down(host, p.X + 200, p.Y + 50));
                Point q = host.Pixel(new gPoint(500, 500));
                Assert.InRange(q.X - p.X, 199, 201);
                Assert.InRange(q.Y - p.Y, 49, 51);

                host.Press("btnZoomE_2D");
                Assert.Equal(all, doc.ViewSize, 6);

                var wall = host.Viewer.GetAllFiguresInLayer("walls").OfType<vdPolyline>().Single();
                host.Viewer.ShowEntity(wall);
                Near(new gPoint(2500, 2000), doc.ViewCenter);

                host.Viewer.SetFullView();
                Color bk = host.Viewer.BackgroundColor;
                var shot = (Bitmap)host.Viewer.GetImageByBox(new Box(new gPoint(-500, -500), new gPoint(500, 500)), true);
                Assert.Equal(all, doc.ViewSize, 6);
                Assert.Equal(bk, host.Viewer.BackgroundColor);
                Assert.Equal(Color.White.ToArgb(), shot.GetPixel(2, 2).ToArgb());
                Assert.NotEqual(Color.White.ToArgb(), shot.GetPixel(shot.Width / 2, shot.Height / 2).ToArgb());
            }
        }

        // Job 6: views and render modes.
        [Fact]
        public void Job06_ViewsAndRenderModes()
        {
            using (var host = new Host())
            {
                host.Viewer.OpenFile(Host.Drawing(Host.Plan));
                var doc = Doc(host);
                var views = new Dictionary<string, string> { { "btnTopView", "0,0,1" }, { "btnBottomView", "0,0,-1" }, { "btnFrontView", "0,-1,0" },
                    { "btnBackView", "0,1,0" }, { "btnLeftView", "-1,0,0" }, { "btnRightView", "1,0,0" }, { "btnNEView", "1,1,1" },
                    { "btnNWView", "-1,1,1" }, { "btnSEView", "1,-1,1" }, { "btnSWView", "-1,-1,1" } };
                foreach (var v in views)
                {
                    host.Press(v.Key);
                    Assert.Equal(v.Value, Eye(host));
                }
                host.Field<ToolStripMenuItem>("menuTopView").PerformClick();
                Assert.Equal("0,0,1", Eye(host));
                host.Press("btnFrontView");
                host.Viewer.ViewTop();
                Assert.Equal("0,0,1", Eye(host));

                host.Viewer.SetPerspectiveMode(true);
                Assert.True(host.Viewer.IsPerspectiveMode);
                host.Press("btnPerspactive");
                Assert.False(host.Viewer.IsPerspectiveMode);

                var modes = new Dictionary<string, vdRender.Mode> { { "btnShade", vdRender.Mode.Shade }, { "btnShadeOn", vdRender.Mode.ShadeOn },
                    { "btnRender", vdRender.Mode.Render }, { "btnHide", vdRender.Mode.Hide }, { "btnWire2D", vdRender.Mode.Wire2d } };
                foreach (var m in modes)
                {
                    host.Press(m.Key);
                    Assert.Equal(m.Value, doc.RenderMode);
                }
                host.Viewer.SetCurrentRenderMode(vdRender.Mode.Hide);
                Assert.Equal(vdRender.Mode.Hide, doc.RenderMode);
                host.Viewer.IsShowEdgeLine = true;
                Assert.Equal(vdRender.Mode.ShadeOn, doc.RenderMode);
                host.Viewer.ReSetVdrawRenderMode(host.Viewer.vDraw);
                Assert.Equal(vdRender.Mode.Wire2d, doc.RenderMode);

                string ended = null;
                host.Viewer.vDraw.ActionEnd += (s, name) => ended = name;
                host.Input(() => host.Press("btnRotation"), () => Move(host, 300, 300), () => Move(host, 360, 330), () => Down(host, 360, 330));
                Assert.Equal("ActionUserDynamicRot", ended);
                Assert.NotEqual("0,0,1", Eye(host));

                host.Press("btnTopView");
                ended = null;
                host.Input(() => host.Press("btnRotAroundPt"), () => host.Click(new gPoint(5000, 4000)),
                    () => Move(host, 300, 300), () => Move(host, 300, 360), () => host.Key(Keys.Escape));
                Assert.Equal("ActionUserDynamicRot", ended);
                Assert.NotEqual("0,0,1", Eye(host));

                double size = doc.ViewSize;
                host.Input(() => host.Press("btnWalkThrough"), () => host.Key(Keys.Up), () => host.Key(Keys.Escape), () => host.Key(Keys.Escape));
                Assert.True(host.Viewer.IsPerspectiveMode);
                Assert.True(doc.ViewSize < size);

                host.Press("btnSlice");
                Assert.True(doc.ActiveLayOut.InSectionClipMode);
                host.Press("btnSlice");
                Assert.False(doc.ActiveLayOut.InSectionClipMode);

                host.Input(() => host.Press("btnTrans"), () => { var f = Application.OpenForms.OfType<frmTransparent>().Single(); f.trackBar1.Value = 100; f.DialogResult = DialogResult.Yes; });
                Assert.All(doc.Layers.Cast<VectorDraw.Professional.vdPrimaries.vdLayer>(), l => Assert.Equal(100, l.PenColor.AlphaBlending));
            }
        }

        // Job 7: save and restore a view.
        [Fact]
        public void Job07_SaveAndRestoreView()
        {
            using (var host = Open())
            {
                var doc = Doc(host);
                host.Press("btnNEView");
                host.Viewer.SetZoomIn();
                Matrix matrix = doc.World2ViewMatrix;
                gPoint center = doc.ViewCenter;
                double size = doc.ViewSize;
                ViewPortInfo info = host.Viewer.SaveCurrentViewPortInfo("东北");
                host.Press("btnTopView");
                host.Press("btnZoomAll");
                host.Viewer.SetCurrentViewFromViewInfo(info);
                Assert.Equal(matrix.ToArray(), doc.World2ViewMatrix.ToArray(), new Tolerance());
                Near(center, doc.ViewCenter, 1e-6);
                Assert.Equal(size, doc.ViewSize, 6);
            }
        }

        // Job 8: background colour.
        [Fact]
        public void Job08_BackgroundColour()
        {
            using (var host = Open())
            {
                var doc = Doc(host);
                var c = Color.FromArgb(10, 20, 30);
                host.Viewer.BackgroundColor = c;
                Assert.Equal(c.ToArgb(), host.Viewer.BackgroundColor.ToArgb());
                Assert.Equal(c.ToArgb(), Shown(host, new Point(2, 2)).ToArgb());

                var picker = host.Field<ColorPickerDropDown>("colorPicker");
                picker.SelectedColor = Color.Navy;
                host.Input(() => host.Press(picker), () => Application.OpenForms.Cast<Form>().Last().DialogResult = DialogResult.OK);
                Assert.Equal(Color.Navy.ToArgb(), host.Viewer.BackgroundColor.ToArgb());

                host.Viewer.setBG(Color.White);
                Assert.Equal(Color.White.ToArgb(), Shown(host, new Point(2, 2)).ToArgb());
                var wall = host.Viewer.GetAllFiguresInLayer("walls").First();
                Assert.NotEqual(Color.White.ToArgb(), Shown(host, host.Pixel(new gPoint(2500, 0))).ToArgb());
            }
        }

        const string CompareA = @"{ ""Model"": {""Entities"":[
    {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[4000,0]},
    {""type"":""Line"",""StartPoint"":[0,1000],""EndPoint"":[4000,1000]},
    {""type"":""Point"",""InsertionPoint"":[0,3000]} ]} }";
        const string CompareB = @"{ ""Model"": {""Entities"":[
    {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[4000,0]},
    {""type"":""Line"",""StartPoint"":[0,2000],""EndPoint"":[4000,2000]},
    {""type"":""Point"",""InsertionPoint"":[0,3000]} ]} }";

        static bool Marked(Host h, gPoint world, Color c)
        {
            Point p = h.Pixel(world);
            for (int dy = -2; dy <= 2; dy++)
                if (Shown(h, new Point(p.X, p.Y + dy)).ToArgb() == c.ToArgb()) return true;
            return false;
        }

        // Job 23: compare two drawings.
        [Fact]
        public void Job23_CompareDrawings()
        {
            using (var host = Open(CompareA))
            {
                host.Viewer.DrawingCompare(Host.Drawing(CompareB));
                Host.Pump();
                Assert.True(Marked(host, new gPoint(2000, 0), Color.FromArgb(125, 125, 125)));
                Assert.True(Marked(host, new gPoint(2000, 1000), Color.FromArgb(0, 255, 0)));
                Assert.True(Marked(host, new gPoint(2000, 2000), Color.FromArgb(255, 0, 0)));
                host.Viewer.ClearDrawingCompare();
                Assert.False(Marked(host, new gPoint(2000, 2000), Color.FromArgb(255, 0, 0)));
                Assert.False(Marked(host, new gPoint(2000, 0), Color.FromArgb(125, 125, 125)));
            }
        }

        const string Sheet = @"{ ""Model"": {""Entities"":[
    {""type"":""SelbeNo.VDraw.vdRect_ViewPort"",""InsertionPoint"":[1000,1000],""Width"":3048,""Height"":1524,""Name"":""VP1"",""Title"":""一层平面"",
     ""ClipMatrix"":[1,0,0,0, 0,1,0,0, 0,0,1,0, 0,0,0,1],""PlaneMid_PT"":[100,50,0],""ViewRange_Top"":3.5},
    {""type"":""Line"",""StartPoint"":[1500,1500],""EndPoint"":[3500,2000]},
    {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[6000,4000]} ]} }";

        // Job 24: sheet and model coordinates through a viewport; one viewport as a black-and-white image.
        [Fact]
        public void Job24_ViewportCoordinates()
        {
            using (var host = Open(Sheet))
            {
                var doc = Doc(host);
                // The viewport's centre (2524, 1762) is the plane's centre (100, 50); 304.8 sheet mm are one foot.
                gPoint sheet = new gPoint(2524 + 609.6, 1762 + 304.8);
                Near(new gPoint(102, 51, 3.5), host.Viewer.GetPoint(sheet), 1e-9);
                gPoint picked = null;
                host.Input(() => picked = host.Viewer.GetPoint(null), () => host.Click(sheet));
                Near(new gPoint(102, 51, 3.5), picked, 0.05);

                host.Viewer.SetPoint(new gPoint(102, 51, 9), "VP1");
                Near(sheet, doc.ViewCenter, 1e-9);
                Assert.Contains(doc.Model.Entities.OfType<vdPoint>(), pt => pt.InsertionPoint.Distance3D(sheet) < 1e-9);

                gPoint cur = null;
                host.Input(() => cur = host.Viewer.GetCurgPoint(), () => host.Click(new gPoint(1234, 567)));
                Near(new gPoint(1234, 567), cur, 10);

                gPoint min = null, max = null, mid = null; double ang = -1; vdRect_ViewPort vp = null;
                host.Input(() => vp = host.Viewer.GetOverLayPoint(out min, out max, out mid, out ang), () => host.Click(sheet));
                Assert.Equal("VP1", vp.Name);
                Near(new gPoint(100 - 5, 50 - 2.5, 3.5), min, 1e-9);
                Near(new gPoint(100 + 5, 50 + 2.5, 3.5), max, 1e-9);
                Near(new gPoint(100, 50), mid);
                Assert.Equal(0, ang);

                string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
                double size = doc.ViewSize;
                host.Viewer.OverLay(png, vp);
                Assert.Equal(size, doc.ViewSize, 6);
                using (var img = new Bitmap(png))
                {
                    Assert.Equal(2.0, (double)img.Width / img.Height, 1);
                    var colours = new HashSet<int>();
                    for (int x = 0; x < img.Width; x += 7) for (int y = 0; y < img.Height; y += 7) colours.Add(img.GetPixel(x, y).ToArgb());
                    Assert.Equal(new[] { Color.Black.ToArgb(), Color.White.ToArgb() }.OrderBy(v => v), colours.OrderBy(v => v));
                }
            }
        }
    

        static Form Dialog() => Application.OpenForms.Cast<Form>().Last();

        // Job 5: the context menu's zoom entries, a window zoom ended by Esc, the public calls.
        [Fact]
        public void Job05_MenusEscAndPublicZoomCalls()
        {
            using (var host = Open())
            {
                var doc = Doc(host);
                host.Viewer.SetFullView();
                double all = doc.ViewSize;
                host.Field<ToolStripMenuItem>("缩小ToolStripMenuItem").PerformClick();
                Assert.Equal(all / 1.3, doc.ViewSize, 6);
                host.Field<ToolStripMenuItem>("放大ToolStripMenuItem").PerformClick();
                host.Field<ToolStripMenuItem>("放大ToolStripMenuItem").PerformClick();
                Assert.Equal(all * 1.3, doc.ViewSize, 6);
                host.Field<ToolStripMenuItem>("toolStripMenuItem1").PerformClick();
                Assert.Equal(all, doc.ViewSize, 6);
                host.Viewer.SetZoomIn();
                host.Viewer.SetZoomOut();
                Assert.Equal(all, doc.ViewSize, 6);

                host.Input(() => host.Field<ToolStripMenuItem>("itemSelectLarge").PerformClick(), () => host.Click(new gPoint(0, 0)), () => host.Key(Keys.Escape));
                Assert.Equal(all, doc.ViewSize, 6);
                host.Input(() => host.Viewer.PostMessageToVDraw(), () => host.Click(new gPoint(4000, 3000)), () => host.Click(new gPoint(5000, 4000)));
                Near(new gPoint(4500, 3500), doc.ViewCenter, 10);

                Point p = host.Pixel(new gPoint(4500, 3500));
                host.Input(() => host.Viewer.SetPan(), () => Move(host, p.X, p.Y), () => Move(host, p.X - 30, p.Y), () => host.Key(Keys.Escape));
                Assert.InRange(host.Pixel(new gPoint(4500, 3500)).X - p.X, -31, -29);

                gPoint c = doc.ViewCenter;
                host.Viewer.ShowEntity(null);
                host.Viewer.ShowEntity(new vdLine { StartPoint = new gPoint(-9000, -9000), EndPoint = new gPoint(-8000, -8000) });
                Near(c, doc.ViewCenter);
            }
        }

        // Job 7: a view info whose matrix or centre text does not parse is refused with a message; the perspective flag comes back.
        [Fact]
        public void Job07_BadViewInfoIsRefused_PerspectiveComesBack()
        {
            using (var host = Open())
            {
                var doc = Doc(host);
                host.Viewer.SetPerspectiveMode(true);
                ViewPortInfo on = host.Viewer.SaveCurrentViewPortInfo();
                Assert.True(on.ViewPerspectiveMod);
                host.Viewer.SetPerspectiveMode(false);
                ViewPortInfo off = host.Viewer.SaveCurrentViewPortInfo();
                host.Viewer.SetCurrentViewFromViewInfo(on);
                Assert.True(host.Viewer.IsPerspectiveMode);
                Assert.True(host.Field<ButtonItem>("btnPerspactive").Checked);
                host.Viewer.SetCurrentViewFromViewInfo(off);
                Assert.False(host.Viewer.IsPerspectiveMode);

                host.Press("btnSEView");
                string matrix = doc.World2ViewMatrix.ToString();
                gPoint center = doc.ViewCenter;
                var bad = new[]
                {
                    new ViewPortInfo { ViewWorldToViewMatrix = "1,0,0,0,0,1,0,0,0,0,1,0,0,0,0", ViewCenter = "0,0,0", ViewSize = 10 },
                    new ViewPortInfo { ViewWorldToViewMatrix = "1,0,0,0,0,1,0,0,0,0,1,0,0,0,0,x", ViewCenter = "0,0,0", ViewSize = 10 },
                    new ViewPortInfo { ViewWorldToViewMatrix = on.ViewWorldToViewMatrix, ViewCenter = "0,0", ViewSize = 10 },
                    new ViewPortInfo { ViewWorldToViewMatrix = on.ViewWorldToViewMatrix, ViewCenter = "0,0,z", ViewSize = 10 },
                };
                foreach (var info in bad)
                {
                    Form shown = null;
                    host.Input(() => host.Viewer.SetCurrentViewFromViewInfo(info), () => { shown = Dialog(); shown.DialogResult = DialogResult.OK; });
                    Assert.NotSame(host.Form, shown);
                    Assert.Equal(matrix, doc.World2ViewMatrix.ToString());
                    Near(center, doc.ViewCenter);
                }
            }
        }

        // Job 8: the chosen colour outlives a reset; a reset with IsPureColor off gives the gradient; the 2D picker with automatic pen colours.
        [Fact]
        public void Job08_ColourOutlivesReset_GradientWhenNotPure()
        {
            using (var host = Open())
            {
                host.Viewer.BackgroundColor = Color.DarkGreen;
                host.Viewer.ResetDrawing();
                Assert.Equal(Color.DarkGreen.ToArgb(), host.Viewer.BackgroundColor.ToArgb());
                host.Viewer.IsPureColor = false;
                host.Viewer.ResetDrawing();
                var model = Doc(host).Model;
                Assert.Equal(Color.DarkBlue, model.BkColorEx);
                Assert.Equal(Color.WhiteSmoke, model.BkGradientColor);

                Globals.AutoChangePenColor = true;
                var picker = host.Field<ColorPickerDropDown>("colorPickerDropDown3");
                picker.SelectedColor = Color.Maroon;
                host.Input(() => host.Press(picker), () => Dialog().DialogResult = DialogResult.OK);
                Assert.Equal(Color.Maroon.ToArgb(), model.BkColorEx.ToArgb());
                Assert.Equal(Color.Transparent, model.BkGradientColor);
            }
        }

        // Job 23: the marks follow the view; TestCompare shows the other drawing in place of the main view.
        [Fact]
        public void Job23_MarksFollowTheView_TestCompareShowsTheOther()
        {
            using (var host = Open(CompareA))
            {
                host.Viewer.DrawingCompare(Host.Drawing(CompareB));
                host.Input(() => host.Viewer.ZoomWindows(), () => host.Click(new gPoint(1000, -500)), () => host.Click(new gPoint(3000, 2500)));
                Assert.True(Marked(host, new gPoint(2000, 2000), Color.FromArgb(255, 0, 0)));
                Assert.True(Marked(host, new gPoint(2000, 1000), Color.FromArgb(0, 255, 0)));

                host.Viewer.ClearDrawingCompare();
                host.Viewer.TestCompare(Host.Drawing(CompareB));
                var other = host.Field<VectorDraw.Professional.Control.VectorDrawBaseControl>("vDrawCompare");
                Assert.False(host.Viewer.vDraw.Visible);
                Assert.True(other.Visible);
                Assert.Equal(3, other.ActiveDocument.Model.Entities.Count);
            }
        }

        const string Sheets = @"{ ""Model"": {""Entities"":[
    {""type"":""SelbeNo.VDraw.vdRect_ViewPort"",""InsertionPoint"":[1000,1000],""Width"":3048,""Height"":1524,""Name"":""VP1"",""Title"":""一层平面"",""PlaneMid_PT"":[100,50,0]},
    {""type"":""SelbeNo.VDraw.vdRect_ViewPort"",""InsertionPoint"":[1200,1200],""Width"":500,""Height"":300,""Name"":""VP2"",""Title"":""详图"",
     ""ClipMatrix"":[0.5,0,0,0, 0,0.5,0,0, 0,0,1,0, 0,0,0,1],""PlaneMin_PT"":[-1,-1,0],""PlaneMax_PT"":[1,1,0],
     ""PlaneMid_PT_New"":[10,0,0],""PlaneMin_PT_New"":[11,-1,0],""PlaneMax_PT_New"":[9,1,0]},
    {""type"":""SelbeNo.VDraw.vdRect_ViewPort"",""InsertionPoint"":[4500,1000],""Width"":1000,""Height"":1000,""Name"":""VP3""},
    {""type"":""SelbeNo.VDraw.vdRect_ViewPort"",""InsertionPoint"":[4500,2500],""Width"":1000,""Height"":1000,""Name"":""VP4"",""Title"":""剖面"",""NeedClip"":true} ]} }";

        // Job 24: the innermost titled, unclipped viewport counts; a moved and turned plane maps both ways; Esc picks nothing.
        [Fact]
        public void Job24_InnermostViewport_TurnedPlaneBothWays()
        {
            using (var host = Open(Sheets))
            {
                var doc = Doc(host);
                Assert.Null(host.Viewer.GetPoint(new gPoint(500, 500)));
                Assert.Null(host.Viewer.GetPoint(new gPoint(5000, 1500)));
                Assert.Null(host.Viewer.GetPoint(new gPoint(5000, 3000)));
                Near(new gPoint(100, 50 + 1, 0), host.Viewer.GetPoint(new gPoint(2524, 1762 + 304.8)), 1e-9);

                // VP2's centre (1450, 1350) is its plane's centre, moved to (10, 0) and turned by 90 degrees.
                gPoint sheet = new gPoint(1450 + 152.4, 1350);
                Near(new gPoint(10, 1, 0), host.Viewer.GetPoint(sheet), 1e-9);
                host.Viewer.SetPoint(new gPoint(10, 1), "VP2");
                Near(sheet, doc.ViewCenter, 1e-9);

                gPoint min = null, max = null, mid = null; double ang = 0; vdRect_ViewPort vp = null;
                host.Input(() => vp = host.Viewer.GetOverLayPoint(out min, out max, out mid, out ang), () => host.Click(new gPoint(1500, 1300)));
                Assert.Equal("VP2", vp.Name);
                Assert.Equal(Math.PI / 2, ang, 9);
                Near(new gPoint(10, 0, 0), mid);
                Near(new gPoint(-250 / 152.4, -150 / 152.4, 0), min, 1e-9);

                vp = doc.Model.Entities.OfType<vdRect_ViewPort>().First();
                host.Input(() => vp = host.Viewer.GetOverLayPoint(out min, out max, out mid, out ang), () => host.Key(Keys.Escape));
                Assert.Null(vp);
                Assert.Null(min);
                int count = doc.Model.Entities.Count;
                host.Viewer.SetPoint(new gPoint(10, 1), "无此视口");
                Assert.Equal(count, doc.Model.Entities.Count);
            }
        }
    }
}
