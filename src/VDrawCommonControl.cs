/*
 * Hosts a VectorDraw drawing control with toolbars, a side area for the model tree and property
 * panel, a layer panel and a progress bar. Commands arrive as message numbers, either posted
 * through PostMessageToVDraw or delivered by Windows, and DefWndProc runs the action stored for
 * that number in _dictMessageMap. The constructor fills that map through InitMessageMap, and
 * RegButton extends it at runtime with one fresh number per custom toolbar button. Grip-selection
 * changes light up the selected figures, and any dimension figures that share their _DimPro value.
 * They then pass the last selected figure to the property panel and to AfterFigureSelected
 * subscribers. Panel visibility is derived from the collapse flags of two split containers, and
 * the render mode is kept in step with the shade button.
 */
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.Editors;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Render;
using C1.Win.C1BarCode;
using VectorDraw.Geometry;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using System.Collections.Concurrent;

namespace SelbeNo.VDraw
{
    public partial class VDrawCommonControl : UserControl
    {
        #region 属性

        /// <summary>
        /// 是否显示默认属性窗口
        /// </summary>
        public bool IsShowDefaultWindow { get; set; } = false;

        /// <summary>
        /// 显示实体属性的字典集合
        /// </summary>
        private readonly Dictionary<string, int> _dictPropertyEntityID = new Dictionary<string, int>();

        /// <summary>
        /// 记录实体状态
        /// </summary>
        private Dictionary<int, bool> _dictEntityStatus;

        /// <summary>
        /// Temporary insert that vDraw_ActionEnd removes when a dynamic-rotation action ends; null
        /// when none is pending.
        /// </summary>
        private vdInsert _rotateSphere;

        private Point _mousePosition;

        /// <summary>
        /// 记录类族集合字典
        /// </summary>
        private readonly List<CategoryFamilyEntityInfo> _listCategoryFamilyInfo = new List<CategoryFamilyEntityInfo>();

        /// <summary>
        /// 记录视图类型
        /// </summary>
        /// 

        private vdRender.Mode _renderMode = vdRender.Mode.Shade;

        /// <summary>
        /// 是否使用纯色
        /// </summary>
        public bool IsPureColor { get; set; } = true;


        /// <summary>
        /// Maps message numbers to parameterless actions. InitMessageMap adds the built-in
        /// commands, RegButton adds one entry per custom button, and DefWndProc runs the matching
        /// action instead of default processing.
        /// </summary>
        private readonly Dictionary<int, Action> _dictMessageMap = new Dictionary<int, Action>();

        private Dictionary<string, int> colorEntities = new Dictionary<string, int>();

        private readonly List<vdFigure> _dimEntities = new List<vdFigure>();

        /// <summary>
        /// 记录自定义按钮
        /// </summary>
        private Dictionary<ButtonItem, int> _dictCustomButton = new Dictionary<ButtonItem, int>();

        /// <summary>
        /// 记录背景色
        /// </summary>
        private Color _bgColor = Color.Black;

        /// <summary>
        /// Raised by VDraw_GripSelectionModified with the last figure of a non-null grip selection.
        /// It fires in perspective mode too, and whether or not the property panel is shown.
        /// </summary>
        public event AfterFigureSelectedDelegate AfterFigureSelected;

        /// <summary>
        /// 记录布局菜单按钮
        /// </summary>
        private readonly List<ToolStripMenuItem> _layoutMenuButtons = new List<ToolStripMenuItem>();

        /// <summary>
        /// 记录度量长度
        /// </summary>
        private vdRect _rectLine = null;

        /// <summary>
        /// Starts null and is set to the designer's treeModel at the end of the constructor, so the
        /// TreeModel setter has a tree to unsubscribe from once construction is done.
        /// </summary>
        private AdvTree _treeModel = null;

