/*
 * Manages the drawing host's toolbar buttons, file opening, entity queries and edits, on-screen
 * marks, visibility, colours and saved viewports. Custom buttons are tied to their actions through
 * two maps: _dictCustomButton maps a button to a message number, and _dictMessageMap maps that
 * number to the action. RegHandler uses the same message numbers for actions that have no button.
 * OpenFile and OpenOneFile both call ResetDrawing first. They then use IsDwgFile to either open a
 * CAD drawing directly with 2D display settings, or pass a 3D model to AddFileToCurrent or
 * AddOneFileToCurrent. Those methods use the file id as a layer name, so loading the same id again
 * only shows its entities. Marks are text entities placed on the billboard layer, and that layer
 * is how RemoveAllMarkText finds them again.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using VectorDraw.Geometry;
using DevComponents.DotNetBar;
using VectorDraw.Professional.Constants;

using DevComponents.AdvTree;
namespace SelbeNo.VDraw
{
    /// <summary>
    /// 公用控件操作
    /// </summary>
    public partial class VDrawCommonControl : UserControl
    {
        /// <summary>
        /// 添加自定义按钮
        /// </summary>
        /// <param name="text">按钮上显示的文本(最好为两个字,4个字符相当于两个汉字)</param>
        /// <param name="index">要添加到第几个按钮之前,默认值为添加到最后</param>
        /// <param name="action">点击该按钮后要执行的动作,在动作中可以使用当前激活的绘画控件提供的方法与属性</param>
        public ButtonItem RegButton2D(string text, string symbol, int index, Action action)
        {
            // Both checks run before anything is changed, so a rejected call leaves the toolbar
            // and both maps as they were.
            if (string.IsNullOrEmpty(symbol))
                throw new Exception("按钮Symbol不可为空");
            if (action == null)
                throw new ArgumentNullException("action");

            // Button text works as the key: an existing button with the same caption is
            // unregistered first. If that button was never registered through this method,
            // UnregButton2D leaves it in place and the new one is added beside it.
            var control = bar1.Items.OfType<ButtonItem>().FirstOrDefault(b => b.Text == text);
            if (control != null)
                UnregButton2D(text);

            // The style is read from _toolbarButtonTextVisible at creation time. With the flag on,
            // the caption is shown next to the symbol.
            var btn = new ButtonItem
            {
                ButtonStyle = _toolbarButtonTextVisible ? eButtonStyle.ImageAndText : eButtonStyle.Default,
                SymbolSize = 14,
                SymbolColor = System.Drawing.Color.White,
                ForeColor = System.Drawing.Color.White,
                Text = text,
                Symbol = symbol
            };
            // Clicks are resolved through a chain: the button maps to a message number in
            // _dictCustomButton, and that number maps to the action in _dictMessageMap.
            btn.Click += CustomButton_Click;
            btn.Tooltip = text;

            // Dictionary.Add throws on a duplicate key, so the number returned by FindNextMsgIndex
            // must not already be in _dictMessageMap.
            var msg = FindNextMsgIndex();
            _dictMessageMap.Add(msg, action);

            // A negative index appends the button at the end. Zero or above inserts it before the
            // item at that position.
            if (index >= 0)
                bar1.Items.Insert(index, btn);
            else
                bar1.Items.Add(btn);
            // The button is recorded only after it is on the bar. UnregButton2D and UnregButton
            // remove entries from both maps together, which keeps them in step.
            _dictCustomButton.Add(btn, msg);

            bar1.RecalcLayout();
            return btn;
        }

        /// <summary>
        /// 清除指定自定义按钮
        /// </summary>
        /// <param name="text">按钮标题文本</param>
        public void UnregButton2D(string text)
        {
            var control = bar1.Items.OfType<ButtonItem>().FirstOrDefault(b => b.Text == text);
            if (control != null)
            {
                // Only buttons registered through this class are removed. A built-in bar item that
                // happens to have the same caption is left alone.
                if (_dictCustomButton.ContainsKey(control))
                {
                    var msg = _dictCustomButton[control];
                    _dictCustomButton.Remove(control);
                    bar1.Items.Remove(control);
                    // Removing the message entry makes the action unreachable. Without this,
                    // _dictMessageMap would keep the delegate alive.
                    _dictMessageMap.Remove(msg);
                }
            }
            // The layout is recalculated even when no button matched.
            bar1.RecalcLayout();
        }
        /// <summary>
        /// 清除指定自定义按钮
        /// </summary>
        /// <param name="text">按钮标题文本</param>
        public void UnregButton(string text)
        {
            // Same steps as UnregButton2D, but the button is searched for on toolBar instead of
            // bar1.
            var control = toolBar.Items.OfType<ButtonItem>().FirstOrDefault(b => b.Text == text);
            if (control != null)
            {
                if (_dictCustomButton.ContainsKey(control))
                {
                    var msg = _dictCustomButton[control];
                    _dictCustomButton.Remove(control);
                    toolBar.Items.Remove(control);
                    _dictMessageMap.Remove(msg);
                }
            }
            toolBar.RecalcLayout();
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        /// <param name="action">点击该按钮后要执行的动作</param>
        /// <returns></returns>
        public int RegHandler(Action action)
        {
            // The action gets a message number but no button. The caller must keep the returned
            // number, because it is the only key to this entry.
            var msg = FindNextMsgIndex();
            _dictMessageMap.Add(msg, action);
            return msg;
        }

        /// <summary>
        /// Empties the current drawing, or creates one if none exists, then restores document
        /// defaults and clears every cache tied to the old entities.
        /// </summary>
        public void ResetDrawing()
        {
            if (vDraw.ActiveDocument != null)
            {
                vDraw.ActiveDocument.ClearAll();
                vDraw.ActiveDocument.EnsureDefaults();
            }
            else
            {
                // When there is no document, one is created. This guarantees ActiveDocument is
                // non-null for every line that follows.
                vDraw.EnsureDocument();
                vDraw.ActiveDocument.EnsureDefaults();
            }

            // Entities of the active layout are removed explicitly on top of ClearAll.
            vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveAll();

            if (_treeModel != null)
                _treeModel.Nodes.Clear();

            // Gray is the edge colour for a fresh drawing. SetView later switches it to DarkGray
            // when a 3D model is shown.
            vDraw.ActiveDocument.EdgeColor = Color.Gray;

            // Cached entity ids, model-tree records, dimension entities and the measuring rectangle
            // all belong to the cleared drawing, so they are dropped here. Keeping them would leave
            // ids pointing at entities that no longer exist.
            _dictPropertyEntityID.Clear();
            _listCategoryFamilyInfo.Clear();

            _dimEntities.Clear();
            _rectLine = null;
            // Render properties are initialised last, so they apply to the emptied document.
            InitRenderProperty();
        }
        /// <summary>
        /// 设置当前渲染模式
        /// </summary>
        /// <param name="mode"></param>
        public void SetCurrentRenderMode(VectorDraw.Render.vdRender.Mode mode)
        {
            // Does nothing when no document is open.
            if (vDraw.ActiveDocument != null)
                vDraw.ActiveDocument.RenderMode = mode;
        }

        /// <summary>
        /// 判断是否是CAD格式的模型文件
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool IsDwgFile(string filename)
        {
            // The decision uses the extension alone, compared case-insensitively. Only .bim, .vdcl
            // and .skp count as 3D models; every other name counts as CAD. For example,
            // "Plant.SKP" gives false, while "a.dwg" and "notes.txt" both give true. A null name
            // throws.
            var is3DModel = filename.EndsWith(".bim", StringComparison.OrdinalIgnoreCase) ||
                   filename.EndsWith(".vdcl", StringComparison.OrdinalIgnoreCase) ||
                   filename.EndsWith(".skp", StringComparison.OrdinalIgnoreCase);
            return !is3DModel;
        }

        /// <summary>
        /// 打开默认大小的三维模型文件(之前的数据都会被清空)
        /// </summary>
        /// <param name="filePathName">三维模型文件路径</param>
        /// <param name="force2D">是否强制以2.5D的方式打开</param>
        /// <returns></returns>
        public bool OpenFile(string filePathName, bool force2D = false)
        {
            // Everything loaded before is discarded before the new file is read.
            ResetDrawing();
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            var is2DModel = IsDwgFile(filePathName);

            var ret = true;
            // force2D sends even a .bim, .vdcl or .skp file through the direct Open path.
            if (is2DModel || force2D)
            {
                // Only this branch can return false. The 3D branch always returns true unless it
                // throws.
                ret = vDraw.ActiveDocument.Open(filePathName);
                // for 2D model

                vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.One;
                vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderType = typeof(VectorDraw.Render.opengllist);
                vDraw.ActiveDocument.CommandAction.View3D("WIRE2D");
                vDraw.ActiveDocument.ActiveLayOut = vDraw.ActiveDocument.Model;
                vDraw.ActiveDocument.MouseWheelZoomScale = 1.5;
                // Fonts are looked up in a "fonts" folder under the application's startup path.
                vDraw.ActiveDocument.SupportPath = Application.StartupPath + "//fonts";

                PostProcessEntity(vDraw.ActiveDocument);
                vDraw.ActiveDocument.GlobalRenderProperties.TimerBreakForDraw = 40;
                // This value is set on the type rather than on this document, so it is not kept
                // per document.
                vdRenderGlobalProperties.MinTextHeight = 0.08;
                // set view point
                vDraw.ActiveDocument.CommandAction.View3D("vtop");
                // The curve resolution of 12 is written at four levels: geometry globals, document
                // render globals, the active render and the active layout. Keep all four equal
                // when changing it.
                VectorDraw.Geometry.Globals.CurveResolution = 12;
                vDraw.ActiveDocument.GlobalRenderProperties.CurveResolution = 12;
                vDraw.ActiveDocument.ActiveRender.GlobalProperties.CurveResolution = 12;
                vDraw.ActiveDocument.ActiveLayOut.CurveResolution = 12;
                vDraw.ActiveDocument.GridMode = false;
                vDraw.ActiveDocument.OrthoMode = false;

                // Every layer is locked after loading. Invalidate and Update make the change reach
                // the display.
                foreach (vdLayer layer in vDraw.ActiveDocument.Layers)
                {
                    layer.Lock = true;
                    layer.Invalidate();
                    layer.Update();
                }

                // The layout menu is built after the drawing and its layouts are loaded.
                InitLayoutMenu();
            }
            else
            {
                //for 3D mode
                vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.GroupPreferred;
                // The file name without its folder becomes the id, and therefore the layer name,
                // for the model.
                AddFileToCurrent(filePathName, Path.GetFileName(filePathName));
                PostProcessEntity(vDraw.ActiveDocument);
            }
            return ret;
        }

        /// <summary>
        /// 打开默认大小的三维模型文件(之前的数据都会被清空)
        /// </summary>
        /// <param name="filePathName">三维模型文件路径</param>
        /// <param name="force2D">是否强制以2.5D的方式打开</param>
        /// <returns></returns>
        public bool OpenOneFile(string filePathName, bool force2D = false)
        {
            // Differs from OpenFile in three ways. In 2D it collapses the side panel and zooms to
            // fit. In 3D it loads through AddOneFileToCurrent under a drawing lock, then purges,
            // sorts and applies SetView.
            ResetDrawing();
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;
            var is2DModel = IsDwgFile(filePathName);

            var ret = true;
            if (is2DModel || force2D)
            {
                // The side panel stays hidden for 2D drawings. SetView shows it again on the 3D
                // path.
                splitContainerView.Panel2Collapsed = true;

                ret = vDraw.ActiveDocument.Open(filePathName);
                // for 2D model

                vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.One;
                vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderType = typeof(VectorDraw.Render.opengllist);
                vDraw.ActiveDocument.CommandAction.View3D("WIRE2D");
                vDraw.ActiveDocument.ActiveLayOut = vDraw.ActiveDocument.Model;
                vDraw.ActiveDocument.MouseWheelZoomScale = 1.5;
                vDraw.ActiveDocument.SupportPath = Application.StartupPath + "//fonts";

                PostProcessEntity(vDraw.ActiveDocument);
                vDraw.ActiveDocument.GlobalRenderProperties.TimerBreakForDraw = 40;
                vdRenderGlobalProperties.MinTextHeight = 0.08;
                // set view point
                vDraw.ActiveDocument.CommandAction.View3D("vtop");
                VectorDraw.Geometry.Globals.CurveResolution = 12;
                vDraw.ActiveDocument.GlobalRenderProperties.CurveResolution = 12;
                vDraw.ActiveDocument.ActiveRender.GlobalProperties.CurveResolution = 12;
                vDraw.ActiveDocument.ActiveLayOut.CurveResolution = 12;
                vDraw.ActiveDocument.GridMode = false;
                vDraw.ActiveDocument.OrthoMode = false;

                foreach (vdLayer layer in vDraw.ActiveDocument.Layers)
                {
                    layer.Lock = true;
                    layer.Invalidate();
                    layer.Update();
                }

                InitLayoutMenu();

                // The view is first fitted to the drawing's extents, then a zoom factor of 0.8 is
                // applied to the fitted view.
                vDraw.ActiveDocument.ZoomExtents();
                vDraw.ActiveDocument.ZoomScale(0.8);
            }
            else
            {
                // Drawing is locked while the model loads and is post-processed. UnLockvDraw runs
                // in the finally block, so the view is not left frozen when loading throws.
                LockvDraw();
                try
                {
                    //for 3D mode
                    vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.GroupPreferred;
                    AddOneFileToCurrent(filePathName, Path.GetFileName(filePathName));
                    // Post-processing runs before Purge and Sort, so both of those act on the
                    // final entity set.
                    PostProcessEntity(vDraw.ActiveDocument);
                    vDraw.ActiveDocument.Purge();
                    vDraw.ActiveDocument.ActiveLayOut.Entities.Sort();
                    // A forced collection reclaims memory left over from loading the model.
                    GC.Collect();
                    SetView();
                }
                finally
                {
                    UnLockvDraw();
                }
            }
            return ret;
        }

        /// <summary>
        /// 获取当前布局名称
        /// </summary>
        private string LayoutName
        {
            // Used as the key in ScaleAndTxtHeights, so each layout keeps its own scale.
            get
            {
                return vDraw.ActiveDocument.ActiveLayOut.Name;
            }
        }


        /// <summary>
        /// 将一个实体比例调整为指定大小(毫米)
        /// </summary>
        private void AdjustScale()
        {
            // Asks for two points and measures the distance between them. The value goes into
            // frmAdjust, and a confirmed scale is stored for the current layout. Object snap is
            // switched off again on every exit path.
            try
            {
                vDraw.Focus();
                // Snapping is turned on before picking, so the measured points land on geometry.
                SetOsnap();

                gPoint start;
                gPoint end;
                if (this.GetMeasureDistTwoPoints(out start, out end))
                {
                    var dst = 0.0;
                    // For 3D-opened drawings, the 3D distance is divided by the scale at the start
                    // point and rounded to a whole number. For example, 2500 / 2.5 gives 1000. Any
                    // result below 0.5 rounds to 0 and is rejected.
                    if (Is3DOpenDwg)
                    {
                        var scale = GetScaleBygPoint(start);
                        dst = Math.Round(start.Distance3D(end) / scale, 0);
                        if (dst < 0.001)
                        {
                            System.Windows.Forms.MessageBox.Show("必须选择一个非0的长度！");
                            vDraw.ActiveDocument.osnapMode = OsnapMode.None;
                            return;
                        }
                    }
                    else
                    {
                        // In 2D the distance is not rounded, so only lengths under 0.001 are
                        // rejected.
                        dst = start.Distance2D(end);
                        if (dst < 0.001)
                        {
                            System.Windows.Forms.MessageBox.Show("必须选择一个非0的长度！");
                            vDraw.ActiveDocument.osnapMode = OsnapMode.None;
                            return;
                        }
                    }

                    var dlg = new frmAdjust();
                    dlg.SetMeasureValue(dst);
                    //设置默认显示屏幕坐标 
                    dlg.Left = _mousePosition.X;
                    dlg.Top = _mousePosition.Y;
                    var ret = dlg.ShowDialog(this);
                    dlg.Dispose();
                    // Only a Yes result changes the stored scale. Any other result leaves it as it
                    // was.
                    if (ret == System.Windows.Forms.DialogResult.Yes)
                    {
                        // A missing entry is created first. The entry is then read, changed and
                        // stored again; if sScaleAndTxtheight is a struct, the change only
                        // persists because the copy is written back.
                        if (!ScaleAndTxtHeights.ContainsKey(LayoutName))
                        {
                            var cm = new sScaleAndTxtheight();
                            cm.Scale = dlg.Scale;
                            ScaleAndTxtHeights.Add(LayoutName, cm);
                        }
                        var entry = ScaleAndTxtHeights[LayoutName];
                        entry.Scale = dlg.Scale;
                        ScaleAndTxtHeights[LayoutName] = entry;
                    }
                }

                // Snap is reset after both a completed measurement and a cancelled one.
                vDraw.ActiveDocument.osnapMode = OsnapMode.None;
            }
            catch (Exception ee)
            {
                // Errors are shown to the user rather than rethrown, and snap is still reset.
                vDraw.ActiveDocument.osnapMode = OsnapMode.None;
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// 设置视图选项，主要是背景颜色什么的
        /// </summary>
        private void SetView()
        {
            // With no colour chosen, a default blue is stored in the picker, so later calls reuse
            // it.
            if (colorPicker.SelectedColor == Color.Empty)
            {
                colorPicker.SelectedColor = Color.FromArgb(92, 131, 180);
            }

            // Setting the background and the gradient to the same colour gives a flat background.
            vDraw.ActiveDocument.Model.BkColorEx = colorPicker.SelectedColor;
            vDraw.ActiveDocument.Model.BkGradientColor = colorPicker.SelectedColor;

            VectorDraw.Geometry.Globals.EdgesLen = 50;
            vDraw.ActiveDocument.EdgeColor = Color.DarkGray;
            // Reopens the side panel that the 2D path collapses.
            splitContainerView.Panel2Collapsed = false;
            RefreshDrawing(true);
        }


        /// <summary>
        /// 把一个模型文件(包括二维的和三维的)添加到当前模型文件中
        /// </summary>
        /// <param name="isViewSE">视口是否跟随SolidEditing的速度， 在下载时需要将此值设置为true</param>
        /// <param name="filePathName">文件名称</param>
        /// <param name="id">文件在不同文档中的命名空间,可以理解为ID </param>
        /// <param name="isCadModel">是否CAD格式的模型文件</param>
        public void AddFileToCurrent(String filePathName, String id, Boolean isViewSE = true, Boolean isCadModel = false)
        {
            // In2DMode follows isCadModel. AddOneFileToCurrent does not set it.
            In2DMode = isCadModel;

            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;

            // CAD files use vdRender with WIRE2D and single-entity picking. 3D models use
            // opengllist, the stored _renderMode and group picking.
            if (isCadModel)
            {
                vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderType = typeof(VectorDraw.Render.vdRender);
                vDraw.ActiveDocument.CommandAction.View3D("WIRE2D");
                vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.One;
            }
            else
            {
                vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderType = typeof(VectorDraw.Render.opengllist);
                vDraw.ActiveDocument.ActiveLayOut.RenderMode = this._renderMode;
                vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.GroupPreferred;
            }

            // The id doubles as the layer name. The file is loaded only when no layer has that
            // name; otherwise its entities are made visible again. For example, adding "a.bim"
            // twice reads the file once, and the second call only shows it.
            if (vDraw.ActiveDocument.Layers.FindName(id) == null)
                BindBlkToCurrent(filePathName, id, isCadModel);
            else
                SetLayerEntityVisible(id, true);
            if (!isCadModel)
            {
                // In 3D models the "GRID__" layer is switched off and locked, if it exists.
                var gridLayer = vDraw.ActiveDocument.Layers.FindName("GRID__");
                if (gridLayer != null)
                {
                    gridLayer.On = false;
                    gridLayer.Lock = true;
                    gridLayer.Invalidate();
                    gridLayer.Update();
                }
            }
            // The model tree is rebuilt for the id on both the load path and the re-show path.
            BuildModelTree(id);
            // Only a 3D model with isViewSE set gets the "vise" view; every other case gets
            // "vtop".
            if (isViewSE && !isCadModel)
                vDraw.ActiveDocument.CommandAction.View3D("vise");
            else
                vDraw.ActiveDocument.CommandAction.View3D("vtop");
            InitLayoutMenu();
            // The UCS is reset to world. AddOneFileToCurrent skips this step.
            vDraw.ActiveDocument.CommandAction.UCSWorld();
        }

        /// <summary>
        /// 把一个模型文件(包括二维的和三维的)添加到当前模型文件中
        /// </summary>
        /// <param name="isViewSE">视口是否跟随SolidEditing的速度， 在下载时需要将此值设置为true</param>
        /// <param name="filePathName">文件名称</param>
        /// <param name="id">文件在不同文档中的命名空间,可以理解为ID </param>
        /// <param name="isCadModel">是否CAD格式的模型文件</param>
        public void AddOneFileToCurrent(String filePathName, String id, Boolean isViewSE = true, Boolean isCadModel = false)
        {
            // Same flow as AddFileToCurrent, except the file is loaded through
            // OpenOneFileToCurrent and In2DMode and the UCS are left untouched.
            vDraw.ActiveDocument.GlobalRenderProperties.ShowProgressByForce = true;

            if (isCadModel)
            {
                vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderType = typeof(VectorDraw.Render.vdRender);
                vDraw.ActiveDocument.CommandAction.View3D("WIRE2D");
                vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.One;
            }
            else
            {
                vDraw.ActiveDocument.GlobalRenderProperties.CustomRenderType = typeof(VectorDraw.Render.opengllist);
                vDraw.ActiveDocument.ActiveLayOut.RenderMode = this._renderMode;
                vDraw.ActiveDocument.EntitySelectMode = PickEntityMode.GroupPreferred;
            }

            if (vDraw.ActiveDocument.Layers.FindName(id) == null)
                OpenOneFileToCurrent(filePathName, id, isCadModel);
            else
                SetLayerEntityVisible(id, true);
            if (!isCadModel)
            {
                var gridLayer = vDraw.ActiveDocument.Layers.FindName("GRID__");
                if (gridLayer != null)
                {
                    gridLayer.On = false;
                    gridLayer.Lock = true;
                    gridLayer.Invalidate();
                    gridLayer.Update();
                }
            }
            BuildModelTree(id);
            if (isViewSE && !isCadModel)
                vDraw.ActiveDocument.CommandAction.View3D("vise");
            else
                vDraw.ActiveDocument.CommandAction.View3D("vtop");
            InitLayoutMenu();
        }

        /// <summary>
        /// 获取当前文档所有实体的属性值
        /// </summary>
        /// <returns>属性集合</returns>
        public List<FigureInfo> GetAllEntity()
        {
            // Hidden entities are included here, unlike in GetSelectedEntity. Entities for which
            // GetFigureInfo returns null are skipped.
            var result = new List<FigureInfo>();
            foreach (vdFigure entity in this.vDraw.ActiveDocument.ActiveLayOut.Entities)
            {
                var figureInfo = GetFigureInfo(entity);
                if (figureInfo != null)
                    result.Add(figureInfo);
            }
            return result;
        }

        /// <summary>
        /// 获取实体图元的额外属性
        /// </summary>
        /// <param name="entityID"></param>
        /// <returns></returns>
        public Dictionary<string, List<vdXProperty>> GetEntityProperty(int entityID)
        {
            // Searches only the active layout. Returns null when the id is not found.
            var vdf = this.vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(entityID);
            if (vdf == null)
                return null;
            return GetEntityProperty(vdf);
        }

        /// <summary>
        /// When Props is non-empty, GetXProperties() is used instead of the XProperties field.
        /// GetEntityProperty repeats the same rule inline.
        /// </summary>
        private vdXProperties GetXProperties(vdFigure vdf)
        {
            var xp = vdf.XProperties;
            if (vdf.Props != "")
            {
                xp = vdf.GetXProperties();
            }
            return xp;
        }

        /// <summary>
        /// 获取实体图元的额外属性
        /// </summary>
        /// <param name="vdf"></param>
        /// <returns></returns>
        public Dictionary<string, List<vdXProperty>> GetEntityProperty(vdFigure vdf)
        {
            if (vdf == null)
                return null;

            // An entry whose value is "--------" starts a group named after it, and the following
            // entries join that group until the next marker. For example, [Base:"--------", W:10,
            // H:5, Extra:"--------", C:1] gives {Base:[W,H], Extra:[C]}. Entries before the first
            // marker are dropped, and a repeated group name starts that group's list over.
            var result = new Dictionary<string, List<vdXProperty>>();
            var curkey = string.Empty;
            var xp = vdf.XProperties;
            if (vdf.Props != "")
            {
                xp = vdf.GetXProperties();
            }
            foreach (vdXProperty prop in xp)
            {
                if (prop.PropValue.ToString() == "--------")
                {
                    curkey = prop.Name;
                    result[curkey] = new List<vdXProperty>();
                }
                else
                {
                    if (result.ContainsKey(curkey))
                        result[curkey].Add(prop);
                }
            }
            return result;
        }

        /// <summary>
        /// 添加一个三角形, 箭头老是遮挡不住
        /// </summary>
        /// <param name="ptPosition"></param>
        /// <param name="color"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public int AddDotMark(gPoint ptPosition, System.Drawing.Color color, int size = 10)
        {
            // The triangle is drawn as a text string, using the same path as any other mark.
            return AddMarkText(ptPosition, CommonDefine.TRIANGLE_STRING, color, size);
        }

        /// <summary>
        /// 添加一个任意的字符
        /// </summary>
        /// <param name="ptPosition"></param>
        /// <param name="text"></param>
        /// <param name="color"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public int AddMarkText(gPoint ptPosition, string text, System.Drawing.Color color, int size = 10)
        {
            var textEntity = new vdText(vDraw.ActiveDocument);
            textEntity.PenColor.FromSystemColor(color);
            textEntity.InsertionPoint = ptPosition;
            textEntity.TextString = text;
            // The text always faces the viewer, with its size set by AlignToViewSize. FrontAll
            // draws it in front of other geometry.
            textEntity.AlignToView = true;
            textEntity.AlignToViewSize = size;
            textEntity.FrontAll = true;

            textEntity.Style = vDraw.ActiveDocument.TextStyles.FindName("Standard"); //set Style
            vDraw.ActiveDocument.ActiveLayOut.Entities.Add(textEntity);
            // Moving the text to the billboard layer is what lets RemoveAllMarkText find it later.
            SetEntityLayer(textEntity, CommonDefine.BILL_BOARD_LAYER_NAME, false);
            textEntity.Invalidate();
            textEntity.Update();
            // The returned id is what SetMarkPosition and DeleteEntity take.
            return textEntity.Id;
        }

        /// <summary>
        /// 设置标记点位置
        /// </summary>
        /// <param name="markID"></param>
        public void SetMarkPosition(int markID, gPoint ptPosition)
        {
            // Ids that are missing or that are not text entities are ignored without error.
            var textEntity = vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(markID) as vdText;
            if (textEntity != null)
            {
                textEntity.InsertionPoint = ptPosition;
                textEntity.Invalidate();
                textEntity.Update();
            }
        }

        /// <summary>
        /// 移除所有三角形标记
        /// </summary>
        public void RemoveAllMarkText()
        {
            // ToList takes a snapshot before removal starts, so the entity collection is not
            // changed while it is being enumerated. Every text on the billboard layer is removed,
            // not only triangles.
            List<vdFigure> entities = vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>().
                Where(vdf => vdf is vdText && vdf.Layer.Name == CommonDefine.BILL_BOARD_LAYER_NAME).ToList();
            entities.ForEach((m) =>
            {
                m.Deleted = true;
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(m);
                m.Invalidate();
                m.Update();
            });
        }

        /// <summary>
        /// 获取当前文档所有被选中的实体
        /// </summary>
        /// <returns>属性集合</returns>
        public List<FigureInfo> GetSelectedEntity()
        {
            var result = new List<FigureInfo>();
            // Uses the current grip selection. Entities hidden through FastVisible, and those with
            // no FigureInfo, are left out.
            vdSelection selection = vDraw.ActiveDocument.GetGripSelection();
            foreach (vdFigure entity in selection)
            {
                if (!entity.FastVisible)
                    continue;

                var figureInfo = GetFigureInfo(entity);
                if (figureInfo == null)
                    continue;
                result.Add(figureInfo);
            }
            return result;
        }

        /// <summary>
        /// 获取当前文档所有被选中的实体
        /// </summary>
        /// <returns>属性集合</returns>
        public List<vdFigure> GetSelectedFigure()
        {
            var result = new List<vdFigure>();
            vdSelection selection = vDraw.ActiveDocument.GetGripSelection();
            foreach (vdFigure entity in selection)
            {
                if (!entity.FastVisible)
                    continue;
                result.Add(entity);
            }
            return result;
        }

        /// <summary>
        /// 获取图层上的所有实体
        /// </summary>
        /// <param name="layerName"></param>
        /// <returns></returns>
        public List<vdFigure> GetAllFiguresInLayer(string layerName)
        {
            // Layer names are compared case-insensitively here. SetLayerEntityVisible compares
            // them exactly.
            return vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>().
                Where(vdf => vdf.Layer.Name.ToUpper() == layerName.ToUpper()).ToList();
        }

        /// <summary>
        /// 删除文档中指定的实体
        /// </summary>
        /// <param name="id"></param>
        public void DeleteEntity(int id)
        {
            vdFigure figureTodelete = vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(id);
            if (figureTodelete != null)
            {
                // The entity is removed from the active layout, flagged as deleted, and then
                // refreshed on screen.
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(figureTodelete);
                figureTodelete.Deleted = true;
                figureTodelete.Invalidate();
                figureTodelete.Update();
            }
        }

        /// <summary>
        /// 删除文档中指定的实体
        /// </summary>
        /// <param name="vdf"></param>
        public void DeleteEntity(vdFigure vdf)
        {
            if (vdf != null)
            {
                vDraw.ActiveDocument.ActiveLayOut.Entities.RemoveItem(vdf);
                vdf.Deleted = true;
                vdf.Invalidate();
                vdf.Update();
            }
        }


        /// <summary>
        /// 移动实体图元
        /// </summary>
        /// <param name="vdf">实体</param>
        /// <param name="ptFrom">从哪个点开始</param>
        /// <param name="ptTo">移动到哪个点</param>
        public void MoveFigure(vdFigure vdf, gPoint ptFrom, gPoint ptTo)
        {
            // The offset is the destination minus the start. For example, moving from (1,2,0) to
            // (4,6,0) moves by (3,4,0).
            MoveFigure(vdf, ptTo - ptFrom);
        }
        /// <summary>
        /// 移动实体图元
        /// </summary>
        /// <param name="vdf">实体</param>
        /// <param name="offset"></param>
        public void MoveFigure(vdFigure vdf, gPoint offset)
        {
            // A pure translation matrix is applied to the entity in place.
            var mat = new Matrix();
            mat.TranslateMatrix(offset);
            vdf.Transformby(mat);

            vdf.Invalidate();
            vdf.Update();
        }


        /// <summary>
        /// 设置图元显示或者不显示
        /// </summary>
        /// <param name="key">图元的键</param>
        /// <param name="visible">是否可见</param>
        public void SetEntityVisible(string key, bool visible)
        {
            // The key is turned into an entity id through _dictPropertyEntityID, which
            // ResetDrawing clears. An unknown key does nothing.
            var id = -1;
            var find = _dictPropertyEntityID.TryGetValue(key, out id);
            if (find)
                SetEntityVisible(id, visible);
        }

        /// <summary>
        /// 设置图元显示或者不显示
        /// </summary>
        /// <param name="entityID">图元的ID</param>
        /// <param name="visible">是否可见</param>
        public void SetEntityVisible(int entityID, bool visible)
        {
            // Only the FastVisible flag changes. RefreshDrawing calls UpdateFastVisible, which
            // makes the change show.
            var vdf = vDraw.ActiveDocument.ActiveLayOut.Entities.FindFromId(entityID);
            if (vdf != null)
                vdf.FastVisible = visible;
        }

        /// <summary>
        /// Covers every entity of the active layout, whatever its layer.
        /// </summary>
        public void SetAllEntityVisible(bool visible)
        {
            foreach (vdFigure entity in this.vDraw.ActiveDocument.ActiveLayOut.Entities)
                entity.FastVisible = visible;
        }

        /// <summary>
        /// 设置某个图层是否可见
        /// </summary>
        /// <param name="layerName">图层名</param>
        /// <param name="visible">是否可见</param>
        public void SetLayerEntityVisible(string layerName, bool visible)
        {
            var entities = vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>().Where(vdf => vdf.Layer.Name == layerName).ToList();
            entities.ForEach(entity => entity.FastVisible = visible);
        }

        /// <summary>
        /// 设置图元的颜色
        /// </summary>
        /// <param name="entity">要设置颜色的实体</param>
        /// <param name="colorIndex">颜色值</param>
        public void SetEntityColor(vdFigure entity, int colorIndex)
        {
            if (entity != null)
            {
                // The index is cast to short without a range check, so in an unchecked context
                // 70000 becomes 4464.
                entity.PenColor.ColorIndex = (short)colorIndex;
                entity.Invalidate();
                entity.Update();
            }
        }

        /// <summary>
        /// 设置图元的颜色
        /// </summary>
        /// <param name="vdi">要设置颜色的图块</param>
        /// <param name="colorIndex">颜色值</param>
        public void SetInsertColor(vdInsert vdi, int colorIndex)
        {
            if (vdi != null)
            {
                #region  设置为随块
                // The block's own entities are switched to ByBlock so that they take the insert's
                // colour. The change is made on the block definition, so it affects every insert
                // that references this block.
                foreach (vdFigure entity in vdi.Block.Entities)
                {
                    entity.PenColor.ByBlock = true;
                    entity.PenColor.ByLayer = false;
                    entity.Update();
                }
                #endregion

                SetEntityColor(vdi, colorIndex);
            }
        }

        /// <summary>
        /// 保存当前视角信息
        /// </summary>
        public ViewPortInfo SaveCurrentViewPortInfo(string viewName = "")
        {
            // The active layout's view is captured in a vdView. The centre is stored as invariant
            // "x,y,z" text, for example "1.5,2,0", so locale decimal commas cannot break parsing.
            // Focal length, lens angle and render mode are stored as fixed values.
            var activeView = new vdView();
            activeView.SetFromLayout(vDraw.ActiveDocument.ActiveLayOut);

            ViewPortInfo viewInfo = new ViewPortInfo()
            {
                AspectRatioX = activeView.AspectRatioX,
                ViewCenter = FormattableString.Invariant($"{activeView.ViewCenter.x},{activeView.ViewCenter.y},{activeView.ViewCenter.z}"),
                ViewFocalLength = 100,
                ViewLensAngle = 100,
                ViewName = viewName,
                ViewPerspectiveMod = activeView.ViewPerspectiveMod == vdRender.VdConstPerspectiveMod.PerspectON,
                ViewRenderMode = "Shade",
                ViewWorldToViewMatrix = Matrix2String(activeView.ViewWorldToViewMatrix),
                ViewSize = activeView.ViewSize,
            };

            return viewInfo;
        }

        public void SetCurrentViewFromViewInfo(ViewPortInfo info)
        {
            // If either the matrix or the centre fails to parse, the method returns with the view
            // unchanged.
            Matrix _ViewWorldToViewMatrix = String2Matrix(info.ViewWorldToViewMatrix);
            if (_ViewWorldToViewMatrix == null)
                return;
            gPoint _ViewCenter = String2gPoint(info.ViewCenter);
            if (_ViewCenter == null)
                return;

            // The lens angle is always 60 and the render mode is always Shade, whatever was saved.
            var selView = new vdView(info.ViewName)
            {
                AspectRatioX = info.AspectRatioX,
                ViewFocalLength = info.ViewFocalLength,
                ViewLensAngle = 60,
                ViewPerspectiveMod = info.ViewPerspectiveMod ? vdRender.VdConstPerspectiveMod.PerspectON : vdRender.VdConstPerspectiveMod.PerspectOFF,
                ViewRenderMode = vdRender.Mode.Shade,
                ViewWorldToViewMatrix = _ViewWorldToViewMatrix,
                ViewCenter = _ViewCenter,
                ViewSize = info.ViewSize
            };
            vDraw.ActiveDocument.ActiveLayOut.SetFromView(selView);
            // Perspective is applied again through SetPerspectiveMode, and then the drawing is
            // redrawn.
            var prosel = selView.ViewPerspectiveMod == vdRender.VdConstPerspectiveMod.PerspectON;
            SetPerspectiveMode(prosel);
            RefreshDrawing(true);
        }

        /// <summary>
        /// 刷新绘图区域
        /// </summary>
        /// <param name="doItNow"></param>
        public void RefreshDrawing(Boolean doItNow)
        {
            // Without a document, both calls are skipped. Visibility is updated before the redraw
            // so that FastVisible changes appear.
            vDraw.ActiveDocument?.UpdateFastVisible();
            vDraw.ActiveDocument?.Redraw(doItNow);
        }

        /// <summary>
        /// 更新视口
        /// </summary>
        public void Bar2ItemCheck()
        {
            // An empty layout name is treated as "Model". Each button on bar2 is checked only when
            // its Tag text equals the active layout name.
            string activeLayoutName = vDraw.ActiveDocument.ActiveLayOut.Name;
            if (string.IsNullOrEmpty(activeLayoutName))
            {
                activeLayoutName = "Model";
            }

            foreach (BaseItem baseItem in bar2.Items)
            {
                if (baseItem is DevComponents.DotNetBar.ButtonItem)
                {
                    ButtonItem button = (ButtonItem)baseItem;
                    if (baseItem.Tag.ToString() != activeLayoutName)
                    {
                        button.Checked = false;
                    }
                    else
                    {
                        button.Checked = true;
                    }
                }
            }
        }
    }
}
