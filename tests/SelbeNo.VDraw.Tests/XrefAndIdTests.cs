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
    public class XrefAndIdTests
    {
        const string Xref = @"{ ""Model"": {""Entities"":[ {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[2000,0]} ]} }";

        const string Ids = @"{ ""Model"": {""Entities"":[
    {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[1000,0],""XProperties"":{""REVIT"":""500329""}},
    {""type"":""Line"",""StartPoint"":[0,500],""EndPoint"":[1000,500],""XProperties"":{""REVIT"":500330}},
    {""type"":""Line"",""StartPoint"":[0,800],""EndPoint"":[1000,800],""XProperties"":{""REVIT"":""7""}},
    {""type"":""Line"",""StartPoint"":[200,300],""EndPoint"":[800,300]},
    {""type"":""Circle"",""Center"":[3000,500],""Radius"":200,""XProperties"":{""HandleID"":42}},
    {""type"":""Line"",""StartPoint"":[5000,0],""EndPoint"":[6000,0],""XProperties"":{""REVIT"":""500331""}} ]} }";

        static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Last();
        static TC Ctl<TC>(Form f, Func<TC, bool> which = null) where TC : Control => f.Controls.OfType<TC>().First(which ?? (c => true));
        static void Press(Form f, string text) => Ctl<Button>(f, b => b.Text == text).PerformClick();
        static vdInsert XrefInsert(Host host) => host.Viewer.vDraw.ActiveDocument.Entities.OfType<vdInsert>().SingleOrDefault(i => i.Block.IsXref);
        static void Search(Form f, string key) { Ctl<TextBox>(f).Text = key; Press(f, "查找"); }

        // The pixel of a world point lies near the middle of the view (the view is zoomed to it).
        static bool Centred(Host host, gPoint p)
        {
            Point px = host.Pixel(p);
            Size s = host.Viewer.vDraw.ClientSize;
            return Math.Abs(px.X - s.Width / 2) < s.Width / 10 && Math.Abs(px.Y - s.Height / 2) < s.Height / 10;
        }

        // Job 22: attach an external reference, order, fade, scale (by value and by two picks), move, remove.
        [Fact]
        public void Job22_ExternalReferences()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.OpenDwgFile(Host.Drawing(Host.Plan)); Host.Pump();
                string file = Host.Drawing(Xref);
                Assert.True(v.AddXRef(file));
                var ents = v.vDraw.ActiveDocument.Entities;
                var x = XrefInsert(host);
                Assert.Same(x, ents[0]);
                v.SetXRefToBack(file, false);
                Assert.Same(x, ents[ents.Count - 1]);
                v.SetXrefColor(file, Color.Blue);
                Assert.True(x.Block.XrefNeedFade && x.Block.XrefFadeColor == Color.Blue);
                v.RestoreXrefColor(file);
                Assert.False(x.Block.XrefNeedFade);

                Assert.True(v.ScaleXref(file, 2));
                Assert.Equal(4000, x.BoundingBox.Width, 3);
                bool scaled = false;
                host.Input(() => scaled = v.SetXrefScale(file),
                    () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(5000, 0)),
                    () => { var f = Open<frmXrefScale>(); Ctl<TextBox>(f, t => !t.ReadOnly).Text = "2500"; Press(f, "确定"); });
                Assert.True(scaled);
                Assert.Equal(2000, x.BoundingBox.Width, 3);

                bool moved = false;
                host.Input(() => moved = v.MoveXref(file),
                    () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(5000, 4000)));
                Assert.True(moved);
                Assert.Equal(5000, x.InsertionPoint.x, 3);
                Assert.Equal(4000, x.InsertionPoint.y, 3);

                Assert.True(v.RemoveXref(file));
                Assert.Null(XrefInsert(host));
                Assert.False(v.RemoveXref(file));
            }
        }

        // Files that can't be attached, names never attached or already removed, and a cancelled scale leave the drawing as it was.
        [Fact]
        public void Job22_XrefThatCannotBeLoaded_OrIsGone()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.OpenDwgFile(Host.Drawing(Host.Plan)); Host.Pump();
                int count = v.vDraw.ActiveDocument.Entities.Count;
                Assert.False(v.AddXRef("/no/such/file.dwg"));
                Assert.False(v.AddXRef(Host.Drawing("not a drawing")));
                Assert.Equal(count, v.vDraw.ActiveDocument.Entities.Count);
                Assert.False(v.ScaleXref("/no/such/file.dwg", 2));
                Assert.False(v.SetXrefScale(""));

                string file = Host.Drawing(Xref);
                Assert.True(v.AddXRef(file));
                bool scaled = true;
                host.Input(() => scaled = v.SetXrefScale(file),
                    () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(5000, 0)), () => Press(Open<frmXrefScale>(), "取消"));
                Assert.False(scaled);
                Assert.Equal(2000, XrefInsert(host).BoundingBox.Width, 3);

                Assert.True(v.RemoveXref(file));
                Assert.False(v.ScaleXref(file, 2));
                bool moved = true;
                host.Input(() => moved = v.MoveXref(file));
                Assert.False(moved);
            }
        }

        // Job 25: element ids of a pick and of a window; highlight by id and clear.
        [Fact]
        public void Job25_ElementIds()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                var vd = v.vDraw;
                v.OpenDwgFile(Host.Drawing(Ids)); Host.Pump();
                List<int> ids = null;
                host.Input(() => ids = v.GetFigures(vd),
                    () => host.Click(new gPoint(-100, -100)), () => host.Click(new gPoint(3500, 1000)));
                Assert.Equal(new[] { 500329, 500330 }, ids);

                int id = -1;
                host.Input(() => id = v.GetFigure(vd), () => host.Click(new gPoint(3200, 500)));
                Assert.Equal(42, id);
                host.Input(() => id = v.GetFigure(vd), () => host.Click(new gPoint(500, 0)));
                Assert.Equal(500329, id);

                var layout = vd.ActiveDocument.ActiveLayOut.Entities;
                Func<IEnumerable<vdRect>> frames = () => layout.OfType<vdRect>().Where(r => !r.Deleted && r.XProperties.FindName("TempRec") != null);
                v.HighLightFigure(500331, vd);
                Assert.True(layout.Single(f => f.HighLight) is vdLine);
                Assert.Single(frames());
                Assert.True(Centred(host, new gPoint(5500, 0)));

                v.HighLightFigures(new List<string> { "500329", "500330" }, vd);
                Assert.Equal(2, layout.Count(f => f.HighLight));
                Assert.Equal(2, frames().Count());
                v.ClearHighLight(vd);
                Assert.DoesNotContain(layout, f => f.HighLight);
                Assert.Empty(frames());
            }
        }

        // The window form takes only REVIT ids above 10 of figures inside the window, each once; the box form takes the
        // crossing figures and HandleID first; a pick on nothing or a cancelled window gives no id.
        [Fact]
        public void Job25_IdRules()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                var vd = v.vDraw;
                v.OpenDwgFile(Host.Drawing(Ids)); Host.Pump();
                List<int> ids = null;
                host.Input(() => ids = v.GetFigures(vd), () => host.Click(new gPoint(-100, 200)), () => host.Click(new gPoint(5500, 1000)));
                Assert.Equal(new[] { 500330 }, ids);
                host.Input(() => ids = v.GetFigures(vd), () => host.Click(new gPoint(-100, -100)), () => host.Key(Keys.Escape));
                Assert.Empty(ids);
                Assert.Equal(new[] { 500329, 500330, 42, 500331 }, v.GetFigures(vd, new gPoint(500, -100), new gPoint(5500, 600)));
                Assert.True(vd.ActiveDocument.Layers.Cast<vdLayer>().All(l => l.Lock));

                int id = -1;
                host.Input(() => id = v.GetFigure(vd), () => host.Click(new gPoint(2000, 300)));
                Assert.Equal(0, id);
                host.Input(() => id = v.GetFigure(vd), () => host.Click(new gPoint(500, 800)));
                Assert.Equal(0, id);
            }
        }

        // Job 26: the host's search window (SetSearchText) and the context menu's 文字查找 zoom the view to the text found.
        [Fact]
        public void Job26_TextSearch()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.OpenDwgFile(Host.Drawing(Host.Plan)); Host.Pump();
                v.SetSearchText(@"[{""Text"":""卧室一"",""Min"":[500,3000],""Max"":[1100,3300]},{""Text"":""厨房"",""Min"":[4000,500],""Max"":[4600,800]}]");
                Host.Pump();
                var f = Open<frmSearchTextUpgrade>();
                Search(f, "卧室"); Host.Pump();
                Assert.True(Centred(host, new gPoint(800, 3150)));
                Assert.False(Centred(host, new gPoint(4300, 650)));
                v.CloseSearchFrm(); Host.Pump();
                Assert.Empty(Application.OpenForms.OfType<frmSearchTextUpgrade>());

                v.SetFullView();
                host.Field<ToolStripMenuItem>("文字查找ToolStripMenuItem").PerformClick(); Host.Pump();
                var s = Open<frmSearchText>();
                Search(s, "客"); Host.Pump();
                Assert.True(Centred(host, v.GetAllFiguresInLayer("Notes").OfType<vdText>().Single().BoundingBox.MidPoint));
                s.Close();
            }
        }

        // One search window at a time; it opens again after CloseSearchFrm; without text regions it searches the drawing;
        // JSON that is not a list of regions opens nothing.
        [Fact]
        public void Job26_SearchWindowRules()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.OpenDwgFile(Host.Drawing(Host.Plan)); Host.Pump();
                v.SetSearchText("{ broken");
                Assert.Empty(Application.OpenForms.OfType<frmSearchTextUpgrade>());
                v.SetSearchText("[]");
                v.SetSearchText("[]"); Host.Pump();
                Assert.Single(Application.OpenForms.OfType<frmSearchTextUpgrade>());
                v.CloseSearchFrm();
                v.SetSearchText(""); Host.Pump();
                var f = Open<frmSearchTextUpgrade>();
                Search(f, "客厅"); Host.Pump();
                Assert.True(Centred(host, new gPoint(2800, 2150)));
                v.CloseSearchFrm();
            }
        }

        // Job 27: fonts and text heights; heights scale from each text's first height, not compounding.
        [Fact]
        public void Job27_FontsAndTextHeight()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.OpenDwgFile(Host.Drawing(Host.Plan)); Host.Pump();
                Assert.Equal(300, v.GetTxtHeight(), 3);
                Assert.Equal(300, v.TxtHeight, 3);
                Assert.False(v.IsUnitMeter());
                var text = v.GetAllFiguresInLayer("Notes").OfType<vdText>().Single();
                v.ChangeFont("仿宋", 2);
                Assert.Equal(600, text.Height, 3);
                Assert.All(v.vDraw.ActiveDocument.TextStyles.Cast<vdTextstyle>(), s => Assert.Equal("simfang.ttf", s.FontFile));
                v.ChangeFont("天正", 0.5);
                Assert.Equal(150, text.Height, 3);
                Assert.All(v.vDraw.ActiveDocument.TextStyles.Cast<vdTextstyle>(), s => Assert.Equal("gbcbig.shx", s.BigFontFile));
            }
        }

        // GetTxtHeight averages the texts, those inside blocks too, leaving out measurement texts; TxtHeight follows the
        // scale calibrated for the layout; a drawing in metres has small texts.
        [Fact]
        public void Job27_TextHeightRules()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.OpenDwgFile(Host.Drawing(@"{ ""Layers"":[{""Name"":""0""},{""Name"":""__DimEntity""}],
  ""Blocks"": [ {""Name"":""Tag"",""Entities"":[ {""type"":""Text"",""InsertionPoint"":[0,0],""TextString"":""A"",""Height"":200} ]} ],
  ""Model"": {""Entities"":[ {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[5000,0]},
    {""type"":""Text"",""InsertionPoint"":[0,1000],""TextString"":""B"",""Height"":100},
    {""type"":""Text"",""InsertionPoint"":[0,2000],""TextString"":""C"",""Height"":300},
    {""type"":""Text"",""Layer"":""__DimEntity"",""InsertionPoint"":[0,3000],""TextString"":""5000"",""Height"":5000},
    {""type"":""Insert"",""Block"":""Tag"",""InsertionPoint"":[3000,2000]} ]} }")); Host.Pump();
                Assert.Equal(200, v.GetTxtHeight(), 3);
                host.Input(() => host.Press("buttonItem8"),
                    () => host.Click(new gPoint(0, 0)), () => host.Click(new gPoint(5000, 0)),
                    () => { var f = Open<frmAdjust>(); Ctl<TextBox>(f, t => !t.ReadOnly).Text = "10000"; Press(f, "确定"); });
                Assert.Equal(100, v.TxtHeight, 3);
                v.ChangeFont("宋体", 1);

                v.OpenDwgFile(Host.Drawing(@"{ ""Model"": {""Entities"":[ {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[5,0]},
    {""type"":""Text"",""InsertionPoint"":[0,0],""TextString"":""m"",""Height"":0.5} ]} }"));
                Host.Pump();
                Assert.True(v.IsUnitMeter());
                v.ChangeFont("宋体", 2);
                Assert.Equal(1, v.vDraw.ActiveDocument.Entities.OfType<vdText>().Single().Height, 3);
            }
        }

        // Job 28: the option dialog (SetOption with the host's values, btnSet) and the snap dialog (btnOsnap).
        [Fact]
        public void Job28_OptionsAndSnap()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.OpenDwgFile(Host.Drawing(Host.Plan)); Host.Pump();
                object result = null;
                host.Input(() => result = v.SetOption(new { IsFill = true, FontName = "黑体", HeightScale = 2.5 }),
                    () =>
                    {
                        var f = Open<frmOption>();
                        Assert.True(Ctl<CheckBox>(f, c => c.Text == "绘制面积填充").Checked);
                        Assert.Equal("黑体", Ctl<ComboBox>(f).SelectedItem);
                        Assert.Equal(2.5m, Ctl<NumericUpDown>(f).Value);
                        Ctl<CheckBox>(f, c => c.Text == "速度优先显示").Checked = true;
                        Press(f, "确定");
                    });
                var p = Assert.IsType<SetOptionParam>(result);
                Assert.True(p.IsSet && p.IsFill && p.IsFirstSpeed && p.FontName == "黑体" && p.HeightScale == 2.5);
                Assert.Equal(vdRender.RenderingQualityMode.HighSpeed, v.vDraw.ActiveDocument.RenderingQuality);

                host.Input(() => host.Press("btnSet"), () =>
                {
                    var f = Open<frmOption>();
                    Ctl<CheckBox>(f, c => c.Text == "速度优先显示").Checked = false;
                    Press(f, "确定");
                });
                Assert.Equal(vdRender.RenderingQualityMode.HighQuality, v.vDraw.ActiveDocument.RenderingQuality);

                host.Field<DevComponents.DotNetBar.ButtonItem>("btnOsnap").Visible = true;
                host.Input(() => host.Press("btnOsnap"), () =>
                {
                    var f = Open<frmSnapSet>();
                    Ctl<CheckedListBox>(f).SetItemChecked(1, false);
                    Ctl<CheckedListBox>(f).SetItemChecked(0, true);
                    Press(f, "确定");
                });
                Assert.Equal(OsnapMode.END, v.vDraw.ActiveDocument.osnapMode);
            }
        }

        // SetOption's cancel returns null and keeps the settings; InitSetOption applies the host's JSON only when IsSet.
        [Fact]
        public void Job28_OptionRules()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.OpenDwgFile(Host.Drawing(Host.Plan)); Host.Pump();
                var doc = v.vDraw.ActiveDocument;
                v.InitSetOption(new { IsSet = false, IsFill = false, IsFirstSpeed = true });
                Assert.True(doc.GlobalRenderProperties.ShowPolyHatch);
                Assert.NotEqual(vdRender.RenderingQualityMode.HighSpeed, doc.RenderingQuality);
                v.InitSetOption(new Dictionary<string, object> { { "IsSet", true }, { "IsFill", false }, { "IsFirstSpeed", true }, { "FontName", "仿宋" } });
                Assert.False(doc.GlobalRenderProperties.ShowPolyHatch);
                Assert.Equal(vdRender.RenderingQualityMode.HighSpeed, doc.RenderingQuality);
                Assert.Equal("仿宋", C_Globals.FontName);

                object result = "";
                host.Input(() => result = v.SetOption(new { IsSet = true, IsFill = true }), () => Press(Open<frmOption>(), "取消"));
                Assert.Null(result);
                Assert.False(doc.GlobalRenderProperties.ShowPolyHatch);
            }
        }
    }
}