        /// <summary>
        /// This setter swaps the tree and moves the check event subscription from the tree set
        /// before it, including the one from the designer, to the new one. Setting the property
        /// twice with the same tree subscribes it once. A null value throws.
        /// </summary>
        public IModelTree TreeModel
        {
            set
            {
                _treeModel.AfterCheck -= treeModel_AfterCheck;
                _treeModel = value.GetModelTree();
                _treeModel.AfterCheck += treeModel_AfterCheck;
            }
        }

        public bool ModelPanelVisiable
        {
            get
            {
                // Both visibility getters treat a collapsed Panel2 of splitContainerView as hiding
                // the model and property panels alike, whatever splitContainerWindow's own flags
                // say.
                if (splitContainerView.Panel2Collapsed) return false;
                return !splitContainerWindow.Panel1Collapsed;
            }
            set
            {
                if (value)
                {
                    // Example: the side area is collapsed and window Panel2 was left open from
                    // earlier. Reopening the side area without this step would show the property
                    // panel as well; collapsing Panel2 first keeps it hidden.
                    if (!PropertyPanelVisiable)
                    {
                        splitContainerWindow.Panel2Collapsed = true;
                    }

                    splitContainerView.Panel2Collapsed = false;
                    splitContainerWindow.Panel1Collapsed = false;
                }
                else
                {
                    // When hiding the model panel, the side area stays open only if the property
                    // panel still needs it. Otherwise the whole side area collapses, and window
                    // Panel1 keeps its current flag.
                    if (PropertyPanelVisiable)
                    {
                        splitContainerView.Panel2Collapsed = false;
                        splitContainerWindow.Panel1Collapsed = true;
                    }
                    else
                    {
                        splitContainerView.Panel2Collapsed = true;
                    }
                }
            }
        }

        public bool PropertyPanelVisiable
        {
            get
            {
                if (splitContainerView.Panel2Collapsed) return false;
                return !splitContainerWindow.Panel2Collapsed;
            }
            set
            {
                if (value)
                {
                    // Mirror image of ModelPanelVisiable: a hidden model panel is collapsed first
                    // so that reopening the side area shows only the property panel.
                    if (!ModelPanelVisiable)
                    {
                        splitContainerWindow.Panel1Collapsed = true;
                    }

                    splitContainerView.Panel2Collapsed = false;
                    splitContainerWindow.Panel2Collapsed = false;
                }
                else
                {
                    if (ModelPanelVisiable)
                    {
                        splitContainerView.Panel2Collapsed = false;
                        splitContainerWindow.Panel2Collapsed = true;
                    }
                    else
                    {
                        splitContainerView.Panel2Collapsed = true;
                    }
                }
            }
        }

        public Color BackgroundColor
        {
            // Reads the colour back from the active document's model, not from _bgColor.
            get { return vDraw.ActiveDocument.Model.BkColorEx; }
            set
            {
                // SetBackColor applies the colour, _bgColor keeps the requested value, and the
                // redraw comes last so the new background is painted.
                SetBackColor(value, true);
                _bgColor = value;
                RefreshDrawing(true);
            }
        }


        /// <summary>
        /// 是否显示调试菜单
        /// </summary>
        public bool IsShowDebugMenu
        {
            get { return btnDebug.Visible; }
            set
            {
                btnDebug.Visible = value;
                // Relayout so the toolbar reflows after the debug button appears or disappears.
                toolBar.RecalcLayout();
            }
        }

        public bool ToolBarVisible
        {
            get { return panelBar.Visible; }
            set
            {
                panelBar.Visible = value;
            }
        }

        public GenerateQrCodeFromFigure QrCodeGenerator
        {
            // Holds no value itself; both accessors pass through to ctrlProperty, and the
            // constructor sets it to null.
            get { return ctrlProperty.QrCodeGenerator; }
            set { ctrlProperty.QrCodeGenerator = value; }
        }

        public int FPS
        {
            // Returns the constant 1; no frame timing is measured.
            get { return 1; }
        }

