/*
 * Manages external references in the active drawing, the layout tab bar, hover tooltips, saving
 * and restoring hand-drawn figures, and several render-mode and transparency toolbar handlers.
 * AddXRef fills the XrefsFigure map from file name to attached insert, and MoveXref and RemoveXref
 * then read that map. SetXRefToBack, SetXrefColor and RestoreXrefColor instead scan the document
 * for xref blocks whose ExternalReferencePath equals the given name. Mouse moves record a position
 * and start _timerTooltip, whose tick reads that position to pick the figure under it.
 * GetPaintFigures writes figures on "_BrushLayer" as semicolon-separated strings that
 * SetPaintString parses back into figures.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Newtonsoft.Json;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using Timer = System.Windows.Forms.Timer;

namespace SelbeNo.VDraw
{
    public partial class VDrawCommonControl : UserControl
    {
        /// <summary>
        ///     添加xref
        /// </summary>
        public bool AddXRef(string fileName, bool toBack)
        {
            // The xref is attached at the origin into the active layout's entities. ChangeOrder
            // runs on it only when the attach succeeded.
            var xref = vDraw.ActiveDocument.XrefAttach(fileName,
                 new VectorDraw.Geometry.gPoint(), vDraw.ActiveDocument.ActiveLayOut.Entities);

            // A null result means nothing was attached, and the maps and layer list are then left
            // as they were.
            if (xref != null)
            {
                vDraw.ActiveDocument.Entities.ChangeOrder(xref, toBack);
                // Any earlier entry under the same file name is dropped first, so the map keeps
                // only the newest insert for that name and MoveXref and RemoveXref act on it.
                if (XrefsFigure.ContainsKey(fileName))
                {
                    XrefsFigure.Remove(fileName);
                }
                XrefsFigure.Add(fileName, xref);
                // Post-processing and the layer reload run only after the insert is in the map.
                PostProcessEntity(vDraw.ActiveDocument);
                ReadLayers();
                return true;
            }
            else
                return false;
        }
        ///<summary>
        ///     设置xref到底层，以避免对tool造成遮挡
        /// </summary>
        public void SetXRefToBack(string fileName,bool toBack)
        {
            // Every insert whose block is an xref with exactly this path is reordered, not just
            // the one held in XrefsFigure. The path test is an ordinary case-sensitive string
            // comparison, so a name spelled differently from the stored path matches nothing and
            // only the redraw happens.
            foreach (var vdf in vDraw.ActiveDocument.Entities)
            {
                if (vdf is vdInsert)
                {
                    var vdfInsert = vdf as vdInsert;
                    var vdb = vdfInsert.Block;
                    if (vdb != null && vdb.IsXref)
                    {
                        if (vdb.ExternalReferencePath == fileName)
                        {
                            vDraw.ActiveDocument.Entities.ChangeOrder(vdfInsert, toBack);
                        }
                    }
                }
            }
            vDraw.ActiveDocument.Redraw(true);
        }
        private void ChangeFigureColor(vdFigure vdf, Color color)
        {
            // The previous pen color is cloned and stored under the figure's Id before it is
            // overwritten, so the stored value is not changed by the assignments that follow.
            pencolors.Add(vdf.Id, vdf.PenColor.Clone() as vdColor);
            vdf.PenColor = new vdColor(color);
            vdf.PenColor.ByLayer = true;
            vdf.Invalidate();
            vdf.Update();
            if (vdf is vdMText)
            {
                var vdt = vdf as vdMText;
                // Multi-line text draws through the figures in its mLines collections, so each of
                // those is recolored too, with the same ByLayer flag as the text object itself.
                foreach (vdEntities vdes in vdt.mLines)
                {
                    foreach (vdFigure v in vdes)
                    {
                        v.PenColor = new vdColor(color);
                        v.PenColor.ByLayer = true;
                        v.Invalidate();
                        v.Update();
                    }
                }
            }
            if (vdf is vdPolyhatch)
            {
                var vdph = vdf as vdPolyhatch;
                // For a hatch the fill color is replaced as well as the pen color.
                vdph.HatchProperties.FillColor = new vdColor(color);
                vdph.HatchProperties.FillColor.ByLayer = true;
            }
            if (vdf is vdDimension)
            {
                var vdd = vdf as vdDimension;
                // Dimension text, dimension lines and extension lines each get their own color,
                // marked ByBlock rather than ByLayer, and the dimension is refreshed after all
                // three are set.
                vdd.TextColor = new vdColor(color);
                vdd.TextColor.ByBlock = true;
                vdd.DimLineColor = new vdColor(color);
                vdd.DimLineColor.ByBlock = true;
                vdd.ExtLineColor = new vdColor(color);
                vdd.ExtLineColor.ByBlock = true;
                vdd.Invalidate();
                vdd.Update();
            }
        }

        public void SetXrefColor(string filename, Color color)
        {
            foreach (var vdf in vDraw.ActiveDocument.Entities)
            {
                if (vdf is vdInsert)
                {
                    var vdfInsert = vdf as vdInsert;
                    var vdb = vdfInsert.Block;
                    if (vdb != null && vdb.IsXref)
                    {
                        if (vdb.ExternalReferencePath == filename)
                        {
                            // Fading is set on the xref block, not on the insert, so every insert
                            // of that block shows the fade color.
                            vdb.XrefNeedFade = true;
                            vdb.XrefFadeColor = color;
                        }
                    }
                }
            }
            // One redraw after the scan covers all matched blocks.
            vDraw.ActiveDocument.Redraw(true);
        }

        public void RestoreXrefColor(string filename)
        {
            foreach (var vdf in vDraw.ActiveDocument.Entities)
            {
                if (vdf is vdInsert)
                {
                    var vdfInsert = vdf as vdInsert;
                    var vdb = vdfInsert.Block;
                    if (vdb != null && vdb.IsXref)
                    {
                        if (vdb.ExternalReferencePath == filename)
                        {
                            // Only the fade flag is cleared; the fade color stays on the block and
                            // appears again if fading is turned back on.
                            vdb.XrefNeedFade = false;
                        }
                    }
                }
            }
            // Uses RefreshDrawing instead of the direct document redraw that SetXrefColor uses.
            RefreshDrawing(true);
        }

        private bool GetXrefColor(string filename, ref Color color)
        {
            // When the name is missing, color keeps whatever the caller passed in and false is
            // returned.
            if (XrefsColor.ContainsKey(filename))
            {
                color = XrefsColor[filename];
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        ///     对XREF进行移动
        /// </summary>
        public bool MoveXref(string fileName)
        {
            // Snap is set on before the lookup and set off on both exit paths, so the snap state
            // afterwards is the same whether or not the name is known.
            SetOsnap(true);
            var s = new vdSelection();
            if (XrefsFigure.ContainsKey(fileName))
            {
                var xref = XrefsFigure[fileName];
                s.Add(xref);
                SetOsnap();
                // The xref's layer is unlocked only for the move command and then locked again, so
                // the layer ends locked even if it was unlocked before the call.
                xref.Layer.Lock = false;
                // No base or destination point is passed, and the command's own return value is
                // what the caller gets.
                var ret = vDraw.ActiveDocument.CommandAction.CmdMove(xref, null, null);
                xref.Layer.Lock = true;
                SetOsnap(false);
                return ret;
            }
            else
            {
                SetOsnap(false);
                return false;
            }
        }

        /// <summary>
        ///     移除XREF
        /// </summary>
        public bool RemoveXref(string fileName)
        {
            // The xref command runs with the "D" option and the file name, together with an origin
            // point, scale 1.0 and rotation 0.0.
            var ret = vDraw.ActiveDocument.CommandAction.CmdXref("D", fileName,
                new VectorDraw.Geometry.gPoint(), 1.0, 0.0, 0);
            // Both maps drop the name only when the command reports success; on failure they still
            // hold it.
            if (ret) XrefsFigure.Remove(fileName);
            if (ret && XrefsColor.ContainsKey(fileName))
            {
                XrefsColor.Remove(fileName);
            }
            return ret;
        }

        private void InitLayoutMenu()
        {
            // Outside 2D mode the existing items are left as they are, but the bar layout is still
            // recalculated below.
            if (In2DMode)
            {
                bar2.Items.Clear();
                // The model item always comes first and starts checked. Its Tag "Model" sets it
                // apart from the layout items, whose Tags carry the real layout names.
                var item = new ButtonItem();
                item.Text = "图纸";
                item.Tag = "Model";
                item.Name = "Model";
                item.Checked = true;
                bar2.Items.Add(item);
                foreach (vdLayout l in vDraw.ActiveDocument.LayOuts)
                {
                    var layoutItem = new ButtonItem();
                    var layoutName = l.Name;
                    // Layout names are trimmed, lowercased and stripped of "layout", and a numeric
                    // remainder becomes a localized label. For example, "Layout1" gives "layout1",
                    // then "1", then "布局1". " Layout 2 " gives " 2", which int.TryParse accepts
                    // under its default leading-space rule, so it becomes "布局2".
                    layoutName = layoutName.Trim();
                    layoutName = layoutName.ToLower();
                    if (layoutName.StartsWith("layout"))
                    {
                        layoutName = layoutName.Replace("layout", "");
                        var i = 0;
                        if (int.TryParse(layoutName, out i))
                        {
                            layoutName = "布局" + i;
                        }
                    }
                    // The comparison is case-sensitive, so any name that changed during processing
                    // shows the processed text: "PlanA" shows as "plana" and "LayoutX" shows as
                    // "x". Only a name that is already trimmed, lowercase and free of a "layout"
                    // prefix shows unchanged.
                    if (layoutName != l.Name)
                        layoutItem.Text = layoutName;
                    else
                        layoutItem.Text = l.Name;
                    // The Tag keeps the untouched name, so the layout can still be found by its
                    // real name.
                    layoutItem.Tag = l.Name;
                    bar2.Items.Add(layoutItem);
                }
            }
            bar2.RecalcLayout();
        }

        private void TsmiLayout_Click(object sender, EventArgs e)
        {
            var tsmi = sender as ToolStripMenuItem;
            if (tsmi != null)
            {
                // The menu text "Model" selects model space. Any other text is looked up as a
                // layout name, and an unknown name leaves the active layout unchanged.
                if (tsmi.Text == "Model")
                {
                    vDraw.ActiveDocument.ActiveLayOut = vDraw.ActiveDocument.Model;
                }
                else
                {
                    var layout = vDraw.ActiveDocument.LayOuts.FindName(tsmi.Text);
                    if (layout != null)
                        vDraw.ActiveDocument.ActiveLayOut = layout;
                }
            }
        }

        private void VDraw_vdMouseMove(MouseEventArgs e, ref bool cancel)
        {
            if (IsShowInfoByMouse)
            {
                // The tooltip is hidden on every move, so it never stays up while the cursor
                // travels.
                entityTip.Hide(this);
                // The timer is restarted and the position stored only when the cursor really
                // moved; a move event at the same point leaves the timer as it was.
                if (e.Location != _mousePosition && IsShowInfoByMouse)
                {
                    //实体信息浮动效果
                    _timerTooltip.Enabled = true;
                    _timerTooltip.Start();
                    _mousePosition = e.Location;
                }
            }
        }

        private void VDraw_vdMouseLeave(EventArgs e, ref bool cancel)
        {
            if (IsShowInfoByMouse)
            {
                // Leaving the canvas disables the timer, so no tooltip is computed for the last
                // position.
                _timerTooltip.Enabled = false;
            }
        }

        private void _timerTooltip_Tick(object sender, EventArgs e)
        {
            if (!IsShowInfoByMouse) return;
            //==========指定时间不移动显示属性=========
            if (!vDraw.ActiveDocument.ActiveRender.IsMessageQueEmpty()) return;
            // While a render message is queued or a command is running (OpenLoops non-zero), the
            // tick returns with the timer still enabled, so it tries again on the next tick.
            if (vDraw.ActiveDocument.CommandAction.OpenLoops != 0) return;
            // The figure is picked at the position stored by the last mouse move, with an aperture
            // of 20.
            var entity = vDraw.ActiveDocument.ActiveLayOut.GetEntityFromPoint(_mousePosition, 20, true);

            // Only block inserts get a tooltip; any other figure, or none, shows nothing.
            if (entity is vdInsert)
            {
                string hinttxt =
                    "名称： " + GetEntityProperty(entity, "#name") + "\n" +
                    "类别： " + GetEntityProperty(entity, "#category");
                string tooltipStr = GetEntityTooltipString(entity);
                // The tooltip appears 10 pixels right of and below the current cursor, converted
                // to this control's coordinates.
                Point tipLocation = PointToClient(Cursor.Position);
                tipLocation.X += 10;
                tipLocation.Y += 10;
                entityTip.Show(hinttxt + "\n" + tooltipStr, this, tipLocation);
            }
            // The timer is turned off after every lookup, whether or not a tooltip was shown, so
            // each pause yields at most one tooltip until the mouse moves again.
            _timerTooltip.Enabled = false;
        }

        private string GetEntityTooltipString(vdFigure vdf)
        {
            string s = string.Empty;
            if (vdf != null)
            {
                // When the Props string is non-empty the properties are read from it; otherwise
                // the figure's own XProperties collection is used.
                vdXProperties xProp = string.IsNullOrEmpty(vdf.Props) ? vdf.XProperties : vdf.GetPropsXProperties();
                foreach (vdXProperty xprop in xProp)
                {
                    // Entries are joined by newlines with none at the end, so two properties A=1
                    // and B=2 give "A: 1\nB: 2". A null figure or one with no properties gives an
                    // empty string.
                    if (!string.IsNullOrEmpty(s))
                        s += "\n";
                    s += xprop.Name + ": " + xprop.PropValue;
                }
            }

            return s;
        }

        private void buttonItem1_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.CommandAction.LayerControl();
        }

        private void AddToVdraw(vdPolyface polyface, VectorDrawBaseControl v)
        {
            // The document is set and its defaults applied before the figure is added, so it
            // enters the collection already carrying them.
            polyface.SetUnRegisterDocument(v.ActiveDocument);
            polyface.setDocumentDefaults();
            v.ActiveDocument.ActiveLayOut.Entities.Add(polyface);
        }

        private void DelNodeEntity(DevComponents.AdvTree.Node node)
        {
            // Only leaf nodes gather filter entries; inner nodes just recurse into their children.
            if (node.Nodes.Count > 0)
            {
                foreach (DevComponents.AdvTree.Node n in node.Nodes)
                    DelNodeEntity(n);
            }
            else
            {
                var filterItem = GatherNodeFilter(node);
                foreach (var info in filterItem)
                {
                    // The Ids are looked up in the active layout only, and Ids not found there are
                    // skipped.
                    var vdf = vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(info.EntityID);
                    if (vdf != null)
                    {
                        // Figures are flagged as deleted and refreshed rather than removed from
                        // the collection.
                        vdf.Deleted = true;
                        vdf.Invalidate();
                        vdf.Update();
                    }
                }
            }
        }

        private vdLine CreateLine(VectorDraw.Geometry.gPoint ptStart, VectorDraw.Geometry.gPoint ptEnd)
        {
            var line=new vdLine();
            // Same order as AddToVdraw: the document and defaults are set first, then the points,
            // then the figure is added and returned.
            line.SetUnRegisterDocument(vDraw.ActiveDocument);
            line.setDocumentDefaults();

            line.StartPoint = ptStart;
            line.EndPoint = ptEnd;

            vDraw.ActiveDocument.ActiveLayOut.Entities.Add(line);
            return line;
        }

        private void Test1()
        {
            // The two boxes are built in a separate control with its own document; only the union
            // result is added to this control's drawing.
            var v = new VectorDrawBaseControl();
            v.EnsureDocument();
            v.ActiveDocument.EnsureDefaults();
            var tbp1 = new vdPolyface();
            // Boxes of size 10 placed at x 0 and x 10 touch along the plane x = 10, so their union
            // spans 20 along x.
            tbp1.CreateBox(new VectorDraw.Geometry.gPoint(0, 0, 0), 10, 10, 10, 0);
            AddToVdraw(tbp1, v);

            var tbp2 = new vdPolyface();
            tbp2.CreateBox(new VectorDraw.Geometry.gPoint(10, 0, 0), 10, 10, 10, 0);
            AddToVdraw(tbp2, v);

            var lst = vdPolyface.CombinePolyfaces(tbp1, tbp2, BooleanOperation.Union);
            var tbp3 = new vdPolyface();
            // A null union result ends the method with nothing added.
            if (lst == null) return;
            lst.RemoveZeroAreaTriangles();
            // Triangles are merged only when some remain after the zero-area ones are dropped;
            // otherwise an empty polyface is still added.
            if (lst.Count > 0) {
                tbp3.MergeTriangles(lst);
            }
            tbp3.SetUnRegisterDocument(vDraw.ActiveDocument);
            tbp3.setDocumentDefaults();
            vDraw.ActiveDocument.ActiveLayOut.Entities.Add(tbp3);
            RefreshDrawing(true);
        }

        private void buttonItem2_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.ActiveLayOut.RenderMode = vdRender.Mode.Shade;
        }

        private void buttonItem3_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.ActiveLayOut.RenderMode = vdRender.Mode.Wire2d;
        }

        private void btnRenderMode_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.ActiveLayOut.RenderMode = vdRender.Mode.Render;
        }


        private void btnTest_Click(object sender, EventArgs e)
        {
        }

        private void btnTest2_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            vDraw.ActiveDocument.Open(dlg.FileName);
            foreach (vdLayer layer in vDraw.ActiveDocument.Layers)
            {
                try
                {
                    // Every layer is greyed and locked. An exception on one layer is swallowed, so
                    // the remaining layers are still processed.
                    layer.PenColor.FromSystemColor(Color.Gray);
                    layer.Lock = true;
                    layer.Invalidate();
                    layer.Update();
                }
                catch (Exception)
                {
                }
            }
            AddDotMark(new VectorDraw.Geometry.gPoint(-260000, -200000, 0), Color.Red, 10);
            ViewTop();
        }

        private void PrintMatrix(VectorDraw.Geometry.Matrix mtx)
        {
            // Rows print from A00–A03 down to A30–A33, comma separated.
            string s = "-----matrix:\n " +
                string.Format("{0}, {1}, {2}, {3}\n", mtx.A00, mtx.A01, mtx.A02, mtx.A03) +
                string.Format("{0}, {1}, {2}, {3}\n", mtx.A10, mtx.A11, mtx.A12, mtx.A13) +
                string.Format("{0}, {1}, {2}, {3}\n", mtx.A20, mtx.A21, mtx.A22, mtx.A23) +
                string.Format("{0}, {1}, {2}, {3}", mtx.A30, mtx.A31, mtx.A32, mtx.A33);
            Console.WriteLine(s);

        }
        private void PrintPoint(VectorDraw.Geometry.gPoint pt)
        {
            string s = string.Format("pt: {0},{1},{2}", pt.x, pt.y, pt.z);
            Console.WriteLine(s);
        }

        private void PrintVector(VectorDraw.Geometry.Vector vec)
        {
            // Vectors print with the same "pt:" label as points.
            string s = string.Format("pt: {0},{1},{2}", vec.x, vec.y, vec.z);
            Console.WriteLine(s);
        }

        public vdArray<string> GetPaintFigures()
        {
            // The list is returned even if reading fails partway, because the catch keeps what was
            // already collected.
            vdArray<string> paintStrings = new vdArray<string>();
            try
            {
                foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
                {
                    string str = "";
                    // Only non-deleted figures on "_BrushLayer" are written, so figures flagged by
                    // DelNodeEntity or SetPaintString are skipped.
                    if (vdf.Layer.Name == "_BrushLayer" && !vdf.Deleted)
                    {
                        if (vdf is vdLine)
                        {
                            vdLine line = vdf as vdLine;
                            // Points are written with ToPointString(5), and fields are separated
                            // by ';', the same separator SetPaintString splits on.
                            str = "Line;" + line.StartPoint.ToPointString(5)
                                + ";" + line.EndPoint.ToPointString(5);
                        }
                        else if (vdf is vdArc)
                        {
                            vdArc arc = vdf as vdArc;
                            // An arc keeps its start, its end and the point at parameter 0.5, so
                            // the three points define the same arc on restore.
                            str = "Arc;" + arc.getStartPoint().ToPointString(5)
                                + ";" + arc.getEndPoint().ToPointString(5)
                                + ";" + arc.getPointAtParam(0.5).ToPointString(5);
                        }
                        else if (vdf is vdCircle)
                        {
                            vdCircle circle = vdf as vdCircle;
                            // The radius is written with the current culture's ToString and read
                            // back with double.Parse in the same culture.
                            str = "Circle;" + circle.Center.ToPointString(5)
                                + ";" + circle.Radius.ToString();
                        }
                        else if (vdf is vdRect)
                        {
                            vdRect rect = vdf as vdRect;
                            // The far corner is the insertion point plus width and height, built
                            // from x and y only. For example, insertion (2, 3) with width 4 and
                            // height 1 gives (6, 4).
                            VectorDraw.Geometry.gPoint endPoint = new VectorDraw.Geometry.gPoint(rect.InsertionPoint.x + rect.Width, rect.InsertionPoint.y + rect.Height);
                            str = "Rect;" + rect.InsertionPoint.ToPointString(5)
                                + ";" + endPoint.ToPointString(5);
                        }
                        else if (vdf is vdPolyline)
                        {
                            vdPolyline polyLine = vdf as vdPolyline;
                            str = "PLine";
                            // A polyline becomes "PLine" followed by one field per vertex, in list
                            // order.
                            foreach (var v in polyLine.VertexList)
                            {
                                str += ";" + v.ToPointString(5);
                            }
                        }
                        // A brush-layer figure of any other type still adds an entry, an empty
                        // string, which matches no case in SetPaintString's switch.
                        paintStrings.AddItem(str);
                    }
                }
                return paintStrings;
            }
            catch { }
            return paintStrings;
        }

        public void SetPaintString(vdArray<string> strs)
        {
            // A null or empty list returns at once, leaving the existing brush figures in place.
            if (strs == null || strs.Count < 1) return;
            // Old brush figures are flagged deleted and removed from the active layout before
            // redrawing, so a restore replaces the sketch rather than adding to it. A copy of the
            // list is walked, since figures are removed on the way.
            foreach (var vdf in vDraw.ActiveDocument.Entities.ToList())
            {
                if (vdf != null)
                {
                    if (vdf.Layer.Name == "_BrushLayer")
                    {
                        vdf.Deleted = true;
                        vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(vdf);
                    }
                }
            }
            // The brush layer is created if missing and made current before drawing, so the
            // commands below draw on it.
            SetLayerCurrent("_BrushLayer");
            // The count is taken once, from the document's entity list, before any figure is
            // drawn.
            var entityCount = vDraw.ActiveDocument.Entities.Count;
            foreach (var s in strs)
            {
                var start = new VectorDraw.Geometry.gPoint();
                var end = new VectorDraw.Geometry.gPoint();
                var point = new VectorDraw.Geometry.gPoint();
                var pnts = new VectorDraw.Geometry.gPoints();
                double radius = 0d;
                // Each string splits on ';' into a type name and its fields, in the layout
                // GetPaintFigures writes.
                var strArray = System.Text.RegularExpressions.Regex.Split(s, ";");
                if (strArray.Length < 1) continue;
                // Unknown type names, including the empty entries written for other figure types,
                // draw nothing.
                switch (strArray[0])
                {
                    case "Line":
                        start = new VectorDraw.Geometry.gPoint(strArray[1]);
                        end = new VectorDraw.Geometry.gPoint(strArray[2]);
                        pnts.Add(start);
                        pnts.Add(end);
                        vDraw.ActiveDocument.CommandAction.CmdLine(pnts);
                        break;
                    case "Arc":
                        start = new VectorDraw.Geometry.gPoint(strArray[1]);
                        end = new VectorDraw.Geometry.gPoint(strArray[2]);
                        // GetPaintFigures stores an arc as start, end, then the point at parameter
                        // 0.5. The three-point arc command takes them as start, mid, end.
                        point = new VectorDraw.Geometry.gPoint(strArray[3]);
                        vDraw.ActiveDocument.CommandAction.CmdArc("3P", start, point, end);
                        break;
                    case "Rect":
                        start = new VectorDraw.Geometry.gPoint(strArray[1]);
                        end = new VectorDraw.Geometry.gPoint(strArray[2]);
                        vDraw.ActiveDocument.CommandAction.CmdRect(start, end);
                        break;
                    case "Circle":
                        start = new VectorDraw.Geometry.gPoint(strArray[1]);
                        // Parsed with the current culture, matching how GetPaintFigures wrote it.
                        radius = double.Parse(strArray[2]);
                        vDraw.ActiveDocument.CommandAction.CmdCircle(start, radius);
                        break;
                    case "PLine":
                        // Every field after the type name is one vertex, so n fields after "PLine"
                        // give a polyline of n vertices.
                        for (var i = 1; i < strArray.Length; i++)
                        {
                            start = new VectorDraw.Geometry.gPoint(strArray[i]);
                            pnts.Add(start);
                        }
                        vDraw.ActiveDocument.CommandAction.CmdPolyLine(pnts);
                        break;
                }

                // Each pass puts every active-layout figure from the saved count onward on the
                // brush layer, so figures from earlier strings are visited again on later passes.
                for (int j = entityCount; j < vDraw.ActiveDocument.ActiveLayOut.Entities.Count; j++)
                {
                    var vdf = vDraw.ActiveDocument.ActiveLayOut.Entities[j];
                    SetEntityLayer(vdf, "_BrushLayer", true);
                }
            }
            // Purge runs once, after all strings are drawn.
            vDraw.ActiveDocument.Purge();
        }

        private void SetLayerCurrent(string layerName)
        {
            var layer = vDraw.ActiveDocument.Layers.FindName(layerName) ;
            if (layer == null)
                layer = vDraw.ActiveDocument.Layers.Add(layerName);
            vDraw.ActiveDocument.ActiveLayer = layer;
            // The brush layer is reset on each call to line weight 100 and color index 0, unlocked
            // and not frozen, so figures drawn on it can be seen and edited.
            layer.LineWeight = VdConstLineWeight.LW_100;
            layer.PenColor.ColorIndex = 0;
            layer.Lock = false;
            layer.Frozen = false;
            layer.Update();
        }

        private void btnSlice_Click(object sender, EventArgs e)
        {
            // The button only turns section clipping on; clicking while it is on leaves it on, and
            // the check state mirrors the layout's flag.
            if (!vDraw.ActiveDocument.ActiveLayOut.InSectionClipMode)
            {
                vDraw.ActiveDocument.ActiveLayOut.InSectionClipMode = true;
            }
            btnSlice.Checked = vDraw.ActiveDocument.ActiveLayOut.InSectionClipMode ;
        }

        /// <summary>
        /// 透明设置
        /// </summary>
        private void btnTrans_Click(object sender, EventArgs e)
        {

            var dlg = new frmTransparent();
            var trans = 255;
            // The slider starts at the alpha of the first layer only.
            var layer = vDraw.ActiveDocument.Layers[0];
            dlg.trackBar1.Value = layer.PenColor.AlphaBlending;
            // Only a Yes result applies a value; any other result returns with nothing changed.
            if (dlg.ShowDialog(this) == DialogResult.Yes)
            {
                trans = dlg.trackBar1.Value;
            }
            else
            {
                return;
            }
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            // A value below 255 is applied to every layer, and each layer is tagged with a
            // "TransFigure" property set to "Y". For example, a slider value of 128 sets alpha 128
            // on all layers.
            if (trans != 255)
            {
                foreach (vdLayer layer2 in vDraw.ActiveDocument.Layers)
                {
                    var color = layer2.PenColor;
                    var xProp = layer2.XProperties.Add("TransFigure");
                    xProp.PropValue = "Y";
                    color.AlphaBlending = (byte)trans;
                    layer2.PenColor = color;
                    layer2.Update();
                }
            }
            else
            {
                // A value of 255 restores full opacity and removes the tag, but only on layers
                // that carry it, so layers made transparent elsewhere are left alone.
                foreach (vdLayer layer2 in vDraw.ActiveDocument.Layers)
                {
                    var xProp = layer2.XProperties.FindName("TransFigure");
                    if (xProp != null)
                    {
                        var color = layer2.PenColor;
                        layer2.XProperties.RemoveItem(xProp);
                        color.AlphaBlending = 255;
                        layer2.PenColor = color;
                    }
                }
            }
            vDraw.ActiveDocument.Redraw(true);
        }

        private void vDraw_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private void LockvDraw()
        {
            // The control is disabled and the canvas undocked at its current size, so it keeps
            // that size while the render mode changes. UnLockvDraw must follow to re-enable and
            // redock it.
            Enabled = false;
            var size = new Size(vDraw.Size.Width, vDraw.Size.Height);
            vDraw.Dock = DockStyle.None;
            vDraw.Width = size.Width;
            vDraw.Height = size.Height;
            IsLockvDraw = true;
        }

        private void UnLockvDraw()
        {
            Enabled = true;
            vDraw.Dock = DockStyle.Fill;
            IsLockvDraw = false;
        }

        private void buttonItem5_Click(object sender, EventArgs e)
        {
        }

        private void buttonItem6_Click(object sender, EventArgs e)
        {
        }

        private void buttonItem7_Click(object sender, EventArgs e)
        {
        }

        private void buttonItem8_Click(object sender, EventArgs e)
        {
        }

        private void buttonItem4_Click(object sender, EventArgs e)
        {
        }

        private void treeModel_ColumnResizing(object sender, EventArgs e)
        {
        }

        private void treeModel_Resize(object sender, EventArgs e)
        {
        }

        private void ctrlProperty_MouseEnter(object sender, EventArgs e)
        {
            ctrlProperty.Focus();
        }

        private void buttonItem10_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog();
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            OpenOneFile(dlg.FileName, false);
        }

        private void buttonItem11_Click(object sender, EventArgs e)
        {
            // Only a Form that is the direct parent is closed.
            if (Parent is Form)
            {
                var frm = Parent as Form;
                frm.Close();
            }
        }

        private void buttonItem9_Click(object sender, EventArgs e)
        {
            // Cancel is repeated until no command loop stays open, unwinding nested commands.
            while (vDraw.ActiveDocument.CommandAction.OpenLoops > 0)
                vDraw.ActiveDocument.CommandAction.Cancel();
        }

        private void btnShadeOn_ExpandChange(object sender, EventArgs e)
        {
        }

        private void btnWire2D_Click(object sender, EventArgs e)
        {
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            //2d wireframe
            vDraw.ActiveDocument.ActiveLayOut.ActiveRender.PerspectiveMod = vdRender.VdConstPerspectiveMod.PerspectOFF;
            // Perspective is switched off before the Wire2D view is applied.
            vDraw.ActiveDocument.CommandAction.View3D("Wire2D");
        }

        private void btnShade_Click(object sender, EventArgs e)
        {
            // The lock and unlock wrap both the mode change and the redraw.
            LockvDraw();
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            vDraw.ActiveDocument.CommandAction.View3D("SHADE");
            vDraw.ActiveDocument.Redraw(false);
            UnLockvDraw();
        }

        private void btnShadeOn_Click_1(object sender, EventArgs e)
        {
            LockvDraw();
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            // Edge color and width are set on every click, even when the mode is already ShadeOn.
            vDraw.ActiveDocument.EdgeColor = Color.Gray;
            vDraw.ActiveDocument.GlobalRenderProperties.EdgePenWidth = 0.01f;
            // The mode, the stored _renderMode and the button check change only when the document
            // is not already in ShadeOn; the drawing is refreshed either way.
            if (vDraw.ActiveDocument.RenderMode != vdRender.Mode.ShadeOn)
            {
                vDraw.ActiveDocument.RenderMode = vdRender.Mode.ShadeOn;
                _renderMode = vdRender.Mode.ShadeOn;
                btnShadeMode.Checked = true;
            }
            RefreshDrawing(true);
            UnLockvDraw();
        }
    }
}
