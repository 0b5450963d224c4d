// Jobs 14, 16-20: layers, selection, queries, edits, colours and markers, driven as a host and its user do.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace SelbeNo.VDraw.Tests
{
    /// <summary>
    /// Drives the viewer as a user and a host program would. Each test opens a JSON drawing
    /// (Host.Plan, an edited copy, or Model), then clicks world points, presses named buttons and
    /// menu items, and answers the dialogs that open. It then checks layer flags, figure
    /// visibility, colours, highlights and the viewer's query results. host.Input is given the step
    /// that starts an interaction followed by the clicks, dialog steps and keys that follow it, in
    /// that order. The static helpers read the active document's layers and entities and the
    /// controls inside open forms.
    /// </summary>
    public class EntityTests
    {
        /// <summary>
        /// Non-public instance members, used to call the protected Control.OnMouseDown and to read
        /// private fields by name.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// A new Host is made only when none is passed, so a test can open its JSON in a Host built
        /// with its own setup, as Job16_SelectEntity does with a QR generator.
        /// </summary>
        static Host Open(string json = Host.Plan, Host host = null) => (host ?? new Host()).Open(json);

        /// <summary>
        /// Looks the layer up in the active document on each call, so asserts always see its
        /// current On flag.
        /// </summary>
        static vdLayer Layer(Host host, string name) => host.Viewer.vDraw.ActiveDocument.Layers.FindName(name);

        /// <summary>
        /// First figure of type T in the layout's entity order; LINQ First throws when there is
        /// none, which fails the test.
        /// </summary>
        static T Fig<T>(Host host) where T : vdFigure => host.Viewer.vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>().OfType<T>().First();

        // The dialog the user faces now: the last form opened.

        static T Find<T>(Control c) where T : Control => c.Controls.OfType<T>().FirstOrDefault() ?? c.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(x => x != null);


        /// <summary>
        /// Pixel at the middle of a grid cell, with row 0 starting at the top and every row h high,
        /// where h is the larger of the default and minimum row height.
        /// </summary>
        static Point Cell(C1FlexGrid grid, int row, int col)
        {
            int h = Math.Max(grid.Rows.DefaultSize, grid.Rows.MinSize);
            // x adds the widths of the earlier columns to half of this column's width, and y is
            // row * h + h / 2. For example, with columns 20, 30 and 100 wide and h = 20,
            // Cell(grid, 2, 1) gives (20 + 15, 40 + 10) = (35, 50).
            return new Point(Enumerable.Range(0, col).Sum(c => grid.Cols[c].Width) + grid.Cols[col].Width / 2, row * h + h / 2);
        }

        /// <summary>
        /// Three lines at y 0, 500 and 900 whose #guid values m-1, m-2 and m-3 are the ids
        /// Job18_ModelGuidKeys uses. The first two share #name KL1, which is what hiding the same
        /// type follows.
        /// </summary>
        const string Model = @"{ ""Model"": {""Entities"":[
    {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[1000,0],""XProperties"":{""#guid"":""m-1"",""#category"":""梁"",""#name"":""KL1""}},
    {""type"":""Line"",""StartPoint"":[0,500],""EndPoint"":[1000,500],""XProperties"":{""#guid"":""m-2"",""#category"":""梁"",""#name"":""KL1""}},
    {""type"":""Line"",""StartPoint"":[0,900],""EndPoint"":[1000,900],""XProperties"":{""#guid"":""m-3"",""#category"":""柱"",""#name"":""KZ1""}} ]} }";

        // Job 14: the layer panel lists the layers with ticks and colours; a tick, all on, all off and restore.
        [Fact]
        public void Job14_LayerPanel()
        {
            // Walls gets colour index 1 and Notes starts off, so grid row 2 shows a red swatch and
            // row 3 an unticked box.
            string plan = Host.Plan.Replace(@"{""Name"":""Walls""}", @"{""Name"":""Walls"",""PenColor"":""1""}")
                .Replace(@"{""Name"":""Notes""}", @"{""Name"":""Notes"",""On"":false}");
            using (var host = Open(plan))
            {
                var grid = host.Field<C1FlexGrid>("GridLayer");
                // Row 0 is the header; rows 1 to 3 hold the layers in document order, with the
                // name in column 2 and the tick in column 0.
                Assert.Equal(new[] { "0", "Walls", "Notes" }, Enumerable.Range(1, 3).Select(r => grid[r, 2]));
                Assert.Equal(new[] { CheckEnum.Checked, CheckEnum.Checked, CheckEnum.Unchecked }, Enumerable.Range(1, 3).Select(r => grid.GetCellCheck(r, 0)).ToArray());
                // The swatch is checked by drawing the grid into a bitmap and sampling the middle
                // of cell (2, 1), which is Walls' colour column.
                using (var bmp = new Bitmap(grid.Width, grid.Height))
                {
                    grid.DrawToBitmap(bmp, new Rectangle(Point.Empty, grid.Size));
                    Point p = Cell(grid, 2, 1);
                    Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(p.X, p.Y).ToArgb());
                }
                Point at = Cell(grid, 2, 0);
                // OnMouseDown is protected, so it is invoked through reflection as a left click on
                // Walls' tick cell; the layer must go off at once.
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
                Assert.False(Layer(host, "Walls").On);
                // button1 turns every layer on and button2 every layer off. button3 brings back
                // the state the drawing opened with: Walls on and Notes off, not Walls off as the
                // click left it.
                host.Field<Button>("button1").PerformClick();
                Assert.True(Layer(host, "Walls").On && Layer(host, "Notes").On);
                host.Field<Button>("button2").PerformClick();
                Assert.False(Layer(host, "Walls").On || Layer(host, "0").On);
                host.Field<Button>("button3").PerformClick();
                Assert.True(Layer(host, "Walls").On && !Layer(host, "Notes").On);
            }
        }

        // Job 14: the layer dialog, turning off a picked layer (until Esc), all other layers, the layer control dialog.
        [Fact]
        public void Job14_LayerDialogs()
        {
            using (var host = Open())
            {
                host.Press("btnLayer_2D");
                // Single throws if no frmLayer is open or if more than one is.
                var dialog = Application.OpenForms.OfType<frmLayer>().Single();
                var list = Find<CheckedListBox>(dialog);
                // Item 2 is Notes and item 1 is Walls; unticking turns the layer off at once, and
                // the tick is restored before the next step.
                list.SetItemChecked(2, false);
                Assert.False(Layer(host, "Notes").On);
                list.SetItemChecked(2, true);

                // Closes a picked layer: the click at (3000, 0) hits a Walls figure, the dialog
                // that follows is closed, and Esc ends the command. Walls then stays off, the
                // still-open layer dialog loses its tick, and Notes is left on.
                host.Input(() => host.Press("btnCloseLayer"), () => host.Click(new gPoint(3000, 0)), () => Host.Dialog().Close(), () => host.Key(Keys.Escape));
                Assert.False(Layer(host, "Walls").On);
                Assert.False(list.GetItemChecked(1));
                Assert.True(Layer(host, "Notes").On);
                dialog.Close();

                // Closes all other layers: (2500, 2000) picks the Notes text (the same point
                // selects the vdText in Job16_SelectModesAndHoverTip), so Notes stays on and layer
                // 0 goes off.
                host.Input(() => host.Press("btnCloseOtherLayer"), () => host.Click(new gPoint(2500, 2000)), () => Host.Dialog().Close());
                Assert.True(Layer(host, "Notes").On && !Layer(host, "0").On);

                // buttonItem1 opens the layer control dialog; ticking item 0 and pressing the
                // button captioned 确定 turns layer 0 back on.
                host.Input(() => host.Press("buttonItem1"), () => { Find<CheckedListBox>(Host.Dialog()).SetItemChecked(0, true); Host.Press(Host.Dialog(), "确定"); });
                Assert.True(Layer(host, "0").On);
            }
        }

        // Job 16: a click highlights the entity (a measurement with all its parts), fills the property panel, shows the QR code, raises the event.
        [Fact]
        public void Job16_SelectEntity()
        {
            // The Host is built with a QR generator that gives "QR-" plus the figure's Id, so the
            // expected QR text comes straight from the picked polyline.
            using (var host = Open(Host.Plan, new Host(v => v.QrCodeGenerator = f => "QR-" + f.Id)))
            {
                host.Viewer.PropertyPanelVisiable = true;
                vdFigure selected = null;
                host.Viewer.AfterFigureSelected += f => selected = f;
                // (2500, 4000) lies on the polyline whose #guid is g-1. The event argument, the
                // highlight and both selection getters must all agree on that figure.
                host.Click(new gPoint(2500, 4000));
                var poly = Fig<vdPolyline>(host);
                Assert.Same(poly, selected);
                Assert.True(poly.HighLight);
                Assert.Equal("g-1", host.Viewer.GetSelectedEntity().Single().Guid);
                Assert.Same(poly, host.Viewer.GetSelectedFigure().Single());

                var panel = host.Field<CtrlProperty>("ctrlProperty");
                // Row 0 is skipped as the header. The rows that remain are a group row at level 0
                // followed by three property rows at level 1.
                var rows = Enumerable.Range(1, panel.gridProperty.Rows.Count - 1).Select(r => panel.gridProperty.Rows[r]).ToList();
                Assert.Equal(new[] { "基本信息", "guid", "类型", "名称" }, rows.Select(r => r["name"]));
                Assert.Equal(new[] { 0, 1, 1, 1 }, rows.Select(r => r.Node.Level));
                Assert.Equal("外墙", rows[3]["value"]);
                Assert.Equal("墙 - 外墙", panel.Text);
                // qrCode is a private field, read through reflection; its Text holds the generated
                // code and its Image must be set.
                var qr = (PictureBox)typeof(CtrlProperty).GetField("qrCode", Any).GetValue(panel);
                Assert.True(qr.Visible && qr.Image != null);
                Assert.Equal("QR-" + poly.Id, qr.Text);

                // A length measured from (0, 6000) to (5000, 6000) and ended with Esc puts several
                // figures on __DimEntity. A click at (1000, 6000) must highlight all of them
                // together and clear the polyline's highlight.
                host.Input(() => host.Press("btnMeasureLenght"),
                    () => host.Click(new gPoint(0, 6000)), () => host.Click(new gPoint(5000, 6000)), () => host.Key(Keys.Escape));
                host.Click(new gPoint(1000, 6000));
                var dims = host.Viewer.GetAllFiguresInLayer("__DimEntity");
                Assert.True(dims.Count > 1 && dims.All(d => d.HighLight) && !poly.HighLight);
            }
        }

        // Single selection replaces the pick, add selection keeps the earlier one; the hover tip on an insert.
        [Fact]
        public void Job16_SelectModesAndHoverTip()
        {
            // The door insert is moved to (1000, -1000) and given a name and a category, so the
            // hover at (1450, -1000) lands on it and the tip lists them.
            using (var host = Open(Host.Plan.Replace(@"""Block"":""Door"",""InsertionPoint"":[1000,0]",
                @"""Block"":""Door"",""InsertionPoint"":[1000,-1000],""XProperties"":{""#name"":""M1"",""#category"":""门""}")))
            {
                // In the default single-select mode the second click replaces the first: (5000,
                // 2000) picks the polyline, then (2500, 2000) picks the text, and only the text
                // stays selected.
                host.Click(new gPoint(5000, 2000));
                host.Click(new gPoint(2500, 2000));
                Assert.IsType<vdText>(host.Viewer.GetSelectedFigure().Single());
                host.Viewer.IsSingleSelectMode = false;
                // With single-select off, clicking the polyline again adds it, so both figures are
                // selected and highlighted.
                host.Click(new gPoint(5000, 2000));
                Assert.Equal(2, host.Viewer.GetSelectedFigure().Count);
                Assert.True(Fig<vdText>(host).HighLight && Fig<vdPolyline>(host).HighLight);

                host.Viewer.IsShowInfoByMouse = true;
                Point p = host.Pixel(new gPoint(1450, -1000));
                // The mouse move is raised directly, and the message loop is pumped ten times
                // before the tip window, read from ToolTip's private field, is checked.
                host.Raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
                for (int i = 0; i < 10; i++) Host.Pump();
                var tip = (Control)typeof(ToolTip).GetField("tooltip_window", Any).GetValue(host.Field<ToolTip>("entityTip"));
                Assert.True(tip.Visible);
                Assert.StartsWith("名称： M1\n类别： 门\n#name: M1", tip.Text);
            }
        }

        // Job 17: entities with ids, property groups (a "--------" value opens one, earlier values are left out), a layer's figures.
        [Fact]
        public void Job17_Query()
        {
            // On the line, "loose" comes before any "--------" value, so it belongs to no group.
            // 几何 opens a group that holds 长度, and 材质 opens one that holds #guid and 强度, in that
            // order.
            string json = @"{ ""Model"": {""Entities"":[ {""type"":""Text"",""Layer"":""Notes"",""TextString"":""A""},
                {""type"":""Line"",""Layer"":""Walls"",""EndPoint"":[100,0],""XProperties"":{""loose"":""1"",""几何"":""--------"",
                 ""长度"":""100"",""材质"":""--------"",""#guid"":""L-1"",""强度"":""C30""}} ]} }";
            using (var host = Open(json))
            {
                var v = host.Viewer;
                var line = Fig<vdLine>(host);
                var info = v.GetAllEntity().Single();
                // The expected FileID is the figure's layer name and EntityID its Id.
                Assert.Equal(new object[] { "L-1", "Walls", line.Id }, new object[] { info.Guid, info.FileID, info.EntityID });
                var groups = v.GetEntityProperty(line.Id);
                Assert.Equal(new[] { "几何", "材质" }, groups.Keys);
                Assert.Equal(new[] { "长度" }, groups["几何"].Select(x => x.Name));
                Assert.Equal(new object[] { "L-1", "C30" }, v.GetEntityProperty(line)["材质"].Select(x => x.PropValue));
                // An unknown id and a null figure both give null, not an empty map.
                Assert.Null(v.GetEntityProperty(-5));
                Assert.Null(v.GetEntityProperty((vdFigure)null));
                // The layer name is matched without regard to case, so WALLS finds the line.
                Assert.Same(line, v.GetAllFiguresInLayer("WALLS").Single());
            }
        }

        // Job 18: delete, move, show and hide by id, layer and all, save and restore, the hide menu and the unhide dialog.
        [Fact]
        public void Job18_Edit()
        {
            using (var host = Open())
            {
                var v = host.Viewer;
                vdLine line = Fig<vdLine>(host);
                vdText text = Fig<vdText>(host);
                vdPolyline poly = Fig<vdPolyline>(host);
                // The snapshot is taken before hiding the line by id, Notes' text by layer, and
                // then everything; RestoreEntityStatus must bring all three back.
                v.SaveCurrentStatus();
                v.SetEntityVisible(line.Id, false);
                v.SetLayerEntityVisible("Notes", false);
                Assert.False(line.FastVisible || text.FastVisible || !poly.FastVisible);
                v.SetAllEntityVisible(false);
                Assert.False(poly.FastVisible);
                v.RestoreEntityStatus();
                Assert.True(line.FastVisible && text.FastVisible && poly.FastVisible);

                // The text moves by the difference of the two points, (100, 200), so from (2500,
                // 2000) it ends at (2600, 2200).
                v.MoveFigure(text, new gPoint(0, 0), new gPoint(100, 200));
                Assert.Equal(new[] { 2600.0, 2200.0 }, new[] { text.InsertionPoint.x, text.InsertionPoint.y });
                // After the delete, the polyline is the only figure listed for Walls.
                v.DeleteEntity(line.Id);
                Assert.Same(poly, v.GetAllFiguresInLayer("Walls").Single());

                // Hide acts on the picked polyline. Cancel Hide lists the hidden figures by their
                // name value, and ticking one and pressing 确定 shows it again.
                host.Click(new gPoint(2500, 4000));
                host.Field<ToolStripMenuItem>("menuHide").PerformClick();
                Assert.False(poly.FastVisible);
                host.Input(() => host.Field<ToolStripMenuItem>("menuCancelHide").PerformClick(), () =>
                {
                    var list = Find<CheckedListBox>(Host.Dialog());
                    Assert.Equal("外墙", list.GetItemText(list.Items.Cast<object>().Single()));
                    list.SetItemChecked(0, true);
                    Host.Press(Host.Dialog(), "确定");
                });
                Assert.True(poly.FastVisible);
            }
        }

        // A 3D model's #guid ids reach SetEntityVisible, SetEntityColor and RestoreEntityColor; hiding the same type follows #name.
        [Fact]
        public void Job18_ModelGuidKeys()
        {
            using (var host = new Host())
            {
                var v = host.Viewer;
                v.OpenFile(Host.Drawing(Model, ".vdcl"));
                Host.Pump();
                // Sorting by start y makes indexes 0, 1 and 2 the figures m-1, m-2 and m-3.
                var lines = v.vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>().OfType<vdLine>().OrderBy(l => l.StartPoint.y).ToList();
                v.SetEntityVisible("m-2", false);
                // An id that matches no figure changes nothing.
                v.SetEntityVisible("no-such", false);
                Assert.Equal(new[] { true, false, true }, lines.Select(l => l.FastVisible));
                v.SetEntityVisible("m-2", true);

                // Index 1 with alpha 100 gives ARGB (100, 255, 0, 0). RestoreEntityColor with an
                // id sets only that figure back to ByLayer, and with no argument it resets every
                // coloured figure.
                v.SetEntityColor("m-1", 1, 100);
                v.SetEntityColor("m-3", 5, 255);
                Assert.Equal(Color.FromArgb(100, 255, 0, 0), lines[0].PenColor.SystemColor);
                v.RestoreEntityColor("m-3");
                Assert.True(lines[2].PenColor.ByLayer && !lines[0].PenColor.ByLayer);
                v.RestoreEntityColor();
                Assert.True(lines[0].PenColor.ByLayer);

                // (500, 0) picks m-1; hiding the same type hides both KL1 lines, m-1 and m-2, and
                // leaves the KZ1 line shown.
                host.Click(new gPoint(500, 0));
                host.Field<ToolStripMenuItem>("menuHideSameType").PerformClick();
                Assert.Equal(new[] { false, false, true }, lines.Select(l => l.FastVisible));
                // Ticking the first listed item shows m-1 again, while m-2 stays hidden.
                host.Input(() => host.Field<ToolStripMenuItem>("menuCancelHide").PerformClick(), () =>
                {
                    var list = Find<CheckedListBox>(Host.Dialog());              // two rows named KL1: one is ticked
                    list.SetItemChecked(0, true);
                    Host.Press(Host.Dialog(), "确定");
                });
                Assert.Equal(new[] { true, false, true }, lines.Select(l => l.FastVisible));
            }
        }

        // Job 19: colours by index, id, RGBA and block; a texture; the boundary rectangle; highlight off.
        [Fact]
        public void Job19_ColourTextureAndRect()
        {
            using (var host = Open())
            {
                var v = host.Viewer;
                vdLine line = Fig<vdLine>(host);
                vdText text = Fig<vdText>(host);
                vdPolyline poly = Fig<vdPolyline>(host);
                vdInsert door = Fig<vdInsert>(host);
                // Indexes 3, 5 and 1 give Lime, Blue and Red. Colours are compared as ARGB because
                // Color equality also compares the name, and a named colour never equals an
                // unnamed one of the same value.
                v.SetEntityColor(line, 3);
                v.SetEntityColor(text.Id, 5);
                v.SetEntityColorIndex(poly, 1);
                Assert.Equal(new[] { Color.Lime, Color.Blue, Color.Red }.Select(c => c.ToArgb()), new vdFigure[] { line, text, poly }.Select(f => f.PenColor.SystemColor.ToArgb()));
                v.SetEntityColorRGBA(poly, 10, 20, 30, 128);
                Assert.Equal(Color.FromArgb(128, 10, 20, 30), poly.PenColor.SystemColor);

                // The door's block holds a single line. SetInsertColor colours the insert with
                // index 2 (Yellow) and makes the block's figures ByBlock; SetColorIsByBlock(false)
                // sets them back to ByLayer.
                var blockLine = door.Block.Entities.Cast<vdFigure>().Single();
                v.SetInsertColor(door, 2);
                Assert.True(blockLine.PenColor.ByBlock);
                Assert.Equal(Color.Yellow.ToArgb(), door.PenColor.SystemColor.ToArgb());
                v.SetColorIsByBlock(false);
                Assert.True(blockLine.PenColor.ByLayer);

                // An 8x8 image in the temp folder. The material takes the file name without its
                // extension, and applying a texture switches the layout to Render mode.
                string png = Path.Combine(Path.GetTempPath(), "vdraw-texture.png");
                using (var bmp = new Bitmap(8, 8)) bmp.Save(png);
                v.SetEntityTexture(poly, png, 0.5);
                Assert.Equal("vdraw-texture", poly.PenColor.MaterialImage.Name);
                Assert.Equal(VectorDraw.Render.vdRender.Mode.Render, v.vDraw.ActiveDocument.ActiveLayOut.RenderMode);

                // After both calls a single rectangle remains on __Rect_Boundary_Layer, with its
                // corner at (0, 0) and a size of 5000 by 4000; ClearRectLine marks it deleted.
                v.ShowRectLine(text);
                v.ShowRectLine(poly);
                var rect = v.GetAllFiguresInLayer("__Rect_Boundary_Layer").Cast<vdRect>().Single();
                Assert.Equal(new[] { 0, 0, 5000, 4000.0 }, new[] { rect.InsertionPoint.x, rect.InsertionPoint.y, rect.Width, rect.Height });
                v.ClearRectLine();
                Assert.True(rect.Deleted);

                // (2500, 2000) picks the text; UnhighlightAll must clear that highlight.
                host.Click(new gPoint(2500, 2000));
                Assert.True(text.HighLight);
                v.UnhighlightAll();
                Assert.False(text.HighLight);
            }
        }

        // Job 20: text and dot markers on their own layer, moved and removed.
        [Fact]
        public void Job20_Markers()
        {
            using (var host = Open())
            {
                var v = host.Viewer;
                // Both markers are text figures on the billboard layer, and the dot is drawn as
                // the ▲ string; the returned numbers are the figures' Ids.
                int a = v.AddMarkText(new gPoint(100, 100), "A", Color.Red, 12);
                int dot = v.AddDotMark(new gPoint(200, 200), Color.Blue);
                var marks = v.GetAllFiguresInLayer(CommonDefine.BILL_BOARD_LAYER_NAME).Cast<vdText>().ToList();
                Assert.Equal(new[] { "A", "▲" }, marks.Select(m => m.TextString));
                Assert.Equal(new[] { a, dot }, marks.Select(m => m.Id));
                Assert.Equal(Color.Red.ToArgb(), marks[0].PenColor.SystemColor.ToArgb());
                // The marker's insertion point becomes the given point.
                v.SetMarkPosition(a, new gPoint(300, 400));
                Assert.Equal(new[] { 300.0, 400.0 }, new[] { marks[0].InsertionPoint.x, marks[0].InsertionPoint.y });
                // RemoveAllMarkText empties only the marker layer; Notes keeps its single figure.
                v.RemoveAllMarkText();
                Assert.Empty(v.GetAllFiguresInLayer(CommonDefine.BILL_BOARD_LAYER_NAME));
                Assert.Single(v.GetAllFiguresInLayer("Notes"));
            }
        }
    }
}
