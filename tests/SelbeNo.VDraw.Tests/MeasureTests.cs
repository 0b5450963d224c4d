using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;
using Xunit;

namespace SelbeNo.VDraw.Tests
{
    public class MeasureTests
    {
        static Host Open() => new Host().Open();

        static List<string> Labels(IEnumerable<vdFigure> figs) => figs.Select(f => f is vdText t ? t.TextString
            : f is vdMText m ? m.TextString : f is vdDimension d ? d.dimText : null).Where(s => s != null).ToList();

        static List<string> Dims(Host host) => Labels(host.Viewer.GetAllFiguresInLayer("__DimEntity"));

        static List<vdFigure> Brush(Host host) => host.Viewer.GetAllFiguresInLayer("_BrushLayer");

        static Action Click(Host host, double x, double y, MouseButtons b = MouseButtons.Left) => () => host.Click(new gPoint(x, y), b);

        static double[] Numbers(IEnumerable<string> s) => s.SelectMany(x => x.Split(';', ',')).Where(x => x.Length > 0 && !char.IsLetter(x[0])).Select(double.Parse).ToArray();

        static Action Esc(Host host) => () => host.Key(Keys.Escape);

        // A measure of (0,0) to (5000,0), a second of (5000,0) to (5000,4000), then Esc.
        static Action[] TwoMeasures(Host host) => new[] { Click(host, 0, 0), Click(host, 5000, 0), Click(host, 5000, 0), Click(host, 5000, 4000), Esc(host) };

        static Action[] Then(Action[] steps, params Action[] more) => steps.Concat(more).ToArray();

