/*
 * Runs the drawing-control operations the host UI calls: font switching, zoom and pan, measurement
 * loops, layer visibility, clearing of dimension and brush figures, option loading, point
 * conversion between sheet viewports and plan coordinates, overlay image export, and lookup and
 * highlighting of figures by an integer id kept in extended properties. Most operations act on
 * vDraw.ActiveDocument and end with a redraw, while several only post a command code through
 * PostMessageToVDraw. The measurement methods loop while the shared InMeasure flag stays true,
 * switching snap on before each pick and off after it. Viewport conversions share one offset, zoom
 * and 304.8 formula, and the figure lookups share the same two property names and the rule that
 * the second one only counts above 10.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Professional.Control;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using Newtonsoft.Json;
using System.IO;
using Newtonsoft.Json.Linq;
namespace SelbeNo.VDraw
{
    public partial class VDrawCommonControl : UserControl
    {
        #region 切换字体
        /// <summary>
        /// Repoints every text style's font files to the chosen family, then rescales every text on
        /// the active layout from its stored height, and regenerates. Font files are looked up
        /// under a "fonts" folder beside the executable.
        /// </summary>
        public void ChangeFont(string fontname, double HeightScale)
        {
            // Setting SupportPath before the font files are assigned lets the bare file names set
            // below be found in that folder.
            vDraw.ActiveDocument.SupportPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\fonts";
            // All text styles get the same files, so a style's previous font is not kept. An
            // unmatched name falls to the last branch, which uses the same pair as the fourth
            // branch.
            foreach (vdTextstyle td in this.vDraw.ActiveDocument.TextStyles)
            {
                if (fontname == "宋体")
                {
                    td.FontFile = "宋体";
                }
                else if (fontname == "仿宋")
                {
                    td.FontFile = "simfang.ttf";
                }
                else if (fontname == "黑体")
                {
                    td.FontFile = "黑体";
                }
                else if (fontname == "探索者")
                {
                    td.FontFile = "tssdeng.shx";
                    td.BigFontFile = "tssdchn.shx";
                }
                else if (fontname == "天正")
                {
                    td.FontFile = "gbenor.shx";
                    td.BigFontFile = "gbcbig.shx";
                }
                else
                {
                    td.FontFile = "tssdeng.shx";
                    td.BigFontFile = "tssdchn.shx";
                }
            }
            // TextHeights records each text's height the first time it is seen, keyed by HandleId,
            // so scaling always starts from that first height and never compounds: a 2.5 text
            // scaled by 1.2 becomes 3.0, and a later call with 1.5 gives 3.75, not 4.5.
            foreach (vdFigure figure in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (figure is vdText)
                {
                    vdText vt = figure as vdText;
                    if (!TextHeights.ContainsKey(vt.HandleId))
                    {
                        TextHeights.Add(vt.HandleId, vt.Height);
                    }
                    vt.Height = TextHeights[vt.HandleId] * HeightScale;
                }
            }
            // RegenAll is needed so that the new font files and heights are rebuilt into what is
            // displayed.
            vDraw.ActiveDocument.CommandAction.RegenAll();
        }


        #endregion

        #region 回生常用操作
        /// <summary>
        /// 显示整图
        /// </summary>
        public void SetFullView()
        {
            vDraw.ActiveDocument.ZoomExtents();
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// 显示范围放大
        /// </summary>
        public void SetZoomOut()
        {
            // 0.7692307692307692 is 1/1.3, so one SetZoomOut step and one SetZoomIn step cancel
            // each other.
            vDraw.ActiveDocument.ZoomScale(0.7692307692307692);
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// 显示范围缩小
        /// </summary>
        public void SetZoomIn()
        {
            vDraw.ActiveDocument.ZoomScale(1.3);
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// 平移
        /// </summary>
        public void SetPan()
        {
         // Pan is started as a posted command code rather than a direct document call.
         PostMessageToVDraw(0x60B);

        }
        #endregion

        #region 测量
        /// <summary>
        /// 二维测量
        /// </summary>
        /// <param name="flag">true 正交测量 false 自由测量</param>
        public void Measure(bool flag)
        {
            // The ortho setting follows the flag, and object snap is set before the distance
            // command is posted so that the command's picks use it.
            vDraw.ActiveDocument.OrthoMode = flag;
            btnOrtho2.Checked = true;
            SetOsnap();
            PostMessageToVDraw((int)VdConstCommand.cDIST);
        }

        /// <summary>
        /// Repeats two-point orthogonal dimensions until InMeasure turns false, placing a dimension
        /// labelled in millimetres or metres.
        /// </summary>
        public void OrthogonalMeasure()
        {
            try
            {
                InMeasure = true;
                // Loops until InMeasure is cleared elsewhere. An exception ends the loop with ortho
                // and snap off, and its message is shown.
                while (InMeasure)
                {
                    this.vDraw.Focus();
                    SetOsnap(true);
                    this.vDraw.ActiveDocument.OrthoMode = true;

                    gPoint gpMin, gpMax;
                    // With no two points picked, nothing is drawn, and the loop turns ortho and
                    // snap off and asks again.
                    if (GetMeasureDistTwoPoints(out gpMin, out gpMax))
                    {
                        // The larger component of the difference decides the direction, and the
                        // other component is flattened onto gpMin. For gpMin (0,0) and gpMax
                        // (300,50), |300| ≥ |50|, so gpMax becomes (300,0), a horizontal 300.
                        // Equal components take the horizontal branch.
                        gPoint gp = gpMax - gpMin;
                        if (Math.Abs(gp.x) < Math.Abs(gp.y))
                        {
                            gpMax.x = gpMin.x;
                        }
                        else
                        {

                            gpMax.y = gpMin.y;
                        }
                        // The scale comes from the first picked point, so both points are measured
                        // with the scale found at gpMin.
                        double scale = GetScaleBygPoint(gpMin);
                        if (gpMin == null || gpMax == null) return;
                        string dimText = string.Empty;
                        // Drawing distance is divided by the local scale and multiplied by
                        // HandScale. Under 10000 it is rounded to whole millimetres, so 2345.4
                        // gives "2345mm"; from 10000 up it is shown in metres to three places, so
                        // 12345.6 gives "12.346m".
                        double dDis = gpMin.Distance2D(gpMax) / scale * HandScale;
                        if (dDis < 10000) dimText = Math.Round(dDis, 0).ToString() + "mm";
                        else dimText = Math.Round(dDis / 1000, 3).ToString() + "m";
                        CreateDimEntity(gpMin, gpMax, dimText);
                    }
                    // Ortho and snap are reset after every pass so that they are not left on
                    // between picks.
                    this.vDraw.ActiveDocument.OrthoMode = false;
                    this.vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                }
            }
            catch (Exception ee)
            {
                this.vDraw.ActiveDocument.OrthoMode = false;
                this.vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                MessageBox.Show(ee.Message);
            }
        }
        #endregion

        #region PostMessageToVDraw

        /// <summary>
        /// Posts the default command code of the parameterless overload.
        /// </summary>
        public void PostMessageToVDraw()
        {
            PostMessageToVDraw(0x60A);
        }
        #endregion

        #region 测量面积
        public void U3dMeasureArea()
        {
            // Area measurement turns ortho off and unchecks the ortho button, and snap is not set,
            // before the command code is posted.
            vDraw.ActiveDocument.OrthoMode = false;

            btnOrtho2.Checked = false;
            PostMessageToVDraw(0x607);
        }
        #endregion

        #region 直段链式
        /// <summary>
        /// Repeats chained dimensions through DrawDim(1) until InMeasure turns false. Any command
        /// already running is cancelled first so that it cannot take the picks.
        /// </summary>
        public void LineMeasure()
        {
            try
            {
                this.vDraw.ActiveDocument.CommandAction.Cancel();
                InMeasure = true;
                while (InMeasure)
                {
                    this.vDraw.Focus();
                    SetOsnap(true);

                    DrawDim(1);

                    this.vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                }
            }
            catch (Exception ee)
            {
                this.vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                MessageBox.Show(ee.Message);
            }
        }
        #endregion

        #region 对齐标注
        /// <summary>
        /// Same loop as LineMeasure but calls DrawDim(0), the aligned variant. Any exception ends
        /// the loop with snap off and its message shown.
        /// </summary>
        public void AlignmentMeasure()
        {
            try
            {
                this.vDraw.ActiveDocument.CommandAction.Cancel();
                InMeasure = true;
                while (InMeasure)
                {
                    this.vDraw.Focus();
                    SetOsnap(true);

                    DrawDim(0);

                    this.vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                }
            }
            catch (Exception ee)
            {
                this.vDraw.ActiveDocument.osnapMode = OsnapMode.NONE;
                MessageBox.Show(ee.Message);
            }
        }
        #endregion

        /// <summary>
        /// 自动纠偏
        /// </summary>
        public void U3dCorrect()
		{
			// Snap is set before the correction command is posted, in the same way as Measure and
			// LayerTurnOff2D.
			SetOsnap();
            PostMessageToVDraw(0x60C);
		}

        #region 显示层管理

        /// <summary>
        /// Keeps a single layer form, created on the first call and reused after it, and hands it
        /// the drawing control and default layer list before showing it modelessly on top.
        /// </summary>
        public void Layer2D()
        {
            if (layerForm == null)
            {
                layerForm = new frmLayer();
            }

            layerForm.vDraw = vDraw;
            layerForm.LayerDefault = LayerDefault;
            layerForm.TopMost = true;
            layerForm.FormClosed += LayerForm_FormClosed;
            layerForm.Show();
            vDraw.ActiveDocument.Redraw(true);
        }

        public void LayerTurnOff2D()
        {
            SetOsnap();
            PostMessageToVDraw(0x617);
        }
        #endregion

        #region 可见层管理
        #region 关闭其他可见层
        /// <summary>
        /// The user picks one figure, and every layer whose name differs from the figure's layer is
        /// switched off. The picked layer's own On state is left as it is. If no figure is picked,
        /// nothing changes.
        /// </summary>
        public void CloseOtherLayer()
        {
            vdFigure UserEntity = null;
            gPoint UserPoint = new gPoint();
            vDraw.ActiveDocument.ActionUtility.getUserEntity(ref UserEntity, ref UserPoint);
            if (UserEntity != null)
            {
                foreach (vdLayer layer in vDraw.ActiveDocument.Layers)
                {
                    if (layer.Name != UserEntity.Layer.Name)
                    {
                        layer.On = false;
                    }
                }
                vDraw.ActiveDocument.Redraw(true);
                MessageBox.Show("除了图层“" + UserEntity.Layer.Name + "”外，其他图层已被关闭");

                // An open layer form is pointed at the kept layer and refreshed so that its check
                // boxes match the layers just switched off.
                if (layerForm != null && layerForm.Visible)
                {
                    layerForm.CurSelectLayer = UserEntity.Layer;
                    this.layerForm.IsCloseLayer = false;
                    layerForm.UpdateLayerChecked();
                }
            }
        }
        #endregion
        #endregion

        #region 二维线清除
        /// <summary>
        /// Cancelling first stops a running command from adding to the measure layer while it is
        /// being cleared.
        /// </summary>
        public void Clear2DLine()
        {
            vDraw.ActiveDocument.CommandAction.Cancel();
            ClearMeasureLayerEntity();
            vDraw.ActiveDocument.Redraw(true);
        }
        #endregion

        #region 区域清除
        /// <summary>
        /// Erases only highlighted figures on the "__DimEntity" layer. Each erased figure is also
        /// removed from _dimEntities, matched by Id, so that the list matches the drawing.
        /// </summary>
        public void ClearSelectDim()
        {
            vdSelection dimEntities = new vdSelection();
            foreach (vdFigure figure in this.vDraw.ActiveDocument.Entities)
            {
                if (figure != null && figure.Layer.Name == "__DimEntity" && figure.HighLight)
                {
                    dimEntities.Add(figure);
                }
            }
            this.vDraw.ActiveDocument.CommandAction.CmdErase(dimEntities);
            foreach (vdFigure figure in dimEntities)
            {
                vdFigure fig = this._dimEntities.Find(d => d.Id == figure.Id);
                if (fig != null)
                {
                    this._dimEntities.Remove(fig);
                }
            }
            RefreshDrawing(true);
        }
        #endregion

        #region 画笔
        /// <summary>
        /// Drawing types only post a command code. The two clear types erase "_BrushLayer" figures
        /// directly, and an unknown type does nothing.
        /// </summary>
        public void BrushContent(string _brushType)
        {
            if (string.IsNullOrEmpty(_brushType)) return;
            vdSelection brushEntities = new vdSelection();
            switch (_brushType)
            {
                case "Line":
                    PostMessageToVDraw(0x611);
                    break;
                case "PLine":
                    PostMessageToVDraw(0x612);
                    break;
                case "Rect":
                    PostMessageToVDraw(0x615);
                    break;
                case "Arc":
                    PostMessageToVDraw(0x613);
                    break;
                case "Circle":
                    PostMessageToVDraw(0x614);
                    break;
                case "BrushClear":
                    // Clears every brush figure, highlighted or not, and purges the document
                    // afterwards.
                    brushEntities = new vdSelection();
                    foreach (vdFigure figure in vDraw.ActiveDocument.Entities)
                    {
                        if (figure != null && figure.Layer.Name == "_BrushLayer")
                        {
                            brushEntities.Add(figure);
                        }
                    }
                    vDraw.ActiveDocument.CommandAction.CmdErase(brushEntities);
                    vDraw.ActiveDocument.Purge();
                    RefreshDrawing(true);
                    break;
                case "BrushClearSel":
                    // Erases only the highlighted brush figures, with no purge.
                    brushEntities = new vdSelection();
                    foreach (vdFigure figure in vDraw.ActiveDocument.Entities)
                    {
                        if (figure != null && figure.Layer.Name == "_BrushLayer" && figure.HighLight)
                        {
                            brushEntities.Add(figure);
                        }
                    }
                    vDraw.ActiveDocument.CommandAction.CmdErase(brushEntities);
                    RefreshDrawing(true);
                    break;
            }
        }
        #endregion

        #region 选项设置
        /// <summary>
        /// Any object is converted to SetOptionParam by serialising it to JSON and reading it back,
        /// so matching property names carry over. A null argument keeps the current global options.
        /// The dialog returns the global options on OK and null on any other result.
        /// </summary>
        public object SetOption(object obj)
        {
            if (obj != null) C_Globals.optionParam = JsonConvert.DeserializeObject<SetOptionParam>(JsonConvert.SerializeObject(obj));
            frmOption frm = new frmOption();
            frm.vdraw = vDraw;
            if (frm.ShowDialog(this) == DialogResult.OK) return C_Globals.optionParam;
            else return null;
        }

        /// <summary>
        /// Applies the options only when IsSet is true. An exception part way through leaves the
        /// settings assigned before it in place.
        /// </summary>
        public void InitSetOption(object obj)
        {
            if (obj == null) return;
            C_Globals.optionParam = JsonConvert.DeserializeObject<SetOptionParam>(JsonConvert.SerializeObject(obj));
            SetOptionParam param = C_Globals.optionParam;
            if (param.IsSet)
            {
                try
                {
                    Globals.ShowLineWidth = param.IsDisplayLineWidth;
                    // A transparent fill uses alpha 200, and an opaque fill uses 255.
                    Globals.SolidHatchAlpha = param.IsTransparent ? (byte)200 : (byte)255;
                    C_Globals.FontName = param.FontName;
                    C_Globals.HeightScale = param.HeightScale;
                    C_Globals.IsMearsureAreaRealValue = param.IsMearsureAreaRealValue;
                    if (param.IsFirstSpeed) vDraw.ActiveDocument.RenderingQuality = vdRender.RenderingQualityMode.HighSpeed;
                    else vDraw.ActiveDocument.RenderingQuality = vdRender.RenderingQualityMode.HighQuality;
                    vDraw.ActiveDocument.GlobalRenderProperties.ShowPolyHatch = param.IsFill;
                }
                catch
                {

                }
            }
        }
        #endregion

        #region GetPoint
        /// <summary>
        /// A non-null centerPoint is used without prompting. Otherwise the user picks a point under
        /// a cross cursor, and a cancelled pick returns null.
        /// </summary>
        public gPoint GetPoint(gPoint centerPoint)
        {
            object pt =centerPoint;
            if (pt == null)
            {
                vDraw.Cursor = Cursors.Cross;       
                pt= vDraw.ActiveDocument.ActionUtility.getUserPoint();
                vDraw.Cursor = Cursors.Default;       
            }
            if (pt != null && pt is gPoint)
            {
                return Draw2DtoDraw3D(pt as gPoint);
            }
            else return null;
        }
        #endregion

        #region SetPoint
        /// <summary>
        /// Only x and y are copied, so any z value of the input is dropped before conversion into
        /// the named viewport. The result becomes the view centre and is also added as a point
        /// entity.
        /// </summary>
        public void SetPoint(gPoint point,string ViewPortName)
        {
            if (point == null) return;
            gPoint newPoint = new gPoint(point.x,point.y);

            gPoint mypt = Draw3DtoDraw2D(newPoint, ViewPortName);
            vDraw.ActiveDocument.ViewCenter = mypt;
            vDraw.ActiveDocument.CommandAction.CmdPoint(mypt);
            vDraw.ActiveDocument.Redraw(true);

        }
        #endregion

        #region GetOverLayPoint
        /// <summary>
        /// 获取套图的范围
        /// </summary>
        /// <param name="gpmin">返回最小角点</param>
        /// <param name="gpmax">返回最大角点</param>
        /// <param name="CenterPoint">返回中心点</param>
        /// <param name="RotAng">返回旋转角度</param>
        /// <returns>返回视口</returns>
        public vdRect_ViewPort GetOverLayPoint(out gPoint gpmin,out gPoint gpmax,out gPoint CenterPoint,out double RotAng)
        {
            // The out values are set first so that every early return leaves them defined: null
            // corners and a zero angle when no point or no viewport is found.
            CenterPoint = null;
            RotAng = 0;
            SetViewPortRect(vDraw.ActiveDocument);
            SetViewPortRect(vDraw.ActiveDocument);
            vDraw.Cursor = Cursors.Cross;
            object pt = vDraw.ActiveDocument.ActionUtility.getUserPoint();
            vDraw.Cursor = Cursors.Default;
            if (pt == null)
            {
                gpmin = null;
                gpmax = null;
                return null;
            }
            else
            {
                vdRect_ViewPort vp = GetViewPortBygPoint(pt as gPoint);
                if (vp == null)
                {
                    gpmin = null;
                    gpmax = null;
                    return null;
                }
                // The corners are the viewport's insertion point and that point plus (Width,
                // Height), converted without rotation. CenterPoint and RotAng come from the
                // rotated conversion of the upper corner, whose returned point is not used.
                gPoint mypt1 = vp.InsertionPoint;
                gPoint mypt2 = vp.InsertionPoint + new gPoint(vp.Width, vp.Height);
                gpmin = Draw2DtoDraw3DUnrotated(vp, mypt1);
                gpmax = Draw2DtoDraw3DUnrotated(vp, mypt2);
                Draw2DtoDraw3D(vp, mypt2, out CenterPoint, out RotAng);
                return vp;
            }
        }
        #endregion

        #region 套图


        /// <summary>
        /// Renders the viewport's area into a 5000×multiple-pixel square control, crops the
        /// rendered bitmap to the viewport's aspect ratio and centres it, turns it to black and
        /// white against the background colour, and saves it to filePath. Afterwards the control
        /// fills its parent again.
        /// </summary>
        public void OverLay(string filePath,vdRect_ViewPort vp,int multiple = 1)
        {
            // The gradient colour, view centre and view size are saved here and restored after
            // the export so the user's background and view come back unchanged.
            Color gradient = vDraw.ActiveDocument.Model.BkGradientColor;
            vDraw.ActiveDocument.Model.BkGradientColor = Color.Transparent;
            gPoint gptemp = vDraw.ActiveDocument.ViewCenter.Clone() as gPoint;
            double docSize = vDraw.ActiveDocument.ViewSize;
            vDraw.Dock = DockStyle.None;
            vDraw.Width = multiple * 5000;
            vDraw.Height = multiple * 5000;
            vDraw.Top = 0;
            vDraw.Left = 0;
            // A window zoom onto the viewport's rectangle is followed by hiding the viewport
            // frames, so the frame lines are left out of the captured bitmap.
            vDraw.ActiveDocument.CommandAction.Zoom("W", vp.InsertionPoint, vp.InsertionPoint + new gPoint(vp.Width, vp.Height));
            SetViewPortRect(vDraw.ActiveDocument,false);
            vDraw.ActiveDocument.Redraw(true);
            // The smaller scale decides the fitted axis. For a 5000×5000 render and a 200×100
            // viewport, scaleX 25 < scaleY 50, so the crop is 5000 wide and 2500 high, starting
            // 1250 pixels down.
            double scaleX = vDraw.ActiveDocument.ActiveLayOut.ActiveRender.Width / vp.Width;
            double scaleY = vDraw.ActiveDocument.ActiveLayOut.ActiveRender.Height / vp.Height;
            int height = 0;
            int width = 0;
            int Extractx=0;
            int Extracty = 0;
            if (scaleX > scaleY)
            {
                height = (int)vDraw.ActiveDocument.ActiveLayOut.ActiveRender.Height;
                width =(int) (height * (vp.Width / vp.Height));
                Extractx = (vDraw.ActiveDocument.ActiveLayOut.ActiveRender.Width - width)/2;
                Extracty = 0;
            }
            else
            {
                width = (int)vDraw.ActiveDocument.ActiveLayOut.ActiveRender.Width;
                height = (int)(width * (vp.Height / vp.Width));
                Extractx = 0;
                Extracty = (vDraw.ActiveDocument.ActiveLayOut.ActiveRender.Height - height) / 2;
            }

            Rectangle rect = new Rectangle(Extractx, Extracty, width, height);

            // The crop is cloned as 32-bit ARGB before the view is restored, because the restore
            // and redraw below change what the memory bitmap holds.
            Bitmap newmemBmp = vDraw.ActiveDocument.ActiveLayOut.MemoryBitmap.Clone(rect,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            vDraw.Dock = DockStyle.Fill;
            vDraw.ActiveDocument.Model.BkGradientColor = gradient;
            vDraw.ActiveDocument.ViewSize = docSize;
            vDraw.ActiveDocument.ViewCenter = gptemp.Clone() as gPoint;
            Color color = vDraw.ActiveDocument.Model.BkColorEx;
            Bitmap whiteBlackBmp = Change2WhiteBlack(newmemBmp, color);
            newmemBmp.Dispose();
            whiteBlackBmp.Save(filePath);
            whiteBlackBmp.Dispose();
            vDraw.ActiveDocument.Redraw(true);
        }


        /// <summary>
        /// Works on a clone, so the caller's bitmap is unchanged and can be disposed afterwards.
        /// Pixels that exactly match the background become white, and every other pixel becomes
        /// black. Only 24- and 32-bit depths are changed, and alpha bytes are never touched. Null
        /// input or an exception gives null.
        /// </summary>
        private Bitmap Change2WhiteBlack(Bitmap membmp, Color backcolor)
        {
            try
            {
                if (membmp == null) return null;
                Bitmap clonebmp = membmp.Clone() as Bitmap;
                if (clonebmp == null) return null;
                LockBitmap lockbmp = new LockBitmap(clonebmp);
                lockbmp.LockBits();
                int bit = lockbmp.Depth / 8;
                byte b = backcolor.B;
                byte g = backcolor.G;
                byte r = backcolor.R;
                for (int w = 0; w < lockbmp.Width; w++)
                {
                    for (int h = 0; h < lockbmp.Height; h++)
                    {
                        // Pixels are stored row by row in blue, green, red order. With Width 100
                        // and 4 bytes per pixel, the pixel at w=3, h=2 starts at (2*100+3)*4 =
                        // 812.
                        int pointIndex = (h * lockbmp.Width + w) * bit;
                        if (lockbmp.Depth == 32 || lockbmp.Depth == 24)
                        {
                            byte bb = lockbmp.Pixels[pointIndex];
                            byte gg = lockbmp.Pixels[pointIndex + 1];
                            byte rr = lockbmp.Pixels[pointIndex + 2];
                            if (bb == b && gg == g && rr == r)
                            {
                                lockbmp.Pixels[pointIndex] = 255;
                                lockbmp.Pixels[pointIndex + 1] = 255;
                                lockbmp.Pixels[pointIndex + 2] = 255;
                            }
                            else
                            {
                                lockbmp.Pixels[pointIndex] = 0;
                                lockbmp.Pixels[pointIndex + 1] = 0;
                                lockbmp.Pixels[pointIndex + 2] = 0;
                            }
                        }
                    }
                }
                lockbmp.UnlockBits();
                return clonebmp;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Sets DrawRect on every viewport of the document's active layout, so that flag true shows
        /// the frames and false hides them. Each viewport is updated before the redraw.
        /// </summary>
        private void SetViewPortRect(vdDocument doc,bool flag=true)
        {
            foreach (vdFigure figure in doc.ActiveLayOut.Entities)
            {
                if (figure is vdRect_ViewPort)
                {
                    vdRect_ViewPort vp = figure as vdRect_ViewPort;
                    vp.DrawRect = flag;
                    vp.Invalidate();
                    vp.Update();
                }
            }
            vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// The sheet point's offset from the viewport MidPT is divided by the clip-matrix zoom,
        /// then by 304.8, and added to PlaneMid_PT. For an x offset of 60 at zoom 2, that gives
        /// 30/304.8 ≈ 0.0984 added to the plane centre's x.
        /// </summary>
        private gPoint Draw2DtoDraw3D(vdRect_ViewPort vp, gPoint gp, out gPoint CenterPoint, out double RotAng)
        {
            RotAng = 0;
            CenterPoint = null;
            if (gp == null) return null;
            if (vp == null) return null;
            double Zoom = vp.ClipMatrix.A00;
            double mydx = (gp.x - vp.MidPT.x) / Zoom;
            double mydy = (gp.y - vp.MidPT.y) / Zoom;
            double mypt3dx = vp.PlaneMid_PT.x + mydx / 304.8;
            double mypt3dy = vp.PlaneMid_PT.y + mydy / 304.8;
            CenterPoint = vp.PlaneMid_PT;

            gPoint gpVP = new gPoint(mypt3dx, mypt3dy);
            // When a new plane extent exists, the offset is turned by the difference between the
            // new and old min-max diagonal angles and moved to the new plane centre. That angle is
            // also returned as RotAng, and the new centre raised to ViewRange_Top is returned as
            // CenterPoint.
            if (vp.PlaneMax_PT_New != null)
            {
                CenterPoint = vp.PlaneMid_PT_New;
                CenterPoint.z = vp.ViewRange_Top;
                gpVP = new gPoint(mypt3dx - vp.PlaneMid_PT.x, mypt3dy - vp.PlaneMid_PT.y);
                Matrix mat = new Matrix();
                double angOld = Globals.GetAngle(vp.PlaneMin_PT, vp.PlaneMax_PT);
                double angNew = Globals.GetAngle(vp.PlaneMin_PT_New, vp.PlaneMax_PT_New);
                RotAng = Globals.FixAngle(angNew - angOld);
                mat.RotateZMatrix(RotAng);
                mat.TranslateMatrix(vp.PlaneMid_PT_New);
                gpVP = mat.Transform(gpVP);
            }
            return new gPoint(gpVP.x, gpVP.y, vp.ViewRange_Top);
        }

        /// <summary>
        /// Same offset, zoom and 304.8 conversion as the rotating overload, but the result always
        /// stays around the original PlaneMid_PT. Z is always ViewRange_Top.
        /// </summary>
        private gPoint Draw2DtoDraw3DUnrotated(vdRect_ViewPort vp, gPoint gp)
        {
            if (gp == null) return null;
            if (vp == null) return null;
            double Zoom = vp.ClipMatrix.A00;
            double mydx = (gp.x - vp.MidPT.x) / Zoom;
            double mydy = (gp.y - vp.MidPT.y) / Zoom;
            double mypt3dx = vp.PlaneMid_PT.x + mydx / 304.8;
            double mypt3dy = vp.PlaneMid_PT.y + mydy / 304.8;

            gPoint gpVP = new gPoint(mypt3dx, mypt3dy);
            return new gPoint(gpVP.x, gpVP.y, vp.ViewRange_Top);
        }
        #endregion

        #region  获取多个图元
        /// <summary>
        /// After one picked corner, the user completes a window selection. The result is the
        /// distinct integer values above 10 of each selected figure's first qualifying second-name
        /// property, and it is empty if the pick is cancelled.
        /// </summary>
        public List<int> GetFigures(VectorDrawBaseControl vdraw)
        {
            List<int> ids = new List<int>();
            vdSelection ss = new vdSelection();
            gPoint pt = new gPoint();


            Dictionary<int, int> dic = new Dictionary<int, int>();
            if (vdraw.ActiveDocument.ActionUtility.getUserPoint(ref pt) == StatusCode.On)
            {
                // Locked layers are unlocked for the selection so that their figures can be
                // chosen, then locked again by name. Layers that were unlocked before stay
                // unlocked.
                Dictionary<string, bool> lockedLayers = new Dictionary<string, bool>();
                foreach (vdLayer layer in vdraw.ActiveDocument.Layers)
                {
                    if (layer.Lock)
                    {
                        lockedLayers.Add(layer.Name, true);
                    }
                    layer.Lock = false;
                }

                vdraw.ActiveDocument.ActionUtility.getUserStartWindowSelection(pt, ref ss);
                foreach (KeyValuePair<string, bool> lockedLayer in lockedLayers)
                {
                    vdraw.ActiveDocument.Layers.FindName(lockedLayer.Key).Lock = true;
                }
                lockedLayers.Clear();

                foreach (vdFigure figure in ss)
                {
                    vdXProperties pros = figure.XProperties;
                    if (pros != null)
                    {
                        foreach (vdXProperty myp in pros)
                        {
                            if (myp.Name == "REVIT")
                            {
                                int objvalue = 0;
                                // Values that do not parse as integers, or are 10 or below, are
                                // skipped. The first value above 10 ends the scan of that figure's
                                // properties.
                                if (Int32.TryParse(myp.PropValue.ToString(), out objvalue))
                                {
                                    if (objvalue > 10)
                                    {
                                        if (!dic.ContainsKey(objvalue) && objvalue!=0)
                                        {
                                            dic.Add(objvalue, objvalue);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            foreach (KeyValuePair<int, int> item in dic)
            {
                ids.Add(item.Key);
            }

            return ids;
        }

        /// <summary>
        /// Selects with a crossing box spanned by minPT and maxPT, with no prompt, under the same
        /// temporary unlocking of locked layers. A nonzero "HandleID" value is preferred, and only
        /// when a figure has none does the second-name rule apply.
        /// </summary>
        public List<int> GetFigures(VectorDrawBaseControl vdraw, gPoint minPT, gPoint maxPT)
        {
            List<int> ids = new List<int>();
            vdSelection ss = new vdSelection();
            gPoint pt = minPT;


            Dictionary<int, int> dic = new Dictionary<int, int>();
            Dictionary<string, bool> lockedLayers = new Dictionary<string, bool>();
            foreach (vdLayer layer in vdraw.ActiveDocument.Layers)
            {
                if (layer.Lock)
                {
                    lockedLayers.Add(layer.Name, true);
                }
                layer.Lock = false;
            }

            ss.SetUnRegisterDocument(vdraw.ActiveDocument);
            Box myBox = new Box();
            myBox.AddPoint(minPT);
            myBox.AddPoint(maxPT);
            gPoints gpoints = new gPoints();
            gpoints.AddRange(myBox);
            ss.Select(SelectingMode.CrossingBox, gpoints);

            foreach (KeyValuePair<string, bool> lockedLayer in lockedLayers)
            {
                vdraw.ActiveDocument.Layers.FindName(lockedLayer.Key).Lock = true;
            }
            lockedLayers.Clear();

            foreach (vdFigure figure in ss)
            {
                vdXProperties pros = figure.XProperties;
                vdXProperty myp = pros.FindName("HandleID");
                if (myp != null)
                {
                    // The property value is cast straight to int here, unlike the parsed fallback
                    // below.
                    if (!dic.ContainsKey((int)myp.PropValue) && (int)myp.PropValue != 0) dic.Add((int)myp.PropValue, (int)myp.PropValue);
                }
                else if (pros != null)
                {
                    foreach (vdXProperty myp1 in pros)
                    {
                        if (myp1.Name == "REVIT")
                        {
                            int objvalue = 0;
                            if (Int32.TryParse(myp1.PropValue.ToString(), out objvalue))
                            {
                                if (objvalue > 10)
                                {
                                    if (!dic.ContainsKey(objvalue) && objvalue != 0)
                                    {
                                        dic.Add(objvalue, objvalue);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            foreach (KeyValuePair<int, int> item in dic)
            {
                ids.Add(item.Key);
            }
            return ids;
        }

        #endregion

        #region 获取VDraw的消息的Id
        /// <summary>
        /// Asks the user for one figure, letting locked layers be picked with a warning. It returns
        /// the figure's "HandleID" value, else its first second-name value above 10, else 0; a
        /// failed pick also returns 0.
        /// </summary>
        public int GetFigure(VectorDrawBaseControl vdraw)
        {
            vdFigure ent = null;
            gPoint pt = new gPoint();
            StatusCode result = vdraw.ActiveDocument.ActionUtility.getUserEntity(ref ent, ref pt, vdDocument.LockLayerMethodEnum.ApplyUnLockLayers | vdDocument.LockLayerMethodEnum.WarningMessageBox | vdDocument.LockLayerMethodEnum.TransparentMessageForLockLayers);
            if (result == StatusCode.On)
            {
                vdXProperties pros = ent.XProperties;
                vdXProperty myp = pros.FindName("HandleID");
                if (myp != null)
                {                  
                        return (int)myp.PropValue;
                }else if (pros != null)
                {
                    foreach (vdXProperty myp1 in pros)
                    {
                        if (myp1.Name == "REVIT")
                        {
                            int objvalue = 0;
                            if (Int32.TryParse(myp1.PropValue.ToString(), out objvalue))
                            {
                                if (objvalue > 10)
                                {
                                    return objvalue;
                                }
                            }
                        }
                    }
                }
                    
                
            }
            return 0;
        }
        #endregion







        #region 选择单个图元

        /// <summary>
        /// Clears old highlights, then highlights every figure on the active layout whose property,
        /// matched by either name ignoring case, has a string value equal to id. A frame is drawn
        /// around all matches, and the view zooms to them.
        /// </summary>
        public void HighLightFigure(int  id,VectorDrawBaseControl vdraw)
        {
            ClearHighLight(vdraw);
            vdEntities vde = new vdEntities();
            foreach (vdFigure figure in vdraw.ActiveDocument.ActiveLayOut.Entities)
			{

                if (figure == null)
                    continue;
                else
                {
                    vdXProperties vdX = figure.XProperties;
                    foreach (vdXProperty prop in vdX)
                    {
                        if (prop.Name.ToUpper() == "HANDLEID")
                        {
                            if (prop.PropValue.ToString() == id.ToString())
                            {
                                vde.Add(figure);
                                figure.HighLight = true;
                                figure.Update();
                            }
                        }
                        else if ( prop.Name.ToUpper() == "REVIT")
                        {
                            if (prop.PropValue.ToString() == id.ToString())
                            {
                                vde.Add(figure);
                                figure.HighLight = true;
                                figure.Update();
                            }
                        }
                    }
                }
			}
            // An id that no figure carries gets no frame and no zoom.
            if (vde.Count == 0) { vdraw.ActiveDocument.Redraw(true); return; }

            vdRect rect = new vdRect(vdraw.ActiveDocument);
            Box maxbox = vde.GetBoundingBox(true, false);
            //若包围的是一条水平线,或一个垂直线,或一个点的时候.计算方式(IBOX+ibox)/2 * 0.02
            maxbox.AddWidth((maxbox.Width + maxbox.Height) / 2 * 0.02);
            rect.Width = maxbox.Width;
            rect.Height = maxbox.Height;
            rect.InsertionPoint = maxbox.min;
            // The frame goes on "_Temp_Rect" with pen colour index 1. It is tagged "TempRec", and
            // its pen width is one hundredth of width plus height.
            vdLayer layer = vdraw.ActiveDocument.Layers.Add("_Temp_Rect");
            layer.PenColor.ColorIndex = 1;
            rect.Layer = layer;
            rect.PenWidth = (rect.Width + rect.Height ) / 100;
            rect.XProperties.Add("TempRec");
            vdraw.ActiveDocument.ActiveLayOut.Entities.Add(rect);
            // A further 20% margin is added before zooming, so the frame sits inside the view
            // instead of on its edges.
            maxbox.AddWidth((maxbox.Width + maxbox.Height) / 2 *0.2);
            vdraw.ActiveDocument.ZoomWindow(maxbox.min, maxbox.max);
             vdraw.ActiveDocument.Redraw(true);
        }

        #endregion


 
    }
}
