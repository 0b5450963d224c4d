// Stand-in for VectorDraw's interactive orbit and walk: written from what SelbeNo.VDraw calls; not the vendor's code.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdObjects;

namespace VectorDraw.Render
{
    // Orbit: moving the mouse turns the view about the centre (or the AroundPoint); a click or Esc ends it.
    // Walk: arrows / W A S D move and turn, PageUp / PageDown rise and sink, the speed keys change the step; Esc ends it.
    internal sealed class ViewTracker : IViewTracker
    {
        /// <summary>
        /// Runs an orbit or a walk by setting itself as the control's Tracker and pumping messages
        /// every 10 ms. It stops on Esc, on a click while orbiting, or when the control is disposed
        /// or hidden. Then it clears the Tracker and redraws the document, and an orbit also raises
        /// ActionEnd. Walk keys move by ViewSize times step, and the speed keys scale step by 1.5
        /// within 0.005 to 0.5.
        /// </summary>
        readonly vdDocument doc;
        readonly VectorDrawBaseControl ctl;
        readonly bool walk;
        double step = 0.05;
        Point? last;
        bool done;

        ViewTracker(vdDocument d, bool walk) { doc = d; ctl = d.OwnerControl; this.walk = walk; }

        internal static bool Run(vdDocument d, bool walk)
        {
            if (d?.OwnerControl == null || d.OwnerControl.Tracker != null) return false;
            var t = new ViewTracker(d, walk);
            t.ctl.Tracker = t;
            t.ctl.Focus();
            t.ctl.Invalidate();
            try
            {
                while (!t.done && !t.ctl.IsDisposed && t.ctl.Visible) { Application.DoEvents(); Thread.Sleep(10); }
            }
            finally { t.ctl.Tracker = null; }
            d.Redraw(true);
            if (!walk) t.ctl.RaiseActionEnd("ActionUserDynamicRot");
            return true;
        }

        vdLayout Lay => doc.ActiveLayOut;

        gPoint Pivot()
        {
            var f = doc.GlobalRenderProperties.DynamicRotFlag;
            bool byPoint = f == vdRenderGlobalProperties.DynamicRotFlags.byPoint || f == vdRenderGlobalProperties.DynamicRotFlags.byCenterSphere
                || f == vdRenderGlobalProperties.DynamicRotFlags.byPointAndZAxis;
            return byPoint && Lay.AroundPoint != null ? Lay.AroundPoint : Lay.ViewCenter;
        }

        public void MouseDown(MouseEventArgs e) { if (!walk) done = true; }

        public void MouseMove(MouseEventArgs e)
        {
            if (walk) return;
            if (last != null)
            {
                Lay.Orbit(-(e.X - last.Value.X) * 0.01, -(e.Y - last.Value.Y) * 0.01, Pivot());
                ctl.Invalidate();
            }
            last = e.Location;
        }

        public void KeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { done = true; return; }
            if (!walk) return;
            double s = Lay.ViewSize * step;
            if (e.KeyCode == doc.WalkThroughKeys.MovementSpeedIncrease) step = Math.Min(0.5, step * 1.5);
            else if (e.KeyCode == doc.WalkThroughKeys.MovementSpeedDecrease) step = Math.Max(0.005, step / 1.5);
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.W) Lay.Walk(0, 0, -s, s);
            else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.S) Lay.Walk(0, 0, s, -s);
            else if (e.KeyCode == Keys.PageUp) Lay.Walk(0, s, 0, 0);
            else if (e.KeyCode == Keys.PageDown) Lay.Walk(0, -s, 0, 0);
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.A) Lay.Orbit(0.05, 0, Lay.ViewCenter);
            else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.D) Lay.Orbit(-0.05, 0, Lay.ViewCenter);
            else return;
            ctl.Invalidate();
        }

        public void Draw(Graphics g)
        {
            string tip = walk ? "漫游：方向键移动，PageUp/PageDown 升降，Esc 结束" : "动态旋转：移动鼠标旋转视图，单击或 Esc 结束";
            g.DrawString(tip, SystemFonts.DefaultFont, Brushes.Gray, 4, 4);
        }
    }
}
