// Test host: a Form that docks the control as a host program does, and drawings the tests write themselves.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SelbeNo.VDraw;
using VectorDraw.Geometry;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelbeNo.VDraw.Tests
{
    public sealed class Host : IDisposable
    {
        // At the screen's top-left corner, so the whole view is on the screen.
        public readonly Form Form = new Form { Width = 1200, Height = 800, StartPosition = FormStartPosition.Manual };
        public readonly VDrawCommonControl Viewer = new VDrawCommonControl { Dock = DockStyle.Fill };

        public Host() : this(viewer => { }) { }

        /// <summary>Lets the message loop deliver what was posted (toolbar commands, paints).</summary>
        public static void Pump()
        {
            for (int i = 0; i < 5; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        /// <summary>Opens a drawing the way a 2D host does (OpenDwgFile) and lets it paint.</summary>
        public Host Open(string json = Plan)
        {
            Assert.True(Viewer.OpenDwgFile(Drawing(json)));
            Pump();
            return this;
        }

        /// <summary>The dialog opened last, and a user's click on one of its buttons.</summary>
        public static Form Dialog() => Application.OpenForms.Cast<Form>().Last();

        public static void Press(Form dialog, string text) => dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();

        /// <summary>Writes a drawing in the stand-in's JSON format and returns its path.</summary>
        public static string Drawing(string json, string extension = ".dwg")
        {
            string path = Path.Combine(Path.GetTempPath(), "vdraw-test-" + Guid.NewGuid().ToString("N") + extension);
            File.WriteAllText(path, json);
            return path;
        }

        public const string Plan = @"{ ""Layers"": [ {""Name"":""0""}, {""Name"":""Walls""}, {""Name"":""Notes""} ],
  ""Blocks"": [ {""Name"":""Door"",""Entities"":[ {""type"":""Line"",""StartPoint"":[0,0],""EndPoint"":[900,0]} ]} ],
  ""Model"": {""Entities"":[
    {""type"":""Line"",""Layer"":""Walls"",""StartPoint"":[0,0],""EndPoint"":[5000,0]},
    {""type"":""Polyline"",""Layer"":""Walls"",""VertexList"":[[0,0],[5000,0],[5000,4000],[0,4000],[0,0]],
     ""XProperties"":{""基本信息"":""--------"",""#guid"":""g-1"",""#category"":""墙"",""#name"":""外墙""}},
    {""type"":""Text"",""Layer"":""Notes"",""InsertionPoint"":[2500,2000],""TextString"":""客厅"",""Height"":300},
    {""type"":""Insert"",""Block"":""Door"",""InsertionPoint"":[1000,0]} ]},
  ""Layouts"": [ {""Name"":""Layout1"",""Entities"":[ {""type"":""Text"",""InsertionPoint"":[10,5],""TextString"":""一层平面图"",""Height"":5} ]} ] }";

        /// <summary>The pixel of the view where a world point is shown.</summary>
        public Point Pixel(gPoint world)
        {
            var layout = Viewer.vDraw.ActiveDocument.ActiveLayOut;
            gPoint p = layout.View2PixelMatrix.Transform(layout.World2ViewMatrix.Transform(world));
            return new Point((int)Math.Round(p.x), (int)Math.Round(p.y));
        }

        /// <summary>Whether the view shows the world point.</summary>
        public bool Shows(gPoint world) => new Rectangle(Point.Empty, Viewer.vDraw.ClientSize).Contains(Pixel(world));

        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>Raises a protected Control event method of the view, as the user's mouse or keyboard does.</summary>
        public void Raise(string method, EventArgs e) => Raise(Viewer.vDraw, method, e);

        static void Raise(Control target, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, Any, null, new[] { e.GetType() }, null).Invoke(target, new object[] { e });
        }

        /// <summary>The control's own field (a button, menu entry, panel) as its designer made it.</summary>
        public T Field<T>(string name) => (T)typeof(VDrawCommonControl).GetField(name, Any).GetValue(Viewer);

        /// <summary>A user's click on a toolbar item: a button on its bar, or an entry of a button's drop-down.</summary>
        public void Press(string field) => Press(Field<BaseItem>(field));

        public void Press(BaseItem item)
        {
            var bar = (Bar)typeof(BaseItem).GetMethod("GetBar", Any).Invoke(item, null);
            if (typeof(BaseItem).GetField("Owner", Any).GetValue(item) == bar)
            {
                var r = (Rectangle)typeof(BaseItem).GetField("Bounds", Any).GetValue(item);
                var at = new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
                Raise(bar, "OnMouseDown", at);
                Raise(bar, "OnMouseUp", at);
                return;
            }
            var e = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            typeof(BaseItem).GetMethod("RaiseMouseDown", Any).Invoke(item, new object[] { e });
            typeof(BaseItem).GetMethod("RaiseMouseUp", Any).Invoke(item, new object[] { e });
            typeof(Bar).GetMethod("ClickItem", Any).Invoke(bar, new object[] { item });
        }

        /// <summary>A left (or other) click on the view at a world point.</summary>
        public void Click(gPoint world, MouseButtons button = MouseButtons.Left)
        {
            Point p = Pixel(world);
            var e = new MouseEventArgs(button, 1, p.X, p.Y, 0);
            Raise("OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
            Raise("OnMouseDown", e);
            Raise("OnMouseUp", e);
        }

        public void Key(Keys key) => Raise("OnKeyDown", new KeyEventArgs(key));

        /// <summary>
        /// Runs the steps one by one from the message loop, so they reach a command that waits for the user's input;
        /// then runs start (the user's command) and pumps until every step has run.
        /// </summary>
        public void Input(Action start, params Action[] steps)
        {
            var queue = new Queue<Action>(steps);
            var timer = new Timer { Interval = 30 };
            // A step that ends the stand-in's wait for a pick is not followed by the next step until that wait has
            // returned: within one pass of the message loop a second click would reach the finished wait.
            object lastLoop = null;
            bool lastDone = false;
            timer.Tick += (s, e) =>
            {
                if (lastDone && WaitingLoop() == lastLoop) return;
                if (queue.Count > 0) queue.Dequeue()(); else timer.Stop();
                lastLoop = WaitingLoop();
                lastDone = lastLoop != null && (bool)lastLoop.GetType().GetField("Done", Any).GetValue(lastLoop);
            };
            timer.Start();
            start();
            for (int i = 0; i < 200 && (queue.Count > 0 || timer.Enabled); i++) Pump();
            timer.Dispose();
            Pump();
        }

        object WaitingLoop()
        {
            object commands = Viewer.vDraw.ActiveDocument.CommandAction;
            var loops = (System.Collections.IList)commands.GetType().GetField("Loops", Any).GetValue(commands);
            return loops.Count > 0 ? loops[loops.Count - 1] : null;
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
        }

        /// <summary>A host that sets the control up (e.g. QrCodeGenerator) before it shows it.</summary>
        public Host(Action<VDrawCommonControl> setup)
        {
            setup(Viewer);
            Form.Controls.Add(Viewer);
            Form.Show();
            Pump();
        }

        /// <summary>A user's answer to the open modal dialog (file dialog, message box): types text, if any, into its
        /// focused box and presses its default button (Enter).</summary>
        public static void Answer(string text = null)
        {
            Form dialog = Application.OpenForms.Cast<Form>().Last(f => f.Modal);
            if (text != null) dialog.ActiveControl.Text = text;
            dialog.AcceptButton.PerformClick();
        }
    }
}