        public bool IsSingleSelectMode
        {
            // Single selection is the inverse of the document's PickAdd flag, so setting true
            // turns PickAdd off.
            get { return !vDraw.ActiveDocument.GlobalRenderProperties.PickAdd; }
            set { vDraw.ActiveDocument.GlobalRenderProperties.PickAdd = !value; }
        }

        /// <summary>
        /// RegButton reads this to choose the image-and-text or the default style for new buttons.
        /// The property setter goes through SetToolbarButtonTextVisible.
        /// </summary>
        private bool _toolbarButtonTextVisible = false;

        public bool ToolbarButtonTextVisible
        {
            get { return _toolbarButtonTextVisible; }
            set { SetToolbarButtonTextVisible(value); }
        }

        public bool IsShowEdgeLine
        {
            get
            {
                // Reports the stored _renderMode, not the document's current RenderMode.
                return _renderMode == vdRender.Mode.ShadeOn;
            }
            set
            {
                _renderMode = value ? vdRender.Mode.ShadeOn : vdRender.Mode.Shade;
                btnShadeMode.Checked = _renderMode == vdRender.Mode.ShadeOn;
                // Without an active document, only the stored mode and the button's check state
                // change. When a document exists, it also gets a gray edge colour, a 0.01 edge pen
                // width and the mode.
                if (vDraw.ActiveDocument != null)
                {
                    vDraw.ActiveDocument.EdgeColor = Color.Gray;
                    vDraw.ActiveDocument.GlobalRenderProperties.EdgePenWidth = 0.01f;
                    vDraw.ActiveDocument.RenderMode = _renderMode;
                }
            }
        }

        #endregion 属性

        #region 事件

        public VDrawCommonControl()
        {
            InitializeComponent();

            ResetDrawing();

            // Turns PickAdd off at start, so the control begins in single-selection mode.
            IsSingleSelectMode = true;

            // Opens the side area with the model panel and leaves window Panel2 as the designer
            // set it.
            splitContainerView.Panel2Collapsed = false;
            splitContainerWindow.Panel1Collapsed = false;

            vDraw.vdMouseMove += VDraw_vdMouseMove;
            vDraw.vdMouseLeave += VDraw_vdMouseLeave;
            vDraw.GripSelectionModified += VDraw_GripSelectionModified;
            vDraw.ActionEnd += vDraw_ActionEnd;
            vDraw.ActiveDocument.EdgeColor = Color.Gray;
            // Globals is reached through the class, so this edge length is process-wide, not per
            // control.
            VectorDraw.Geometry.Globals.EdgesLen = 50;
            vDraw.Progress += VDraw_Progress;
            // Must run before any RegButton call. FindNextMsgIndex reads ExistMessageIndex, which
            // calls Last() on the map and throws when it is empty.
            InitMessageMap();
            QrCodeGenerator = null;
            _timerTooltip.Tick += _timerTooltip_Tick;
            // Assigned last; until this point _treeModel is null.
            _treeModel = treeModel;
        }

        /// <summary>
        /// The bar is shown on the first progress between 0 and 100 and hidden at 0 or 100. Repeated values
        /// are skipped. While the drawing is locked, DoEvents is called so the bar can repaint
        /// during long loads, which also lets other queued UI messages run here.
        /// </summary>
        private void VDraw_Progress(object sender, long percent, string jobDescription)
        {
            if (progressbarX.Value != (int)percent)
            {
                if (!progressbarX.Visible && percent > 0 && percent < 100)
                {
                    progressbarX.Visible = true;
                }
                else if (percent == 100 || percent == 0)
                {
                    progressbarX.Visible = false;
                }

                progressbarX.Value = (int)percent;
                if (IsLockvDraw) Application.DoEvents();
            }
        }

        private void vDraw_ActionEnd(object sender, string actionName)
        {
            // Only the end of dynamic rotation matters here. The sphere is marked deleted,
            // invalidated and updated so it leaves the view. The field is then cleared, so a later
            // rotation end with no sphere does nothing.
            if (actionName == "ActionUserDynamicRot")
            {
                if (_rotateSphere != null)
                {
                    _rotateSphere.Deleted = true;
                    _rotateSphere.Invalidate();
                    _rotateSphere.Update();
                    _rotateSphere = null;
                }
            }
        }

