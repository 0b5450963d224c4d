/*
 * Highlights drawing figures whose REVIT extended property matches given element ids, framing each
 * id's matches with a rectangle marked "TempRec" that ClearHighLight later deletes. Points are
 * converted between sheet coordinates inside a viewport rectangle and plane coordinates, using the
 * viewport's clip scale, its midpoints and an optional rotated plane. MarkCord runs a
 * point-picking loop that labels coordinates until vDraw_KeyDown clears the shared InMeasure flag
 * on Escape. DrawDim builds dimensions on the "__DimEntity" layer with a fresh dimension style per
 * call. A text-search form is opened from JSON and closed through the shared searchForm field.
 */
using C1.Win.C1FlexGrid;
using DevComponents.DotNetBar;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;

namespace SelbeNo.VDraw
{
    public partial class VDrawCommonControl : UserControl
    {
        #region VectorDraw

        /// <summary>
        /// Highlight figures by element Ids.
        /// </summary>
        /// <param name="elementIds">element ID list, such as 500329</param>
        /// <param name="vdraw"></param>
        public void HighLightFigures(List<String> elementIds, VectorDrawBaseControl vdraw)
        {
            //clear the highlighted ones if any.
            ClearHighLight(vdraw);

            Globals.ShowLineWidth = true;

            // Every id rescans all entities of the active layout and all their extended
            // properties, so the cost grows as ids × entities × properties.
            foreach (var elementId in elementIds)
            {
                // A new collection per id gives each id its own frame; an id with no matches gets
                // no frame.
                vdEntities figureEntities = new vdEntities();
                foreach (vdFigure f in vdraw.ActiveDocument.ActiveLayOut.Entities)
                {
                    if (f == null) continue;
                    vdXProperties fxps = f.XProperties;
                    foreach (vdXProperty fxp in fxps)
                    {
                        // it could has around XProperty while has no REVIT XProperty.
                        if (fxp.Name.ToUpper() == "REVIT")
                        {
                            // The property name match ignores case through ToUpper, but the id
                            // match is an exact, case-sensitive string comparison against
                            // PropValue.ToString().
                            if (elementId == fxp.PropValue.ToString())
                            {
                                figureEntities.Add(f);
                                f.HighLight = true;
                                // Update is called on each matched figure so its new HighLight
                                // state is shown at the next redraw.
                                f.Update();
                            }
                        }//if (fxp.Name.ToUpper()=="REVIT")
                    }
                }
                if (figureEntities.Count == 0) continue;

                var highLightCube = new vdRect(vdraw.ActiveDocument);
                var box = figureEntities.GetBoundingBox(true, false);
                // The margin is 2% of the mean of width and height: a 1000×600 box passes
                // (1000+600)/2×0.02 = 16 to AddWidth.
                box.AddWidth((box.Width + box.Height) / 2.0 * 0.02);
                highLightCube.Width = box.Width;
                highLightCube.Height = box.Height;
                // The rectangle is anchored at the box's lower-left corner and spans its enlarged
                // width and height.
                highLightCube.InsertionPoint = box.Min;
                highLightCube.PenColor.ColorIndex = 1;
                highLightCube.LineWeight = VdConstLineWeight.vdLw30;

                // Controls the thickness of a figure
                if (highLightCube.Width < 800 || highLightCube.Height < 800)
                {
                    var min = highLightCube.Width > highLightCube.Height ? highLightCube.Height : highLightCube.Width;
                    if ((min / 10.0) > 1) highLightCube.PenWidth = min / 10.0;
                    else highLightCube.PenWidth = 1;
                }
                else highLightCube.PenWidth = 80;

                highLightCube.XProperties.Add("TempRec");   // Marking temporary Rect, so the Rect can be deleted easily.
                vdraw.ActiveDocument.ActiveLayOut.Entities.Add(highLightCube);
                box.AddWidth((box.Width + box.Height) / 2.0 * 0.8);
            }
            // A single redraw after all ids are handled shows every highlight and frame together.
            vdraw.ActiveDocument.Redraw(true);

            // LayerKey is incremented on every call, even when no id matched anything.
            LayerKey++;
        }

