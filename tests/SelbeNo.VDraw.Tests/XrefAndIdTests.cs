// Jobs 22 (xrefs), 25 (element ids), 26 (text search), 27 (fonts, text height), 28 (options, snap settings).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using Xunit;

namespace SelbeNo.VDraw.Tests
{
    /// <summary>
    /// Each fact opens its own Host in a using block, so no drawing or viewer carries over between
    /// facts. The option facts also change the static C_Globals and put it back with ResetOptions
    /// before they end.
    /// </summary>
    public class XrefAndIdTests
    {
        const string Xref = "{'Model':{'Entities':[{'type':'Line','StartPoint':[0,0],'EndPoint':[2000,0]}]}}";
        /// <summary>
        /// REVIT ids are given both as strings and as numbers, and both come back as ints. The
        /// third line's id 7 is at or below 10, so no pick returns it. The circle carries only a
        /// HandleID. The last line lies far to the right, outside the smaller windows.
        /// </summary>
        const string Ids = @"{'Model':{'Entities':[
  {'type':'Line','StartPoint':[0,0],'EndPoint':[1000,0],'XProperties':{'REVIT':'500329'}},
  {'type':'Line','StartPoint':[0,500],'EndPoint':[1000,500],'XProperties':{'REVIT':500330}},
  {'type':'Line','StartPoint':[0,800],'EndPoint':[1000,800],'XProperties':{'REVIT':'7'}},
  {'type':'Circle','Center':[3000,500],'Radius':200,'XProperties':{'HandleID':42}},
  {'type':'Line','StartPoint':[5000,0],'EndPoint':[6000,0],'XProperties':{'REVIT':'500331'}}]}}";
        /// <summary>
        /// The counted texts are B at 100, C at 300 and A at 200 inside the Tag block, and
        /// (100+300+200)/3 = 200. The 5000-high text on __DimEntity is excluded, and the 5000-long
        /// line is what the calibration clicks measure.
        /// </summary>
        const string Heights = @"{'Layers':[{'Name':'0'},{'Name':'__DimEntity'}],
  'Blocks':[{'Name':'Tag','Entities':[{'type':'Text','TextString':'A','Height':200}]}],
  'Model':{'Entities':[{'type':'Line','StartPoint':[0,0],'EndPoint':[5000,0]},
  {'type':'Text','InsertionPoint':[0,1000],'TextString':'B','Height':100}, {'type':'Text','InsertionPoint':[0,2000],'TextString':'C','Height':300},
  {'type':'Text','Layer':'__DimEntity','InsertionPoint':[0,3000],'TextString':'5000','Height':5000},
  {'type':'Insert','Block':'Tag','InsertionPoint':[3000,2000]}]}}";


        /// <summary>
        /// Returns the most recently opened form of type T; Last throws if none is open.
        /// </summary>
        static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Last();
        /// <summary>
        /// Looks only at the form's direct child controls; a null predicate matches the first
        /// control of type TC.
        /// </summary>
        static TC Ctl<TC>(Form f, Func<TC, bool> which = null) where TC : Control => f.Controls.OfType<TC>().First(which ?? (c => true));
        /// <summary>
        /// Writes into the first editable text box, skipping read-only ones, then presses the 确定
        /// button.
        /// </summary>
        static void Type(Form f, string real) { Ctl<TextBox>(f, t => !t.ReadOnly).Text = real; Host.Press(f, "确定"); }
        /// <summary>
        /// Uses the first text box whether read-only or not, and pumps messages so the zoom is done
        /// before the view is checked.
        /// </summary>
        static void Search(Form f, string key) { Ctl<TextBox>(f).Text = key; Host.Press(f, "查找"); Host.Pump(); }
        /// <summary>
        /// Null when no xref insert is present; SingleOrDefault throws if there are two.
        /// </summary>
        static vdInsert XrefOf(Host host) => host.Viewer.vDraw.ActiveDocument.Entities.OfType<vdInsert>().SingleOrDefault(i => i.Block.IsXref);
        static int Searches => Application.OpenForms.OfType<frmSearchTextUpgrade>().Count();

        // The view is zoomed in around the world point: it is shown near the middle.
        static bool Centred(Host host, gPoint p)
        {
            // Allows a tenth of the client size around its centre, using integer division: with an
            // 800×600 view, within 80 px horizontally and 60 px vertically of (400,300).
            Point px = host.Pixel(p);
            Size s = host.Viewer.vDraw.ClientSize;
            return Math.Abs(px.X - s.Width / 2) < s.Width / 10 && Math.Abs(px.Y - s.Height / 2) < s.Height / 10;
        }

        /// <summary>
        /// Replaces the shared option values with defaults: a new SetOptionParam, no font name and
        /// a height scale of 1.
        /// </summary>
        static void ResetOptions() { C_Globals.optionParam = new SetOptionParam(); C_Globals.FontName = null; C_Globals.HeightScale = 1; }

        [Fact]
        public void Job22_ExternalReferences()
        {
            using (var host = new Host().Open(Host.Plan))
            {
                var v = host.Viewer;
                var ents = v.vDraw.ActiveDocument.Entities;
                string file = Host.Drawing(Xref);
                Assert.True(v.AddXRef(file));
                var x = XrefOf(host);
                // A newly added xref sits at index 0 of the entity list.
                Assert.Same(x, ents[0]);
                // With false, the insert moves to the end of the list.
                v.SetXRefToBack(file, false);
                Assert.Same(x, ents[ents.Count - 1]);
                v.SetXrefColor(file, Color.Blue);
                Assert.True(x.Block.XrefNeedFade && x.Block.XrefFadeColor == Color.Blue);
                v.RestoreXrefColor(file);
                Assert.False(x.Block.XrefNeedFade);

                // Doubling the scale turns the 2000 width into 4000; widths are compared to three
                // decimals.
                Assert.True(v.ScaleXref(file, 2));
                Assert.Equal(4000, x.BoundingBox.Width, 3);
                bool ok = false;
                // The two clicks measure 5000 units and 2500 is typed as the real length, so the
                // scale falls by 2500/5000: 4000 × 0.5 = 2000.
                host.Input(() => ok = v.SetXrefScale(file),
                    () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(5000, 0)), () => Type(Open<frmXrefScale>(), "2500"));
                Assert.True(ok);
                Assert.Equal(2000, x.BoundingBox.Width, 3);

                // The base point is the origin, so moving by (5000,4000) leaves the insertion
                // point at (5000,4000).
                host.Input(() => ok = v.MoveXref(file), () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(5000, 4000)));
                Assert.True(ok);
                Assert.Equal(0, x.InsertionPoint.Distance2D(new gPoint(5000, 4000)), 3);

                Assert.True(v.RemoveXref(file));
                Assert.Null(XrefOf(host));
            }
        }

        // Unreadable files, unknown or removed xrefs and a cancelled scale change nothing and report false.
        [Fact]
        public void Job22_XrefThatCannotBeLoaded_OrIsGone()
        {
            using (var host = new Host().Open(Host.Plan))
            {
                var v = host.Viewer;
                // Comparing the entity count shows that failed loads insert nothing.
                int count = v.vDraw.ActiveDocument.Entities.Count;
                Assert.False(v.AddXRef("/no/such/file.dwg"));
                Assert.False(v.AddXRef(Host.Drawing("not a drawing")));
                Assert.Equal(count, v.vDraw.ActiveDocument.Entities.Count);
                Assert.False(v.ScaleXref("/no/such/file.dwg", 2));
                Assert.False(v.SetXrefScale(""));

                string file = Host.Drawing(Xref);
                Assert.True(v.AddXRef(file));
                bool ok = true;
                // Cancelling the scale dialog returns false and leaves the width at 2000.
                host.Input(() => ok = v.SetXrefScale(file),
                    () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(5000, 0)), () => Host.Press(Open<frmXrefScale>(), "取消"));
                Assert.False(ok);
                Assert.Equal(2000, XrefOf(host).BoundingBox.Width, 3);

                Assert.True(v.RemoveXref(file));
                // A second removal of the same file reports false.
                Assert.False(v.RemoveXref(file));
                Assert.False(v.ScaleXref(file, 2));
                ok = true;
                // No clicks are supplied; with the xref gone the call reports false.
                host.Input(() => ok = v.MoveXref(file));
                Assert.False(ok);
            }
        }

        [Fact]
        public void Job25_ElementIds()
        {
            using (var host = new Host().Open(Ids))
            {
                var v = host.Viewer;
                var vd = v.vDraw;
                List<int> ids = null;
                // The window from (-100,-100) to (3500,1000) encloses the three left lines and the
                // circle. Only 500329 and 500330 come back: 7 is not above 10, the circle's
                // HandleID is not taken by a window, and the line at x 5000 lies outside.
                host.Input(() => ids = v.GetFigures(vd), () => host.Click(new gPoint(-100, -100)), () => host.Click(new gPoint(3500, 1000)));
                Assert.Equal(new[] { 500329, 500330 }, ids);
                int id = -1;
                // (3200,500) lies on the circle's edge, 200 from its centre at (3000,500), so the
                // pick returns its HandleID.
                host.Input(() => id = v.GetFigure(vd), () => host.Click(new gPoint(3200, 500)));
                Assert.Equal(42, id);
                host.Input(() => id = v.GetFigure(vd), () => host.Click(new gPoint(500, 0)));
                Assert.Equal(500329, id);

                var ents = vd.ActiveDocument.ActiveLayOut.Entities;
                // Highlight frames are the undeleted vdRects tagged with a TempRec extended
                // property.
                Func<List<vdRect>> frames = () => ents.OfType<vdRect>().Where(r => !r.Deleted && r.XProperties.FindName("TempRec") != null).ToList();
                v.HighLightFigure(500331, vd);
                // The line from 5000 to 6000 has a 1000 × 0 box; the mean side is 500 and 2% of it
                // is 10, which puts the corner at (4990,-10).
                Assert.Equal(new[] { 4990.0, -10 }, new[] { frames().Last().InsertionPoint.x, frames().Last().InsertionPoint.y });  // 2% of the mean side out
                Assert.IsType<vdLine>(ents.Single(f => f.HighLight));
                Assert.Equal(1, frames().Count);
                Assert.True(Centred(host, new gPoint(5500, 0)));
                // Only two figures stay highlighted and there are two frames, one per figure, so
                // the earlier highlight and frame are replaced. The last frame belongs to the line
                // at y 500 and has its corner at (-10,490), the same 10 margin.
                v.HighLightFigures(new List<string> { "500329", "500330" }, vd);
                Assert.Equal(2, ents.Count(f => f.HighLight));
                Assert.Equal(2, frames().Count);
                Assert.Equal(new[] { -10.0, 490 }, new[] { frames().Last().InsertionPoint.x, frames().Last().InsertionPoint.y });
                // Clearing leaves no highlighted figure and no live frame.
                v.ClearHighLight(vd);
                Assert.DoesNotContain(ents, f => f.HighLight);
                Assert.Equal(0, frames().Count);
            }
        }

        // A window takes REVIT ids above 10 of figures inside it only; a box takes crossing figures and HandleID; layers
        // stay locked; a pick on nothing, on a figure without an id, or a cancelled window gives no id.
        [Fact]
        public void Job25_IdRules()
        {
            using (var host = new Host().Open(Ids))
            {
                var v = host.Viewer;
                var vd = v.vDraw;
                List<int> ids = null;
                // This window covers the lines at y 500 and 800 and the circle but not the line at
                // y 0. Only 500330 is returned.
                host.Input(() => ids = v.GetFigures(vd), () => host.Click(new gPoint(-100, 200)), () => host.Click(new gPoint(5500, 1000)));
                Assert.Equal(new[] { 500330 }, ids);
                // Escape after the first corner yields an empty list, not null.
                host.Input(() => ids = v.GetFigures(vd), () => host.Click(new gPoint(-100, -100)), () => host.Key(Keys.Escape));
                Assert.Empty(ids);
                // The given box crosses both lines at the origin and the right-hand line and
                // contains the circle, while the line at y 800 lies outside. Results follow entity
                // order, and HandleID 42 is included.
                Assert.Equal(new[] { 500329, 500330, 42, 500331 }, v.GetFigures(vd, new gPoint(500, -100), new gPoint(5500, 600)));
                Assert.All(vd.ActiveDocument.Layers.Cast<vdLayer>(), l => Assert.True(l.Lock));
                int id = -1;
                // (2000,300) hits no figure, and 0 is returned.
                host.Input(() => id = v.GetFigure(vd), () => host.Click(new gPoint(2000, 300)));
                Assert.Equal(0, id);
                // (500,800) lies on the line whose id is 7, and it gives 0 too.
                host.Input(() => id = v.GetFigure(vd), () => host.Click(new gPoint(500, 800)));
                Assert.Equal(0, id);
            }
        }

        // The host's search window (SetSearchText) and the context menu's 文字查找 zoom the view to the text found.
        [Fact]
        public void Job26_TextSearch()
        {
            using (var host = new Host().Open(Host.Plan))
            {
                var v = host.Viewer;
                // Each region is a text with its Min and Max corners. The search for 卧室 matches
                // the first region, whose centre is ((500+1100)/2, (3000+3300)/2) = (800,3150);
                // the second region's centre stays off-centre.
                v.SetSearchText("[{'Text':'卧室一','Min':[500,3000],'Max':[1100,3300]},{'Text':'厨房','Min':[4000,500],'Max':[4600,800]}]");
                Search(Open<frmSearchTextUpgrade>(), "卧室");
                Assert.True(Centred(host, new gPoint(800, 3150)));
                Assert.False(Centred(host, new gPoint(4300, 650)));
                v.CloseSearchFrm(); Host.Pump();
                Assert.Equal(0, Searches);

                v.SetFullView();
                // The context menu item is reached through the host's field and clicked directly.
                host.Field<ToolStripMenuItem>("文字查找ToolStripMenuItem").PerformClick();
                var s = Open<frmSearchText>();
                Size view = v.vDraw.ClientSize;
                // The dialog must not cover the centre of the view, where a found text is placed.
                Assert.False(s.Bounds.Contains(v.vDraw.PointToScreen(new Point(view.Width / 2, view.Height / 2))));  // the found text stays visible
                Search(s, "客");
                // Without regions the search finds the single text on the Notes layer and centres
                // its bounding-box midpoint.
                Assert.True(Centred(host, v.GetAllFiguresInLayer("Notes").Single().BoundingBox.MidPoint));
                s.Close();
            }
        }

        // One search window at a time, again after CloseSearchFrm; with no regions it searches the drawing; bad JSON opens none.
        [Fact]
        public void Job26_SearchWindowRules()
        {
            using (var host = new Host().Open(Host.Plan))
            {
                var v = host.Viewer;
                // Unparsable JSON opens no search window.
                v.SetSearchText("{ broken");
                Assert.Equal(0, Searches);
                v.SetSearchText("[]");
                // A second call reuses the open window, so the count stays at 1.
                v.SetSearchText("[]");
                Assert.Equal(1, Searches);
                v.CloseSearchFrm();
                // After closing, an empty string opens a new window that searches the drawing's
                // own texts.
                v.SetSearchText("");
                Search(Open<frmSearchTextUpgrade>(), "客厅");
                Assert.True(Centred(host, v.GetAllFiguresInLayer("Notes").Single().BoundingBox.MidPoint));
                v.CloseSearchFrm();
            }
        }

        // Heights scale from each text's first height, so font changes don't compound.
        [Fact]
        public void Job27_FontsAndTextHeight()
        {
            using (var host = new Host().Open(Host.Plan))
            {
                var v = host.Viewer;
                // Both heights read 300 from the Plan drawing's single text.
                Assert.Equal(300, v.GetTxtHeight(), 3);
                Assert.Equal(300, v.TxtHeight, 3);
                Assert.False(v.IsUnitMeter());
                var text = (vdText)v.GetAllFiguresInLayer("Notes").Single();
                var styles = v.vDraw.ActiveDocument.TextStyles.Cast<vdTextstyle>();
                // A factor of 2 on the first height 300 gives 600.
                v.ChangeFont("仿宋", 2);
                Assert.Equal(600, text.Height, 3);
                Assert.All(styles, s => Assert.Equal("simfang.ttf", s.FontFile));
                // The factor applies to the first height 300, not to the current 600, so 0.5 gives
                // 150.
                v.ChangeFont("天正", 0.5);
                Assert.Equal(150, text.Height, 3);
                Assert.All(styles, s => Assert.Equal("gbcbig.shx", s.BigFontFile));
                v.OpenDwgFile(Host.Drawing(Host.Plan.Replace(@"""Height"":300", @"""Height"":0.5")));  // in metres, same handles
                // The reopened text starts at 0.5, and 0.5 × 2 = 1.
                v.ChangeFont("宋体", 2);
                Assert.Equal(1, ((vdText)v.GetAllFiguresInLayer("Notes").Single()).Height, 3);
            }
        }

        // GetTxtHeight averages the texts, in blocks too, not measurement texts; TxtHeight follows the calibrated scale;
        // a drawing in metres has small texts.
        [Fact]
        public void Job27_TextHeightRules()
        {
            using (var host = new Host().Open(Heights))
            {
                var v = host.Viewer;
                Assert.Equal(200, v.GetTxtHeight(), 3);
                // The clicks measure the 5000 drawing units and 10000 is typed as the real length,
                // so TxtHeight is 200 × 5000/10000 = 100.
                host.Input(() => host.Press("buttonItem8"),
                    () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(5000, 0)), () => Type(Open<frmAdjust>(), "10000"));
                Assert.Equal(100, v.TxtHeight, 3);
                // A drawing whose only text is 0.5 high counts as being in metres.
                v.OpenDwgFile(Host.Drawing("{'Model':{'Entities':[{'type':'Text','TextString':'m','Height':0.5}]}}"));
                Assert.True(v.IsUnitMeter());
            }
        }

        // The option dialog (SetOption with the host's values, btnSet) and the snap dialog (btnOsnap).
        [Fact]
        public void Job28_OptionsAndSnap()
        {
            using (var host = new Host().Open(Host.Plan))
            {
                var v = host.Viewer;
                var doc = v.vDraw.ActiveDocument;
                Func<Form, CheckBox> speed = f => Ctl<CheckBox>(f, c => c.Text == "速度优先显示");
                object result = null;
                // The anonymous object's values prefill the dialog, and the checks confirm they
                // arrive. Ticking speed and confirming returns a SetOptionParam with IsSet true.
                host.Input(() => result = v.SetOption(new { IsFill = true, FontName = "黑体", HeightScale = 2.5 }), () =>
                {
                    var f = Open<frmOption>();
                    Assert.True(Ctl<CheckBox>(f, c => c.Text == "绘制面积填充").Checked);
                    Assert.Equal("黑体", Ctl<ComboBox>(f).SelectedItem);
                    Assert.Equal(2.5m, Ctl<NumericUpDown>(f).Value);
                    speed(f).Checked = true;
                    Host.Press(f, "确定");
                });
                var p = Assert.IsType<SetOptionParam>(result);
                Assert.True(p.IsSet && p.IsFill && p.IsFirstSpeed && p.FontName == "黑体" && p.HeightScale == 2.5);
                // Speed priority switches rendering to HighSpeed.
                Assert.Equal(vdRender.RenderingQualityMode.HighSpeed, doc.RenderingQuality);

                // Reopening the dialog through btnSet and unticking speed restores HighQuality.
                host.Input(() => host.Press("btnSet"), () => { var f = Open<frmOption>(); speed(f).Checked = false; Host.Press(f, "确定"); });
                Assert.Equal(vdRender.RenderingQualityMode.HighQuality, doc.RenderingQuality);

                host.Field<DevComponents.DotNetBar.ButtonItem>("btnOsnap").Visible = true;
                host.Input(() => host.Press("btnOsnap"), () =>
                {
                    var f = Open<frmSnapSet>();
                    // Checking item 0 and clearing item 1 leaves END as the only snap mode.
                    Ctl<CheckedListBox>(f).SetItemChecked(0, true);
                    Ctl<CheckedListBox>(f).SetItemChecked(1, false);
                    Host.Press(f, "确定");
                });
                Assert.Equal(OsnapMode.END, doc.osnapMode);
                // Puts the static options back.
                ResetOptions();
            }
        }

        // SetOption's cancel returns null and applies nothing; InitSetOption applies the host's values only when IsSet.
        [Fact]
        public void Job28_OptionRules()
        {
            using (var host = new Host().Open(Host.Plan))
            {
                var v = host.Viewer;
                var doc = v.vDraw.ActiveDocument;
                // With IsSet false nothing is applied: hatching stays shown and rendering is not
                // HighSpeed.
                v.InitSetOption(new { IsSet = false, IsFill = false, IsFirstSpeed = true });
                Assert.True(doc.GlobalRenderProperties.ShowPolyHatch);
                Assert.NotEqual(vdRender.RenderingQualityMode.HighSpeed, doc.RenderingQuality);
                // A dictionary is read like the anonymous object. IsFill is absent here and
                // hatching turns off.
                v.InitSetOption(new Dictionary<string, object> { { "IsSet", true }, { "IsFirstSpeed", true }, { "FontName", "仿宋" } });
                Assert.False(doc.GlobalRenderProperties.ShowPolyHatch);
                Assert.Equal(vdRender.RenderingQualityMode.HighSpeed, doc.RenderingQuality);
                Assert.Equal("仿宋", C_Globals.FontName);

                // The non-null start value shows that null really was returned.
                object result = "";
                host.Input(() => result = v.SetOption(new { IsSet = true, IsFill = true }), () => Host.Press(Open<frmOption>(), "取消"));
                Assert.Null(result);
                // Hatching stays off, so the cancelled IsFill was not applied.
                Assert.False(doc.GlobalRenderProperties.ShowPolyHatch);
                ResetOptions();
            }
        }
    }
}
