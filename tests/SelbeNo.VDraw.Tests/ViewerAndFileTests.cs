/*
 * Exercises the viewer's shell: toolbars, side panels and context menus, each route for opening a
 * drawing with its progress reports, loading tagged models into the model tree, saving and
 * reopening, switching layouts, buttons and message handlers registered by the host, and the rules
 * for file kinds and failed opens. Each test builds its own Host in a using block, so the control
 * is disposed when the test ends. Drawings and models come from JSON text written out by
 * Host.Drawing, which can take a file extension. Results are read from the active layout's
 * entities, the tree nodes, toolbar items and panel visibility.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace SelbeNo.VDraw.Tests
{
    public class ViewerAndFileTests
    {
        // A 3D model: entities tagged with #guid/#category/#name (one untagged); the model tree groups them.
        static string Model(string guid) => Host.Drawing(@"{ ""Model"": {""Entities"":[
  {""type"":""Line"",""StartPoint"":[0,0,0],""EndPoint"":[5000,0,0],""XProperties"":{""#guid"":""" + guid + @"1"",""#category"":""墙"",""#name"":""外墙""}},
  {""type"":""Line"",""StartPoint"":[0,0,0],""EndPoint"":[0,4000,0],""XProperties"":{""#guid"":""" + guid + @"2"",""#category"":""墙"",""#name"":""内墙""}},
  {""type"":""Line"",""StartPoint"":[900,0,0],""EndPoint"":[900,0,2100],""XProperties"":{""#guid"":""" + guid + @"3"",""#category"":""门"",""#name"":""单扇门""}},
  {""type"":""Line"",""StartPoint"":[0,0,3000],""EndPoint"":[10,0,3000]} ]} }", ".vdcl");

        /// <summary>
        /// This copies the entities to a list so that Count and Single can be used on them.
        /// </summary>
        static List<vdFigure> Entities(Host host) => host.Viewer.vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>().ToList();

        static string[] Texts(Bar bar) => bar.Items.OfType<ButtonItem>().Select(b => b.Text).ToArray();

        [Fact]
        public void Job01_ShowViewer_BarsPanelsAndContextMenus()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                Control tree = host.Field<Control>("treeModel"), props = host.Field<Control>("ctrlProperty"), layers = host.Field<Control>("GridLayer");
                // Showing only the 3D toolbar leaves bar1 hidden and In2DMode false. Turning on
                // button text then sets every toolbar button to image and text.
                v.SetBarVisible(true, false);
                Assert.True(v.toolBar.Visible && !v.bar1.Visible && !v.In2DMode);
                Assert.Contains(v.toolBar.Items.OfType<ButtonItem>(), b => b.Name == "btnZoomAll" && b.Visible);
                v.ToolbarButtonTextVisible = true;
                Assert.All(v.toolBar.Items.OfType<ButtonItem>(), b => Assert.Equal(eButtonStyle.ImageAndText, b.ButtonStyle));

                Assert.False(tree.Visible || props.Visible);
                // In 3D mode a right click puts menuRightClick on the drawing control. The two
                // menu items then show the tree and the property grid, which remain independently
                // switchable afterwards.
                host.Click(new gPoint(0, 0), MouseButtons.Right);
                Assert.Same(host.Field<ContextMenuStrip>("menuRightClick"), v.vDraw.ContextMenuStrip);
                host.Field<ToolStripMenuItem>("menuModelWindow").PerformClick();
                Assert.True(v.ModelPanelVisiable && tree.Visible && !props.Visible);
                host.Field<ToolStripMenuItem>("menuPropertyWindow").PerformClick();
                Assert.True(tree.Visible && props.Visible);
                v.ModelPanelVisiable = false;
                Assert.True(!tree.Visible && props.Visible && v.PropertyPanelVisiable);
                v.PropertyPanelVisiable = false;
                Assert.False(v.ModelPanelVisiable || v.PropertyPanelVisiable || props.Visible);
                v.PropertyPanelVisiable = true;
                Assert.True(props.Visible && !tree.Visible);

                Assert.True(layers.Visible);
                v.LayerPanelVisible = false;
                Assert.False(layers.Visible);
                v.LayerPanelVisible = true;

                // In 2D mode the right click uses contextMenuStrip1 instead.
                v.SetBarVisible(false, true);
                Assert.True(!v.toolBar.Visible && v.bar1.Visible && v.In2DMode);
                host.Click(new gPoint(0, 0), MouseButtons.Right);
                Assert.Same(v.contextMenuStrip1, v.vDraw.ContextMenuStrip);
            }
        }

        [Fact]
        public void Job02_OpenDrawing_ByEveryOpenCallAndButton()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                string path = Host.Drawing(Host.Plan);
                var progress = new List<long>();
                // The progress handler collects each reported percentage for the current open.
                v.vDraw.Progress += (s, percent, job) => progress.Add(percent);
                // The first three routes press a button and answer the file dialog with
                // Host.Answer. The last two are direct calls that must return true.
                var opens = new Action[]
                {
                    () => host.Input(() => host.Press("openDWG"), () => Host.Answer(path)),       // OpenDwgFile
                    () => host.Input(() => host.Press("btnOpen"), () => Host.Answer(path)),       // OpenFile
                    () => host.Input(() => host.Press("buttonItem10"), () => Host.Answer(path)),  // OpenOneFile
                    () => Assert.True(v.OpenDwgFile2(path)),
                    () => Assert.True(v.OpenDwgFileU3d(path)),
                };
                foreach (var open in opens)
                {
                    // Each route starts from an empty reset drawing. It must load 2 walls and 4
                    // entities, lock every layer, and report progress that starts at 0, ends at
                    // 100, never falls and passes through a value between them. The progress bar
                    // must be hidden afterwards.
                    v.ResetDrawing();
                    Assert.Empty(Entities(host));
                    progress.Clear();
                    open();
                    Assert.Equal(2, v.GetAllFiguresInLayer("Walls").Count);
                    Assert.Equal(4, Entities(host).Count);
                    Assert.All(v.vDraw.ActiveDocument.Layers, l => Assert.True(l.Lock));
                    Assert.Equal(0, progress.First());
                    Assert.Equal(100, progress.Last());
                    Assert.Equal(progress.OrderBy(p => p), progress);
                    Assert.Contains(progress, p => p > 0 && p < 100);
                    Assert.False(host.Field<Control>("progressbarX").Visible);
                }
                // The label shows the file name with a ".dwg" extension.
                Assert.Equal(Path.GetFileNameWithoutExtension(path) + ".dwg", host.Field<Control>("lblFileName").Text);

                // A second drawing whose line has the first one's id keeps its own pen colour.
                string red = @"{ ""Model"": {""Entities"":[ {""type"":""Line"",""PenColor"":""#FF0000"",""StartPoint"":[0,0],""EndPoint"":[10,0]} ]} }";
                // The second drawing is the first with its colour changed from #FF0000 to #00FF00.
                // Its line must show Lime, not the red kept from the first open.
                v.OpenDwgFile(Host.Drawing(red));
                v.OpenDwgFile(Host.Drawing(red.Replace("#FF0000", "#00FF00")));
                Assert.Equal(System.Drawing.Color.Lime.ToArgb(), Entities(host).Single().PenColor.SystemColor.ToArgb());
            }
        }

        [Fact]
        public void Job03_LoadModels_TreeCheckBoxesHideAndShowEntities()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                string a = Model("a"), b = Model("b");
                var seen = new List<string>();
                // The callback records "file:guid" for each figure it receives while a model
                // loads.
                v.IterateFigureWhenLoadModel = (id, f) => seen.Add(id + ":" + f.XProperties.FindName("#guid").PropValue);
                Assert.True(v.OpenFile(a));
                Host.Pump();
                Assert.All(Entities(host).Cast<vdLine>(), l => Assert.True(host.Shows(l.StartPoint) && host.Shows(l.EndPoint)));
                // The second model is added under the node text "B" next to the first, and the
                // tree nests file, category and family.
                v.AddFileToCurrent(b, "B");
                var nodes = host.Field<AdvTree>("treeModel").Nodes;
                Assert.Equal(new[] { Path.GetFileName(a), "B" }, nodes.Select(n => n.Text));
                Assert.Equal(new[] { "墙", "门" }, nodes[0].Nodes.Select(n => n.Text));
                Assert.Equal(new[] { "外墙", "内墙" }, nodes[0].Nodes[0].Nodes.Select(n => n.Text));
                // Six entries are three per file. Entries 0 and 5 being a1 and b3 show three
                // callbacks per file, in file order.
                Assert.Equal(6, v.GetAllCategoryFamilyInfo().Count);
                Assert.Equal(new[] { Path.GetFileName(a) + ":a1", "B:b3" }, new[] { seen[0], seen[5] });
                Assert.Equal(8, Entities(host).Count);
                // Layer "B" holds all four of the added model's entities, the untagged one
                // included.
                Assert.Equal(4, v.GetAllFiguresInLayer("B").Count);

                // The untagged entity has no #guid, so ?. yields null and Single skips it when
                // matching.
                Func<string, bool> shown = guid => Entities(host).Single(f => f.XProperties.FindName("#guid")?.PropValue.ToString() == guid).FastVisible;
                // Unchecking one family hides only a1. Unchecking the file node hides a1 through
                // a3 but leaves b1, and rechecking shows all of them again.
                nodes[0].Nodes[0].Nodes[0].Checked = false;               // family 外墙 of file a
                Assert.Equal(new[] { false, true, true, true }, new[] { "a1", "a2", "a3", "b1" }.Select(shown));
                nodes[0].Checked = false;                                // the whole file a
                Assert.Equal(new[] { false, false, false, true }, new[] { "a1", "a2", "a3", "b1" }.Select(shown));
                nodes[0].Checked = true;
                Assert.True(new[] { "a1", "a2", "a3", "b1" }.All(shown));

                // OpenOneFile replaces everything: one tree node, a layer named after the file
                // name and three families.
                Assert.True(v.OpenOneFile(b));
                Assert.Equal(new[] { Path.GetFileName(b) }, nodes.Select(n => n.Text));
                Assert.Equal(4, v.GetAllFiguresInLayer(Path.GetFileName(b)).Count);
                Assert.Equal(3, v.GetAllCategoryFamilyInfo().Count);
            }
        }

        [Fact]
        public void Job04_SaveCurrent_ReopensTheSameDrawing()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                // Opened and reopened as the debug menu's 打开 does (OpenFile), which keeps the drawing's own pen colours.
                v.OpenFile(Host.Drawing(Host.Plan));
                // The GUID makes the file name unique, so runs never collide on an existing file.
                string saved = Path.Combine(Path.GetTempPath(), "vdraw-save-" + Guid.NewGuid().ToString("N") + ".vdcl");
                host.Input(() => host.Press("btnSaveCurrent"), () => Host.Answer(saved), () => Host.Answer());  // file name, then "Saved!"
                Assert.True(File.Exists(saved));
                // The fingerprint joins type, layer, pen colour, text or block name and bounding
                // box for each entity, then the layouts and layer names. Any change from the save
                // and reopen round trip shows as a difference.
                string Describe() => string.Join("|", Entities(host).Select(f => f.GetType().Name + "@" + f.Layer.Name + "#" + f.PenColor.SystemColor.ToArgb()
                    + (f as vdText)?.TextString + (f as vdInsert)?.Block.Name + f.BoundingBox.Min + f.BoundingBox.Max))
                    + string.Join(",", v.vDraw.ActiveDocument.LayOuts.Cast<object>().Select(l => l.ToString()))
                    + string.Join(",", v.vDraw.ActiveDocument.Layers.Select(l => l.Name));
                string before = Describe();
                v.ResetDrawing();
                // The saved file is reopened with the extra true argument to OpenFile.
                v.OpenFile(saved, true);
                Assert.Equal(before, Describe());
                Assert.Equal("一层平面图", ((vdText)v.vDraw.ActiveDocument.LayOuts.FindName("Layout1").Entities[0]).TextString);
            }
        }

        [Fact]
        public void Job15_Layouts_Bar2ListsAndSwitches()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                // An extra layout holding one viewport is inserted ahead of the plan's own
                // layouts. bar2 lists the model first and then the layouts in order.
                v.OpenDwgFile(Host.Drawing(Host.Plan.Replace(@"""Layouts"": [", @"""Layouts"": [ {""Name"":""图框"",""Entities"":[ {""type"":""Viewport""} ]},")));
                Assert.Equal(new[] { "图纸", "图框", "布局1" }, Texts(v.bar2));
                var items = v.bar2.Items.OfType<ButtonItem>().ToList();
                Host.Pump();
                string painted = null;
                // DrawAfter records which layout is active when a paint happens, proving the view
                // repainted after the switch.
                v.vDraw.DrawAfter += (s, r) => painted = v.vDraw.ActiveDocument.ActiveLayOut.Name;
                host.Press(items[2]);
                Host.Pump();
                Assert.Equal("Layout1", painted);                        // the view shows the layout
                Assert.Equal("Layout1", v.vDraw.ActiveDocument.ActiveLayOut.Name);
                Assert.Equal(new[] { false, false, true }, items.Select(i => i.Checked));
                Assert.Contains(v.vDraw.ActiveDocument.ActiveLayOut.Entities.OfType<vdText>(), t => t.TextString == "一层平面图");
                // A viewport freezes the measure and mark layers once, however often its layout is shown.
                host.Press(items[1]);
                host.Press(items[2]);
                host.Press(items[1]);
                // The layout was shown twice, yet the frozen list names each of the two layers
                // once.
                var frozen = v.vDraw.ActiveDocument.ActiveLayOut.Entities.OfType<vdViewport>().Single().FrozenLayerList;
                Assert.Equal(new[] { "__DimEntity", "__MarkLayer" }, frozen);
                // The first bar2 button returns to the model, and only that button stays checked.
                host.Press(items[0]);
                Assert.Same(v.vDraw.ActiveDocument.Model, v.vDraw.ActiveDocument.ActiveLayOut);
                Assert.Equal(new[] { true, false, false }, items.Select(i => i.Checked));
            }
        }

        [Fact]
        public void Job21_HostButtonsAndHandlers()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.SetBarVisible(true, true);
                var runs = new List<string>();
                // An index of −1 appends the 3D button at the end of the toolbar. Index 0 puts the
                // 2D button first in bar1.
                ButtonItem b3 = v.RegButton("构件", "\uf1b2", -1, () => runs.Add("3D"));
                ButtonItem b2 = v.RegButton2D("标记", "\uf041", 0, () => runs.Add("2D"));
                Assert.Same(b3, v.toolBar.Items.Cast<BaseItem>().Last());
                Assert.Same(b2, v.bar1.Items[0]);
                Assert.Same(b2, v.GetButton2D("标记"));
                host.Press(b3);
                host.Press(b2);
                Host.Pump();
                Assert.Equal(new[] { "3D", "2D" }, runs);

                int id = v.RegHandler(() => runs.Add("handler"));
                // A posted message runs nothing until the message loop is pumped, so the count
                // stays 2 until then.
                v.PostMessageToVDraw(id);
                Assert.Equal(2, runs.Count);                              // posted: runs from the message loop
                Host.Pump();
                Assert.Equal("handler", runs.Last());

                // Unregistering is done by button text, removing the 3D button from the toolbar
                // and the 2D button from lookup.
                v.UnregButton("构件");
                v.UnregButton2D("标记");
                Assert.DoesNotContain("构件", Texts(v.toolBar));
                Assert.Null(v.GetButton2D("标记"));
            }
        }

        [Fact]
        public void Rules_MessageIdsAndButtonNumbering()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                // The test expects ids to advance in steps of 3. From 1559 the next free id is
                // 1562, and RegHandler takes it, leaving 1565 next.
                Assert.Equal(1559, v.ExistMessageIndex);
                Assert.Equal(1562, v.FindNextMsgIndex());
                Assert.Equal(1562, v.RegHandler(() => { }));
                Assert.Equal(1565, v.FindNextMsgIndex());

                // An empty or null symbol throws Exception, and a null action throws
                // ArgumentNullException. None of the failed calls adds a button or uses up an id,
                // since 1565 is still next.
                Assert.Equal("按钮Symbol不可为空", Assert.Throws<Exception>(() => v.RegButton("甲", "", -1, () => { })).Message);
                Assert.Throws<Exception>(() => v.RegButton2D("甲", null, -1, () => { }));
                Assert.Throws<ArgumentNullException>(() => v.RegButton("甲", "s", -1, null));
                Assert.Throws<ArgumentNullException>(() => v.RegButton2D("甲", "s", -1, null));
                Assert.DoesNotContain("甲", Texts(v.toolBar).Concat(Texts(v.bar1)));
                Assert.Equal(1565, v.FindNextMsgIndex());

                // A second button with the same text replaces the first: one button, the new action.
                var runs = new List<int>();
                // The second registration with the same text leaves one button, and pressing it
                // runs only the new action.
                v.RegButton("甲", "s", -1, () => runs.Add(1));
                var second = v.RegButton("甲", "s", -1, () => runs.Add(2));
                Assert.Single(Texts(v.toolBar), "甲");
                host.Press(second);
                Host.Pump();
                Assert.Equal(new[] { 2 }, runs);
                Assert.Equal(1568, v.FindNextMsgIndex());             // the replaced button's id 1565 is taken again

                // A built-in 2D button with the same text stays beside the host's one.
                string zoom = host.Field<ButtonItem>("btnZoomE_2D").Text;
                v.RegButton2D(zoom, "s", -1, () => { });
                Assert.Equal(2, Texts(v.bar1).Count(t => t == zoom));
            }
        }

        [Fact]
        public void Rules_IsDwgFileAndFilesThatCannotBeOpened()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                // The .bim, .vdcl and .skp extensions count as not DWG regardless of case, while
                // no extension and any other extension count as DWG. Only the last extension
                // decides, so "e.bim.dxf" is DWG.
                Assert.Equal(new[] { false, false, false, true, true, true },
                    new[] { "a.BIM", "b.vdcl", "c.Skp", "d.dwg", "noext", "e.bim.dxf" }.Select(v.IsDwgFile));

                string junk = Host.Drawing("not a drawing"), missing = Path.Combine(Path.GetTempPath(), "no-such-drawing.dwg");
                // Unreadable text fails the open and leaves the drawing empty.
                Assert.False(v.OpenFile(junk));
                Assert.Empty(Entities(host));
                v.OpenDwgFile(Host.Drawing(Host.Plan));
                v.OpenDwgFile(missing);                                 // unread: the drawing shown stays
                Assert.Equal(4, Entities(host).Count);

                v.OpenFile(Host.Drawing("{", ".vdcl"));                 // a model that can't be read: empty, no tree, still usable
                Assert.Empty(Entities(host));
                Assert.Empty(host.Field<AdvTree>("treeModel").Nodes);
                Assert.True(v.Enabled);
                // After the failed model load, a valid model still opens with all four entities.
                Assert.True(v.OpenFile(Model("c")));
                Assert.Equal(4, Entities(host).Count);

                // A host handler that fails while a model loads: the error reaches the host, the control stays usable.
                v.IterateFigureWhenLoadModel = (id, f) => throw new InvalidOperationException();
                // Both load routes pass the callback's exception up to the caller and leave the
                // control enabled.
                Assert.Throws<InvalidOperationException>(() => v.OpenOneFile(Model("d")));
                Assert.True(v.Enabled);
                Assert.Throws<InvalidOperationException>(() => v.OpenFile(Model("e")));
                Assert.True(v.Enabled);
            }
        }
    }
}