        /// <summary>
        /// Check if it is a rectangle which created by commands dynamically
        /// Those Rects are created by commands, 
        /// so just clear the Rects created before, 
        /// and leave other Rects which can be the background setting.
        /// </summary>
        /// <param name="vdraw"></param>
        public void ClearHighLight(VectorDrawBaseControl vdraw)
        {
            // Any figure with HighLight set is cleared, not only those set by HighLightFigures.
            // Marked rectangles are flagged Deleted instead of being removed, so the collection
            // being enumerated stays unchanged.
            foreach (vdFigure fig in vdraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (fig == null) continue;
                //Clear highlight other figures.
                if (fig.HighLight)
                {
                    fig.HighLight = false;
                    fig.Update();
                }
                // Clear temp Rect figures
                if (fig is vdRect)
                {
                    if (fig.XProperties.FindName("TempRec") != null)
                    {
                        fig.Deleted = true;
                        fig.Update();
                        continue;
                    }
                }
            }
        }

        #region Coordinate for 2D and 3D

        /// <summary>
        /// Transform Plane coordinate to Draw coordinate 
        /// </summary>
        /// <param name="gp">Plane coordinate</param>
        /// <returns>Draw coordinate</returns>
        private gPoint Draw2DtoDraw3D(gPoint gp)
        {
            // Returns null on null input or when no named viewport strictly contains the point.
            if (gp == null)
                return null;
            vdRect_ViewPort vp = GetViewPortBygPoint(gp);
            if (vp == null)
                return null;
            // A00 is the x scale entry of the viewport's clip matrix. With gp.x = 1100, MidPT.x =
            // 1000 and A00 = 0.5, x = 200, which divided by 304.8 (12 × 25.4) adds about 0.656 to
            // PlaneMid_PT.x.
            double scale = vp.ClipMatrix.A00;
            double x = (gp.x - vp.MidPT.x) / scale;
            double y = (gp.y - vp.MidPT.y) / scale;
            var px = vp.PlaneMid_PT.x + x / (12.0 * 25.4);
            var py = vp.PlaneMid_PT.y + y / (12.0 * 25.4);
            var xy = new gPoint(px, py);
            // When a new plane extent exists, the offset from the old plane middle is rotated by
            // the change in angle of the min-to-max diagonal. It is then moved to PlaneMid_PT_New,
            // so the point follows the moved and turned plane.
            if (vp.PlaneMax_PT_New != null)
            {
                xy = new gPoint(px - vp.PlaneMid_PT.x, py - vp.PlaneMid_PT.y);
                Matrix m = new Matrix();
                var oldRtd = Globals.GetAngle(vp.PlaneMin_PT, vp.PlaneMax_PT);
                var newRtd = Globals.GetAngle(vp.PlaneMin_PT_New, vp.PlaneMax_PT_New);
                double angle = Globals.FixAngle(newRtd - oldRtd);
                m.RotateZMatrix(angle);
                m.TranslateMatrix(vp.PlaneMid_PT_New);
                xy = m.Transform(xy);
            }
            // The z value is always the viewport's ViewRange_Top, whatever the input z.
            return new gPoint(xy.x, xy.y, vp.ViewRange_Top);
        }

