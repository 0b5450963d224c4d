/*
 * Drives the viewer control through a Host wrapper and checks zoom and pan, the fixed views and
 * render modes, saving and restoring views, background colours, drawing comparison and the mapping
 * between sheet viewports and model planes. Each test opens a drawing, then acts through named
 * toolbar buttons, context-menu items, public viewer calls or host.Input. host.Input takes a
 * starting call followed by the mouse, key and dialog steps that the call waits for. Results are
 * read back from the active document's view size, centre and matrices, or from pixels of the
 * rendered bitmap. Small helpers translate between world points and pixels and reduce the view
 * direction to a sign triple that is easy to compare.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using Xunit;

namespace SelbeNo.VDraw.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each Fact and disposes it afterwards, so every test starts
    /// from a fresh Host.
    /// </summary>
    public sealed class ViewTests : IDisposable
    {
        readonly Host host = new Host();
        /// <summary>
        /// This is re-read on every use, so after an open or a reset it follows the document now
        /// active rather than one captured earlier.
        /// </summary>
        vdDocument doc => host.Viewer.vDraw.ActiveDocument;

        public void Dispose() => host.Dispose();

        void Open(string json = Host.Plan) => host.Open(json);

        /// <summary>
        /// A null actual point fails the assertion instead of throwing, and the message prints both
        /// points.
        /// </summary>
        static void Near(gPoint expected, gPoint actual, double tol = 1e-6)
            => Assert.True(actual != null && expected.Distance3D(actual) <= tol, "expected " + expected + " got " + actual);

        // The signs of the world direction from the scene to the viewer.
        string Eye()
        {
            gPoint z = doc.ActiveLayOut.View2WorldMatrix.Transform(new gPoint(0, 0, 1));
            // Rounding to six places before taking the sign turns floating residue such as 1e-12
            // into 0. This lets a top view read exactly "0,0,1".
            return string.Join(",", new[] { z.x, z.y, z.z }.Select(v => Math.Sign(Math.Round(v, 6))));
        }

        /// <summary>
        /// The handler is raised by name with no button held. Down sends a single left click at the
        /// same kind of point.
        /// </summary>
        void Move(Point p) => host.Raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
        void Down(Point p) => host.Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
        /// <summary>
        /// This reads the layout's off-screen memory bitmap, not the screen. Marked has a separate
        /// screen path.
        /// </summary>
        Color Shown(Point p) => doc.ActiveLayOut.MemoryBitmap.GetPixel(p.X, p.Y);
        void Menu(string name) => host.Field<ToolStripMenuItem>(name).PerformClick();

        [Fact]
        public void Job05_ZoomAndPan()
        {
            Open();
            // Zoom-all centres on (2500,2000), the middle of the plan's extents; the corners (0,0)
            // and (5000,4000) are checked as visible further down.
            host.Press("btnZoomAll");
            double all = doc.ViewSize;
            Near(new gPoint(2500, 2000), doc.ViewCenter);
            host.Press("btnZoomIn_2D");
            // One zoom-in step divides the view size by 1.3, and zoom-out multiplies it back. For
            // example, 6000 becomes about 4615.38 and then 6000 again.
            Assert.Equal(all / 1.3, doc.ViewSize, 6);
            host.Press("btnZoomOut_2D");
            Assert.Equal(all, doc.ViewSize, 6);

            // The two clicked corners (0,0) and (1000,1000) give a centre of (500,500) and a view
            // size near the window's 1000-unit height. The tolerances allow for pixel rounding.
            host.Input(() => host.Press("buttonItem5"), () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(1000, 1000)));
            Near(new gPoint(500, 500), doc.ViewCenter, 10);
            Assert.InRange(doc.ViewSize, 990, 1010);

            // The mouse moves from p to a point 200 pixels right and 50 down, then presses. The
            // world point first under p must end up under the release point, within one pixel.
            Point p = host.Pixel(new gPoint(500, 500)), to = new Point(p.X + 200, p.Y + 50);
            host.Input(() => host.Press("btnPan_2D"), () => Move(p), () => Move(to), () => Down(to));
            Point q = host.Pixel(new gPoint(500, 500));
            Assert.InRange(q.X - to.X, -1, 1);
            Assert.InRange(q.Y - to.Y, -1, 1);

            // The extents zoom returns exactly to the size that zoom-all gave.
            host.Press("btnZoomE_2D");
            Assert.Equal(all, doc.ViewSize, 6);
            // Showing the single wall polyline centres on the same point as zoom-all, so the
            // polyline spans the plan's extents.
            host.Viewer.ShowEntity(host.Viewer.GetAllFiguresInLayer("walls").OfType<vdPolyline>().Single());
            Near(new gPoint(2500, 2000), doc.ViewCenter);
            Assert.True(host.Shows(new gPoint(0, 0)) && host.Shows(new gPoint(5000, 4000)));

            host.Viewer.SetFullView();
            Color bk = host.Viewer.BackgroundColor;
            // Imaging a box must leave the view size and background colour as they were. The box's
            // corner pixel comes out white while its centre, the plan's (0,0) corner, holds
            // drawing.
            var shot = (Bitmap)host.Viewer.GetImageByBox(new Box(new gPoint(-500, -500), new gPoint(500, 500)), true);
            Assert.Equal(all, doc.ViewSize, 6);
            Assert.Equal(bk, host.Viewer.BackgroundColor);
            Assert.Equal(Color.White.ToArgb(), shot.GetPixel(2, 2).ToArgb());
            Assert.NotEqual(Color.White.ToArgb(), shot.GetPixel(shot.Width / 2, shot.Height / 2).ToArgb());
        }

        // The context menu; Esc ends a window zoom with no change but keeps a pan; a figure of no document is not shown.
        [Fact]
        public void Job05_MenusEscAndPublicCalls()
        {
            Open();
            host.Viewer.SetFullView();
            double all = doc.ViewSize;
            // These context-menu items are found by field name. One step of the first divides by
            // 1.3, and two steps of the second then give all / 1.3 × 1.3 × 1.3 = all × 1.3.
            Menu("缩小ToolStripMenuItem");
            Assert.Equal(all / 1.3, doc.ViewSize, 6);
            Menu("放大ToolStripMenuItem");
            Menu("放大ToolStripMenuItem");
            Assert.Equal(all * 1.3, doc.ViewSize, 6);
            // After this item the view size is back to all, which the check after the Esc
            // confirms. Both the cancelled window zoom and the ShowEntity call are measured
            // against that.
            Menu("toolStripMenuItem1");
            host.Input(() => host.Viewer.PostMessageToVDraw(), () => host.Click(new gPoint(0, 0)), () => host.Key(Keys.Escape));
            // This line belongs to no document, so showing it must not move or resize the view.
            host.Viewer.ShowEntity(new vdLine { StartPoint = new gPoint(-9000, -9000), EndPoint = new gPoint(-8000, -8000) });
            Assert.Equal(all, doc.ViewSize, 6);

            Point p = host.Pixel(new gPoint(0, 0));
            // The pan drags 30 pixels left and is then ended with Esc. The shift is kept, so the
            // origin's pixel moves by −30 ± 1.
            host.Input(() => host.Viewer.SetPan(), () => Move(p), () => Move(new Point(p.X - 30, p.Y)), () => host.Key(Keys.Escape));
            Assert.InRange(host.Pixel(new gPoint(0, 0)).X - p.X, -31, -29);
        }

        [Fact]
        public void Job06_ViewsAndRenderModes()
        {
            host.Viewer.OpenFile(Host.Drawing(Host.Plan));
            // The twenty words pair up by index / 2 into a button stem and its expected sign
            // triple. For example, "Top" and "0,0,1" press btnTopView and expect the viewer on +Z.
            foreach (var v in ("Top 0,0,1 Bottom 0,0,-1 Front 0,-1,0 Back 0,1,0 Left -1,0,0 Right 1,0,0 "
                + "NE 1,1,1 NW -1,1,1 SE 1,-1,1 SW -1,-1,1").Split(' ').Select((w, i) => new { w, i }).GroupBy(x => x.i / 2))
            {
                host.Press("btn" + v.First().w + "View");
                Assert.Equal(v.Last().w, Eye());
            }
            Menu("menuTopView");
            Assert.Equal("0,0,1", Eye());
            host.Press("btnFrontView");
            // ViewTop is called after a front view, so passing shows that the public call itself
            // turns the view back to top.
            host.Viewer.ViewTop();
            Assert.Equal("0,0,1", Eye());

            host.Viewer.SetPerspectiveMode(true);
            Assert.True(host.Viewer.IsPerspectiveMode);
            // SetPerspectiveMode turns perspective on, and this button toggles it off again.
            host.Press("btnPerspactive");
            Assert.False(host.Viewer.IsPerspectiveMode);

            foreach (var m in new[] { vdRender.Mode.Shade, vdRender.Mode.ShadeOn, vdRender.Mode.Render, vdRender.Mode.Hide, vdRender.Mode.Wire2d })
            {
                // Button names follow the enum names, except that Wire2d's button is spelt Wire2D.
                host.Press("btn" + (m == vdRender.Mode.Wire2d ? "Wire2D" : m.ToString()));
                Assert.Equal(m, doc.RenderMode);
            }
            host.Viewer.SetCurrentRenderMode(vdRender.Mode.Hide);
            Assert.Equal(vdRender.Mode.Hide, doc.RenderMode);
            // Turning edge lines on while in Hide mode switches the mode to ShadeOn.
            // ReSetVdrawRenderMode then brings it back to Wire2d.
            host.Viewer.IsShowEdgeLine = true;
            Assert.Equal(vdRender.Mode.ShadeOn, doc.RenderMode);
            host.Viewer.ReSetVdrawRenderMode(host.Viewer.vDraw);
            Assert.Equal(vdRender.Mode.Wire2d, doc.RenderMode);

            string ended = null;
            // The handler records the last action name that ended, so the test can tell which
            // action the rotate buttons ran.
            host.Viewer.vDraw.ActionEnd += (s, name) => ended = name;
            // The drag runs from (300,300) to (360,330) and is ended by a press there. This must
            // tilt the view away from top.
            host.Input(() => host.Press("btnRotation"), () => Move(new Point(300, 300)), () => Move(new Point(360, 330)), () => Down(new Point(360, 330)));
            Assert.Equal("ActionUserDynamicRot", ended);
            Assert.NotEqual("0,0,1", Eye());

            // Orbit about a picked point: that point stays where it is shown.
            host.Press("btnTopView");
            ended = null;
            gPoint corner = new gPoint(5000, 4000);
            Point at = host.Pixel(corner);
            // The corner (5000,4000) is clicked as the pivot, then dragged and ended with Esc. Its
            // pixel must stay within two pixels of where it was before.
            host.Input(() => host.Press("btnRotAroundPt"), () => host.Click(corner),
                () => Move(new Point(300, 300)), () => Move(new Point(340, 360)), () => host.Key(Keys.Escape));
            Assert.Equal("ActionUserDynamicRot", ended);
            Assert.NotEqual("0,0,1", Eye());
            Assert.InRange(host.Pixel(corner).X - at.X, -2, 2);
            Assert.InRange(host.Pixel(corner).Y - at.Y, -2, 2);

            // One walk: its button is checked while it runs, and one Esc ends it.
            double size = doc.ViewSize;
            var walk = host.Field<ButtonItem>("btnWalkThrough");
            bool during = false, again = true;
            // The first key step runs while the walk is active and records that the button is
            // checked. The first Esc ends the walk, and the last step finds the button unchecked
            // before a second Esc.
            host.Input(() => host.Press("btnWalkThrough"), () => { host.Key(Keys.Up); during = walk.Checked; }, () => host.Key(Keys.Escape),
                () => { again = walk.Checked; host.Key(Keys.Escape); });
            Assert.True(during && !again);
            // The walk leaves perspective on and a smaller view size behind it.
            Assert.True(host.Viewer.IsPerspectiveMode);
            Assert.True(doc.ViewSize < size);

            // Each press toggles section clipping on the active layout.
            host.Press("btnSlice");
            Assert.True(doc.ActiveLayOut.InSectionClipMode);
            host.Press("btnSlice");
            Assert.False(doc.ActiveLayOut.InSectionClipMode);

            // Host.Dialog returns the modal form now shown. Setting the slider to 100 and the
            // result to Yes closes it, and every layer's pen alpha must then be 100.
            host.Input(() => host.Press("btnTrans"), () => { var f = (frmTransparent)Host.Dialog(); f.trackBar1.Value = 100; f.DialogResult = DialogResult.Yes; });
            Assert.All(doc.Layers.Cast<vdLayer>(), l => Assert.Equal(100, l.PenColor.AlphaBlending));
        }

        [Fact]
        public void Job07_SaveAndRestoreView()
        {
            Open();
            host.Press("btnNEView");
            host.Viewer.SetZoomIn();
            // This snapshot is taken after a NE view and one zoom-in. It is compared after
            // switching to top and zoom-all, so the restore must bring back matrix, centre and
            // size.
            double[] matrix = doc.World2ViewMatrix.ToArray();
            gPoint center = doc.ViewCenter;
            double size = doc.ViewSize;
            ViewPortInfo info = host.Viewer.SaveCurrentViewPortInfo("东北");
            host.Press("btnTopView");
            host.Press("btnZoomAll");
            host.Viewer.SetCurrentViewFromViewInfo(info);
            // The two matrices are compared element by element, and the largest absolute
            // difference must stay below 1e-9.
            Assert.True(matrix.Zip(doc.World2ViewMatrix.ToArray(), (a, b) => Math.Abs(a - b)).Max() < 1e-9);
            Near(center, doc.ViewCenter);
            Assert.Equal(size, doc.ViewSize, 6);

            // Under a culture with a decimal comma the saved view still comes back, with no message.
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The German culture writes decimals with a comma, so the view info is saved and
            // parsed under it. The finally block puts the thread's culture back for later code.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                host.Press("btnNEView");
                matrix = doc.World2ViewMatrix.ToArray();
                info = host.Viewer.SaveCurrentViewPortInfo();
                host.Press("btnTopView");
                Form shown = null;
                // When no message box appears, Host.Dialog returns the main form, which the Same
                // check expects. A message box that does appear is dismissed with OK so the test
                // cannot hang, and it then fails the check.
                host.Input(() => host.Viewer.SetCurrentViewFromViewInfo(info), () => { shown = Host.Dialog(); if (shown != host.Form) shown.DialogResult = DialogResult.OK; });
                Assert.Same(host.Form, shown);
                Assert.True(matrix.Zip(doc.World2ViewMatrix.ToArray(), (a, b) => Math.Abs(a - b)).Max() < 1e-9);
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        // A matrix or centre text that does not parse is refused with a message; the perspective flag comes back.
        [Fact]
        public void Job07_BadViewInfoRefused_PerspectiveComesBack()
        {
            Open();
            host.Viewer.SetPerspectiveMode(true);
            // The info records perspective as on. Restoring it must set the viewer's flag and
            // check the perspective button, and restoring the second info must clear the flag.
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
            string m = on.ViewWorldToViewMatrix;
            // There are two bad inputs: a matrix whose last item is "x" paired with a valid
            // three-part centre, and a valid matrix paired with a two-part centre.
            foreach (var bad in new[] { new[] { "1,0,0,0,0,1,0,0,0,0,1,0,0,0,0,x", "0,0,0" }, new[] { m, "0,0" } })
            {
                var info = new ViewPortInfo { ViewWorldToViewMatrix = bad[0], ViewCenter = bad[1], ViewSize = 10 };
                Form shown = null;
                host.Input(() => host.Viewer.SetCurrentViewFromViewInfo(info), () => { shown = Host.Dialog(); shown.DialogResult = DialogResult.OK; });
                // A message form other than the main form must appear. The matrix text and centre
                // must stay as the SE view left them, so the size of 10 is not applied either.
                Assert.NotSame(host.Form, shown);
                Assert.Equal(matrix, doc.World2ViewMatrix.ToString());
                Near(center, doc.ViewCenter);
            }
        }

        [Fact]
        public void Job08_BackgroundColour()
        {
            Open();
            var c = Color.FromArgb(10, 20, 30);
            host.Viewer.BackgroundColor = c;
            // Pixel (2,2) is taken to be clear of drawing, so it shows the background colour.
            Assert.Equal(c.ToArgb(), Shown(new Point(2, 2)).ToArgb());

            var picker = host.Field<ColorPickerDropDown>("colorPicker");
            picker.SelectedColor = Color.Navy;
            // Pressing the picker opens a dialog that is accepted with OK. The picker's selected
            // colour then becomes the background.
            host.Input(() => host.Press(picker), () => Host.Dialog().DialogResult = DialogResult.OK);
            Assert.Equal(Color.Navy.ToArgb(), host.Viewer.BackgroundColor.ToArgb());

            host.Viewer.setBG(Color.White);
            Assert.Equal(Color.White.ToArgb(), Shown(new Point(2, 2)).ToArgb());
            // World (2500,0) lies on a wall line, so its pixel differs from the white background.
            Assert.NotEqual(Color.White.ToArgb(), Shown(host.Pixel(new gPoint(2500, 0))).ToArgb());

            // On a paper layout the layout shown takes the colour too.
            host.Press(host.Viewer.bar2.Items.OfType<ButtonItem>().Last());
            host.Viewer.setBG(Color.Gray);
            // The pump lets the paper layout repaint before its bitmap is read.
            Host.Pump();
            Assert.Equal(Color.Gray.ToArgb(), Shown(new Point(2, 2)).ToArgb());
        }

        // The colour set outlives a reset; a reset with IsPureColor off gives the gradient; the 2D picker with automatic pen colours.
        [Fact]
        public void Job08_ColourOutlivesReset_GradientWhenNotPure()
        {
            Open();
            host.Viewer.BackgroundColor = Color.DarkGreen;
            // A reset keeps the colour that was set. With IsPureColor off, the next reset instead
            // gives the model a DarkBlue to WhiteSmoke gradient.
            host.Viewer.ResetDrawing();
            Assert.Equal(Color.DarkGreen.ToArgb(), host.Viewer.BackgroundColor.ToArgb());
            host.Viewer.IsPureColor = false;
            host.Viewer.ResetDrawing();
            var model = doc.Model;
            Assert.Equal(Color.DarkBlue, model.BkColorEx);
            Assert.Equal(Color.WhiteSmoke, model.BkGradientColor);

            Globals.AutoChangePenColor = true;
            var picker = host.Field<ColorPickerDropDown>("colorPickerDropDown3");
            picker.SelectedColor = Color.Maroon;
            // With automatic pen colours on, this 2D picker sets the model colour to Maroon and
            // clears the gradient to Transparent.
            host.Input(() => host.Press(picker), () => Host.Dialog().DialogResult = DialogResult.OK);
            Assert.Equal(Color.Maroon.ToArgb(), model.BkColorEx.ToArgb());
            Assert.Equal(Color.Transparent, model.BkGradientColor);
        }

        /// <summary>
        /// Drawing A has lines at y = 0 and y = 1000 and a point at (0,3000).
        /// </summary>
        const string CompareA = @"{ ""Model"": {""Entities"":[ {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[4000,0]},
    {""type"":""Line"",""StartPoint"":[0,1000],""EndPoint"":[4000,1000]}, {""type"":""Point"",""InsertionPoint"":[0,3000]} ]} }";
        /// <summary>
        /// Every "1000]" becomes "2000]". Both ends of the second line move, so B's second line
        /// lies at y = 2000 while the first line and the point stay.
        /// </summary>
        static readonly string CompareB = CompareA.Replace("1000]", "2000]");
        /// <summary>
        /// Per the checks below, parts common to both drawings are marked grey, A's y = 1000 line
        /// green and B's y = 2000 line red.
        /// </summary>
        static readonly Color Grey = Color.FromArgb(125, 125, 125), Green = Color.FromArgb(0, 255, 0), Red = Color.FromArgb(255, 0, 0);

        // Whether the pixels at the world point (or just above or below it) show the colour, in the view's bitmap or on the screen.
        bool Marked(gPoint world, Color c, bool screen = false)
        {
            Point p = host.Pixel(world);
            // A five-pixel column from dy = −2 to +2 lets a one-pixel line count even if it lands
            // up to two rows off.
            var column = Enumerable.Range(-2, 5).Select(dy => Shown(new Point(p.X, p.Y + dy)));
            if (screen)
            {
                var shot = new Bitmap(1, 5);
                // The 1×5 screen copy starts two rows above p, so it covers the same rows as the
                // bitmap column.
                using (var g = Graphics.FromImage(shot)) g.CopyFromScreen(host.Viewer.vDraw.PointToScreen(new Point(p.X, p.Y - 2)), Point.Empty, shot.Size);
                column = Enumerable.Range(0, 5).Select(y => shot.GetPixel(0, y));
            }
            return column.Any(x => x.ToArgb() == c.ToArgb());
        }

        [Fact]
        public void Job23_CompareDrawings()
        {
            Open(CompareA);
            host.Viewer.DrawingCompare(Host.Drawing(CompareB));
            Host.Pump();
            Assert.True(Marked(new gPoint(2000, 0), Grey));
            Assert.True(Marked(new gPoint(2000, 1000), Green));
            Assert.True(Marked(new gPoint(2000, 2000), Red));
            // A window zoom over the changed area must keep the red mark. After a further zoom-in
            // both marks must also show on screen, not just in the memory bitmap.
            host.Input(() => host.Viewer.ZoomWindows(), () => host.Click(new gPoint(1000, -500)), () => host.Click(new gPoint(3000, 2500)));
            Assert.True(Marked(new gPoint(2000, 2000), Red));
            host.Viewer.SetZoomIn();
            Host.Pump();
            Assert.True(Marked(new gPoint(2000, 2000), Red, true) && Marked(new gPoint(2000, 1000), Green, true));
            // Clearing removes both the red and the grey marks.
            host.Viewer.ClearDrawingCompare();
            Assert.False(Marked(new gPoint(2000, 2000), Red));
            Assert.False(Marked(new gPoint(2000, 0), Grey));

            // TestCompare hides the main control and shows the compare control holding B's three
            // entities. ClearDrawingCompare makes the main control visible again.
            host.Viewer.TestCompare(Host.Drawing(CompareB));
            var other = host.Field<VectorDraw.Professional.Control.VectorDrawBaseControl>("vDrawCompare");
            Assert.False(host.Viewer.vDraw.Visible);
            Assert.True(other.Visible);
            Assert.Equal(3, other.ActiveDocument.Model.Entities.Count);
            host.Viewer.ClearDrawingCompare();
            Assert.True(host.Viewer.vDraw.Visible);
        }

        // VP1's centre (2524, 1762) shows the plane's (100, 50), 304.8 mm to a foot; VP2, inside it, from its centre (1450, 1350)
        // at half scale a plane moved to (10, 0) and turned by 90 degrees; VP3 has no title; VP4 clips.
        const string Sheet = @"{ ""Model"": {""Entities"":[
    {""type"":""SelbeNo.VDraw.vdRect_ViewPort"",""InsertionPoint"":[1000,1000],""Width"":3048,""Height"":1524,""Name"":""VP1"",""Title"":""一层平面"",
     ""PlaneMid_PT"":[100,50,0],""ViewRange_Top"":3.5},
    {""type"":""SelbeNo.VDraw.vdRect_ViewPort"",""InsertionPoint"":[1200,1200],""Width"":500,""Height"":300,""Name"":""VP2"",""Title"":""详图"",
     ""ClipMatrix"":[0.5,0,0,0, 0,0.5,0,0, 0,0,1,0, 0,0,0,1],""PlaneMin_PT"":[-1,-1,0],""PlaneMax_PT"":[1,1,0],
     ""PlaneMid_PT_New"":[10,0,0],""PlaneMin_PT_New"":[11,-1,0],""PlaneMax_PT_New"":[9,1,0]},
    {""type"":""SelbeNo.VDraw.vdRect_ViewPort"",""InsertionPoint"":[4500,1000],""Width"":1000,""Height"":1000,""Name"":""VP3""},
    {""type"":""SelbeNo.VDraw.vdRect_ViewPort"",""InsertionPoint"":[4500,2500],""Width"":1000,""Height"":1000,""Name"":""VP4"",""Title"":""剖面"",""NeedClip"":true},
    {""type"":""Line"",""StartPoint"":[2000,1500],""EndPoint"":[3500,2000]} ]} }";

        [Fact]
        public void Job24_ViewportCoordinatesAndImage()
        {
            Open(Sheet);
            // VP1 shows 304.8 sheet units per plane unit, so an offset of (609.6, 304.8) from its
            // centre is (2, 1) in the plane. It therefore maps to (102, 51), taking z = 3.5 from
            // ViewRange_Top.
            gPoint sheet = new gPoint(2524 + 609.6, 1762 + 304.8);
            gPoint picked = null;
            host.Input(() => picked = host.Viewer.GetPoint(null), () => host.Click(sheet));
            Near(new gPoint(102, 51, 3.5), picked, 0.05);

            // The reverse call ignores the given z of 9. It puts a vdPoint at the sheet point and
            // centres the view on it.
            host.Viewer.SetPoint(new gPoint(102, 51, 9), "VP1");
            Near(sheet, doc.ViewCenter, 1e-9);
            Assert.Contains(doc.Model.Entities.OfType<vdPoint>(), pt => pt.InsertionPoint.Distance3D(sheet) < 1e-9);

            gPoint cur = null;
            // A tolerance of 10 allows for the click passing through pixel rounding.
            host.Input(() => cur = host.Viewer.GetCurgPoint(), () => host.Click(new gPoint(1234, 567)));
            Near(new gPoint(1234, 567), cur, 10);

            gPoint min = null, max = null, mid = null; double ang = -1; vdRect_ViewPort vp = null;
            host.Input(() => vp = host.Viewer.GetOverLayPoint(out min, out max, out mid, out ang), () => host.Click(sheet));
            Assert.Equal("VP1", vp.Name);
            // VP1 is 3048 × 1524 sheet units, which is 10 × 5 plane units around (100,50). That
            // gives min (95,47.5) and max (105,52.5) at z 3.5.
            Near(new gPoint(95, 47.5, 3.5), min, 1e-9);
            Near(new gPoint(105, 52.5, 3.5), max, 1e-9);

            string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            double size = doc.ViewSize;
            // Writing the overlay image must not change the view. The file is 5000 × 2500 pixels,
            // and sampling every 7th pixel must find only black and white.
            host.Viewer.OverLay(png, vp);
            Assert.Equal(size, doc.ViewSize, 6);
            using (var img = new Bitmap(png))
            {
                Assert.Equal(new Size(5000, 2500), img.Size);
                var colours = Enumerable.Range(0, img.Width / 7).SelectMany(x => Enumerable.Range(0, img.Height / 7).Select(y => img.GetPixel(x * 7, y * 7).ToArgb()));
                Assert.Equal(new[] { Color.Black.ToArgb(), Color.White.ToArgb() }, colours.Distinct().OrderBy(v => v));
            }
        }

        // The innermost titled, unclipped viewport counts; a moved and turned plane maps both ways; Esc picks nothing.
        [Fact]
        public void Job24_InnermostViewport_TurnedPlaneBothWays()
        {
            Open(Sheet);
            // (500,500) lies outside every viewport, (5000,1500) falls in the untitled VP3 and
            // (5000,3000) in the clipping VP4. None of them yields a point.
            Assert.Null(host.Viewer.GetPoint(new gPoint(500, 500)));
            Assert.Null(host.Viewer.GetPoint(new gPoint(5000, 1500)));
            Assert.Null(host.Viewer.GetPoint(new gPoint(5000, 3000)));

            // Here 152.4 sheet units is half a plane unit at VP1's scale, doubled to 1 by VP2's
            // half scale. Turned by 90 degrees, +x on the sheet becomes +y in the plane, so the
            // result is (10,0) + (0,1) = (10,1,0).
            gPoint sheet = new gPoint(1450 + 152.4, 1350);
            Near(new gPoint(10, 1, 0), host.Viewer.GetPoint(sheet), 1e-9);
            host.Viewer.SetPoint(new gPoint(10, 1), "VP2");
            Near(sheet, doc.ViewCenter, 1e-9);

            gPoint min = null, max = null, mid = null; double ang = 0; vdRect_ViewPort vp = null;
            // Clicking inside VP2, which sits inside VP1, picks VP2 and reports its turn of π/2
            // and its moved centre (10,0,0).
            host.Input(() => vp = host.Viewer.GetOverLayPoint(out min, out max, out mid, out ang), () => host.Click(new gPoint(1500, 1300)));
            Assert.Equal("VP2", vp.Name);
            Assert.Equal(Math.PI / 2, ang, 9);
            Near(new gPoint(10, 0, 0), mid);

            // Esc returns no viewport and leaves the out points null.
            host.Input(() => vp = host.Viewer.GetOverLayPoint(out min, out max, out mid, out ang), () => host.Key(Keys.Escape));
            Assert.Null(vp);
            Assert.Null(min);
            int count = doc.Model.Entities.Count;
            // A viewport name that matches none adds no entity.
            host.Viewer.SetPoint(new gPoint(10, 1), "无此视口");
            Assert.Equal(count, doc.Model.Entities.Count);
        }
    }
}