        // The open modal form of type T (a dialog or a message box): its texts are returned, then it is closed.
        static string Answer<T>(string value = null, string button = null) where T : Form
        {
            Form f = Application.OpenForms.OfType<T>().Last();
            string text = f.Text + string.Concat(f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f)));
            var box = f.Controls.OfType<TextBox>().FirstOrDefault(t => !t.ReadOnly);
            if (value != null) box.Text = value;
            // Clicked from the message loop, so a message box the click opens can be answered by the next step.
            if (button != null) f.BeginInvoke(new Action(f.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick));
            else f.Close();
            return text;
        }

        // Job 9: distance from the 2D context menu, measuring again until Esc.
        [Fact]
        public void Job09_MeasureDistanceUntilEsc()
        {
            using (var host = Open())
            {
                host.Input(() => host.Field<ToolStripMenuItem>("长度ToolStripMenuItem").PerformClick(),
                    Then(TwoMeasures(host), Click(host, 0, 0), Click(host, 0, 4000)));
                Assert.Equal(new[] { "5000", "4000" }, Dims(host));
            }
        }

        // Job 9: the other 2D measures (and the area label in m2 or as the real value).
        [Theory]
        [InlineData("btnOrtho2", "5000mm")]
        [InlineData("btnAlignment", "6403")]
        [InlineData("btnLineMeasure", "5000###4000")]
        [InlineData("btnArea_2D", "面积:20m2")]
        [InlineData("btnMarkCard", "X=4000.000|Y=5000.000")]
        public void Job09_OtherMeasures(string button, string expected)
        {
            using (var host = Open())
            {
                var steps = button == "btnArea_2D"
                    ? new[] { Click(host, 0, 0), Click(host, 5000, 0), Click(host, 5000, 4000), Click(host, 0, 4000), Click(host, 0, 0, MouseButtons.Right) }
                    : button == "btnMarkCard"
                    ? new[] { Click(host, 5000, 4000), Click(host, 6000, 5000), Esc(host) }
                    : new[] { Click(host, 0, 0), Click(host, 5000, 4000), Click(host, 0, 0, MouseButtons.Right) };
                host.Input(() => host.Press(button), Then(steps, Click(host, 0, 0), Click(host, 0, 4000)));
                Assert.Equal(expected.Split('|'), Dims(host));
                if (button != "btnArea_2D") return;
                C_Globals.IsMearsureAreaRealValue = true;
                host.Viewer.ShowAreaAsMOrReal();
                C_Globals.IsMearsureAreaRealValue = false;
                Assert.Equal(new[] { "面积:20000000" }, Dims(host));
            }
        }

        // Job 10: messages 1541 and 1540 report the horizontal and vertical distance (here in 2D, with snap); the 3D
        // toolbar measures add 3D dimensions or report the area; btnCleanDim deletes the 3D dimensions.
        [Fact]
        public void Job10_Measure3D()
        {
            using (var host = Open())
            {
                var shown = new List<string>();
                host.Input(() => host.Viewer.PostMessageToVDraw(1541), Click(host, 0, 0), Click(host, 5000, 4000), () => shown.Add(Answer<Form>()));
                host.Input(() => host.Viewer.PostMessageToVDraw(1540), Click(host, 0, 0), Click(host, 5000, 4000), () => shown.Add(Answer<Form>()));
                host.Viewer.SetBarVisible(true, false);
                host.Input(() => host.Press("btnDist"), Click(host, 0, 0), Click(host, 5000, 4000));
                host.Input(() => host.Press("btnHorDist"), Click(host, 0, 0), Click(host, 5000, 0));
                host.Input(() => host.Press("btnVerDist"), Click(host, 0, 0), Click(host, 5000, 0));
                var texts = Labels(host.Viewer.vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>());
                // No snap in 3D: the picks are a pixel (about 5 units) off the corners.
                Assert.All(texts.Skip(texts.Count - 3).Select(double.Parse).Zip(new[] { 6403.0, 5000, 0 }, (a, b) => a - b), d => Assert.InRange(d, -10, 10));
                host.Input(() => host.Press("btnArea"), Click(host, 0, 0), Click(host, 5000, 0), Click(host, 5000, 4000),
                    Click(host, 0, 0, MouseButtons.Right), () => shown.Add(Answer<Form>()));
                Assert.InRange(double.Parse(Regex.Match(shown[2], "面积：([0-9.]+)").Groups[1].Value), 9.95e6, 10.05e6);
                Assert.Contains("长度为:  6403㎜", shown[0]);
                Assert.Contains("长度为:  0㎜", shown[1]);
                host.Press("btnCleanDim");
                Assert.All(host.Viewer.vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>().Skip(4), f => Assert.True(f.Deleted));

                // A 3D model in the south-east view: the second point lies on the model under it, not at the view centre's depth.
                host.Viewer.OpenFile(Host.Drawing(Box, ".bim"));
                Host.Pump();
                host.Input(() => host.Press("btnDist"), () => host.Click(new gPoint(0, 0, 0)), () => host.Click(new gPoint(4000, 0, 0)));
                host.Input(() => host.Press("btnVerDist"), () => host.Click(new gPoint(4000, 0, 0)), () => host.Click(new gPoint(4000, 0, 2000)));
                texts = Labels(host.Viewer.vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>());
                Assert.All(texts.Select(double.Parse).Zip(new[] { 4000.0, 2000 }, (a, b) => a - b), d => Assert.InRange(d, -20, 20));
            }
        }

        // A box of 4000 x 3000 x 2000 as its 12 edges.
        const string Box = @"{'Model':{'Entities':[
  {'type':'Line','StartPoint':[0,0,0],'EndPoint':[4000,0,0]}, {'type':'Line','StartPoint':[0,3000,0],'EndPoint':[4000,3000,0]},
  {'type':'Line','StartPoint':[0,0,2000],'EndPoint':[4000,0,2000]}, {'type':'Line','StartPoint':[0,3000,2000],'EndPoint':[4000,3000,2000]},
  {'type':'Line','StartPoint':[0,0,0],'EndPoint':[0,3000,0]}, {'type':'Line','StartPoint':[4000,0,0],'EndPoint':[4000,3000,0]},
  {'type':'Line','StartPoint':[0,0,2000],'EndPoint':[0,3000,2000]}, {'type':'Line','StartPoint':[4000,0,2000],'EndPoint':[4000,3000,2000]},
  {'type':'Line','StartPoint':[0,0,0],'EndPoint':[0,0,2000]}, {'type':'Line','StartPoint':[4000,0,0],'EndPoint':[4000,0,2000]},
  {'type':'Line','StartPoint':[0,3000,0],'EndPoint':[0,3000,2000]}, {'type':'Line','StartPoint':[4000,3000,0],'EndPoint':[4000,3000,2000]}]}}";

        // Job 11: clear the picked measure (its whole measurement), then all of them.
        [Fact]
        public void Job11_ClearMeasures()
        {
            using (var host = Open())
            {
                host.Input(() => host.Press("btnMeasureLenght"), Click(host, 0, 0), Click(host, 5000, 4000),
                    Click(host, 0, 4000), Click(host, 5000, 0), Esc(host));
                host.Click(new gPoint(1250, 1000));
                host.Press("btnClearSelectDim");
                Assert.Equal(new[] { "6403" }, Dims(host));
                Assert.Equal(4, host.Viewer.GetAllFiguresInLayer("__DimEntity").Count);
                host.Press("btnClearAllDim");
                Assert.Empty(host.Viewer.GetAllFiguresInLayer("__DimEntity"));
                Assert.Equal(2, host.Viewer.GetAllFiguresInLayer("Walls").Count);
            }
        }

        // Job 12: a picked length of 5000 is set to 10000; later measures are doubled (areas four times).
        [Fact]
        public void Job12_ScaleCalibration()
        {
            using (var host = Open())
            {
                host.Input(() => host.Press("buttonItem8"), Click(host, 0, 0), Click(host, 5000, 0), () => Answer<frmAdjust>("10000", "确定"));
                host.Input(() => host.Press("btnMeasureLenght"), Then(TwoMeasures(host)));
                Assert.Equal(new[] { "10000", "8000" }, Dims(host));
            }
        }

        // HandScale: a wrong real length is refused and the dialog stays; OK sets the factor (lengths x2, areas x4,
        // so the orthogonal measure switches to metres); Cancel keeps it; a newly opened drawing falls back to 1.
        [Fact]
        public void HandScale_FactorAndFallback()
        {
            using (var host = Open())
            {
                string refused = null;
                host.Input(() => host.Press("buttonItem8"), Click(host, 0, 0), Click(host, 5000, 0), () => Answer<frmAdjust>("0", "确定"),
                    () => refused = Answer<Form>(), () => Answer<frmAdjust>("10000", "确定"));
                Assert.Contains("请输入大于0的实际长度", refused);
                host.Input(() => host.Press("buttonItem8"), Click(host, 0, 0), Click(host, 5000, 0), () => Answer<frmAdjust>("1", "取消"));
                host.Input(() => host.Press("btnOrtho2"), Click(host, 0, 0), Click(host, 5000, 4000), Esc(host));
                host.Input(() => host.Press("btnArea_2D"), Click(host, 0, 0), Click(host, 5000, 0), Click(host, 5000, 4000), Click(host, 0, 0, MouseButtons.Right));
                Assert.Equal(new[] { "10m", "面积:40m2" }, Dims(host)); // the triangle of 10 m2, times 4
                host.Viewer.OpenDwgFile(Host.Drawing(Host.Plan));
                host.Input(() => host.Press("btnMeasureLenght"), TwoMeasures(host));
                Assert.Equal(new[] { "5000", "4000" }, Dims(host));
            }
        }

        // Esc or a right click after the first point: nothing is added and the measure ends (later clicks add
        // nothing); the right click shows no menu then, while an idle right click gets the 2D menu.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Measure_EndedMidwayAddsNothing(bool rightClick)
        {
            using (var host = Open())
            {
                host.Input(() => host.Press("btnAlignment"), Click(host, 0, 0), rightClick ? Click(host, 5000, 0, MouseButtons.Right) : Esc(host),
                    Click(host, 0, 0), Click(host, 5000, 0));
                Assert.Empty(Dims(host));
                if (!rightClick) return;
                Assert.Null(host.Viewer.vDraw.ContextMenuStrip);
                host.Click(new gPoint(0, 0), MouseButtons.Right);
                Assert.Same(host.Viewer.contextMenuStrip1, host.Viewer.vDraw.ContextMenuStrip);
            }
        }

        // Job 13: each brush tool draws on _BrushLayer; the picked figure or all are cleared; the sketch is saved and
        // restored (a second restore replaces the first).
        [Fact]
        public void Job13_Brush()
        {
            using (var host = Open())
            {
                host.Input(() => host.Press("btnLine"), Click(host, 1000, 1000), Click(host, 2000, 1000), Esc(host));
                host.Input(() => host.Press("btnPLine"), Click(host, 1000, 3000), () => host.Raise("OnMouseMove",
                    new MouseEventArgs(MouseButtons.None, 0, host.Pixel(new gPoint(1500, 3500)).X, host.Pixel(new gPoint(1500, 3500)).Y, 0)),
                    Click(host, 2000, 3000), Esc(host));
                host.Input(() => host.Press("btnRect"), Click(host, 3000, 1000), Click(host, 4000, 2000), Esc(host));
                host.Input(() => host.Press("btnArc"), Click(host, 3000, 3000), Click(host, 3500, 3500), Click(host, 4000, 3000), Esc(host));
                host.Input(() => host.Press("btnCircle"), Click(host, 2500, 2500), Click(host, 2800, 2500), Esc(host));
                // The leader has no button; a host posts its message.
                host.Input(() => host.Viewer.PostMessageToVDraw(1558), Click(host, 500, 500), Click(host, 800, 900), () => host.Key(Keys.Enter), Esc(host));
                Assert.Equal(new[] { typeof(vdLine), typeof(vdPolyline), typeof(vdRect), typeof(vdArc), typeof(vdCircle), typeof(vdLeader) }, Brush(host).Select(f => f.GetType()));
                host.Click(new gPoint(1500, 1000));
                host.Press("btnClearSelected");
                var saved = host.Viewer.GetPaintFigures();
                Assert.Equal(new[] { "PLine", "Rect", "Arc", "Circle", "PLine" }, saved.Select(s => s.Split(';')[0]));
                host.Press("btnClearAll");
                Assert.Empty(Brush(host));
                host.Viewer.SetPaintString(saved);
                host.Viewer.SetPaintString(saved);
                // The restored arc's mid point may differ in the last of the 5 decimals.
                var back = host.Viewer.GetPaintFigures();
                Assert.Equal(saved.Select(x => x.Split(';')[0]), back.Select(x => x.Split(';')[0]));
                Assert.All(Numbers(saved).Zip(Numbers(back), (a, b) => a - b), d => Assert.InRange(d, -1e-4, 1e-4));
            }
        }

        // Job 29: the cancel buttons, CancalAllCommand and Esc end a running command (the 2D ones a measure); nothing is added.
        [Theory]
        [InlineData("btnCancel")]
        [InlineData("btnCancel_2D")]
        [InlineData("CancalAllCommand")]
        [InlineData("Esc")]
        public void Job29_CancelCommand(string how)
        {
            using (var host = Open())
            {
                // btnCancel_2D is hidden by the designer: the host shows it (GetButton2D) for the user.
                Action cancel = how == "Esc" ? Esc(host) : how == "CancalAllCommand" ? (Action)host.Viewer.CancalAllCommand
                    : how == "btnCancel" ? () => host.Press(how) : () => { host.Viewer.GetButton2D("取消").Visible = true; host.Press(how); };
                host.Input(() => host.Press("btnRect"), Click(host, 1000, 1000), cancel, Click(host, 2000, 2000), Click(host, 3000, 3000));
                Assert.Empty(Brush(host));
                if (how == "btnCancel") return;
                host.Input(() => host.Press("btnAlignment"), Click(host, 0, 0), cancel, Click(host, 0, 0), Click(host, 5000, 0), Esc(host));
                Assert.Empty(Dims(host));                                // a running measure ends too
            }
        }
    }
}