        /// <summary>
        /// Transform Draw coordinate to Plane coordinate
        /// </summary>
        /// <param name="gp">Draw coordinate</param>
        /// <param name="ViewPortName"></param>
        /// <returns></returns>
        private gPoint Draw3DtoDraw2D(gPoint gp, string ViewPortName)
        {
            if (gp == null || ViewPortName == "")
                return null;
            vdRect_ViewPort vp = null;
            // The first viewport whose Name or Title equals the given name is used. An unmatched
            // name returns null.
            foreach (vdFigure f in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                if (f is vdRect_ViewPort)
                {
                    vdRect_ViewPort temp = f as vdRect_ViewPort;
                    if (temp.Name == ViewPortName || temp.Title == ViewPortName)
                    {
                        vp = temp;
                        break;
                    }
                }
            }
            if (vp == null)
                return null;
            gPoint planeGp = new gPoint(gp);
            // This is the reverse of Draw2DtoDraw3D: the point is taken relative to PlaneMid_PT_New,
            // turned back by the angle change and moved back to the old PlaneMid_PT before scaling.
            if (vp.PlaneMax_PT_New != null)
            {
                planeGp = new gPoint(gp.x - vp.PlaneMid_PT_New.x, gp.y - vp.PlaneMid_PT_New.y);
                Matrix m = new Matrix();
                var oldRtd = Globals.GetAngle(vp.PlaneMax_PT, vp.PlaneMin_PT);
                var newRtd = Globals.GetAngle(vp.PlaneMax_PT_New, vp.PlaneMin_PT_New);
                // The angle is old minus new, the opposite sign of the rotation applied in
                // Draw2DtoDraw3D.
                double angle = Globals.FixAngle(oldRtd - newRtd);
                m.RotateZMatrix(angle);
                m.TranslateMatrix(vp.PlaneMid_PT);
                planeGp = m.Transform(planeGp);
            }
            gPoint draw2Dgp = new gPoint();
            double scale = vp.ClipMatrix.A00;
            // This undoes the scaling in Draw2DtoDraw3D: a plane offset of 0.656 becomes 0.656 ×
            // 304.8 ≈ 200, then 200 × 0.5 = 100 added to MidPT.x = 1000 gives 1100 again.
            double x = (planeGp.x - vp.PlaneMid_PT.x) * 12.0 * 25.4;
            double y = (planeGp.y - vp.PlaneMid_PT.y) * 12.0 * 25.4;
            draw2Dgp.x = vp.MidPT.x + x * scale;
            draw2Dgp.y = vp.MidPT.y + y * scale;
            return draw2Dgp;
        }

        /// <summary>
        /// GetViewPortBygPoint
        /// </summary>
        /// <param name="gp1"></param>
        /// <returns></returns>
        private vdRect_ViewPort GetViewPortBygPoint(gPoint gp1)
        {
            // Only viewports with NeedClip false are considered. Among those whose box strictly
            // contains the point, the one with the smallest Width × Height wins, so a nested
            // viewport beats the one around it.
            vdRect_ViewPort vp = null;
            double minarea = Double.MaxValue;
            foreach (vdFigure f in vDraw.ActiveDocument.ActiveLayOut.Entities)
            {

                if (f is vdRect_ViewPort)
                {
                    vdRect_ViewPort temp = f as vdRect_ViewPort;
                    // The box is built from the insertion point and its opposite corner, so Min
                    // and Max come out right whatever the corner order.
                    Box bx = new Box();
                    bx.AddPoint(temp.InsertionPoint);
                    bx.AddPoint(temp.InsertionPoint + new gPoint(temp.Width, temp.Height));
                    if (temp.NeedClip == false)//current view port
                    {
                        // The test is strict, so a point lying exactly on a viewport edge matches
                        // nothing there.
                        if (bx.Min.x < gp1.x && bx.Min.y < gp1.y && bx.Max.x > gp1.x && bx.Max.y > gp1.y)
                        {
                            double area = temp.Width * temp.Height;
                            if (area < minarea)
                            {
                                minarea = area;
                                vp = temp;
                            }
                        }
                    }
                }
            }
            // If the smallest containing viewport has an empty Title, null is returned instead of
            // falling back to a larger viewport.
            if (vp == null || vp.Title == "")
            {
                return null;
            }
            else
            {
                return vp;
            }
        }

        #endregion Coordinate for 2D and 3D

        #region VDraw Methods

        /// <summary>
        /// 获取点击的屏幕坐标点
        /// </summary>
        public gPoint GetCurgPoint()
        {
            vDraw.Cursor = Cursors.Cross;
            // getUserPoint waits for the user's pick while the cross cursor shows; a cancelled
            // pick or any non-gPoint result gives null.
            object obj = vDraw.ActiveDocument.ActionUtility.getUserPoint();
            vDraw.Cursor = Cursors.Default;
            if (obj != null && obj is gPoint)
                return (gPoint)obj;
            return null;
        }

