/*
 * Controls how entities in the active VectorDraw document are shown: zooming to a figure, saving
 * and restoring visibility, changing pen colour, alpha or texture, and framing a figure with one
 * reusable boundary rectangle. It also lets the user pick 3D points and orbit around a pivot, and
 * it builds a file, category and family check tree. _dictEntityStatus holds a visibility snapshot
 * that RestoreEntityStatus writes back, so SaveCurrentStatus must run first. Colours set by key
 * are recorded in colorEntities, which the parameterless RestoreEntityColor undoes and then
 * empties. Each tree node's Tag holds a ModelNodeType, which GatherNodeFilter reads while walking
 * up to the root to pick the entities whose visibility a check change sets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;

namespace SelbeNo.VDraw
{
    public partial class VDrawCommonControl : UserControl
    {

        /// <summary>
        /// vDraw对象，外部通过此对象来操控VDrawXControl对象
        /// </summary>
        public VectorDrawBaseControl vDraw;

        /// <summary>
        /// 工具条
        /// </summary>
        public Bar toolBar;



        /// <summary>
        /// Zooms the active document so the figure's bounding box fills the view, with a margin.
        /// Any exception from the zoom or the toolbar update is swallowed, so callers never see a
        /// failure.
        /// </summary>
        public void ShowEntity(vdFigure vdf)
        {
            try
            {
                if (vdf?.Document == vDraw.ActiveDocument)
                {
                    // The box is moved into view coordinates because ZoomWindow takes view-space
                    // corners. Widening the view 1.5 times then leaves a margin around the entity.
                    // Figures from another document, or null, are ignored.
                    var box = new Box(vdf.BoundingBox);
                    box.TransformBy(vDraw.ActiveDocument.World2ViewMatrix);
                    vDraw.ActiveDocument.ZoomWindow(box.Min, box.Max);
                    vDraw.ActiveDocument.ZoomScale(1 / 1.5);

                    this.Bar2ItemCheck();
                }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Snapshots the FastVisible flag of every entity in the active layout, keyed by entity Id.
        /// The dictionary is cleared first, so each call replaces the previous snapshot. Ids must
        /// be unique within the layout, because Dictionary.Add throws on a repeated key.
        /// </summary>
        public void SaveCurrentStatus()
        {
            if (_dictEntityStatus == null) _dictEntityStatus = new Dictionary<int, bool>();
            _dictEntityStatus.Clear();
            foreach (vdFigure vdf in vDraw.ActiveDocument.ActiveLayOut.Entities)
                _dictEntityStatus.Add(vdf.Id,vdf.FastVisible);
        }
        /// <summary>
        /// Does nothing if no snapshot was ever taken. Otherwise it writes each stored flag back to
        /// the entity with that Id, skips ids that no longer resolve, and redraws. The snapshot is
        /// kept, so the restore can be repeated.
        /// </summary>
        public void RestoreEntityStatus()
        {
            if (_dictEntityStatus == null) return;
            foreach (int id in _dictEntityStatus.Keys)
            {
                vdFigure vdf = vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(id);
                if (vdf != null) vdf.FastVisible = _dictEntityStatus[id];
            }
            this.RefreshDrawing(true);
        }
        /// <summary>
        /// Returns the shared list itself, not a copy, so a caller that edits it also changes what
        /// BuildModelTree and GatherNodeFilter see.
        /// </summary>
        public List<CategoryFamilyEntityInfo> GetAllCategoryFamilyInfo()
        {
            return this._listCategoryFamilyInfo;
        }
        /// <summary>
        /// Visits every block definition and switches each entity's pen between the inserting
        /// block's colour (true) and its layer colour (false); the two flags are always set as an
        /// opposite pair. This touches only each block's own entities, but nested blocks are
        /// reached anyway because every block in the collection is visited.
        /// </summary>
        public void SetColorIsByBlock(bool isByBlock = true)
        {
            foreach (vdBlock block in vDraw.ActiveDocument.Blocks)
            {
                foreach (vdFigure vdf in block.Entities)
                {
                    if (isByBlock)
                    {
                        vdf.PenColor.ByBlock = true;
                        vdf.PenColor.ByLayer = false;
                    }
                    else
                    {
                        vdf.PenColor.ByBlock = false;
                        vdf.PenColor.ByLayer = true;
                    }
                    vdf.Update();
                    vdf.Invalidate();
                }
                block.Update();
            }
        }
        /// <summary>
        /// Resolves the property key to an entity id through _dictPropertyEntityID and ignores
        /// unknown keys. It does not remove the key from colorEntities.
        /// </summary>
        public void RestoreEntityColor(string key)
        {
            int id;
            if (_dictPropertyEntityID.TryGetValue(key, out id))
                this.RestoreEntityColor(id);
        }
        /// <summary>
        /// Puts every entity coloured through SetEntityColor(key, ...) back on its layer colour,
        /// then forgets them. Clear comes after the loop because changing a dictionary while
        /// enumerating its Keys throws InvalidOperationException.
        /// </summary>
        public void RestoreEntityColor()
        {
            foreach (string key in colorEntities.Keys)
            {
                this.RestoreEntityColor(key);
            }
            colorEntities.Clear();
        }
        /// <summary>
        /// Only keys that resolve to an id are recorded, with their colour index, and a repeated
        /// key keeps the last index. The parameterless RestoreEntityColor later undoes exactly
        /// these.
        /// </summary>
        public void SetEntityColor(string key, int colorindex, int alpha)
        {
            int id;
            if (_dictPropertyEntityID.TryGetValue(key, out id))
            {
                this.SetEntityColor(id, colorindex, alpha);
                colorEntities[key] = colorindex;
            }
        }

        /// <summary>
        /// Sets only the palette index. Unlike the three-argument overload, it leaves the ByBlock
        /// and ByLayer flags and the alpha as they were. Unknown ids are ignored.
        /// </summary>
        public void SetEntityColor(int entityID, int colorIndex)
        {
            vdFigure vdf = vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(entityID);
            if (vdf != null)
            {
                vdf.PenColor.ColorIndex = (short)colorIndex;
                vdf.Invalidate();
                vdf.Update();
            }
        }

        /// <summary>
        /// Sets ByBlock first, then an explicit RGB colour and alpha. A null figure is ignored, but
        /// the figure is not checked against the active document, unlike SetEntityColorIndex.
        /// </summary>
        public void SetEntityColorRGBA(vdFigure vdf, byte red, byte green, byte blue, byte alpha)
        {
            if (vdf != null)
            {
                vdf.PenColor.ByBlock = true;
                vdf.PenColor.FromRGB(red, green, blue);
                vdf.PenColor.AlphaBlending = alpha;
                vdf.Invalidate();
                vdf.Update();
            }
        }

        /// <summary>
        /// null?.Document yields null, which never equals a loaded active document, so a null
        /// figure and a figure from another document are both ignored.
        /// </summary>
        public void SetEntityColorIndex(vdFigure vdf, int index)
        {
            if (vdf?.Document == vDraw.ActiveDocument)
            {
                vdf.PenColor.ColorIndex = (short)index;
                vdf.Invalidate();
                vdf.Update();
            }
        }

        /// <summary>
        /// Throws FileNotFoundException for a missing path. The image is registered once per file
        /// name without extension, so two files with the same base name share the first one loaded.
        /// The pen gets a gray base colour, the image as its material, and a material matrix scaled
        /// by imageScale in x and y with z left at 1. The document is then updated and the view
        /// switched with the RENDER command.
        /// </summary>
        public void SetEntityTexture(vdFigure vdf, string imageFilePath,double imageScale = 0.01)
        {
            if (!File.Exists(imageFilePath)) throw new FileNotFoundException(imageFilePath);

            vdImageDef newImageDef = AddImageToDocument(imageFilePath);

            if (newImageDef == null) return;

            vdf.PenColor.SystemColor = Color.Gray;
            vdf.PenColor.MaterialImage = newImageDef;
            Matrix mtx = new Matrix();
            mtx.IdentityMatrix();
            mtx.ScaleMatrix(imageScale,imageScale,1);
            vdf.PenColor.MaterialMatrix = mtx;
            vdf.Invalidate();
            vdf.Update();
            vDraw.ActiveDocument.Update();
            vDraw.ActiveDocument.CommandAction.View3D("RENDER");
        }

        public void UnhighlightAll()
        {
            // The highlighted figures are copied into a list before their flags change. Only
            // top-level entities of the active layout are checked, and nothing is redrawn here.
            var entities = vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>().Where(vdf => vdf.HighLight).ToList();
            entities.ForEach(vdf => vdf.HighLight = false);
        }
        /// <summary>
        /// Keeps a single rectangle entity, created on first use, added to the active layout and
        /// put on its own layer; later calls only move and resize it. Its insertion point is the
        /// box's lower-left corner at ZMin. Example: a box from (2,3) to (10,7) gives UpperLeft
        /// (2,7) and LowerRight (10,3), so the insertion point is (2,3), width 8, height 4, and the
        /// rectangle lies flat at the lowest Z.
        /// </summary>
        public void ShowRectLine(vdFigure vdf)
        {
            if (vdf == null) return;
            if (_rectLine == null)
            {
                _rectLine = new vdRect();
                _rectLine.SetUnRegisterDocument(vDraw.ActiveDocument);
                _rectLine.setDocumentDefaults();
                _rectLine.PenColor.ColorIndex = 0;
                _rectLine.LineWeight = VectorDraw.Professional.Constants.VdConstLineWeight.LW_50; 
                vDraw.ActiveDocument.ActiveLayOut.Entities.AddItem(_rectLine);
                this.SetEntityLayer(_rectLine,"__Rect_Boundary_Layer",true);
            }
            // Line weights are only drawn when LineWeightDisplay is on, so without this the LW_50
            // frame would look like a thin line.
            vDraw.ActiveDocument.LineWeightDisplay = true;
            gPoint ptUpperLeft = vdf.BoundingBox.UpperLeft;
            gPoint ptLowerRight = vdf.BoundingBox.LowerRight;
            _rectLine.InsertionPoint = new gPoint(ptUpperLeft.x, ptLowerRight.y, vdf.BoundingBox.ZMin);
            _rectLine.Width = vdf.BoundingBox.Width;
            _rectLine.Height = vdf.BoundingBox.Height;
            _rectLine.Update();
            _rectLine.Invalidate();
            this.RefreshDrawing(true);
        }

        /// <summary>
        /// Marks the rectangle deleted and drops the reference, so the next ShowRectLine builds a
        /// new one. The boundary layer it used is left in the document.
        /// </summary>
        public void ClearRectLine()
        {
            if (_rectLine == null) return;
            _rectLine.Deleted = true;
            _rectLine.Invalidate();
            _rectLine.Update();
            _rectLine = null;
            this.RefreshDrawing(true);
        }
        /// <summary>
        /// In pure mode both gradient ends get the same colour, which gives a flat background.
        /// Otherwise bgColor is ignored and a fixed dark blue to white smoke gradient at π/2 (90°)
        /// is used.
        /// </summary>
        public void SetBackColor(Color bgColor, bool bPure = true)
        {
            if (bPure)
            {
                vDraw.ActiveDocument.Model.BkColorEx = bgColor;
                vDraw.ActiveDocument.Model.BkGradientColor = bgColor;
            }
            else
            {
                vDraw.ActiveDocument.Model.BkColorEx = Color.DarkBlue;
                vDraw.ActiveDocument.Model.BkGradientColor = Color.WhiteSmoke;
                vDraw.ActiveDocument.Model.BkGradientAngle = Math.PI / 2;
            }
        }
        /// <summary>
        /// Lets the user click a point and turns the pixel into a 3D world point from the OpenGL
        /// depth under it. It returns Failed for a non-OpenGL renderer or when no point results. A
        /// non-success status from the pick, such as a cancel, is passed through, and any exception
        /// becomes Canceled with a null point.
        /// </summary>
        public StatusCode GetPoint(out gPoint outpt, bool includeBlankSpace)
        {
            try
            {
                vdDocument doc = this.vDraw.ActiveDocument;
                // The out parameter must be assigned before any return, including the early Failed
                // one below.
                outpt = null;
                OpenGLRender render = doc.ActiveRender.ActiveRender as OpenGLRender;
                if (render == null) return StatusCode.Failed;
                gPoint screenPoint = null;
                StatusCode sc = doc.ActionUtility.getUserPointDCS(ref screenPoint);
                if (sc != StatusCode.Success) return sc;
                if (screenPoint != null)
                {
                    //screen pt to logical pt
                    gPoint logicalpt = doc.View2PixelMatrix.Transform(screenPoint);
                    //logical pt to world coordinate
                    Point pt = new Point((int)logicalpt.x, (int)logicalpt.y);
                    outpt = render.GetPixel3dProjection(pt);
                    // If no depth is found and blank space is allowed, the pixel is projected at
                    // the depth buffer's minimum and maximum depth. The segment between them is
                    // cut with the horizontal plane through the centre of the layout's bounding
                    // box, so a click on empty space lands at the model's mid-height. If the
                    // segment misses that plane, outpt stays null and Failed is returned.
                    if (outpt == null && includeBlankSpace)
                    {
                        float[] f = new float[2]; float zmax, zmin;
                        render.GetDepthBuffer(ref f, out zmin, out zmax);
                        gPoint realzMin = render.GetPixel3dProjection(pt, zmin);
                        gPoint realzmax = render.GetPixel3dProjection(pt, zmax);
                        Box box = doc.ActiveLayOut.Entities.GetBoundingBox(true, false);
                        Globals.Intersection3DSegmentPlane(realzMin, realzmax, new Vector(0, 0, 1), box.MidPoint, ref outpt);
                    }

                    return outpt != null ? StatusCode.Success : StatusCode.Failed;
                }

                return StatusCode.Failed;
            }
            catch (Exception)
            {
                outpt = null;
                return StatusCode.Canceled;
            }

        }

        /// <summary>
        /// The camera sits at the origin of view space, so mapping that origin through
        /// View2WorldMatrix gives its world position.
        /// </summary>
        public gPoint GetCameraPosition()
        {
            return vDraw.ActiveDocument.ActiveLayOut.View2WorldMatrix.Transform(new gPoint(0,0,0));
        }
        /// <summary>
        /// Returns the world point one unit in front of the camera along view −Z, not a direction
        /// vector. Subtract GetCameraPosition from it to get the viewing direction.
        /// </summary>
        public gPoint GetCameraDirection()
        {
            return vDraw.ActiveDocument.ActiveLayOut.View2WorldMatrix.Transform(new gPoint(0, 0, -1.0));
        }
        public void ViewTop()
        {
            vDraw.ActiveDocument.CommandAction.View3D("vtop");
            RefreshDrawing(true);
        }
        /// <summary>
        /// Same colour-source switch as SetColorIsByBlock, but for a single block. It recurses into
        /// the block of each nested insert, so the inner block is updated before the insert that
        /// references it.
        /// </summary>
        private void SetBlockEntityColorByBlock(vdBlock block, bool isByBlock = true)
        {
            if (block == null) return;
            foreach (vdFigure vdf in block.Entities)
            {
                if (isByBlock)
                {
                    vdf.PenColor.ByBlock = true;
                    vdf.PenColor.ByLayer = false;
                }
                else
                {
                    vdf.PenColor.ByBlock = false;
                    vdf.PenColor.ByLayer = true;
                }
                if (vdf is vdInsert)
                {
                    vdInsert insert = vdf as vdInsert;
                    this.SetBlockEntityColorByBlock(insert.Block, isByBlock);
                }
                vdf.Update();
                vdf.Invalidate();
            }
            block.Update();
        }
        /// <summary>
        /// Looks up an image definition by the file's base name and reuses it when found. Otherwise
        /// it loads the file, adds a new definition to the document's image collection, gives it
        /// the image, embeds it and updates it.
        /// </summary>
        private vdImageDef AddImageToDocument(string imageFilePath)
        {
            string imageName = Path.GetFileNameWithoutExtension(imageFilePath);
            vdImageDef newImageDef = vDraw.ActiveDocument.Images.FindName(imageName);
            if (newImageDef == null)
            {
                var newImage = Image.FromFile(imageFilePath);
                newImageDef = new vdImageDef(vDraw.ActiveDocument, imageName); // create an imagedef
                vDraw.ActiveDocument.Images.AddItem(newImageDef);
                newImageDef.Image.SelectImage(newImage); // set the drawing.
                newImageDef.EmbedImage();
                newImageDef.Update();
            }
            return newImageDef;
        }
        /// <summary>
        /// Adds one file node with category children and family grandchildren, built from the
        /// entries whose FileID matches. Nothing is added when the list is entirely empty, but a
        /// fileID with no entries still gets a file node with no children. GroupBy keeps
        /// first-appearance order. Example: (F,Walls,Basic), (F,Walls,Curtain), (F,Doors,Single)
        /// gives F &gt; Walls &gt; Basic, Curtain and F &gt; Doors &gt; Single.
        /// </summary>
        private void BuildModelTree(string fileID)
        {
            if (_listCategoryFamilyInfo.Count < 1) return;
            var nodeFile = this.AddTreeNode(fileID, ModelNodeType.eNodeFile, null, _treeModel.Nodes);
            List<CategoryFamilyEntityInfo> listInfo = _listCategoryFamilyInfo.FindAll(f => f.FileID == fileID);
            var queryCategory = listInfo.GroupBy(f => f.Category);
            foreach (IGrouping<string, CategoryFamilyEntityInfo> matchCategory in queryCategory)
            {
                var nodeCategory = this.AddTreeNode(matchCategory.Key, ModelNodeType.eNodeCategory, null,
                    nodeFile.Nodes);
                var queryFamily = matchCategory.GroupBy(f => f.Family);
                //seperate into family
                foreach (IGrouping<string, CategoryFamilyEntityInfo> matchFamily in queryFamily)
                {
                    this.AddTreeNode(matchFamily.Key, ModelNodeType.eNodeFamily, null,
                        nodeCategory.Nodes);
                }
            }
            nodeFile.Expand();
        }

        /// <summary>
        /// Every node starts with a visible, ticked checkbox. The tag must be a ModelNodeType,
        /// because GatherNodeFilter casts it back.
        /// </summary>
        private Node AddTreeNode(string text, object tag, Image img, NodeCollection nodes)
        {
            Node node = new Node();
            node.Text = text;
            node.Tag = tag;
            node.Image = img;
            node.CheckBoxVisible = true;
            node.Checked = true;
            nodes.Add(node);
            return node;
        }
        /// <summary>
        /// A node with children passes its new state to each child. Visibility is set only at leaf
        /// nodes, so a parent's change reaches the entities only through each child's own check
        /// change arriving at this handler. Each call redraws.
        /// </summary>
        private void treeModel_AfterCheck(object sender, AdvTreeCellEventArgs e)
        {
            Node node = e.Cell.Parent;
            if (node.Nodes.Count > 0)
            {
                foreach (Node n in node.Nodes)
                    n.Checked = node.Checked;
            }
            else
            {
                // The leaf is matched together with all of its ancestors, so a family name shared
                // by two categories only affects the one under this node.
                List<CategoryFamilyEntityInfo> listInfoFiltered = this.GatherNodeFilter(node);
                listInfoFiltered.ForEach(ent => this.SetEntityVisible(ent.EntityID, node.Checked));
            }
            this.RefreshDrawing(false);
        }
        /// <summary>
        /// Switches only ButtonItem entries between image-and-text and the default style. It stores
        /// the setting and recalculates the bar's layout so it resizes.
        /// </summary>
        private void SetToolbarButtonTextVisible(bool visible)
        {
            foreach (object item in this.toolBar.Items)
            {
                if (item is ButtonItem buttonItem)
                {
                    buttonItem.ButtonStyle = visible ? eButtonStyle.ImageAndText : eButtonStyle.Default;
                }
            }
            this._toolbarButtonTextVisible = visible;
            this.toolBar.RecalcLayout();
        }
        /// <summary>
        /// Walks from the node up to the root and narrows the list by each level's text according
        /// to its tag. Example: family "Basic" under category "Walls" under file "F" keeps
        /// Family=="Basic", then Category=="Walls", then FileID=="F". FindAll runs at once and
        /// returns a new list, so the lambdas read curNode before it moves up, and the shared list
        /// is never changed.
        /// </summary>
        private List<CategoryFamilyEntityInfo> GatherNodeFilter(Node node)
        {
            List<CategoryFamilyEntityInfo> resultList = _listCategoryFamilyInfo;
            Node curNode = node;
            do
            {
                switch ((ModelNodeType)curNode.Tag)
                {
                    case ModelNodeType.eNodeFile:
                        resultList = resultList.FindAll(f => f.FileID == curNode.Text);
                        break;
                    case ModelNodeType.eNodeCategory:
                        resultList = resultList.FindAll(f => f.Category == curNode.Text);
                        break;
                    case ModelNodeType.eNodeFamily:
                        resultList = resultList.FindAll(f => f.Family == curNode.Text);
                        break;
                }
                curNode = curNode.Parent;
            } while (curNode != null);

            return resultList;
        }
        /// <summary>
        /// Writes the 16 elements in row order A00…A33, the layout String2Matrix reads back.
        /// </summary>
        private string Matrix2String(Matrix mtx)
        {
            // Numbers are written with the invariant culture, so a comma decimal separator never
            // adds parts to the comma-separated list.
            return string.Join(",", new[] { mtx.A00, mtx.A01, mtx.A02, mtx.A03,
                   mtx.A10, mtx.A11, mtx.A12, mtx.A13,
                   mtx.A20, mtx.A21, mtx.A22, mtx.A23,
                   mtx.A30, mtx.A31, mtx.A32, mtx.A33 }.Select(v => v.ToString(CultureInfo.InvariantCulture)));
        }
        /// <summary>
        /// Any wrong count, unparsable number or null content ends in the catch, which shows a
        /// message and returns null instead of throwing.
        /// </summary>
        private Matrix String2Matrix(string content)
        {
            try
            {
                var element = content.Split(',');
                // Expects exactly 16 comma-separated values in the row order written by
                // Matrix2String, read with the invariant culture it writes them in.
                if (element.Length != 16) throw new Exception();
                Matrix matrix = new Matrix();
                matrix.A00 = double.Parse(element[0], CultureInfo.InvariantCulture);
                matrix.A01 = double.Parse(element[1], CultureInfo.InvariantCulture);
                matrix.A02 = double.Parse(element[2], CultureInfo.InvariantCulture);
                matrix.A03 = double.Parse(element[3], CultureInfo.InvariantCulture);
                matrix.A10 = double.Parse(element[4], CultureInfo.InvariantCulture);
                matrix.A11 = double.Parse(element[5], CultureInfo.InvariantCulture);
                matrix.A12 = double.Parse(element[6], CultureInfo.InvariantCulture);
                matrix.A13 = double.Parse(element[7], CultureInfo.InvariantCulture);
                matrix.A20 = double.Parse(element[8], CultureInfo.InvariantCulture);
                matrix.A21 = double.Parse(element[9], CultureInfo.InvariantCulture);
                matrix.A22 = double.Parse(element[10], CultureInfo.InvariantCulture);
                matrix.A23 = double.Parse(element[11], CultureInfo.InvariantCulture);
                matrix.A30 = double.Parse(element[12], CultureInfo.InvariantCulture);
                matrix.A31 = double.Parse(element[13], CultureInfo.InvariantCulture);
                matrix.A32 = double.Parse(element[14], CultureInfo.InvariantCulture);
                matrix.A33 = double.Parse(element[15], CultureInfo.InvariantCulture);
                return matrix;
            }
            catch (Exception)
            {
                MessageBox.Show("矩阵转换失败");
                return null;
            }
        }

        /// <summary>
        /// Reads "x,y,z" with the invariant culture. Anything other than three parsable values
        /// shows a message and returns null.
        /// </summary>
        private gPoint String2gPoint(string content)
        {
            try
            {
                var element = content.Split(',');
                if (element.Length != 3) throw new Exception();
                gPoint pt = new gPoint();
                pt.x = double.Parse(element[0], CultureInfo.InvariantCulture);
                pt.y = double.Parse(element[1], CultureInfo.InvariantCulture);
                pt.z = double.Parse(element[2], CultureInfo.InvariantCulture);
                return pt;
            }
            catch (Exception)
            {
                MessageBox.Show("点坐标转换失败!");
                return null;
            }
        }
        /// <summary>
        /// Returns null when the entity has no "#guid" property. The layer name is used as the
        /// FileID, the same value the model tree's file nodes filter on.
        /// </summary>
        private FigureInfo GetFigureInfo(vdFigure vdf)
        {
            string guid = GetEntityProperty(vdf, "#guid");
            if (guid == null) return null;
            return new FigureInfo() { FileID = vdf.Layer.Name, Guid = guid, EntityID = vdf.Id };
        }

        /// <summary>
        /// Applies a fixed set of render, walk-through and orbit settings to the active document.
        /// The comma and period keys change walk speed, and CTRL with the mouse orbits.
        /// MinTextHeight is set through the type itself, not this document. The background is
        /// applied last from _bgColor and IsPureColor.
        /// </summary>
        private void InitRenderProperty()
        {
            vDraw.ActiveDocument.ActiveLayOut.RenderMode = _renderMode;
            vDraw.ActiveDocument.GlobalRenderProperties.SpeedupModel = 1;
            vDraw.ActiveDocument.GlobalRenderProperties.TimerBreakForDraw = 80;
            vDraw.ActiveDocument.GlobalRenderProperties.FirstDrawRange = 10000;
            vDraw.ActiveDocument.GlobalRenderProperties.DynamicRotFlag = vdRenderGlobalProperties.DynamicRotFlags.byView;
            vDraw.ActiveDocument.GlobalRenderProperties.ShowMinPixels = 6;

            vDraw.ActiveDocument.GlobalRenderProperties.RenderingQuality = vdRender.RenderingQualityMode.low;
            vDraw.ActiveDocument.FocalLength = 100;

            vDraw.ActiveDocument.LensAngle = 60;
            vDraw.ActiveDocument.GlobalRenderProperties.SmoothAngle = 45;
            vDraw.ActiveDocument.WalkThroughKeys.MovementSpeedIncrease = Keys.OemPeriod;
            vDraw.ActiveDocument.WalkThroughKeys.MovementSpeedDecrease = Keys.Oemcomma;
            vDraw.ActiveDocument.GlobalRenderProperties.SelectionPreview = vdRenderGlobalProperties.SelectionPreviewFlags.enabled;

            vDraw.ActiveDocument.OrbitActionKey = vdDocument.KeyWithMouseStroke.CTRL;
            vDraw.ActiveDocument.GlobalRenderProperties.EdgePenWidth = 0.01f;
            vDraw.ActiveDocument.EdgeColor = Color.Gray;
            vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.SolidEntities;
            vdRenderGlobalProperties.MinTextHeight = 0.066;
            vDraw.ActiveDocument.PointStyleMode = 0;
            vDraw.ActiveDocument.PointStyleSize = 10;
            this.SetBackColor(_bgColor, this.IsPureColor);
        }

        /// <summary>
        /// Sets the opengllist type as the custom renderer before switching the active layout to
        /// Custom mode, and keeps the same speed-up and selection-preview settings as
        /// InitRenderProperty.
        /// </summary>
        private void InitRenderProperty1()
        {
            vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderType = typeof(opengllist);
            vDraw.ActiveDocument.ActiveLayOut.RenderMode = vdRender.Mode.Custom;

            vDraw.ActiveDocument.GlobalRenderProperties.SpeedupModel = 1;
            vDraw.ActiveDocument.GlobalRenderProperties.SelectionPreview = vdRenderGlobalProperties.SelectionPreviewFlags.enabled;
        }
        /// <summary>
        /// Puts the pen back on its layer colour. Index, alpha and ByBlock set earlier are not
        /// reset, and unknown ids are ignored.
        /// </summary>
        private void RestoreEntityColor(int id)
        {
            vdFigure vdf = vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(id);
            if (vdf != null)
            {
                vdf.PenColor.ByLayer = true;
                vdf.Invalidate();
                vdf.Update();
            }
        }

        /// <summary>
        /// After the palette index is set, FromRGB is fed the pen's own Red, Green and Blue. This
        /// turns the indexed colour into an explicit RGB colour of the same value before alpha is
        /// applied. alpha is cast to byte, so it is meant to be 0–255.
        /// </summary>
        private void SetEntityColor(int entityID, int colorIndex, int alpha)
        {
            vdFigure vdf = vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(entityID);
            if (vdf != null)
            {
                vdf.PenColor.ByBlock = true;
                vdf.PenColor.ColorIndex = (short)colorIndex;
                vdf.PenColor.FromRGB(vdf.PenColor.Red, vdf.PenColor.Green, vdf.PenColor.Blue);
                vdf.PenColor.AlphaBlending = (byte)alpha;
                vdf.Invalidate();
                vdf.Update();
            }
        }

        /// <summary>
        /// Changes only the transparency and keeps the current colour.
        /// </summary>
        private void SetEntityAlpha(int entityID, int alpha)
        {
            vdFigure vdf = vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(entityID);
            if (vdf != null)
            {
                vdf.PenColor.ByBlock = true;
                vdf.PenColor.AlphaBlending = (byte)alpha;
                vdf.Invalidate();
                vdf.Update();
            }
        }
        /// <summary>
        /// Focuses the drawing control first so it gets the pick and rotation input. Any exception
        /// is swallowed.
        /// </summary>
        private void RotateWithPoint()
        {
            try
            {
                this.vDraw.Focus();
                this.RotateWithFixedPoint(vdRenderGlobalProperties.DynamicRotFlags.byPoint);
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Only the three pivot-based rotation modes are accepted; any other returns at once. If
        /// the pivot pick fails, the interactive rotation still runs with the mode and pivot that
        /// were already set. For byCenterSphere a marker sphere is shown during the rotation and
        /// removed afterwards.
        /// </summary>
        private void RotateWithFixedPoint(vdRenderGlobalProperties.DynamicRotFlags dynamicRotFlags)
        {
            if (dynamicRotFlags != vdRenderGlobalProperties.DynamicRotFlags.byPoint &&
                dynamicRotFlags != vdRenderGlobalProperties.DynamicRotFlags.byCenterSphere &&
                dynamicRotFlags != vdRenderGlobalProperties.DynamicRotFlags.byPointAndZAxis)
                return;
            {
                gPoint pivot = null;
                if (GetPoint(out pivot, true) == StatusCode.Success)
                {
                    vDraw.ActiveDocument.GlobalRenderProperties.DynamicRotFlag = dynamicRotFlags;
                    vDraw.ActiveDocument.ActiveLayOut.ActiveRender.AroundPoint = pivot;
                    if (dynamicRotFlags == vdRenderGlobalProperties.DynamicRotFlags.byCenterSphere)
                        CreateRotateCenterSphereInsert(pivot);
                }
                this.RefreshDrawing(false);
                vDraw.ActiveDocument.ActionUtility.getUserDynamicRotEx(false);
                if (_rotateSphere != null)
                {
                    _rotateSphere.Deleted = true;
                    _rotateSphere.Invalidate();
                    _rotateSphere.Update();
                    _rotateSphere = null;
                }
                this.RefreshDrawing(true);
            }

        }
        /// <summary>
        /// Builds the red, semi-transparent sphere block (radius 200 at the origin) once under a
        /// fixed name and reuses it, along with a single insert. The insert is then scaled so the
        /// sphere keeps about the same size on screen at any zoom.
        /// </summary>
        private void CreateRotateCenterSphereInsert(gPoint ptCenter)
        {
            vdBlock block = vDraw.ActiveDocument.Blocks.FindName("__RotCenterBlk__");
            if (block == null)
            {
                vdPolyface poly = new vdPolyface();
                poly.SetUnRegisterDocument(vDraw.ActiveDocument);
                poly.setDocumentDefaults();
                poly.PenColor.SystemColor = Color.Red;
                poly.PenColor.AlphaBlending = 150;
                poly.CreateSphere(new gPoint(0,0,0),200,10,10);
                poly.SmoothAngle = 45;
                block = vDraw.ActiveDocument.Blocks.Add("__RotCenterBlk__");
                block.Entities.Add(poly);
            }
            if (_rotateSphere == null)
            {
                _rotateSphere = new vdInsert();
                _rotateSphere.SetUnRegisterDocument(vDraw.ActiveDocument);
                _rotateSphere.setDocumentDefaults();
                vDraw.ActiveDocument.ActiveLayOut.Entities.Add(_rotateSphere);
            }
            _rotateSphere.Block = block;
            var render = this.vDraw.ActiveDocument.ActiveRender.ActiveRender as OpenGLRender;
            // Without an OpenGL renderer the insert keeps its block but is not moved or scaled.
            if (render == null) return;

            // The sum of three edges and three face diagonals from the min corner is measured in
            // model units and again in projected pixels; their ratio is model units per pixel.
            // Example: at 2 units per pixel the scale is 0.03×2 = 0.06, so the radius becomes
            // 200×0.06 = 12 units, about 6 pixels, whatever the zoom.
            var pmin = _rotateSphere.BoundingBox.Min;
            var b = new gPoint(pmin.x, pmin.y, _rotateSphere.BoundingBox.Max.z);
            var c = new gPoint(pmin.x, _rotateSphere.BoundingBox.Max.y, pmin.z);
            var d = new gPoint(_rotateSphere.BoundingBox.Max.x, pmin.y, pmin.z);
            //模型坐标中，bounding取得的立方体的棱长和
            double box = pmin.Distance3D(b) + pmin.Distance3D(c) + pmin.Distance3D(d)
                + b.Distance3D(c) + c.Distance3D(d) + d.Distance3D(b);

            var pminPixel = render.GL.GetProjection2Pixel3D(pmin);
            var bPixel = render.GL.GetProjection2Pixel3D(b);
            var cPixel = render.GL.GetProjection2Pixel3D(c);
            var dPixel = render.GL.GetProjection2Pixel3D(d);

            //像素坐标中，bounding取得的立方体的棱长和
            double boxPixel = pminPixel.Distance3D(bPixel) + pminPixel.Distance3D(cPixel) + pminPixel.Distance3D(dPixel)
                + bPixel.Distance3D(cPixel) + cPixel.Distance3D(dPixel) + dPixel.Distance3D(bPixel);

            //计算pixel像素长度转换为模型长度的比例
            double shadowZoomScaleRatio = 0.03 * box / boxPixel;
            _rotateSphere.InsertionPoint = ptCenter;
            _rotateSphere.Xscale = shadowZoomScaleRatio;
            _rotateSphere.Yscale = shadowZoomScaleRatio;
            _rotateSphere.Zscale = shadowZoomScaleRatio;
            _rotateSphere.Update();
            _rotateSphere.Invalidate();
        }
    }
}
