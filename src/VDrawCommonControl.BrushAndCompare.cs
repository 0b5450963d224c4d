/*
 * Adds drawing-tool features to the VectorDraw control: capturing a zoomed region as an image,
 * freehand "brush" markup on the _BrushLayer layer, hiding layers by picking an entity, rescaling
 * an external reference, and visually comparing the open drawing with a second file. The
 * comparison loads the other file into a second control, vDrawCompare, docked behind the main
 * view. After each main-view draw, the second view is given the same view matrix, centre and size
 * and redrawn. The two in-memory bitmaps are then compared pixel by pixel and the result is
 * painted over the main view. The brush and layer tools run as loops that InMeasure keeps alive,
 * and CancalAllCommand ends them. Window selection collects integer "REVIT" extended-property
 * values from the chosen figures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;

namespace SelbeNo.VDraw
{
	public partial class VDrawCommonControl : UserControl
	{
        public Image GetImageByBox(Box box,bool iswhitebg = false)
        {
            // View size, view centre and both background colours are saved first, because the
            // window zoom and the optional white background change the live view and must be put
            // back before returning.
            double viewSize = vDraw.ActiveDocument.ViewSize;
            gPoint viewCenter = vDraw.ActiveDocument.ViewCenter.Clone() as gPoint;
            Color oldbk = vDraw.ActiveDocument.ActiveLayOut.BkColorEx;
            Color oldGradient = vDraw.ActiveDocument.ActiveLayOut.BkGradientColor;
            if (iswhitebg)
            {
                vDraw.ActiveDocument.ActiveLayOut.BkColorEx = Color.White;
                vDraw.ActiveDocument.ActiveLayOut.BkGradientColor = Color.White;
            }
            // The window zoom fits the requested box to the control, so the captured bitmap covers
            // the box at the control's current pixel size.
            vDraw.ActiveDocument.CommandAction.Zoom("W", box.UpperLeft, box.LowerRight);
            vDraw.ActiveDocument.Redraw(true);
            // Cloning the layout's memory bitmap gives the caller its own copy, unaffected by the
            // redraw that restores the old view below. The caller owns the returned image and must
            // dispose it.
            Bitmap bmp = vDraw.ActiveDocument.ActiveLayOut.MemoryBitmap.Clone() as Bitmap;
            if (iswhitebg)
            {
                vDraw.ActiveDocument.ActiveLayOut.BkColorEx = oldbk;
                vDraw.ActiveDocument.ActiveLayOut.BkGradientColor = oldGradient;
            }
            vDraw.ActiveDocument.ViewSize = viewSize;
            vDraw.ActiveDocument.ViewCenter = viewCenter;
            vDraw.ActiveDocument.Redraw(true);
            return bmp;
        }
		public void CancalAllCommand()
		{
             // The loop count is read once before cancelling starts, so each open command loop
             // gets exactly one Cancel. A running measure ends as with Esc.
             InMeasure = false;
             int loops = this.vDraw.ActiveDocument.CommandAction.OpenLoops;
			for (int i = 0; i < loops; i++)
			{
                this.vDraw.ActiveDocument.CommandAction.Cancel();
			}
		}

        private void btnSet_Click(object sender, EventArgs e)
        {
            // The options dialog gets the same control it configures, is shown modally over this
            // control, and is disposed once it closes.
            frmOption f = new frmOption();
            f.vdraw = this.vDraw;
            f.ShowDialog(this);
            f.Dispose();
        }

        private void btnLine_MouseUp(object sender, MouseEventArgs e)
        {
            PostMessageToVDraw(1553);
        }

        /// <summary>
        /// Draws lines one command at a time. The new entities are found by index, from the entity
        /// count taken before the command up to the count after it, and each is moved to
        /// _BrushLayer.
        /// </summary>
        private void DrawLine()
        {
            try
            {
                InMeasure = true;
                SetLayerCurrent("_BrushLayer");
                int lastCount = vDraw.ActiveDocument.Entities.Count;
                bool ok = vDraw.ActiveDocument.CommandAction.CmdLine(null);
                if (ok)
                {
                    for (int i = lastCount; i < vDraw.ActiveDocument.Entities.Count; i++)
                    {
                        vdFigure fig = vDraw.ActiveDocument.Entities[i];
                        SetEntityLayer(fig, "_BrushLayer", false);
                    }
                    // After a successful line the method calls itself to start the next one. The
                    // chain ends when a command returns false, and then the open command loops are
                    // cancelled as each level returns.
                    DrawLine();
                    while (vDraw.ActiveDocument.CommandAction.OpenLoops != 0)
                    {
                        vDraw.ActiveDocument.CommandAction.Cancel();
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Keeps asking for auto-lines while InMeasure stays true, and only CancalAllCommand is
        /// shown clearing it. A polyline with more than two vertices is kept on _BrushLayer, which
        /// is given line weight LW_050. A shorter one is removed from the entities and the view is
        /// redrawn only if the removal succeeded.
        /// </summary>
        private void DrawPLine()
        {
            try
            {
                InMeasure = true;
                SetLayerCurrent("_BrushLayer");
                while (InMeasure)
                {
                    vdPolyline pline = new vdPolyline();
                    bool ok = vDraw.ActiveDocument.CommandAction.CmdAutoLine(ref pline);
                    if (ok && pline != null && pline.VertexList != null)
                    {
                        if (pline.VertexList.Count > 2)
                        {
                            var layer = vDraw.ActiveDocument.Layers.FindName("_BrushLayer");
                            layer.LineWeight = VdConstLineWeight.LW_050;
                            pline.Layer = layer;
                        }
                        else
                        {
                            var removed = vDraw.ActiveDocument.Entities.RemoveItem(pline);
                            if (removed)
                            {
                                vDraw.ActiveDocument.Redraw(true);
                            }
                        }
                    }
                    // Open command loops are cancelled after every pass, so the next CmdAutoLine
                    // starts from an idle command state.
                    while (vDraw.ActiveDocument.CommandAction.OpenLoops != 0)
                    {
                        vDraw.ActiveDocument.CommandAction.Cancel();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same pattern as DrawLine: a three-point arc, the new figures moved to _BrushLayer, then
        /// a recursive call for the next arc until a command fails.
        /// </summary>
        private void DrawArc()
        {
            try
            {
                InMeasure = true;
                SetLayerCurrent("_BrushLayer");
                int lastCount = vDraw.ActiveDocument.Entities.Count;
                bool ok = vDraw.ActiveDocument.CommandAction.CmdArc("3P", null, null,null);
                if (ok)
                {
                    for (int i = lastCount; i < vDraw.ActiveDocument.Entities.Count; i++)
                    {
                        vdFigure fig = vDraw.ActiveDocument.Entities[i];
                        SetEntityLayer(fig, "_BrushLayer", false);
                    }
                    DrawArc();
                    while (vDraw.ActiveDocument.CommandAction.OpenLoops != 0)
                    {
                        vDraw.ActiveDocument.CommandAction.Cancel();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same pattern as DrawLine, applied to circles drawn with CmdCircle.
        /// </summary>
        private void DrawCircle()
        {
            try
            {
                InMeasure = true;
                SetLayerCurrent("_BrushLayer");
                int lastCount = vDraw.ActiveDocument.Entities.Count;
                bool ok = vDraw.ActiveDocument.CommandAction.CmdCircle(null, null);
                if (ok)
                {
                    for (int i = lastCount; i < vDraw.ActiveDocument.Entities.Count; i++)
                    {
                        vdFigure fig = vDraw.ActiveDocument.Entities[i];
                        SetEntityLayer(fig, "_BrushLayer", false);
                    }
                    DrawCircle();
                    while (vDraw.ActiveDocument.CommandAction.OpenLoops != 0)
                    {
                        vDraw.ActiveDocument.CommandAction.Cancel();
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Same pattern as DrawLine, applied to rectangles drawn with CmdRect.
        /// </summary>
        private void DrawRect()
        {
            try
            {
                InMeasure = true;
                SetLayerCurrent("_BrushLayer");
                int lastCount = vDraw.ActiveDocument.Entities.Count;
                bool ok = vDraw.ActiveDocument.CommandAction.CmdRect(null, null);
                if (ok)
                {
                    for (int i = lastCount; i < vDraw.ActiveDocument.Entities.Count; i++)
                    {
                        vdFigure fig = vDraw.ActiveDocument.Entities[i];
                        SetEntityLayer(fig, "_BrushLayer", false);
                    }
                    DrawRect();
                    while (vDraw.ActiveDocument.CommandAction.OpenLoops != 0)
                    {
                        vDraw.ActiveDocument.CommandAction.Cancel();
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Same pattern as DrawLine, applied to leaders drawn with CmdLeader and empty text.
        /// </summary>
        private void DrawLeader()
        {
            try
            {
                InMeasure = true;
                SetLayerCurrent("_BrushLayer");
                int lastCount = vDraw.ActiveDocument.Entities.Count;
                bool ok = vDraw.ActiveDocument.CommandAction.CmdLeader(null, "");
                if (ok)
                {
                    for (int i = lastCount; i < vDraw.ActiveDocument.Entities.Count; i++)
                    {
                        vdFigure fig = vDraw.ActiveDocument.Entities[i];
                        SetEntityLayer(fig, "_BrushLayer", false);
                    }
                    DrawLeader();
                    while (vDraw.ActiveDocument.CommandAction.OpenLoops != 0)
                    {
                        vDraw.ActiveDocument.CommandAction.Cancel();
                    }
                }
            }
            catch { }
        }

        private void btnPLine_MouseUp(object sender, MouseEventArgs e)
        {
            PostMessageToVDraw(1554);
        }

        private void buttonItem12_MouseUp(object sender, MouseEventArgs e)
        {
            PostMessageToVDraw(1558);
        }


        private void btnRect_MouseUp(object sender, MouseEventArgs e)
        {
            PostMessageToVDraw(1557);
        }

        private void btnArc_MouseUp(object sender, MouseEventArgs e)
        {
            PostMessageToVDraw(1555);
        }

        private void buttonItem16_Click(object sender, EventArgs e)
        {

        }

        private void buttonItem17_Click(object sender, EventArgs e)
        {

        }

        private void btnCircle_Click(object sender, EventArgs e)
        {
            PostMessageToVDraw(1556);
        }

        /// <summary>
        /// 画笔功能时的清除命令
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrushClear_Click(object sender, EventArgs e)
        {
            // Gathers every figure on _BrushLayer into one selection, so a single erase removes
            // all markup. Purge afterwards drops the unreferenced items the erase leaves behind.
            vdSelection ss = new vdSelection();
            foreach (vdFigure fig in vDraw.ActiveDocument.Entities)
            {
                if (fig != null && fig.Layer.Name == "_BrushLayer")
                {
                    ss.Add(fig);
                }
            }
            vDraw.ActiveDocument.CommandAction.CmdErase(ss);
            vDraw.ActiveDocument.Purge();
            RefreshDrawing(true);
        }
        private void btnSelectedClear_Click(object sender, EventArgs e)
        {
            // Unlike the full brush clear, only highlighted (selected) markup figures are erased,
            // and no purge follows.
            vdSelection ss = new vdSelection();
            foreach (vdFigure fig in vDraw.ActiveDocument.Entities)
            {
                if (fig != null && fig.Layer.Name == "_BrushLayer" && fig.HighLight)
                {
                    ss.Add(fig);
                }
            }
            vDraw.ActiveDocument.CommandAction.CmdErase(ss);
            RefreshDrawing(true);
        }

        private void btnCloseOtherLayer_Click(object sender, EventArgs e)
        {
            //选择功能
            vdFigure fig = null;
            gPoint pt = new gPoint();
            // The user picks one entity. If the pick gives no figure, nothing changes.
            vDraw.ActiveDocument.ActionUtility.getUserEntity(ref fig, ref pt);
            if (fig != null)
            {
                // Every layer whose name differs from the picked figure's layer is switched off.
                // Layers are matched by name, so the picked layer stays on.
                foreach (vdLayer item in vDraw.ActiveDocument.Layers)
                {
                    if (item.Name != fig.Layer.Name)
                    {
                        item.On = false;
                    }
                }
                vDraw.ActiveDocument.Redraw(true);
                MessageBox.Show($"除了图层“{fig.Layer.Name}”外，其他图层已被关闭");
                // The layer panel is updated only while it is open and visible. IsCloseLayer set
                // to false tells it the picked layer is the one kept on.
                if (layerForm != null && layerForm.Visible)
                {
                    layerForm.CurSelectLayer = fig.Layer;
                    layerForm.IsCloseLayer = false;
                    layerForm.UpdateLayerChecked();
                }
            }
        }

        /// <summary>
        /// Repeats pick-and-hide until InMeasure is cleared. Each picked figure's layer is switched
        /// off, the user is told, and any open command loops are cancelled before the next pick.
        /// </summary>
        private void CloseLayer()
        {
            //选择功能
            try
            {
                // The snap setup depends on whether the loaded drawing is the 3D kind
                // (Is3DOpenDwg).
                if (Is3DOpenDwg)
                    this.SetOsnap(true);
                else
                    this.SetOsnap();
                InMeasure = true;
                while (InMeasure)
                {
                    vdFigure fig = null;
                    gPoint pt = new gPoint();
                    vDraw.ActiveDocument.ActionUtility.getUserEntity(ref fig, ref pt);
                    if (fig != null)
                    {
                        foreach (vdLayer item in vDraw.ActiveDocument.Layers)
                        {
                            if (item.Name == fig.Layer.Name)
                            {
                                item.On = false;
                            }
                        }
                        vDraw.ActiveDocument.Redraw(true);
                        MessageBox.Show($"图层“{fig.Layer.Name}”已被关闭");
                        // IsCloseLayer set to true tells the layer panel that the picked layer was
                        // switched off, the opposite of btnCloseOtherLayer_Click.
                        if (layerForm != null && layerForm.Visible)
                        {
                            layerForm.CurSelectLayer = fig.Layer;
                            layerForm.IsCloseLayer = true;
                            layerForm.UpdateLayerChecked();
                        }
                    }
                    while (vDraw.ActiveDocument.CommandAction.OpenLoops != 0)
                    {
                        vDraw.ActiveDocument.CommandAction.Cancel();
                    }
                }
            }
            catch { }
        }

        private void btnCloseLayer_MouseDown(object sender, MouseEventArgs e)
        {
            this.SetOsnap();
            this.PostMessageToVDraw(1559);
        }
        /// <summary>
        /// 对指定参照进行比例调整
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="scale"></param>
        public bool ScaleXref(string fileName, double scale)
        {
            try
            {
                SetOsnap(true);
                vdSelection ss = new vdSelection();
                if (XrefsFigure.ContainsKey(fileName))
                {
                    var x = XrefsFigure[fileName];
                    ss.Add(x);
                    SetOsnap();
                    // The reference's layer is unlocked only for the scale command and locked
                    // again right after, so it ends up locked whatever its state was before.
                    x.Layer.Lock = false;
                    var ok = vDraw.ActiveDocument.CommandAction.CmdScale(ss, x.InsertionPoint, scale);
                    x.Layer.Lock = true;
                    SetOsnap(false);
                    return ok; 
                }
                SetOsnap(false);
                return false;
            }
            catch { return false; }
        }
        /// <summary>
        /// 对选择的参照进行比例调整
        /// </summary>
        /// <param name="filename"></param>
        public bool SetXrefScale(string filename)
        {
            try
            {
                if (string.IsNullOrEmpty(filename))
                    return false;
                vDraw.Focus();
                SetOsnap();
                gPoint gp1, gp2;
                if (GetMeasureDistTwoPoints(out gp1, out gp2))
                {
                    double dis = gp1.Distance2D(gp2);
                    // Lengths under 0.001 drawing units count as zero and are rejected, so the
                    // dialog is never given a zero measured length.
                    if (dis < 0.001)
                    {
                        MessageBox.Show("必须选择一个非0的长度！");
                        vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                        return false;
                    }
                    frmXrefScale f = new frmXrefScale();
                    f.SetMeasureValue(dis);
                    // The dialog is placed at the stored mouse position in _mousePosition.
                    f.Left = _mousePosition.X;
                    f.Top = _mousePosition.Y;
                    DialogResult result = f.ShowDialog(this);
                    f.Dispose();
                    if (result == DialogResult.Yes)
                    {
                        return ScaleXref(filename, f.Scale);
                    }
                }
                vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                return false;
            }
            catch { return false; }
        }

        /// <summary>
        /// Runs after each main-view draw. While compare mode is on and no pan is in progress, the
        /// compare view is aligned, redrawn and pixel-compared, so the overlay follows every zoom
        /// or redraw of the main view.
        /// </summary>
        private void vDraw_DrawAfter(object sender, vdRender render)
        {
            try
            {
                if (vDrawCompare != null && InCompareMode && !Globals.InPaning)
                {
                    AsyncViewPort();
                    vDrawCompare.ActiveDocument.Redraw(true);
                    CompareBmp();
                }
            }
            catch { }
        }
        /// <summary>
        /// Copies the main layout's world-to-view matrix, view centre and view size into a vdView
        /// and applies it to the compare layout. Both bitmaps then show the same region at the same
        /// scale, which CompareBmp needs to line up pixels by index.
        /// </summary>
        void AsyncViewPort()
        {
            try
            {
                VectorDrawBaseControl vDrawCompareTemp = vDrawCompare;
                if (vDrawCompare == null)
                {
                    // Creates the compare control if it does not exist yet, so the view can still
                    // be synced.
                    InitVDrawCompare();
                    vDrawCompareTemp = vDrawCompare;
                }
                // The compare view keeps its own render mode; only the camera values come from the
                // main view.
                vdRender.Mode oldMode = vDrawCompareTemp.ActiveDocument.ActiveLayOut.RenderMode;
                vdView viewCurrent = new vdView(vDraw.ActiveDocument.ActiveLayOut, "viewCurrent");
                viewCurrent.SetFromLayout(vDraw.ActiveDocument.ActiveLayOut);
                vdView viewCur = new VectorDraw.Professional.vdPrimaries.vdView("viewCur");
                viewCur.ViewWorldToViewMatrix = viewCurrent.ViewWorldToViewMatrix;
                viewCur.ViewCenter = viewCurrent.ViewCenter;
                viewCur.ViewSize = viewCurrent.ViewSize;
                viewCur.ViewRenderMode = oldMode;
                vDrawCompareTemp.ActiveDocument.ActiveLayOut.SetFromView(viewCur);
                vDrawCompareTemp.ActiveDocument.Redraw(false);
            }
            catch { }
        }
        /// <summary>
        /// 图形对比
        /// </summary>
        /// <param name="strCompareFilePath"></param>
        public void DrawingCompare(string strCompareFilePath)
        {
            if (string.IsNullOrEmpty(strCompareFilePath)) return;
            // Redrawing the main view with compare mode on is what lets vDraw_DrawAfter run the
            // pixel comparison.
            AddCompareFile(strCompareFilePath, vDraw);
            if (vDraw != null)
                vDraw.ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// 将主视图转为水印模式，等待加载几何比较文件
        /// </summary>
        /// <param name="vectorDrawMain"></param>
        public void AddCompareFile(string file2, VectorDrawBaseControl vectorDrawMain)
        {
            // The compare control goes into the main control's parent, docked to fill and sent to
            // the back. It renders behind the main view and its pixels are read through its memory
            // bitmap.
            InCompareMode = true;
            if (vDrawCompare == null)
            {
                InitVDrawCompare();
            }
            if (!vectorDrawMain.Parent.Controls.Contains(vDrawCompare))
            {
                vectorDrawMain.Parent.Controls.Add(vDrawCompare);
                vDrawCompare.Dock = System.Windows.Forms.DockStyle.Fill;
                vDrawCompare.SendToBack();
            }
            if (vDrawCompare != null)
            {
                // The file is loaded with the 3D or 2D routine according to Is3DOpenDwg, then both
                // controls have their render modes reset.
                if (Is3DOpenDwg)
                    openDwgFileU3d(file2, vDrawCompare.ActiveDocument);
                else
                    openDwgFile(file2, vDrawCompare.ActiveDocument);
            }
            ReSetVdrawRenderMode(vectorDrawMain);
            ReSetVdrawRenderMode(vDrawCompare);
        }

        /// <summary>
        /// Opens a file into a document with 2D wire rendering, a black background on the model
        /// layout and fonts from the startup folder's fonts directory. It also sets global
        /// rendering options, locks every layer, sets the World UCS and regenerates.
        /// </summary>
        void openDwgFile(String filename, vdDocument doc)
        {
            In2DMode = true;
            doc.Open(filename);
            doc.RenderMode = VectorDraw.Render.vdRender.Mode.Wire2d;
            doc.GlobalRenderProperties.PointCloudsMode = false;
            doc.EntitySelectMode = VectorDraw.Render.PickEntityMode.Auto;
            doc.ActiveLayOut = doc.Model;
            // CompareBmp treats the main view's background colour as "empty" in both bitmaps, so
            // this black must match the main background for unchanged areas to compare as
            // background.
            doc.ActiveLayOut.BkColorEx = Color.Black;
            doc.MouseWheelZoomScale = 2;
            doc.SupportPath = Application.StartupPath + "//fonts"; //字体的处理
            doc.GlobalRenderProperties.TimerBreakForDraw = 200;

            PostProcessEntity(doc);
            // If the active layer is off, the first layer that is on and not frozen becomes
            // active. When none exists, a new layer named with a fresh GUID is added so the
            // document always has a usable active layer.
            if (!doc.ActiveLayer.On)
            {
                vdLayer l1 = null;
                foreach (vdLayer item in doc.Layers)
                {
                    if (item.On && !item.Frozen)
                    {
                        l1 = item;
                        break;
                    }
                }
                if (l1 == null)
                {
                    l1 = doc.Layers.Add(System.Guid.NewGuid().ToString());
                }
                doc.ActiveLayer = l1;
            }
            Globals.UsingDynamicMinPixel = true; //启用动态最小像素8,6，4，2，1
            Globals.AutoChangePenColor = true;
            Globals.ShowLineWidth = false;
            Globals.SolidHatchAlpha = 200;
            doc.RenderShowPolyHatch = true; //hatch多边形边框脏区优化处理
            doc.GlobalRenderProperties.CurveResolution = 200;
            doc.ActiveRender.GlobalProperties.CurveResolution = 200;
            doc.ActiveLayOut.CurveResolution = 200;
            doc.PenCapsSquare = true;

            doc.MouseWheelZoomScale = 2;
            doc.ShowUCSAxis = false;
            doc.GridMode = false;
            doc.OrthoMode = false;
            doc.SnapMode = false;
            doc.EnableToolTips = false;
            doc.EnableUrls = false;
            // Every layer is locked so the loaded file cannot be edited through this document.
            foreach (vdLayer item in doc.Layers)
            {
                item.Lock = true;
                item.Update();
            }
            doc.ActiveLayOut.UCS("World");
            ReSetVdrawRenderMode(vDrawCompare);
            doc.CommandAction.RegenAll();

            // A forced collection with finalizers is run after loading, to release memory from the
            // document just opened.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// The 3D-drawing variant of openDwgFile. It uses high rendering quality, a minimum showing
        /// size of 5 pixels, the shared TimeBreakForDraw draw timer, shown line widths, opaque
        /// solid hatches and a curve resolution of 10. It does not set the background or lock
        /// layers.
        /// </summary>
        public void openDwgFileU3d(String strDwgFile, vdDocument doc)
        {
            doc.Open(strDwgFile);
            doc.RenderMode = VectorDraw.Render.vdRender.Mode.Wire2d;
            doc.RenderingQuality = vdRender.RenderingQualityMode.QualityHight;
            doc.RenderShowPolyHatch = true;
            Globals.ShowingMinPixel = 5;
            doc.GlobalRenderProperties.PointCloudsMode = false;
            doc.ActiveLayOut = doc.Model;
            doc.SupportPath = Application.StartupPath + "//fonts";
            doc.GlobalRenderProperties.TimerBreakForDraw = TimeBreakForDraw;
            doc.PenCapsSquare = false;
            PostProcessEntity(doc);
            Globals.ShowLineWidth = true;
            Globals.SolidHatchAlpha = 255;
            doc.RenderShowPolyHatch = true; //hatch多边形边框脏区优化处理
            doc.GlobalRenderProperties.CurveResolution =10;
            doc.PenCapsSquare = true;
            ReSetVdrawRenderMode(vDrawCompare);
            doc.MouseWheelZoomScale = 2;
            doc.ShowUCSAxis = false;
            doc.EnableToolTips = false;
            doc.EnableUrls = false;

            if (!doc.ActiveLayer.On)
            {
                vdLayer l1 = null;
                foreach (vdLayer item in doc.Layers)
                {
                    if (item.On && !item.Frozen)
                    {
                        l1 = item;
                        break;
                    }
                }
                if (l1 == null)
                {
                    l1 = doc.Layers.Add(System.Guid.NewGuid().ToString());
                }
                doc.ActiveLayer = l1;
            }

            vdLineType line3d = doc.LineTypes.FindName("ZIGZAG");
            if (line3d != null)
            {
                line3d = doc.LineTypes.Solid;
            }
            // With automatic pen colours off, the cached FigureColors are cleared and all figures
            // are recoloured black through UpdateFiguresColor.
            Globals.AutoChangePenColor = false;
            if (!Globals.AutoChangePenColor)
            {
                if (FigureColors.Count > 0)
                    FigureColors.Clear();
                UpdateFiguresColor(doc, Color.Black);
            }
            doc.CommandAction.RegenAll();
        }
        /// <summary>
        /// Shows a file on its own in a fresh compare control. The main control is hidden and the
        /// compare control is brought to the front instead of sent behind.
        /// </summary>
        public void TestCompare(String filepath)
        {
            InCompareMode = true;
            InitVDrawCompare();
            if (!vDraw.Parent.Controls.Contains(vDrawCompare))
            {
                vDraw.Visible = false;
                vDraw.Parent.Controls.Add(vDrawCompare);
                vDrawCompare.Dock = System.Windows.Forms.DockStyle.Fill;
                vDrawCompare.BringToFront();
            }
            openDwgFile(filepath, vDrawCompare.ActiveDocument);
        }
        /// <summary>
        /// Each call creates a new control and replaces the vDrawCompare reference. The document is
        /// then reset to defaults and emptied, given the main document's render mode and
        /// minimum-pixel setting, a thin edge pen and a black background.
        /// </summary>
        public void InitVDrawCompare()
        {
            vDrawCompare = new VectorDrawBaseControl();
            if (vDrawCompare.ActiveDocument != null)
            {
                vDrawCompare.ActiveDocument.ClearAll();
                vDrawCompare.ActiveDocument.EnsureDefaults();
            }
            else
            {
                vDrawCompare.EnsureDocument();
                vDrawCompare.ActiveDocument.EnsureDefaults();
            }
            vDrawCompare.ActiveDocument.ActiveLayOut.Entities.RemoveAll();
            vDrawCompare.ActiveDocument.RenderMode = vDraw.ActiveDocument.RenderMode;
            vDrawCompare.ActiveDocument.GlobalRenderProperties.ShowMinPixels = vDraw.ActiveDocument.GlobalRenderProperties.ShowMinPixels;
            vDrawCompare.ActiveDocument.GlobalRenderProperties.EdgePenWidth = 0.01f;
            vDrawCompare.ActiveDocument.ActiveLayOut.BkColorEx = System.Drawing.Color.Black;
            vDrawCompare.ActiveDocument.ActiveLayOut.BkGradientColor = System.Drawing.Color.Transparent;
            ReSetVdrawRenderMode(vDrawCompare);

        }
        public void ClearCompareFile()
        {
            InCompareMode = false;
            // The compare control is removed and disposed only if it is still hosted by a parent.
            // The main view is made visible again in every case, which undoes TestCompare.
            if (vDrawCompare != null && vDrawCompare.Parent != null && vDrawCompare.Parent.Controls.Contains(vDrawCompare))
            {
                vDrawCompare.Parent.Controls.Remove(vDrawCompare);
                vDrawCompare.Dispose();
                vDrawCompare = null;
            }
            vDraw.Visible = true;
            ReSetVdrawRenderMode(vDraw);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        void CompareBmp()
        {
            try
            {
                // A locked render is unlocked first, so the main layout's memory bitmap can be
                // read and changed here.
                if (vDraw.ActiveDocument.ActiveLayOut.ActiveRender.IsLock)
                {
                    vDraw.ActiveDocument.ActiveLayOut.ActiveRender.UnLock();
                }
                Bitmap bmp1 = vDraw.ActiveDocument.ActiveLayOut.MemoryBitmap;
                if (bmp1 == null) return;
                // Only the compare bitmap is cloned, and the clone is disposed once read. The main
                // bitmap is changed in place and then painted straight onto the control.
                Bitmap bmp2 = vDrawCompare.ActiveDocument.ActiveLayOut.MemoryBitmap.Clone() as Bitmap;
                if (bmp1 == null || bmp2 == null) return;
                // The bitmaps are compared by pixel index, so a size mismatch ends the comparison
                // and disposes the clone.
                if (bmp1.Width != bmp2.Width || bmp1.Height != bmp2.Height) { bmp2.Dispose(); return; }
                LockBitmap bmpMain = new LockBitmap(bmp1);
                LockBitmap bmpCompare = new LockBitmap(bmp2);
                bmpMain.LockBits();
                bmpCompare.LockBits();
                // Bytes per pixel: a 32-bit bitmap gives 4 and a 24-bit bitmap gives 3.
                int depth = bmpMain.Depth / 8;
                Color bk = vDraw.ActiveDocument.ActiveLayOut.BkColorEx;
                Byte bkB = bk.B;
                Byte bkG = bk.G;
                Byte bkR = bk.R;
                for (int x = 0; x < bmpMain.Width; x++)
                {
                    for (int y = 0; y < bmpMain.Height; y++)
                    {
                        // Pixel offset in the locked buffer: for an 800-pixel-wide 32-bit bitmap,
                        // x 10 and y 2 give (2*800+10)*4 = 6440.
                        int nIndex = (y * bmpMain.Width + x) * depth;
                        if (bmpMain.Depth == 32 || bmpMain.Depth == 24)
                        {
                            // Bytes are read in blue, green, red order, the order GDI+ uses for
                            // 24- and 32-bit pixels.
                            Byte b11 = bmpMain.Pixels[nIndex];
                            Byte g11 = bmpMain.Pixels[nIndex + 1];
                            Byte r11 = bmpMain.Pixels[nIndex + 2];

                            Byte b22 = bmpCompare.Pixels[nIndex];
                            Byte g22 = bmpCompare.Pixels[nIndex + 1];
                            Byte r22 = bmpCompare.Pixels[nIndex + 2];

                            bool mainIsBackground = b11 == bkB && r11 == bkR && g11 == bkG;
                            bool compareIsBackground = b22 == bkB && r22 == bkR && g22 == bkG;
                            // Pixels drawn in both views become grey (125,125,125). Pixels drawn
                            // only in the compare file become red, pixels drawn only in the main
                            // view become green, and pixels empty in both stay unchanged. Bitmaps
                            // of any other depth are left untouched.
                            if (!mainIsBackground && !compareIsBackground)
                            {
                                bmpMain.Pixels[nIndex] = 125;
                                bmpMain.Pixels[nIndex + 1] = 125;
                                bmpMain.Pixels[nIndex + 2] = 125;
                            }
                            else if (mainIsBackground && !compareIsBackground) //红色
                            {
                                bmpMain.Pixels[nIndex] = 0;
                                bmpMain.Pixels[nIndex + 1] = 0;
                                bmpMain.Pixels[nIndex + 2] = 255;
                            }
                            else if (!mainIsBackground & compareIsBackground) //绿色
                            {
                                bmpMain.Pixels[nIndex] = 0;
                                bmpMain.Pixels[nIndex + 1] = 255;
                                bmpMain.Pixels[nIndex + 2] = 0;
                            }
                            else//不做修改
                            {
                            }
                        }
                    }
                }
                bmpMain.UnlockBits();
                bmpCompare.UnlockBits();
                bmp2.Dispose();
                // The changed main bitmap is drawn directly onto the control's surface, so the
                // colours show without another redraw, which would trigger the comparison again.
                using (System.Drawing.Graphics gView = vDraw.CreateGraphics())
                    vdRender.DrawImageUnscaled(gView, bmp1, 0, 0);
            }
            catch (Exception ee) { MessageBox.Show(ee.Message); }
        }
        public void ClearDrawingCompare()
        {
            // Compare mode is turned off first, so the redraw that follows paints the plain main
            // view.
            ClearCompareFile();
            vDraw.ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// 视口选择功能
        /// </summary>
        /// <returns></returns>
        public List<int> GetFigures()
        {
            try
            {
                List<int> dbidList = new List<int>();
                if (vDraw.ActiveDocument == null) return dbidList;
                vdSelection sels = new vdSelection();
                gPoint p1 = new gPoint();
                if (vDraw.ActiveDocument.ActionUtility.getUserPoint(ref p1) == StatusCode.Success)
                {
                    // Locked layers are recorded and every layer is unlocked for the selection, so
                    // figures on locked layers can be selected. Only the recorded layers are
                    // locked again afterwards.
                    Dictionary<string, bool> LockLayerList = new Dictionary<string, bool>();
                    foreach (vdLayer item in vDraw.ActiveDocument.Layers)
                    {
                        if (item.Lock)
                        {
                            LockLayerList.Add(item.Name, true);
                        }
                        item.Lock = false;
                    }
                    vDraw.ActiveDocument.ActionUtility.getUserStartWindowSelection(p1, ref sels);
                    foreach (var item in LockLayerList)
                    {
                        vDraw.ActiveDocument.Layers.FindName(item.Key).Lock = true;
                    }
                    LockLayerList.Clear();
                    foreach (vdFigure fig in sels)
                    {
                        vdXProperties xproperties = fig.XProperties;
                        if (xproperties != null)
                        {
                            foreach (vdXProperty x in xproperties)
                            {
                                // For each figure, only the first REVIT value that parses as an
                                // integer above 10 is taken; the break moves on to the next
                                // figure.
                                if (x.Name == "REVIT")
                                {
                                    int dbid = 0;
                                    if (int.TryParse(x.PropValue.ToString(), out dbid))
                                    {
                                        if (dbid > 10)
                                        {
                                            dbidList.Add(dbid);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return dbidList;

            }
            catch { return null; }
        }

        /// <summary>
        /// Finds the viewport rectangles in the active layout that are not clipped and strictly
        /// contain the point, and returns the first diagonal entry A00 of the smallest one's clip
        /// matrix. It returns 1 when none matches. For example, with viewports of 200×100 and 50×40
        /// both containing the point, the 2000-area one is chosen.
        /// </summary>
        private double GetScaleBygPoint(gPoint gp1)
        {
            double scaleReturn = 1;
            double minValue = double.MaxValue;
            {
                foreach (vdFigure fig in vDraw.ActiveDocument.ActiveLayOut.Entities)
                {
                    if (fig is vdRect_ViewPort)
                    {
                        vdRect_ViewPort rectVp = fig as vdRect_ViewPort;
                        Box b = new Box();
                        b.AddPoint(rectVp.InsertionPoint);
                        // The box spans from the insertion point to the insertion point plus width
                        // and height, so the viewport is taken as axis-aligned.
                        b.AddPoint(rectVp.InsertionPoint + new gPoint(rectVp.Width, rectVp.Height));
                        if (!rectVp.NeedClip)
                        {
                            if (b.Min.x < gp1.x&& b.Min.y < gp1.y&& b.Max.x > gp1.x && b.Max.y > gp1.y)
                            {
                                double dNew = rectVp.Width * rectVp.Height;
                                if (dNew < minValue)
                                {
                                    minValue = dNew;
                                    scaleReturn = rectVp.ClipMatrix.A00;
                                }
                            }
                        }
                    }
                }
            }
            return scaleReturn;
        }
        /// <summary>
        /// 获取当前字体
        /// </summary>
        /// <returns></returns>
        VectorDraw.Professional.vdPrimaries.vdTextstyle GetCurrentTextStyle()
        {
            // Builds a text style for the active document from C_Globals.FontName. The two
            // system-font cases pass the face name as it is, one case maps to a TrueType file, and
            // the SHX cases set both the main and the big-font file. An empty or unrecognised name
            // falls back to the tssdeng.shx / tssdchn.shx pair.
            VectorDraw.Professional.vdPrimaries.vdTextstyle textStyle = new VectorDraw.Professional.vdPrimaries.vdTextstyle(vDraw.ActiveDocument);
            if (!string.IsNullOrEmpty(C_Globals.FontName))
            {
                switch (C_Globals.FontName)
                {
                    case "宋体":
                        textStyle.FontFile = "宋体";
                        break;
                    case "仿宋":
                        textStyle.FontFile = "simfang.ttf";
                        break;
                    case "黑体":
                        textStyle.FontFile = "黑体";
                        break;
                    case "探索者":
                        textStyle.FontFile = "tssdeng.shx";
                        textStyle.BigFontFile = "tssdchn.shx";
                        break;
                    case "天正":
                        textStyle.FontFile = "gbenor.shx";
                        textStyle.BigFontFile = "gbcbig.shx";
                        break;
                    default:
                        textStyle.FontFile = "tssdeng.shx";
                        textStyle.BigFontFile = "tssdchn.shx";
                        break;
                }
            }
            else
            {
                textStyle.FontFile = "tssdeng.shx";
                textStyle.BigFontFile = "tssdchn.shx";
            }
            return textStyle;
        }
    }
}