        /// <summary>
        /// 更改图纸的背景颜色
        /// </summary>
        /// <param name="color"></param>
        public void setBG(Color color)
        {
            // The document background is set directly only when AutoChangePenColor is on;
            // otherwise the change goes through UpdateFiguresColor. Both paths end with a full
            // redraw.
            if (!Globals.AutoChangePenColor)
            {
                //update the color of top layer figures and document background color
                UpdateFiguresColor(vDraw.ActiveDocument, color);
            }
            else
            {
                vDraw.ActiveDocument.Model.BkColorEx = color;
                vDraw.ActiveDocument.Model.BkGradientColor = Color.Transparent;
            }

            this.vDraw.ActiveDocument.Redraw(true);
        }

        /// <summary>
        /// 定位
        /// </summary>
        public void MarkCord()
        {
            try
            {
                SetOsnap();
                InMeasure = true;
                #region 取点
                // The loop repeats picks until InMeasure turns false, which vDraw_KeyDown does on
                // Escape. The flag is checked only between picks, so the current pick finishes
                // first.
                while (InMeasure)
                {
                    if (vDraw.ActiveDocument.CommandAction.CmdPoint("USER"))
                    {
                        // The newly picked point is read as the last entity of the layout; if the
                        // last entity is not a vdPoint, no label is made.
                        if (vDraw.ActiveDocument.ActiveLayOut.Entities.Last is vdPoint)
                        {
                            vdPoint mp = vDraw.ActiveDocument.ActiveLayOut.Entities.Last as vdPoint;
                            //origin2D
                            gPoint origin2D = vDraw.ActiveDocument.ActionUtility.getUserRefPoint(mp.InsertionPoint) as gPoint;
                            if (origin2D != null)
                            {
                                vdLine line = new vdLine();
                                // Each helper entity is tied to the document and given its
                                // defaults before its own properties are set, so the defaults
                                // don't overwrite them.
                                line.SetUnRegisterDocument(vDraw.ActiveDocument);
                                line.setDocumentDefaults();
                                line.PenColor.ColorIndex = 10;
                                line.LineWeight = VdConstLineWeight.vdLw50;
                                line.StartPoint = mp.InsertionPoint;
                                line.EndPoint = origin2D;
                                line.FrontAll = true;
                                SetEntityLayer(line, "__DimEntity", false);
                                // The line's ends are built in user coordinates and then moved to
                                // world coordinates with User2WorldMatrix.
                                line.Transformby(vDraw.ActiveDocument.User2WorldMatrix);
                                vDraw.ActiveDocument.ActiveLayOut.Entities.Add(line);
                                line.Update();
                            }
                            // Values are rounded to three places and always printed with three
                            // decimals, so 12.34567 becomes "12.346".
                            string Y = Math.Round(mp.InsertionPoint.y, 3).ToString("0.000");
                            string X = Math.Round(mp.InsertionPoint.x, 3).ToString("0.000");
                            vdText text = new vdText();
                            text.SetUnRegisterDocument(vDraw.ActiveDocument);
                            text.setDocumentDefaults();
                            text.TextString = "X=" + Y;
                            // Label height is a twentieth of the current view size, so labels keep
                            // the same screen size at any zoom.
                            text.Height = vDraw.ActiveDocument.ActiveRender.ViewSize / 20;
                            text.AlignToView = true;
                            text.PenColor.ColorIndex = 10;
                            text.FrontAll = true;

                            vdText text2 = new vdText();
                            text2.SetUnRegisterDocument(vDraw.ActiveDocument);
                            text2.setDocumentDefaults();
                            text2.TextString = "Y=" + X;
                            text2.Height = vDraw.ActiveDocument.ActiveRender.ViewSize / 20;
                            text2.AlignToView = true;
                            text2.PenColor.ColorIndex = 10;
                            text2.FrontAll = true;
                            if (origin2D != null)
                            {
                                text.InsertionPoint = origin2D;
                                var w1 = text.BoundingBox.Width;
                                var w2 = text2.BoundingBox.Width;
                                // w1 becomes the wider of the two labels; with widths 30 and 40 it
                                // is 40.
                                if (w2 > w1)
                                {
                                    w1 = w2;
                                }
                                var h = origin2D.y - mp.InsertionPoint.y;
                                // When the picked point is to the right of the reference point,
                                // both labels are shifted left by the wider width so they end at
                                // the reference point. Otherwise they start there. The second
                                // label always sits one text height lower.
                                if (mp.InsertionPoint.x > origin2D.x)
                                {
                                    text.InsertionPoint = origin2D - new gPoint(w1, 0, 0);
                                    text2.InsertionPoint = origin2D - new gPoint(w1, text.Height, 0);
                                }
                                else
                                {
                                    text.InsertionPoint = origin2D - new gPoint(0, 0, 0);
                                    text2.InsertionPoint = origin2D - new gPoint(0, text.Height, 0);
                                }
                            }
                            else
                            {
                                // Without a reference point the labels sit at the picked point,
                                // the second one text height plus 1 lower.
                                text.InsertionPoint = mp.InsertionPoint;
                                text2.InsertionPoint = new gPoint(mp.InsertionPoint.x, (mp.InsertionPoint.y - text.Height - 1));
                            }
                            SetEntityLayer(text, "__DimEntity", false);
                            SetEntityLayer(text2, "__DimEntity", false);
                            vDraw.ActiveDocument.ActiveLayOut.Entities.Add(text);
                            vDraw.ActiveDocument.ActiveLayOut.Entities.Add(text2);
                            text.Update();
                            text2.Update();
                            vDraw.ActiveDocument.Redraw(false);
                        }
                    }
                    // Any command loops still open are cancelled so the next CmdPoint starts from
                    // a clean state.
                    while (vDraw.ActiveDocument.CommandAction.OpenLoops != 0) //接受input
                        vDraw.ActiveDocument.CommandAction.Cancel();
                }
                #endregion
                // Object snap is reset to None both on normal exit and after an error, which is
                // shown in a message box.
                vDraw.ActiveDocument.osnapMode = OsnapMode.None;
            }
            catch (Exception ee)
            {
                vDraw.ActiveDocument.osnapMode = OsnapMode.None;
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// 绘图区Markcord事件
        /// </summary>
        private void vDraw_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Escape)
            {
                InMeasure = false;
            }
        }

