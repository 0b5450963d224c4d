/*
 * Handles the 2D toolbar, layer grid, layout buttons and drawing loading for the VectorDraw
 * control. Opening a drawing resets the per-drawing state (text heights, layer defaults, cached
 * figure colours), loads the file, locks every layer, and then fills the layer grid and layout
 * menu from the loaded document. FigureColors holds each figure's first-seen pen colour by Id, so
 * later background changes always recolour from that baseline rather than from an earlier
 * recolouring. LayerDefault records each layer's visibility at load time, and the grid buttons can
 * later restore it. Render-mode buttons, mouse handlers and layout switching all act on
 * vDraw.ActiveDocument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace SelbeNo.VDraw
{
    public partial class VDrawCommonControl : UserControl
    {
        /// <summary>
        /// Syncs the five render-mode buttons with the active layout's current mode. All five are
        /// cleared first, and then at most one is checked. A mode outside these five, such as
        /// Wire2dGdiPlus, leaves every button unchecked.
        /// </summary>
        private void btnShadeMode_ExpandChange(object sender, EventArgs e)
        {
            btnShade.Checked = false;
            btnShadeOn.Checked = false;
            btnRender.Checked = false;
            btnWire2D.Checked = false;
            btnHide.Checked = false;
            vdRender.Mode renderMode = vDraw.ActiveDocument.ActiveLayOut.RenderMode;

            if (renderMode == vdRender.Mode.Shade)
            {

                btnShade.Checked = true;
            }
            else if (renderMode == vdRender.Mode.ShadeOn)
            {

                btnShadeOn.Checked = true;
            }
            else if (renderMode == vdRender.Mode.Render)
            {

                btnRender.Checked = true;
            }
            else if (renderMode == vdRender.Mode.Hide)
            {

                btnHide.Checked = true;
            }
            else if (renderMode == vdRender.Mode.Wire2d)
            {

                btnWire2D.Checked = true;
            }

        }


        /// <summary>
        /// LockvDraw and UnLockvDraw bracket the RENDER command. ShowProgressByForce is set first
        /// so that progress is shown while the render runs.
        /// </summary>
        private void btnRender_Click(object sender, EventArgs e)
        {

            LockvDraw();
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            vDraw.ActiveDocument.CommandAction.View3D("RENDER");
            UnLockvDraw();
        }

        /// <summary>
        /// Same bracket as btnRender_Click, but runs the HIDE command for hidden-line display.
        /// </summary>
        private void btnHide_Click(object sender, EventArgs e)
        {
            LockvDraw();
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            vDraw.ActiveDocument.CommandAction.View3D("HIDE");
            UnLockvDraw();

        }

        /// <summary>
        /// Turns perspective off on the active render before switching to Wire2D, so the flat view
        /// is drawn without perspective. Unlike the render and hide buttons, this handler does not
        /// lock the control.
        /// </summary>
        private void btnWire2D_Click_1(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            vDraw.ActiveDocument.ActiveLayOut.ActiveRender.PerspectiveMod = vdRender.VdConstPerspectiveMod.PerspectOFF;
            vDraw.ActiveDocument.CommandAction.View3D("Wire2D");
        }

        private void buttonItem7_Click_1(object sender, EventArgs e)
        {

        }

        private void buttonItem9_Click_1(object sender, EventArgs e)
        {

        }

        private void btnCancel_2D_Click(object sender, EventArgs e)
        {
            // Cancels nested commands one at a time until no command loop is left open, and ends a
            // running measure as Esc does.
            InMeasure = false;
            while (vDraw.ActiveDocument.CommandAction.OpenLoops > 0)
            {
                vDraw.ActiveDocument.CommandAction.Cancel();
            }
        }

        /// <summary>
        /// The scale 0.7692307692307692 is 1 / 1.3, the inverse of the zoom-in factor. One zoom-out
        /// followed by one zoom-in therefore returns to the same scale: 1.3 × 0.769… = 1.
        /// </summary>
        private void btnZoomOut_2D_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.ZoomScale(0.7692307692307692);
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Enlarges the view by 30 percent, then forces a full redraw so the new scale is shown at
        /// once.
        /// </summary>
        private void btnZoomIn_2D_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.ZoomScale(1.3);
            vDraw.ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// Starts the interactive pan command. Any exception it throws is swallowed, so a failed
        /// pan leaves the control as it was.
        /// </summary>
        private void Vdraw_Pan()
        {
            try
            {
                vDraw.ActiveDocument.CommandAction.Pan();
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Pan is started by posting a message to the control rather than by calling Vdraw_Pan
        /// directly.
        /// </summary>
        private void btnPan_2D_Click(object sender, EventArgs e)
        {
            PostMessageToVDraw(1547);

        }
        private void btnZoomE_2D_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.ZoomExtents();
            vDraw.ActiveDocument.Redraw(true);
        }



        /// <summary>
        /// Distance measurement runs without ortho mode, and the ortho button is unchecked to
        /// match. Object snaps are refreshed through SetOsnap before the cDIST command is posted,
        /// so the measurement picks up the current snap settings.
        /// </summary>
        private void btnLength_2D_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.OrthoMode = false;
            btnOrtho2.Checked = false;
            SetOsnap();
            PostMessageToVDraw((int)VdConstCommand.cDIST);
        }

        private void btnOrtho2_Click(object sender, EventArgs e)
        {
            OrthogonalMeasure();
        }

        private void btnArea_2D_Click(object sender, EventArgs e)
        {
            // Area measurement turns ortho mode off, and the ortho button is unchecked to match.
            vDraw.ActiveDocument.OrthoMode = false;
            btnOrtho2.Checked = false;
            PostMessageToVDraw(1543);
        }

        /// <summary>
        /// The layer form is reused while it is open. Its closed handler resets layerForm to null,
        /// so the next click builds a fresh form. The control and the LayerDefault map are passed
        /// in before Show, and TopMost keeps the form above the drawing.
        /// </summary>
        private void btnLayer_2D_Click(object sender, EventArgs e)
        {
            if (layerForm == null) layerForm = new frmLayer();
            layerForm.vDraw = vDraw;
            layerForm.LayerDefault = LayerDefault;

            layerForm.TopMost = true;
            layerForm.FormClosed += LayerForm_FormClosed;
            layerForm.Show();
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Clearing the reference is what makes btnLayer_2D_Click create a new form after this one
        /// closes.
        /// </summary>
        private void LayerForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            layerForm = null;
        }

        private void btnOrtho_Click(object sender, EventArgs e)
        {
            OrthogonalMeasure();
        }
        /// <summary>
        /// Applies the picked colour to the active layout's background only. Figure pens are not
        /// changed here, unlike colorPickerDropDown3_SelectedColorChanged.
        /// </summary>
        private void colorPickerDropDown2_SelectedColorChanged(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.ActiveLayOut.BkColorEx = colorPicker.SelectedColor;
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Opens the snap settings as a modal dialog owned by this control and disposes it once the
        /// dialog returns.
        /// </summary>
        private void btnOsnap_Click(object sender, EventArgs e)
        {
            var osnapfrm = new frmSnapSet();
            osnapfrm.VDraw = vDraw;
            osnapfrm.ShowDialog(this);
            osnapfrm.Dispose();
        }



        private void btnSlice_Click_1(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Opens a drawing in a lightweight setup: top view, Wire2D, and a curve resolution of 8 on
        /// the document, the render and the layout. Those values are far lower than the 200 used by
        /// OpenDwgFile. Every layer is locked, invalidated and updated. Unlike OpenDwgFile, this
        /// method does not clear per-drawing state, fill the layer grid or recolour figures.
        /// </summary>
        public bool OpenDwgFile2(string strDwgFile)
        {

            vDraw.ActiveDocument.CommandAction.View3D("WIRE2D");
            bool res = vDraw.ActiveDocument.Open(strDwgFile);


            vDraw.ActiveDocument.CommandAction.View3D("WIRE2D");
            vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.PickEntity;
            vDraw.ActiveDocument.ActiveLayOut = vDraw.ActiveDocument.Model;
            vDraw.ActiveDocument.MouseWheelZoomScale = 2.0;

            vDraw.ActiveDocument.SupportPath = Application.StartupPath + "//fonts";


            vDraw.ActiveDocument.GlobalRenderProperties.TimerBreakForDraw = 50;

            vDraw.ActiveDocument.CommandAction.View3D("vtop");

            vDraw.ActiveDocument.GlobalRenderProperties.CurveResolution = 8;
            vDraw.ActiveDocument.ActiveRender.GlobalProperties.CurveResolution = 8;
            vDraw.ActiveDocument.ActiveLayOut.CurveResolution = 8;

            vDraw.ActiveDocument.GridMode = false;
            vDraw.ActiveDocument.OrthoMode = false;
            foreach (vdLayer item in vDraw.ActiveDocument.Layers)
            {
                item.Lock = true;
                item.Invalidate();
                item.Update();
            }
            return true;
        }

        /// <summary>
        /// Main open path. Per-drawing caches and global drawing flags are reset before Open, so
        /// nothing from the previous file carries over. LayerDefault is cleared here so that
        /// ReadLayers can refill it from the new file's layers. After loading, the model layout
        /// becomes active with a black background, and a usable active layer is ensured. Every
        /// layer is locked, the grid and layout menu are rebuilt, and the render mode is chosen by
        /// ReSetVdrawRenderMode. Finally, pens are recoloured for the black background and the
        /// drawing is regenerated.
        /// </summary>
        public bool OpenDwgFile(string strDwgFile)
        {
            InCompareMode = false;

            lblFileName.Text = "";

            if (ScaleAndTxtHeights != null)
            {
                ScaleAndTxtHeights.Clear();
            }
            TextHeights.Clear();

            Globals.AutoChangePenColor = false;
            Globals.ShowLineWidth = false;
            Globals.SolidHatchAlpha = 200;
            Globals.UsingDynamicMinPixel = true;

            this.In2DMode = true;
            LayerDefault.Clear();
            bool res = vDraw.ActiveDocument.Open(strDwgFile);
            vDraw.ActiveDocument.GlobalRenderProperties.PointCloudsMode = false;
            vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.PickEntity;
            vDraw.ActiveDocument.ActiveLayOut = vDraw.ActiveDocument.Model;
            vDraw.ActiveDocument.ActiveLayOut.BkColorEx = Color.Black;
            vDraw.ActiveDocument.MouseWheelZoomScale = 2.0;

            vDraw.ActiveDocument.SupportPath = Application.StartupPath + "//fonts";
            // PostProcessEntity runs right after Open and before any layer or colour handling, so
            // later steps see the processed entities.
            PostProcessEntity(vDraw.ActiveDocument);

            // A hidden active layer is replaced by the first layer that is both on and not frozen.
            // If no such layer exists, a new layer with a GUID name is added, so the name cannot
            // collide with an existing one.
            if (!vDraw.ActiveDocument.ActiveLayer.On)
            {
                vdLayer actLayer = null;
                foreach (vdLayer item in vDraw.ActiveDocument.Layers)
                {
                    if (item.On && !item.Frozen)
                    {
                        actLayer = item;
                        break;
                    }
                }
                if (actLayer == null)
                {
                    actLayer = vDraw.ActiveDocument.Layers.Add(Guid.NewGuid().ToString());
                }
                vDraw.ActiveDocument.ActiveLayer = actLayer;

            }
            // A draw break of 200 applies in normal viewing. The middle-button handlers swap this
            // value while panning.
            vDraw.ActiveDocument.GlobalRenderProperties.TimerBreakForDraw = 200;

            vDraw.ActiveDocument.PenCapsSquare = true;

            vDraw.ActiveDocument.RenderShowPolyHatch = true;

            // Curve resolution is set on the global render properties, the active render and the
            // layout, so all three draw curves with 200 segments.
            vDraw.ActiveDocument.GlobalRenderProperties.CurveResolution = 200;
            vDraw.ActiveDocument.ActiveRender.GlobalProperties.CurveResolution = 200;
            vDraw.ActiveDocument.ActiveLayOut.CurveResolution = 200;

            vDraw.ActiveDocument.ShowUCSAxis = false;
            vDraw.ActiveDocument.GridMode = false;
            vDraw.ActiveDocument.OrthoMode = false;
            vDraw.ActiveDocument.SnapMode = false;
            // Every layer is locked after loading, so that editing commands cannot modify the
            // drawing's own figures.
            foreach (vdLayer item in vDraw.ActiveDocument.Layers)
            {
                item.Lock = true;
                item.Update();
            }
            ReadLayers();
            InitLayoutMenu();
            vDraw.ActiveDocument.ActiveLayOut.UCS("World");
            ReSetVdrawRenderMode(vDraw);
            // The label shows the base name with ".dwg" appended, whatever extension the opened
            // file had; for example, "plan.bak" is shown as "plan.dwg".
            var fn = Path.GetFileName(vDraw.ActiveDocument.FileName);
            lblFileName.Text = Path.GetFileNameWithoutExtension(fn) + ".dwg";
            // AutoChangePenColor was set to false at the top of this method, so the recolouring
            // branch always runs here. Colours captured from a previously opened drawing are
            // dropped first, so this drawing's own pens become the baseline.
            if (!Globals.AutoChangePenColor)
            {
                if (FigureColors.Count > 0) FigureColors.Clear();
                UpdateFiguresColor(vDraw.ActiveDocument, Color.Black);


            }
            else
            {
                vDraw.ActiveDocument.Model.BkColorEx = Color.Black;
                vDraw.ActiveDocument.Model.BkGradientColor = Color.Transparent;
            }     


            // A full collection and finalizer wait run after the previous document's data has been
            // released, and before RegenAll rebuilds the display lists.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            vDraw.ActiveDocument.CommandAction.RegenAll();
            return true;
        }

        /// <summary>
        /// Follows the same sequence as OpenDwgFile, with these differences. Line widths are shown,
        /// the pick size is 15 and the cursor is reset. The background is not preset before
        /// recolouring, and the label keeps the file's real name and extension. AutoChangePenColor
        /// is set to false only just before the check, so the recolouring branch always runs.
        /// </summary>
        public bool OpenDwgFileU3d(string strDwgFile)
        {
            InCompareMode = false;
            lblFileName.Text = "";

            if (ScaleAndTxtHeights != null)
            {
                ScaleAndTxtHeights.Clear();
            }
            TextHeights.Clear();

            Globals.SolidHatchAlpha = 200;
            Globals.ShowingMinPixel = 1;
            Globals.UsingDynamicMinPixel = true;
            Globals.ShowLineWidth = true;


            vDraw.ActiveDocument.GlobalRenderProperties.PointCloudsMode = false;
            vDraw.ActiveDocument.GlobalRenderProperties.PickSize = 15;
            vDraw.Cursor = Cursors.Default;


            this.In2DMode = true;
            LayerDefault.Clear();
            bool res = vDraw.ActiveDocument.Open(strDwgFile);
            vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.PickEntity;
            vDraw.ActiveDocument.ActiveLayOut = vDraw.ActiveDocument.Model;


            vDraw.ActiveDocument.MouseWheelZoomScale = 2.0;

            vDraw.ActiveDocument.SupportPath = Application.StartupPath + "//fonts";
            PostProcessEntity(vDraw.ActiveDocument);

            if (!vDraw.ActiveDocument.ActiveLayer.On)
            {
                vdLayer actLayer = null;
                foreach (vdLayer item in vDraw.ActiveDocument.Layers)
                {
                    if (item.On && !item.Frozen)
                    {
                        actLayer = item;
                        break;
                    }
                }
                if (actLayer == null)
                {
                    actLayer = vDraw.ActiveDocument.Layers.Add(Guid.NewGuid().ToString());
                }
                vDraw.ActiveDocument.ActiveLayer = actLayer;

            }
            vDraw.ActiveDocument.GlobalRenderProperties.TimerBreakForDraw = 200;

            vDraw.ActiveDocument.PenCapsSquare = true;

            vDraw.ActiveDocument.RenderShowPolyHatch = true;

            vDraw.ActiveDocument.GlobalRenderProperties.CurveResolution = 200;
            vDraw.ActiveDocument.ActiveRender.GlobalProperties.CurveResolution = 200;
            vDraw.ActiveDocument.ActiveLayOut.CurveResolution = 200;

            vDraw.ActiveDocument.ShowUCSAxis = false;
            vDraw.ActiveDocument.GridMode = false;
            vDraw.ActiveDocument.OrthoMode = false;
            vDraw.ActiveDocument.SnapMode = false;
            foreach (vdLayer item in vDraw.ActiveDocument.Layers)
            {
                item.Lock = true;
                item.Update();
            }
            ReadLayers();
            InitLayoutMenu();
            vDraw.ActiveDocument.ActiveLayOut.UCS("World");
            ReSetVdrawRenderMode(vDraw);
            lblFileName.Text = Path.GetFileName(vDraw.ActiveDocument.FileName);

            Globals.AutoChangePenColor = false;
            if (!Globals.AutoChangePenColor)
            {
                // Colours captured from a previously opened drawing are dropped so this drawing's
                // original pens become the baseline.
                if (FigureColors.Count > 0) FigureColors.Clear();
                UpdateFiguresColor(vDraw.ActiveDocument, Color.Black);

            }

            GC.Collect();
            GC.WaitForPendingFinalizers();

            vDraw.Cursor = Cursors.Default;
            vDraw.ActiveDocument.CommandAction.RegenAll();

            return true;
        }


        /// <summary>
        /// Compares only the red, green and blue channels, so two colours that differ only in alpha
        /// count as equal; for example, a half-transparent white matches Color.White.
        /// </summary>
        public bool AreEqualColor(Color A, Color B)
        {
            return (A.R == B.R && A.G == B.G && A.B == B.B);
        }
        /// <summary>
        /// Recolours one figure from its original pen, which is cached in FigureColors on first
        /// visit. Because of this cache, repeated background changes never build on an earlier
        /// recolouring. An originally white pen takes the background colour. A pen matching the
        /// background becomes black on a white background and white on any other background. Every
        /// other pen is restored to its original colour. With a black background, for example,
        /// black pens turn white and red pens stay red.
        /// </summary>
        void UpdateVdfBgcolor(vdFigure vdf, Color BackColor)
        {             //更新图元的颜色
            if (!FigureColors.ContainsKey(vdf.Id))
            {
                FigureColors.Add(vdf.Id, vdf.PenColor.Clone() as vdColor);
            }
            Color sysColor = FigureColors[vdf.Id].SystemColor;
            if (AreEqualColor(sysColor, Color.White))
            {
                vdf.PenColor = new vdColor(BackColor);
                vdf.Update();
            }
            else if (AreEqualColor(sysColor, BackColor))
            {
                if (AreEqualColor(BackColor, Color.White))
                {
                    vdf.PenColor = new vdColor(Color.Black);
                    vdf.Update();
                }
                else if (AreEqualColor(BackColor, Color.Black))
                {
                    vdf.PenColor = new vdColor(Color.White);
                    vdf.Update();
                }
                else
                {
                    vdf.PenColor = new vdColor(Color.White);
                    vdf.Update();
                }

            }
            else
            {
                vdf.PenColor = new vdColor(sysColor);
                vdf.Update();
            }
        }
        /// <summary>
        /// Sets the model background to BackColor without a gradient, then recolours the active
        /// layout's figures. Figures on the __DimEntity and _BrushLayer layers are skipped, so
        /// their pens are left unchanged. When a paper layout is active, the model's figures are
        /// recoloured as well. Each layout then gets the same background, and its figures are
        /// recoloured unless it is the active layout.
        /// </summary>
        void UpdateFiguresColor(vdDocument doc, Color BackColor)
        {
            var OriBackColor = doc.Model.BkColorEx;
            doc.Model.BkColorEx = BackColor;
            doc.Model.BkGradientColor = Color.Transparent;
            foreach (vdFigure item in doc.ActiveLayOut.Entities)
            {
                if (item != null && (item.Layer.Name == "__DimEntity" || item.Layer.Name == "_BrushLayer"))
                    continue;
                UpdateVdfBgcolor(item, BackColor);

            }
            if (doc.LayOuts != null && doc.LayOuts.Count > 0)
            {
                if (doc.ActiveLayOut.Name.ToLower() != "model")
                {
                    foreach (vdFigure item in doc.Model.Entities)
                    {
                        if (item != null && (item.Layer.Name == "__DimEntity" || item.Layer.Name == "_BrushLayer"))
                            continue;
                        UpdateVdfBgcolor(item, BackColor);

                    }
                }
                foreach (vdLayout item in doc.LayOuts)
                {
                    item.BkColorEx = BackColor;
                    item.BkGradientColor = Color.Transparent;
                    // The active layout's figures were already recoloured above, so only its
                    // background is set here, avoiding a second pass over its figures.
                    if (item.Name.ToLower() == doc.ActiveLayOut.Name.ToLower()) continue;
                    foreach (vdFigure fig in item.Entities)
                    {
                        if (fig != null && (fig.Layer.Name == "__DimEntity" || fig.Layer.Name == "_BrushLayer"))
                            continue;
                        UpdateVdfBgcolor(fig, BackColor);

                    }

                }
            }


        }
        /// <summary>
        /// Chooses the 2D render mode in priority order. The flag IsForceWire2d gives Wire2d, then
        /// IsForceWire2dGdiPlus gives Wire2dGdiPlus. Next, compare mode always uses Wire2dGdiPlus.
        /// Otherwise the choice depends on the document: Wire2d when IsNewFormat is true, and
        /// Wire2dGdiPlus when it is false. Nothing happens when the control has no active document.
        /// </summary>
        public void ReSetVdrawRenderMode(VectorDrawBaseControl vdrawctrl)
        {
            if (vdrawctrl.ActiveDocument == null) return;
            if (IsForceWire2d)
            {
                vdrawctrl.ActiveDocument.RenderMode = vdRender.Mode.Wire2d;
            }
            else if (IsForceWire2dGdiPlus)
            {
                vdrawctrl.ActiveDocument.RenderMode = vdRender.Mode.Wire2dGdiPlus;
            }
            else
            {
                if (InCompareMode)
                {
                    vdrawctrl.ActiveDocument.RenderMode = vdRender.Mode.Wire2dGdiPlus;
                }
                else
                {
                    if (vdrawctrl.ActiveDocument.IsNewFormat)
                    {
                        vdrawctrl.ActiveDocument.RenderMode = vdRender.Mode.Wire2d;
                    }
                    else
                    {
                        vdrawctrl.ActiveDocument.RenderMode = vdRender.Mode.Wire2dGdiPlus;
                    }
                }
            }
          
        }

        /// <summary>
        /// Opens the selected file only when the dialog returns OK. Cancelling leaves the current
        /// drawing untouched.
        /// </summary>
        private void openDWG_Click(object sender, EventArgs e)
        {
            OpenFileDialog OF = new OpenFileDialog();
            if (OF.ShowDialog(this) != DialogResult.OK) return;
            OpenDwgFile(OF.FileName);
        }



        /// <summary>
        /// When automatic pen colouring is off, figures are recoloured against the new background
        /// from their cached original pens. When it is on, only the model background changes, and
        /// the pens are left to the library.
        /// </summary>
        private void colorPickerDropDown3_SelectedColorChanged(object sender, EventArgs e)
        {
            if (!Globals.AutoChangePenColor)
            {
                UpdateFiguresColor(vDraw.ActiveDocument, colorPickerDropDown3.SelectedColor);
            }
            else
            {
                vDraw.ActiveDocument.Model.BkColorEx = colorPickerDropDown3.SelectedColor;
                vDraw.ActiveDocument.Model.BkGradientColor = Color.Transparent;
            }

            vDraw.ActiveDocument.Redraw(true);
        }



        /// <summary>
        /// BringToFront keeps the label above the drawing control in z-order, so it stays visible
        /// when shown.
        /// </summary>
        public void SetFileNameVisible(bool isVisible)
        {
            lblFileName.Visible = isVisible;
            lblFileName.BringToFront();
        }
        /// <summary>
        /// The second split panel starts collapsed, and the view starts in Wire2D with auto focus
        /// enabled and snaps applied.
        /// </summary>
        private void VDrawCommonControl_Load(object sender, EventArgs e)
        {
            splitContainerView.Panel2Collapsed = true;

            vDraw.ActiveDocument.CommandAction.View3D("WIRE2D");
            vDraw.ActiveDocument.EnableAutoFocus = true;
            SetOsnap();
        }

        /// <summary>
        /// Focuses the drawing control and then starts a window zoom with user-picked corners. Any
        /// exception is swallowed.
        /// </summary>
        public void ZoomWindows()
        {
            try
            {
                vDraw.Focus();
                vDraw.ActiveDocument.CommandAction.Zoom("W", "USER", "USER");
            }
            catch (Exception)
            { }
        }

        private void buttonItem5_Click_1(object sender, EventArgs e)
        {
            PostMessageToVDraw(1546);
        }

        private void buttonItem5_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Switches the layout shown, based on the clicked button's Tag. A missing Tag is treated
        /// as "Model". Compare mode blocks every layout except Model and shows a message.
        /// bNeedUpdate is captured before any check state changes, so it is true only when the
        /// clicked button was not already selected.
        /// </summary>
        private void bar2_ItemClick(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.ButtonItem _item = sender as DevComponents.DotNetBar.ButtonItem;
            if (_item == null) return;
            if (_item.Tag == null)
            {
                _item.Tag = "Model";
            }
            if (_item.Tag.ToString() != "Model" && InCompareMode)
            {
                MessageBox.Show("当前图纸处于对比模式，不支持布局切换。如需查看布局，请先退出图纸对比！");
                return;
            }
            bool bNeedUpdate = !_item.Checked;
            // Each button whose Tag equals the clicked one is checked and all others are
            // unchecked, so the bar acts like a radio group keyed by Tag.
            foreach (DevComponents.DotNetBar.BaseItem item in bar2.Items)
            {
                if (item is DevComponents.DotNetBar.ButtonItem)
                {
                    DevComponents.DotNetBar.ButtonItem button = item as DevComponents.DotNetBar.ButtonItem;
                    if (item.Tag.ToString() != _item.Tag.ToString())
                    {
                        button.Checked = false;
                    }
                    else
                    {
                        button.Checked = true;
                    }
                }
            }
            _item.Checked = true;
            // The model view unlocks viewports, while a paper layout locks them. Both reset the
            // UCS to World.
            if (_item.Tag.ToString() == "Model")
            {
                vDraw.ActiveDocument.ActiveLayOut = vDraw.ActiveDocument.Model;
                Globals.LockViewPort = false;
                vDraw.ActiveDocument.ActiveLayOut.UCS("World");
            }
            else
            {
                var lot = vDraw.ActiveDocument.LayOuts.FindName(_item.Tag.ToString());
                if (lot != null)
                {
                    vDraw.ActiveDocument.ActiveLayOut = lot;
                    Globals.LockViewPort = true;
                    vDraw.ActiveDocument.ActiveLayOut.UCS("World");
                    foreach (vdFigure item in vDraw.ActiveDocument.ActiveLayOut.Entities)
                    {
                        if (item is vdViewport)
                        {
                            vdViewport vp = item as vdViewport;
                            vp.UCS("World");

                            // Freezing __DimEntity and __MarkLayer in each viewport keeps
                            // measurement dimensions and marks from showing through paper-space
                            // viewports. The Contains check, which ignores case, stops duplicate
                            // entries from being added on repeated switches.
                            if (!vp.FrozenLayerList.Contains("__DimEntity", true)) vp.FrozenLayerList.Add("__DimEntity");
                            if (!vp.FrozenLayerList.Contains("__MarkLayer", true)) vp.FrozenLayerList.Add("__MarkLayer");
                        }
                    }
                }

            }
            // The search form is closed and the area display refreshed only when the selected
            // layout actually changed.
            if (bNeedUpdate)
            {
                CloseSearchFrm();
                if (IsNeedUpdateArea)
                {
                    ShowAreaAsMOrReal();
                }
            }


        }
        /// <summary>
        /// Fills the layer grid with one row per layer. Row 0 is the header, so the row count is
        /// the layer count plus one and filling starts at index 1. Column 0 holds visibility,
        /// column 1 the colour swatch and column 2 the name. Cell styles are shared per pen colour;
        /// a style is named after the first layer with that colour. For example, three red layers
        /// reuse one style. LayerDefault keeps only the first recorded visibility of each name.
        /// </summary>
        private void ReadLayers()
        {
            this.GridLayer.Rows.Count = vDraw.ActiveDocument.Layers.Count + 1;

            int idx = 1;
            Dictionary<Color, C1.Win.C1FlexGrid.CellStyle> layDic = new Dictionary<Color, C1.Win.C1FlexGrid.CellStyle>();
            foreach (vdLayer item in vDraw.ActiveDocument.Layers)
            {
                GridLayer[idx, 0] = item.On;
                if (!LayerDefault.ContainsKey(item.Name))
                {
                    LayerDefault.Add(item.Name, item.On);
                }
                Color cl = item.PenColor.AsSystemColor();
                if (!layDic.ContainsKey(cl))
                {
                    C1.Win.C1FlexGrid.CellStyle cs = GridLayer.Styles.Add(item.Name);
                    cs.BackColor = cl;
                    layDic.Add(cl, cs);
                }

                GridLayer.SetCellStyle(idx, 1, layDic[cl]);
                GridLayer[idx, 2] = item.Name;
                idx++;
            }
        }

        private void GridLayer_Click(object sender, EventArgs e)
        {
        }

        private void GridLayer_MouseEnter(object sender, EventArgs e)
        {
            GridLayer.Focus();
        }







        /// <summary>
        /// Checks every layer row, then pushes the grid state to the layers and redraws.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < GridLayer.Rows.Count; i++)
            {
                GridLayer[i, 0] = true;
            }
            updateLayerShow();
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Unchecks every layer row, then applies the change and redraws.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < GridLayer.Rows.Count; i++)
            {
                GridLayer[i, 0] = false;
            }
            updateLayerShow();
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Copies the grid's check marks onto layer visibility by looking up each row's name in
        /// column 2. Rows whose name no longer matches a layer are skipped. A layer's On value is
        /// written only when it differs from the grid.
        /// </summary>
        private void updateLayerShow()
        {
            int i = 1;
            while (i < GridLayer.Rows.Count)
            {
                vdLayer layer = vDraw.ActiveDocument.Layers.FindName(GridLayer[i, 2].ToString());
                if (layer == null) { i++; continue; }
                if (GridLayer.GetCellCheck(i, 0) == C1.Win.C1FlexGrid.CheckEnum.Checked)
                {
                    if (!layer.On)
                    {
                        layer.On = true;
                    }

                }
                else
                {
                    if (layer.On)
                    {
                        layer.On = false;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Restores each row to the visibility captured in LayerDefault when the drawing was read,
        /// then applies the change and redraws.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < GridLayer.Rows.Count; i++)
            {
                GridLayer[i, 0] = LayerDefault[GridLayer[i, 2].ToString()];
            }
            updateLayerShow();
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// Every check change is applied to the layers immediately and the drawing is redrawn.
        /// </summary>
        private void GridLayer_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            updateLayerShow();
            vDraw.ActiveDocument.Redraw(true);
        }

        private void buttonItem7_Click_2(object sender, EventArgs e)
        {
            frmSearchText fs = new frmSearchText();
            fs.vDraw = vDraw;
            fs.Show(this);
        }

        private void vDraw_Load(object sender, EventArgs e)
        {
            SetOsnap();
        }
        /// <summary>
        /// A right click during a measurement removes the context menu and ends the measurement, so
        /// that click shows no menu. Otherwise, the menu is chosen by mode: contextMenuStrip1 in 2D
        /// and menuRightClick in all other modes.
        /// </summary>
        private void vDraw_MouseDown(object sender, MouseEventArgs e)
        {
            #region 右键菜单
            if (e.Button == MouseButtons.Right)
            {
                if (InMeasure)
                {
                    vDraw.ContextMenuStrip = null;
                    InMeasure = false;

                }
                else
                {
                    if (!In2DMode)
                    {
                        vDraw.ContextMenuStrip = menuRightClick;
                    }
                    else
                    {
                        //右键菜单赋值
                        vDraw.ContextMenuStrip = contextMenuStrip1;
                    }
                }
            }
            #endregion
            else if (e.Button == MouseButtons.Middle)
            {
                // While the middle button is held for panning, the draw break switches to
                // TimeBreakForMove. vDraw_MouseUp restores TimeBreakForDraw when the button is
                // released.
                vDraw.ActiveDocument.GlobalRenderProperties.TimerBreakForDraw = TimeBreakForMove;
            }
        }
        private void vDraw_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                vDraw.ActiveDocument.GlobalRenderProperties.TimerBreakForDraw = TimeBreakForDraw;
            }
        }

        /// <summary>
        /// Snaps are refreshed before the command is posted, as with the distance measurement.
        /// </summary>
        private void buttonItem8_Click_1(object sender, EventArgs e)
        {
            SetOsnap();
            PostMessageToVDraw(1548);
        }

        /// <summary>
        /// Any running command is cancelled before measurement figures are cleared, so it cannot
        /// add figures after the clear.
        /// </summary>
        private void btnClear2DLine_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.CommandAction.Cancel();
            ClearMeasureLayerEntity();
          
            vDraw.ActiveDocument.Redraw(true);
        }
        /// <summary>
        /// 删除选中的测量标注
        /// </summary>
        private void btnClearSelectDim_Click(object sender, EventArgs e)
        {
            // Only highlighted figures on the __DimEntity layer are collected, so other selected
            // figures are left alone. All collected figures are erased in one CmdErase call.
            vdSelection _selection = new vdSelection();
            foreach (vdFigure figure in vDraw.ActiveDocument.Entities)
            {
                if (figure != null && figure.Layer.Name == "__DimEntity")
                {
                    if (figure.HighLight)
                    {
                        _selection.Add(figure);
                    }
                }
            }
            vDraw.ActiveDocument.CommandAction.CmdErase(_selection);
            // Erased figures are also dropped from _dimEntities by matching Id, which keeps that
            // list in step with the drawing.
            foreach (vdFigure figure in _selection)
            {
                vdFigure fig = _dimEntities.Find(d => d.Id == figure.Id);
                if (fig != null)
                {
                    _dimEntities.Remove(fig);
                }
            }

            RefreshDrawing(true);
        }
    }
}