        private string GetCurrentTimeString()
        {
            // Fields are not zero-padded: 9:05:03.007 gives "9:5:3.7".
            var now = DateTime.Now;
            return string.Format("{0}:{1}:{2}.{3}", now.Hour, now.Minute, now.Second, now.Millisecond);
        }


        private void VDraw_GripSelectionModified(object sender, vdLayout layout,
            VectorDraw.Professional.vdCollections.vdSelection gripSelection)
        {
            // A null selection changes nothing and raises no event.
            if (gripSelection != null)
            {
                // Highlighting happens only with perspective off; the property panel and the event
                // below still run in perspective mode.
                if (vDraw.ActiveDocument.PerspectiveMod == vdRender.VdConstPerspectiveMod.PerspectOFF)
                {
                    // Clears every highlight in the active layout so that only the new selection
                    // stays lit.
                    List<vdFigure> highlightedBefore = vDraw.ActiveDocument.ActiveLayOut.Entities.Cast<vdFigure>().Where(vdf => vdf.HighLight).ToList();
                    highlightedBefore.ForEach(vdf => vdf.HighLight = false);
                    foreach (vdFigure f in gripSelection)
                    {
                        f.HighLight = true;
                        // Figures on the __DimEntity layer carry a _DimPro value. Every other
                        // entity in the active layout with the same value string is lit too, so a
                        // dimension built from several figures highlights as one. Each such
                        // selected figure costs one full pass over the layout's entities.
                        if (f.Layer.Name == "__DimEntity")
                        {
                            var pProp = f.XProperties.FindName("_DimPro");
                            if (pProp != null)
                            {
                                foreach (vdFigure i in vDraw.ActiveDocument.ActiveLayOut.Entities)
                                {
                                    var entVal = i.XProperties.FindName("_DimPro");
                                    // Values are compared as strings, and the Id check skips the
                                    // figure itself, which is already lit.
                                    if (entVal != null && entVal.PropValue.ToString() == pProp.PropValue.ToString() && i.Id != f.Id)
                                        i.HighLight = true;
                                }
                            }
                        }
                    }
                    // One redraw after all highlight changes, rather than one per figure.
                    RefreshDrawing(true);
                }
                // Only the last figure of the selection is shown and passed on.
                if (PropertyPanelVisiable) ctrlProperty.ShowEntityProperty(gripSelection.Last);
                if (AfterFigureSelected != null) AfterFigureSelected(gripSelection.Last);
            }
        }

        public bool LayerPanelVisible
        {
            get { return !this.splitContainer1.Panel2Collapsed; }
            set { this.splitContainer1.Panel2Collapsed = !value; }
        }
        #endregion 事件


        /// <summary>
        /// Last() returns the final entry in the dictionary's enumeration order, which need not be
        /// the largest key. On an empty map it throws InvalidOperationException.
        /// </summary>
        public int ExistMessageIndex { get { return _dictMessageMap.Last().Key; } }