        /// <summary>
        /// 得到标注样式
        /// </summary>
        /// <returns></returns>
        private vdDimstyle GetDimStyle()
        {
            // The arrow block holds a single diagonal line from (-0.5,-0.5) to (0.5,0.5), a
            // unit-sized tick.
            vdBlock nb = vDraw.ActiveDocument.Blocks.Add("Arch_Arrow");
            vdLine bs = new vdLine(vDraw.ActiveDocument);
            bs.StartPoint = new gPoint(-0.5, -0.5);
            bs.EndPoint = new gPoint(0.5, 0.5);
            bs.Update();
            nb.Entities.Add(bs);
            nb.Update();
            // A GUID suffix makes each style name unique, so the ScaleFactor that DrawDim sets on
            // a new style leaves earlier dimensions unchanged.
            string name = "DistDimStyle" + Guid.NewGuid().ToString();
            var ds = vDraw.ActiveDocument.DimStyles.Add(name);
            // The shared text style is reused by name, but its font is copied again from the
            // current text style on every call. The big font is copied only when it is non-empty.
            var tt = vDraw.ActiveDocument.TextStyles.FindName("DistDim_TextStyle");
            if (tt == null)
            {
                tt = vDraw.ActiveDocument.TextStyles.Add("DistDim_TextStyle");
            }
            var ot = GetCurrentTextStyle();
            tt.FontFile = ot.FontFile;
            if (!String.IsNullOrEmpty(ot.BigFontFile))
                tt.BigFontFile = ot.BigFontFile;
            ds.TextStyle = tt;
            ds.ArrowBlock = nb;
            ds.ArrowSize = 0.5 * 1.0;
            ds.DecimalPrecision = 0;
            return ds;
        }

        /// <summary>
        /// 绘制标注
        /// </summary>
        private vdDimension DrawDim(int Flag = 0)
        {
            vdDimension dim = null;
            gPoint gp1 = null;
            gPoint gp2 = null;
            // If picking fails, dim stays null, and that null is still added to lstdim and
            // returned.
            if (GetMeasureDistTwoPoints(out gp1, out gp2))
            {
                double pixscale = GetScaleBygPoint(gp1);
                if (gp1 == null || gp2 == null) return null;
                // The distance is rounded to a whole number before snapping.
                double dist = System.Math.Round(gp1.Distance2D(gp2));
                // From 50 to 10000, a remainder mod 10 of 2 or less rounds down and 8 or more
                // rounds up: 1232 → 1230, 1238 → 1240, 1235 stays. Distances under 50 are left
                // unchanged.
                if (dist >= 50 && dist <= 10000)
                {
                    //2位及以内。精度0.001.
                    double tmp = dist % 10.0;
                    if (tmp <= 2.0)
                    {
                        dist = dist - tmp;
                    }
                    else if (tmp >= 8.0)
                    {
                        dist = dist - tmp + 10.0;
                    }
                }
                else if (dist > 10000)
                {
                    //4位及以内。精度0.001。走两位
                    double tmp = dist % 10.0;
                    // Above 10000 the thresholds widen to 3 and 7: 12343 → 12340 and 12347 →
                    // 12350.
                    if (tmp <= 3.0)
                    {
                        dist = dist - tmp;
                    }
                    else if (tmp >= 7.0)
                    {
                        dist = dist - tmp + 10.0;
                    }
                }

                gPoints pts = new gPoints();
                pts.Add(gp1);
                pts.Add(gp2);
                // The style scale follows the snapped distance: 1230 / 15 = 82.
                double ScaleFactor = dist / 15f; // 比例因子
                var acDimStyle = GetDimStyle();
                acDimStyle.ScaleFactor = ScaleFactor;
                vDraw.ActiveDocument.ActiveDimStyle = acDimStyle;

                //下面要处理标注的图层问题,创建一个图层
                var acLayer = vDraw.ActiveDocument.Layers.FindName("__DimEntity");
                if (acLayer == null) acLayer = vDraw.ActiveDocument.Layers.Add("__DimEntity");
                acLayer.PenColor.ColorIndex = 0;
                // The layer is made active so the dimension created below lands on "__DimEntity".
                vDraw.ActiveDocument.ActiveLayer = vDraw.ActiveDocument.Layers.FindName("__DimEntity");
                // The shown value is the snapped distance converted by the point's scale: dist
                // 1230, pixscale 2 and HandScale 1 give "615".
                double dimValue = dist / pixscale * this.HandScale;
                string dimString = System.Math.Round(dimValue, 0).ToString();
                // AR
                if (Flag == 1)
                {
                    // The AR text uses the unsnapped absolute x and y offsets joined by "###".
                    // Points (0,0) and (300,400) with pixscale 1 and HandScale 1 give "300###400".
                    double dimValueX = System.Math.Abs(gp1.x - gp2.x) / pixscale * this.HandScale;
                    double dimValueY = System.Math.Abs(gp1.y - gp2.y) / pixscale * this.HandScale;
                    string dimStringX = System.Math.Round(dimValueX, 0).ToString();
                    string dimStringY = System.Math.Round(dimValueY, 0).ToString();
                    dimString = dimStringX + "###" + dimStringY;
                    vDraw.ActiveDocument.CommandAction.CmdDimAR(pts, ref dim, dimString); // AR标注
                }
                else if (Flag == 0)
                {
                    // An aligned dimension is made with dimString as its text. Any Flag other than
                    // 0 or 1 creates no dimension and returns null.
                    vDraw.ActiveDocument.CommandAction.CmdDim(VdConstDimType.vdDimAligned, pts, null, 0.0, ref dim, dimString);
                } //水平标注

            }
            lstdim.Add(dim);
            return dim;
        }

        private void GetDimension(vdDimension dim)
        {
            dimClass dc = new dimClass();
            dc.dt = dim.dimType;
            dc.gp1 = dim.DefPoint1;
            dc.gp2 = dim.DefPoint2;
            dc.Position = dim.LinePosition;
            dc.rotation = dim.Rotation;
            dc.height = dim.ScaleFactor;
            dc.dimtext = dim.dimText;
        }