        private void InitMessageMap()
        {
            // Keys mix enum values cast to int with literal numbers. Dictionary.Add throws
            // ArgumentException on a repeated key, so any enum value equal to one of the literals
            // would make the constructor throw. The entry added last is the one ExistMessageIndex
            // reads.
            _dictMessageMap.Add((int)VectorDrawMessages.ID_ORBIT, RotateView);
            _dictMessageMap.Add((int)VectorDrawMessages.ID_ORBIT_AROUNDPT, RotateWithPoint);
            _dictMessageMap.Add((int)VdConstCommand.cDIST, MeasureDistance);
            _dictMessageMap.Add(1540, MeasureDistanceVer);
            _dictMessageMap.Add(1541, MeasureDistanceHor);
            _dictMessageMap.Add((int)VdConstCommand.cORTHO, OrthogonalMeasure);
            _dictMessageMap.Add(1543, MeasureArea);
            _dictMessageMap.Add((int)VdConstCommand.cPANDTARGET, AlignmentMeasure);
            _dictMessageMap.Add((int)VdConstCommand.cUSER, LineMeasure);


            _dictMessageMap.Add((int)VectorDrawMessages.ID_DISTANCE, MeasureDistance3D);
            _dictMessageMap.Add((int)VectorDrawMessages.ID_VERDISTANCE, MeasureDistanceVer3D);
            _dictMessageMap.Add((int)VectorDrawMessages.ID_HORDISTANCE, MeasureDistanceHor3D);
            _dictMessageMap.Add((int)VectorDrawMessages.ID_AREA, MeasureArea3D);

            _dictMessageMap.Add(1547, Vdraw_Pan);
            _dictMessageMap.Add(1546, ZoomWindows);

            _dictMessageMap.Add(1548, AdjustScale);

            _dictMessageMap.Add(1553, DrawLine);
            _dictMessageMap.Add(1554, DrawPLine);
            _dictMessageMap.Add(1555, DrawArc);
            _dictMessageMap.Add(1556, DrawCircle);
            _dictMessageMap.Add(1557, DrawRect);
            _dictMessageMap.Add(1558, DrawLeader);

            _dictMessageMap.Add((int)VdConstCommand.cMARKCORD, MarkCord);

            _dictMessageMap.Add(1559, CloseLayer);

        }


        /// <summary>
        /// Control.WndProc passes the messages it does not handle on to here. Any message whose
        /// number is a key runs its action in place of default processing, whether it was posted
        /// through PostMessageToVDraw or sent by Windows. Exceptions thrown by the action are not
        /// caught at this level.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            Action action;
            if (_dictMessageMap.TryGetValue(m.Msg, out action))
                action();
            else
                base.DefWndProc(ref m);
        }

        private void RotateView()
        {
            try
            {
                // Any failure is swallowed, so a failed start leaves the view unchanged with no
                // message. DynamicRotFlag stays at DynamicRotAlways even then.
                vDraw.Focus();
                vDraw.ActiveDocument.GlobalRenderProperties.DynamicRotFlag = vdRenderGlobalProperties.DynamicRotFlags.DynamicRotAlways;
                vDraw.ActiveDocument.CommandAction.View3D("VROT");
            }
            catch { }
        }

        #region 按钮事件

        public ButtonItem RegButton(string text, string symbol, int index, Action action)
        {
            // An empty symbol throws a plain Exception, while a null action throws
            // ArgumentNullException.
            if (string.IsNullOrEmpty(symbol)) throw new Exception("按钮Symbol不可为空");
            if (action == null) throw new ArgumentNullException("action");

            // Text works as the key: a toolbar button with the same text is unregistered before
            // the new one is built.
            var bi = toolBar.Items.OfType<ButtonItem>().FirstOrDefault(b => b.Text == text);
            if (bi != null)
            {
                UnregButton(text);
            }

            var button = new ButtonItem();
            // The style follows the current _toolbarButtonTextVisible, so buttons made before a
            // later change keep their old style.
            button.ButtonStyle = _toolbarButtonTextVisible ? eButtonStyle.ImageAndText : eButtonStyle.Default;
            button.SymbolSize = 14f;
            button.SymbolColor = Color.White;
            button.ForeColor = Color.White;
            button.Text = text;
            button.Symbol = symbol;
            button.Click += CustomButton_Click;
            button.Tooltip = text;
            // The action is stored under a fresh message number, and _dictCustomButton records
            // that number for this button, so posting it runs the action through DefWndProc.
            var i = FindNextMsgIndex();
            _dictMessageMap.Add(i, action);
            // A negative index appends the button; zero or more inserts it at that position.
            if (index >= 0)
                toolBar.Items.Insert(index, button);
            else toolBar.Items.Add(button);
            _dictCustomButton.Add(button, i);
            toolBar.RecalcLayout();
            return button;
        }