        /// <summary>
        /// 创建标注
        /// </summary>
        private void CreateDimFromPara(dimClass dc)
        {
            vdDimension dim = new vdDimension(vDraw.ActiveDocument);
            dim.DefPoint1 = dc.gp1;
            dim.DefPoint2 = dc.gp2;
            dim.ScaleFactor = dc.height;
            dim.Rotation = dc.rotation;
            dim.dimText = dc.dimtext;
            // With no stored position, the line goes through the midpoint of the two definition
            // points: (0,0) and (100,0) give (50,0).
            if (dc.Position == null)
            {
                dim.LinePosition = (dc.gp1 + dc.gp2) / 2;
            }
            else
            {
                dim.LinePosition = dc.Position;
            }
            // The rebuilt dimension is placed on "__DimEntity" before being added to the layout.
            SetEntityLayer(dim, "__DimEntity", true);
            vDraw.ActiveDocument.ActiveLayOut.Entities.Add(dim);
        }

        #endregion

        #endregion VectorDraw

        /// <summary>
        /// 坐标定位
        /// </summary>
        private void btnLineMeasure_MouseUp(object sender, MouseEventArgs e)
        {
            // The button only posts a command id to the drawing control; the command runs from
            // that message.
            this.PostMessageToVDraw((int)VdConstCommand.cUSER);
        }

        /// <summary>
        /// 两点对齐
        /// </summary>
        private void btnAlignment_MouseUp(object sender, MouseEventArgs e)
        {
            this.PostMessageToVDraw((int)VdConstCommand.cPANDTARGET);
        }

        /// <summary>
        /// 正交
        /// </summary>
        private void btnOrtho2_MouseUp(object sender, MouseEventArgs e)
        {
            this.PostMessageToVDraw((int)VdConstCommand.cORTHO);
        }

        /// <summary>
        /// 直线测量距离
        /// </summary>
        private void btnMeasureLenght_MouseUp(object sender, MouseEventArgs e)
        {
            // Ortho mode and its button are turned off before measuring, so the distance pick is
            // not limited to horizontal or vertical.
            vDraw.ActiveDocument.OrthoMode = false;
            btnOrtho2.Checked = false;
            SetOsnap();
            this.PostMessageToVDraw((int)VdConstCommand.cDIST);
        }

        /// <summary>
        /// 测量坐标
        /// </summary>
        private void btnMarkCord_Click(object sender, EventArgs e)
        {
            // Snap settings are applied before the coordinate command is posted, so the picks can
            // use them.
            SetOsnap();

            this.PostMessageToVDraw((int)VdConstCommand.cMARKCORD);
        }

        /// <summary>
        /// Receive the Raw data from NET,
        /// Search the text after click the search button
        /// </summary>
        public void SetSearchText(string jsonContent)
        {
            try
            {
                List<TextExtents> textRegions = JsonConvert.DeserializeObject<List<TextExtents>>(jsonContent);

                // A null or empty result is turned into an empty list, so the form still opens
                // with no regions.
                if (textRegions == null || textRegions.Count < 1)
                {
                    textRegions = new List<TextExtents>();
                }

                // If a search form is already open it is brought forward, and the new regions are
                // not passed to it.
                if (CheckActivate()) return;
                // Each new search opens a new form that shares this control's drawing. Any
                // exception, including bad JSON, is caught and ignored, so nothing opens.
                searchForm = new frmSearchTextUpgrade();
                searchForm.vDraw = vDraw;
                searchForm.entities = textRegions;
                searchForm.Show(this);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 全文搜索完成之后，直接关闭搜索应用
        /// </summary>
        public void CloseSearchFrm()
        {
            try
            {
                // Close and Dispose run only when a form has been created; errors from either are
                // ignored.
                if (searchForm != null)
                {
                    searchForm.Close();
                    // searchForm keeps pointing at the disposed form after closing.
                    searchForm.Dispose();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Check the form whether exist
        /// </summary>
        /// <returns></returns>
        private bool CheckActivate()
        {
            bool activate = false;
            // The open form is found by its Name string, and the first match is activated.
            foreach (Form frm in Application.OpenForms)
            {
                if (frm.Name == "frmSearchTextUpgrade")
                {
                    activate = true;
                    frm.Activate();
                    break;
                }
            }
            return activate;
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components container is disposed only on explicit disposal, before the
            // base class cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