        public ButtonItem GetButton2D(string text)
        {
            // Searches only bar1's top-level items for an exact text match and returns the first
            // match, or null.
            foreach (var item in bar1.Items)
            {
                if (item is ButtonItem)
                {
                    var b = item as ButtonItem;
                    if (b.Text == text)
                    {
                        return b;
                    }
                }
            }

            return null;
        }

        #endregion 按钮事件

        public void SetBarVisible(bool Bar3Dvisible, bool Bar2DVisible)
        {
            // In2DMode follows the 2D bar's visibility; both bars are then laid out again.
            In2DMode = Bar2DVisible;
            toolBar.Visible = Bar3Dvisible;
            bar1.Visible = Bar2DVisible;

            toolBar.RecalcLayout();
            bar1.RecalcLayout();
        }

        public int FindNextMsgIndex()
        {
            // Candidates run from the last key plus 3 up to the last key plus 999. Example: with
            // 1559 as the last entry, the first try is 1562. Returns -1 when every candidate is
            // taken.
            for (var i = ExistMessageIndex + 3; i < ExistMessageIndex + 1000; i++)
            {
                if (!_dictMessageMap.ContainsKey(i))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// The call is asynchronous. The mapped action runs later, when the message loop delivers
        /// the message to DefWndProc, not inside this call.
        /// </summary>
        public void PostMessageToVDraw(int message)
        {
            // The Message is built inside the queued delegate and handed straight to DefWndProc,
            // bypassing WndProc. Unmapped numbers reach base.DefWndProc with zero wParam and
            // lParam. BeginInvoke requires the control's handle to exist already.
            BeginInvoke(new Action(() => { Message m = Message.Create(Handle, message, IntPtr.Zero, IntPtr.Zero); DefWndProc(ref m); }));
        }



        public bool IsShowInfoByMouse { get; set; } = false;



        public bool IsNeedUpdateArea = false;

        public delegate void IterateFigureWhenLoadModelMethod(string fileID, vdFigure figure);
        /// <summary>
        /// Null by default; a caller may assign a handler that takes a file id and a figure.
        /// </summary>
        public IterateFigureWhenLoadModelMethod IterateFigureWhenLoadModel = null;

        bool InMeasure = false;
        public bool In2DMode = false;

        /// <summary>
        /// Pairs a scale with a text height; ScaleAndTxtHeights keeps one pair per string key.
        /// </summary>
        public struct sScaleAndTxtheight
        {
            public double Scale;
            public double TxtHeight;
        }
        private Dictionary<string, sScaleAndTxtheight> ScaleAndTxtHeights = new Dictionary<string, sScaleAndTxtheight>();


        private bool m_NeedUpdateTxtHeightAndScale = true;

        /// <summary>
        /// 切换文件时保存txtHeight的文字高和线宽比例系数
        /// </summary>
        private string m_FileName = "";
        private string layoutName = "";
        /// <summary>
        /// 文字高度
        /// </summary>
        private double m_txtHeight = 500;

        /// <summary>
        /// 线宽比例系数
        /// </summary>
        private double m_LineScale = 1;


        /// <summary>
        /// 记录文字及其文字大小，方便放大缩小时动态改变文字
        /// </summary>
        private Dictionary<int, double> txts = new Dictionary<int, double>();



        private long dimIndex = 0;

        private Dictionary<string, Color> XrefsColor = new Dictionary<string, Color>();

        private Dictionary<string, vdInsert> XrefsFigure = new Dictionary<string, vdInsert>();
        public Dictionary<int, vdColor> pencolors = new Dictionary<int, vdColor>();
        private Dictionary<int, bool> blksNeedProcessed = new Dictionary<int, bool>();
        public Dictionary<string, bool> blocksProcessed = new Dictionary<string, bool>();

        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread; the constructor hooks
        /// _timerTooltip_Tick to it.
        /// </summary>
        private System.Windows.Forms.Timer _timerTooltip = new System.Windows.Forms.Timer();

        /// <summary>
        /// While true, VDraw_Progress calls Application.DoEvents on each new percent value.
        /// </summary>
        private bool IsLockvDraw = false;

        private frmLayer layerForm = null;

        private Dictionary<int, vdColor> FigureColors = new Dictionary<int, vdColor>();

        public bool Is3DOpenDwg = false;

        public bool IsForceWire2d = false;
        public bool IsForceWire2dGdiPlus = false;

        private Dictionary<string, bool> LayerDefault = new Dictionary<string, bool>();
        int TimeBreakForDraw = 200;
        int TimeBreakForMove = 200;
        public bool InCompareMode = false;
        VectorDrawBaseControl vDrawCompare = null;


        private Dictionary<ulong, double> TextHeights = new Dictionary<ulong, double>();

        private int LayerKey = 0;

        private System.Collections.Generic.List<vdDimension> lstdim = new List<vdDimension>();
        frmSearchTextUpgrade searchForm = null;


        /// <summary>
        /// Member fields for toolbar buttons, combo items, the layer grid and context-menu entries.
        /// Of those used above, btnShadeMode is kept checked in step with IsShowEdgeLine.
        /// ctrlProperty shows the selected figure's properties and holds QrCodeGenerator.
        /// </summary>
        private DevComponents.DotNetBar.ButtonItem btnPerspactive;
        private DevComponents.DotNetBar.ButtonItem btnWalkThrough;
        private DevComponents.DotNetBar.ButtonItem btnSlice;
        private DevComponents.DotNetBar.ButtonItem btnTrans;
        private DevComponents.DotNetBar.ComboBoxItem comboPerformance;
        private DevComponents.Editors.ComboItem itemVideo;
        private DevComponents.Editors.ComboItem itemBalance;
        private DevComponents.Editors.ComboItem itemCPU;
        private DevComponents.DotNetBar.ButtonItem btnShadeMode;
        private DevComponents.DotNetBar.ButtonItem btnTest;
        private DevComponents.DotNetBar.ButtonItem btnTest2;
        private DevComponents.DotNetBar.ButtonItem btnRenderMode;
        private DevComponents.DotNetBar.ButtonItem btnShade;
        private DevComponents.DotNetBar.ButtonItem btnShadeOn;
        private DevComponents.DotNetBar.ButtonItem btnRender;
        private DevComponents.DotNetBar.ButtonItem btnHide;
        private DevComponents.DotNetBar.ButtonItem btnWire2D;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.Editors.ComboItem comboItem5;
        private DevComponents.Editors.ComboItem comboItem6;
        private DevComponents.DotNetBar.ButtonItem openDWG;
        private DevComponents.DotNetBar.ColorPickerDropDown colorPickerDropDown3;
        private C1.Win.C1FlexGrid.C1FlexGrid GridLayer;
        private System.Windows.Forms.ContextMenuStrip menuRightClick;
        private System.Windows.Forms.ToolStripMenuItem menuShowAll;
        private System.Windows.Forms.ToolStripMenuItem menuTopView;
        private System.Windows.Forms.ToolStripMenuItem menuRotation;
        private System.Windows.Forms.ToolStripMenuItem menuHide;
        private System.Windows.Forms.ToolStripMenuItem menuHideSameType;
        private System.Windows.Forms.ToolStripMenuItem menuCancelHide;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuModelWindow;
        private System.Windows.Forms.ToolStripMenuItem menuPropertyWindow;
        private CtrlProperty ctrlProperty;
        private System.Windows.Forms.ToolStripMenuItem 清除画笔ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全部ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 选中ToolStripMenuItem;
        private DevComponents.DotNetBar.ButtonItem btnCloseOtherLayer;
        public DevComponents.DotNetBar.LabelX lblFileName;
    }
}
