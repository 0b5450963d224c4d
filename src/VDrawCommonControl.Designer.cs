using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using C1.Win.C1FlexGrid;
using System;
using System.Text;

namespace SelbeNo.VDraw
{

	public partial class VDrawCommonControl
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VDrawCommonControl));
            this.splitContainerView = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelvDrawParent = new System.Windows.Forms.Panel();
            this.lblFileName = new DevComponents.DotNetBar.LabelX();
            this.vDraw = new VectorDraw.Professional.Control.VectorDrawBaseControl();
            this.bar2 = new DevComponents.DotNetBar.Bar();
            this.progressbarX = new DevComponents.DotNetBar.Controls.ProgressBarX();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.GridLayer = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.splitContainerWindow = new System.Windows.Forms.SplitContainer();
            this.treeModel = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.ctrlProperty = new SelbeNo.VDraw.CtrlProperty();
            this.menuRightClick = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuShowAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuTopView = new System.Windows.Forms.ToolStripMenuItem();
            this.menuRotation = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHide = new System.Windows.Forms.ToolStripMenuItem();
            this.menuHideSameType = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCancelHide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuModelWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPropertyWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.清除画笔ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全部ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.选中ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPerspactive = new DevComponents.DotNetBar.ButtonItem();
            this.btnWalkThrough = new DevComponents.DotNetBar.ButtonItem();
            this.btnSlice = new DevComponents.DotNetBar.ButtonItem();
            this.btnShadeMode = new DevComponents.DotNetBar.ButtonItem();
            this.btnShade = new DevComponents.DotNetBar.ButtonItem();
            this.btnShadeOn = new DevComponents.DotNetBar.ButtonItem();
            this.btnRender = new DevComponents.DotNetBar.ButtonItem();
            this.btnHide = new DevComponents.DotNetBar.ButtonItem();
            this.btnWire2D = new DevComponents.DotNetBar.ButtonItem();
            this.btnZoomAll = new DevComponents.DotNetBar.ButtonItem();
            this.btnRotation = new DevComponents.DotNetBar.ButtonItem();
            this.btnRotAroundPt = new DevComponents.DotNetBar.ButtonItem();
            this.btnViews = new DevComponents.DotNetBar.ButtonItem();
            this.btnTopView = new DevComponents.DotNetBar.ButtonItem();
            this.btnBottomView = new DevComponents.DotNetBar.ButtonItem();
            this.btnFrontView = new DevComponents.DotNetBar.ButtonItem();
            this.btnBackView = new DevComponents.DotNetBar.ButtonItem();
            this.btnLeftView = new DevComponents.DotNetBar.ButtonItem();
            this.btnRightView = new DevComponents.DotNetBar.ButtonItem();
            this.btnNEView = new DevComponents.DotNetBar.ButtonItem();
            this.btnNWView = new DevComponents.DotNetBar.ButtonItem();
            this.btnSEView = new DevComponents.DotNetBar.ButtonItem();
            this.btnSWView = new DevComponents.DotNetBar.ButtonItem();
            this.btnDistance = new DevComponents.DotNetBar.ButtonItem();
            this.btnDist = new DevComponents.DotNetBar.ButtonItem();
            this.btnVerDist = new DevComponents.DotNetBar.ButtonItem();
            this.btnHorDist = new DevComponents.DotNetBar.ButtonItem();
            this.btnArea = new DevComponents.DotNetBar.ButtonItem();
            this.btnCleanDim = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.comboPerformance = new DevComponents.DotNetBar.ComboBoxItem();
            this.itemVideo = new DevComponents.Editors.ComboItem();
            this.itemBalance = new DevComponents.Editors.ComboItem();
            this.itemCPU = new DevComponents.Editors.ComboItem();
            this.btnTrans = new DevComponents.DotNetBar.ButtonItem();
            this.colorPicker = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.btnDebug = new DevComponents.DotNetBar.ButtonItem();
            this.btnOpen = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem10 = new DevComponents.DotNetBar.ButtonItem();
            this.btnAddToCurrent = new DevComponents.DotNetBar.ButtonItem();
            this.AddCAdFileToCurrent = new DevComponents.DotNetBar.ButtonItem();
            this.btnSaveCurrent = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem1 = new DevComponents.DotNetBar.ButtonItem();
            this.btnTest = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem2 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem3 = new DevComponents.DotNetBar.ButtonItem();
            this.btnRenderMode = new DevComponents.DotNetBar.ButtonItem();
            this.btnTest2 = new DevComponents.DotNetBar.ButtonItem();
            this.openDWG = new DevComponents.DotNetBar.ButtonItem();
            this.tip = new System.Windows.Forms.ToolTip(this.components);
            this.entityTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolBar = new DevComponents.DotNetBar.Bar();
            this.btnCancel = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem4 = new DevComponents.DotNetBar.ButtonItem();
            this.btnClose = new DevComponents.DotNetBar.ButtonItem();
            this.panelBar = new System.Windows.Forms.Panel();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnCancel_2D = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.btnZoomE_2D = new DevComponents.DotNetBar.ButtonItem();
            this.btnZoomOut_2D = new DevComponents.DotNetBar.ButtonItem();
            this.btnZoomIn_2D = new DevComponents.DotNetBar.ButtonItem();
            this.btnPan_2D = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem8 = new DevComponents.DotNetBar.ButtonItem();
            this.btnLength_2D = new DevComponents.DotNetBar.ButtonItem();
            this.btnOrtho2 = new DevComponents.DotNetBar.ButtonItem();
            this.btnMeasureLenght = new DevComponents.DotNetBar.ButtonItem();
            this.btnAlignment = new DevComponents.DotNetBar.ButtonItem();
            this.btnLineMeasure = new DevComponents.DotNetBar.ButtonItem();
            this.btnMarkCard = new DevComponents.DotNetBar.ButtonItem();
            this.btnArea_2D = new DevComponents.DotNetBar.ButtonItem();
            this.btnClear2DLine = new DevComponents.DotNetBar.ButtonItem();
            this.btnClearAllDim = new DevComponents.DotNetBar.ButtonItem();
            this.btnClearSelectDim = new DevComponents.DotNetBar.ButtonItem();
            this.btnLayer_brush = new DevComponents.DotNetBar.ButtonItem();
            this.btnLine = new DevComponents.DotNetBar.ButtonItem();
            this.btnPLine = new DevComponents.DotNetBar.ButtonItem();
            this.btnRect = new DevComponents.DotNetBar.ButtonItem();
            this.btnArc = new DevComponents.DotNetBar.ButtonItem();
            this.btnCircle = new DevComponents.DotNetBar.ButtonItem();
            this.btnBrushClear = new DevComponents.DotNetBar.ButtonItem();
            this.btnClearAll = new DevComponents.DotNetBar.ButtonItem();
            this.btnClearSelected = new DevComponents.DotNetBar.ButtonItem();
            this.btnLayer_2D = new DevComponents.DotNetBar.ButtonItem();
            this.btnCloseLayer = new DevComponents.DotNetBar.ButtonItem();
            this.btnCloseOtherLayer = new DevComponents.DotNetBar.ButtonItem();
            this.btnOrtho = new DevComponents.DotNetBar.ButtonItem();
            this.btnOsnap = new DevComponents.DotNetBar.ButtonItem();
            this.colorPickerDropDown3 = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.btnSet = new DevComponents.DotNetBar.ButtonItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.comboItem5 = new DevComponents.Editors.ComboItem();
            this.comboItem6 = new DevComponents.Editors.ComboItem();
            this.colorPickerDropDown1 = new DevComponents.DotNetBar.ColorPickerDropDown();
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.文字查找ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.放大ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.缩小ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSelectLarge = new System.Windows.Forms.ToolStripMenuItem();
            this.平移horizalMove = new System.Windows.Forms.ToolStripMenuItem();
            this.长度ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.任意测量toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.正交测量ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.面积ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnClearLineMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tripClearAllMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.tripClearSelectMeasure = new System.Windows.Forms.ToolStripMenuItem();
            this.图层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.清除画笔ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.全部ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.选中ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerView)).BeginInit();
            this.splitContainerView.Panel1.SuspendLayout();
            this.splitContainerView.Panel2.SuspendLayout();
            this.splitContainerView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelvDrawParent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).BeginInit();
            this.bar2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridLayer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerWindow)).BeginInit();
            this.splitContainerWindow.Panel1.SuspendLayout();
            this.splitContainerWindow.Panel2.SuspendLayout();
            this.splitContainerWindow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeModel)).BeginInit();
            this.menuRightClick.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerView
            // 
            resources.ApplyResources(this.splitContainerView, "splitContainerView");
            this.splitContainerView.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerView.Name = "splitContainerView";
            // 
            // splitContainerView.Panel1
            // 
            this.splitContainerView.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainerView.Panel2
            // 
            this.splitContainerView.Panel2.Controls.Add(this.splitContainerWindow);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelvDrawParent);
            this.splitContainer1.Panel1.Controls.Add(this.bar2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.button3);
            this.splitContainer1.Panel2.Controls.Add(this.button2);
            this.splitContainer1.Panel2.Controls.Add(this.button1);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.labelX2);
            // 
            // panelvDrawParent
            // 
            this.panelvDrawParent.Controls.Add(this.lblFileName);
            this.panelvDrawParent.Controls.Add(this.vDraw);
            resources.ApplyResources(this.panelvDrawParent, "panelvDrawParent");
            this.panelvDrawParent.Name = "panelvDrawParent";
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.BackColor = System.Drawing.SystemColors.HotTrack;
            // 
            // 
            // 
            this.lblFileName.BackgroundStyle.BackColor = System.Drawing.SystemColors.HotTrack;
            this.lblFileName.BackgroundStyle.BackColor2 = System.Drawing.SystemColors.HotTrack;
            this.lblFileName.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.lblFileName.BackgroundStyle.BorderColor = System.Drawing.SystemColors.HotTrack;
            this.lblFileName.BackgroundStyle.BorderColor2 = System.Drawing.SystemColors.HotTrack;
            this.lblFileName.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.lblFileName.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.lblFileName.BackgroundStyle.BorderRightWidth = 1;
            this.lblFileName.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.lblFileName.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.lblFileName.BackgroundStyle.CornerTypeBottomRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.lblFileName.BackgroundStyle.CornerTypeTopRight = DevComponents.DotNetBar.eCornerType.Rounded;
            this.lblFileName.ForeColor = System.Drawing.Color.White;
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.PaddingLeft = 10;
            this.lblFileName.PaddingRight = 10;
            // 
            // vDraw
            // 
            this.vDraw.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.vDraw.AllowDrop = true;
            this.vDraw.Cursor = System.Windows.Forms.Cursors.Default;
            this.vDraw.DisableVdrawDxf = false;
            resources.ApplyResources(this.vDraw, "vDraw");
            this.vDraw.EnableAutoGripOn = true;
            this.vDraw.Name = "vDraw";
            this.vDraw.DrawAfter += new VectorDraw.Professional.Control.DrawAfterEventHandler(this.vDraw_DrawAfter);
            this.vDraw.Load += new System.EventHandler(this.vDraw_Load);
            this.vDraw.KeyDown += new System.Windows.Forms.KeyEventHandler(this.vDraw_KeyDown);
            this.vDraw.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.vDraw_MouseDoubleClick);
            this.vDraw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.vDraw_MouseDown);
            this.vDraw.MouseUp += new System.Windows.Forms.MouseEventHandler(this.vDraw_MouseUp);
            // 
            // bar2
            // 
            this.bar2.AntiAlias = true;
            this.bar2.BackColor = System.Drawing.SystemColors.Control;
            // 
            // 
            // 
            this.bar2.ColorScheme.ItemBackground = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.bar2.Controls.Add(this.progressbarX);
            resources.ApplyResources(this.bar2, "bar2");
            this.bar2.IsMaximized = false;
            this.bar2.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem6});
            this.bar2.Name = "bar2";
            this.bar2.RoundCorners = false;
            this.bar2.Stretch = true;
            this.bar2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar2.TabStop = false;
            this.bar2.ItemClick += new System.EventHandler(this.bar2_ItemClick);
            // 
            // progressbarX
            // 
            resources.ApplyResources(this.progressbarX, "progressbarX");
            // 
            // 
            // 
            this.progressbarX.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.progressbarX.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.progressbarX.ChunkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.progressbarX.ChunkColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.progressbarX.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.progressbarX.Name = "progressbarX";
            this.progressbarX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            // 
            // buttonItem6
            // 
            this.buttonItem6.BeginGroup = true;
            this.buttonItem6.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem6.Checked = true;
            this.buttonItem6.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem6.ImagePaddingHorizontal = 6;
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.buttonItem6.Symbol = "58393";
            this.buttonItem6.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem6.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.buttonItem6.SymbolSize = 14F;
            resources.ApplyResources(this.buttonItem6, "buttonItem6");
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.GridLayer);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // GridLayer
            // 
            this.GridLayer.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            resources.ApplyResources(this.GridLayer, "GridLayer");
            this.GridLayer.ExtendLastCol = true;
            this.GridLayer.Name = "GridLayer";
            this.GridLayer.Rows.DefaultSize = 22;
            this.GridLayer.Rows.MinSize = 25;
            this.GridLayer.StyleInfo = resources.GetString("GridLayer.StyleInfo");
            this.GridLayer.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.GridLayer_CellChecked);
            this.GridLayer.Click += new System.EventHandler(this.GridLayer_Click);
            this.GridLayer.MouseEnter += new System.EventHandler(this.GridLayer_MouseEnter);
            // 
            // labelX2
            // 
            // 
            // 
            // 
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            resources.ApplyResources(this.labelX2, "labelX2");
            this.labelX2.Name = "labelX2";
            // 
            // splitContainerWindow
            // 
            resources.ApplyResources(this.splitContainerWindow, "splitContainerWindow");
            this.splitContainerWindow.Name = "splitContainerWindow";
            // 
            // splitContainerWindow.Panel1
            // 
            this.splitContainerWindow.Panel1.Controls.Add(this.treeModel);
            this.splitContainerWindow.Panel1.Controls.Add(this.labelX1);
            // 
            // splitContainerWindow.Panel2
            // 
            this.splitContainerWindow.Panel2.Controls.Add(this.ctrlProperty);
            // 
            // treeModel
            // 
            this.treeModel.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.treeModel.AllowUserToResizeColumns = false;
            this.treeModel.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.treeModel.BackgroundStyle.Class = "TreeBorderKey";
            this.treeModel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.treeModel.ColumnsVisible = false;
            resources.ApplyResources(this.treeModel, "treeModel");
            this.treeModel.Name = "treeModel";
            this.treeModel.NodesConnector = this.nodeConnector1;
            this.treeModel.NodeStyle = this.elementStyle1;
            this.treeModel.PathSeparator = ";";
            this.treeModel.Styles.Add(this.elementStyle1);
            this.treeModel.AfterCheck += new DevComponents.AdvTree.AdvTreeCellEventHandler(this.treeModel_AfterCheck);
            this.treeModel.ColumnResizing += new System.EventHandler(this.treeModel_ColumnResizing);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // labelX1
            // 
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            resources.ApplyResources(this.labelX1, "labelX1");
            this.labelX1.Name = "labelX1";
            // 
            // ctrlProperty
            // 
            resources.ApplyResources(this.ctrlProperty, "ctrlProperty");
            this.ctrlProperty.Name = "ctrlProperty";
            this.ctrlProperty.QrCodeGenerator = null;
            // 
            // menuRightClick
            // 
            this.menuRightClick.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuRightClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuShowAll,
            this.menuTopView,
            this.menuRotation,
            this.menuHide,
            this.menuHideSameType,
            this.menuCancelHide,
            this.toolStripSeparator2,
            this.menuModelWindow,
            this.menuPropertyWindow,
            this.清除画笔ToolStripMenuItem});
            this.menuRightClick.Name = "menuRightClick";
            resources.ApplyResources(this.menuRightClick, "menuRightClick");
            // 
            // menuShowAll
            // 
            this.menuShowAll.Name = "menuShowAll";
            resources.ApplyResources(this.menuShowAll, "menuShowAll");
            this.menuShowAll.Click += new System.EventHandler(this.menuShowAll_Click);
            // 
            // menuTopView
            // 
            this.menuTopView.Name = "menuTopView";
            resources.ApplyResources(this.menuTopView, "menuTopView");
            this.menuTopView.Click += new System.EventHandler(this.menuTopView_Click);
            // 
            // menuRotation
            // 
            this.menuRotation.Name = "menuRotation";
            resources.ApplyResources(this.menuRotation, "menuRotation");
            this.menuRotation.Click += new System.EventHandler(this.menuRotation_Click);
            // 
            // menuHide
            // 
            this.menuHide.Name = "menuHide";
            resources.ApplyResources(this.menuHide, "menuHide");
            this.menuHide.Click += new System.EventHandler(this.menuHide_Click);
            // 
            // menuHideSameType
            // 
            this.menuHideSameType.Name = "menuHideSameType";
            resources.ApplyResources(this.menuHideSameType, "menuHideSameType");
            this.menuHideSameType.Click += new System.EventHandler(this.menuHideSameType_Click);
            // 
            // menuCancelHide
            // 
            this.menuCancelHide.Name = "menuCancelHide";
            resources.ApplyResources(this.menuCancelHide, "menuCancelHide");
            this.menuCancelHide.Click += new System.EventHandler(this.menuCancelHide_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // menuModelWindow
            // 
            this.menuModelWindow.CheckOnClick = true;
            this.menuModelWindow.Name = "menuModelWindow";
            resources.ApplyResources(this.menuModelWindow, "menuModelWindow");
            this.menuModelWindow.Click += new System.EventHandler(this.menuModelWindow_Click);
            // 
            // menuPropertyWindow
            // 
            this.menuPropertyWindow.CheckOnClick = true;
            this.menuPropertyWindow.Name = "menuPropertyWindow";
            resources.ApplyResources(this.menuPropertyWindow, "menuPropertyWindow");
            this.menuPropertyWindow.Click += new System.EventHandler(this.menuPropertyWindow_Click);
            // 
            // 清除画笔ToolStripMenuItem
            // 
            this.清除画笔ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全部ToolStripMenuItem,
            this.选中ToolStripMenuItem});
            this.清除画笔ToolStripMenuItem.Name = "清除画笔ToolStripMenuItem";
            resources.ApplyResources(this.清除画笔ToolStripMenuItem, "清除画笔ToolStripMenuItem");
            // 
            // 全部ToolStripMenuItem
            // 
            this.全部ToolStripMenuItem.Name = "全部ToolStripMenuItem";
            resources.ApplyResources(this.全部ToolStripMenuItem, "全部ToolStripMenuItem");
            this.全部ToolStripMenuItem.Click += new System.EventHandler(this.btnBrushClear_Click);
            // 
            // 选中ToolStripMenuItem
            // 
            this.选中ToolStripMenuItem.Name = "选中ToolStripMenuItem";
            resources.ApplyResources(this.选中ToolStripMenuItem, "选中ToolStripMenuItem");
            this.选中ToolStripMenuItem.Click += new System.EventHandler(this.btnSelectedClear_Click);
            // 
            // btnPerspactive
            // 
            this.btnPerspactive.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPerspactive.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnPerspactive.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnPerspactive.ImagePaddingHorizontal = 6;
            this.btnPerspactive.Name = "btnPerspactive";
            this.btnPerspactive.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnPerspactive.Symbol = "\uF018";
            this.btnPerspactive.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnPerspactive.SymbolSize = 14F;
            resources.ApplyResources(this.btnPerspactive, "btnPerspactive");
            this.btnPerspactive.Click += new System.EventHandler(this.btnPerspactive_Click);
            // 
            // btnWalkThrough
            // 
            this.btnWalkThrough.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnWalkThrough.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnWalkThrough.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnWalkThrough.ImagePaddingHorizontal = 6;
            this.btnWalkThrough.Name = "btnWalkThrough";
            this.btnWalkThrough.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnWalkThrough.Symbol = "58678";
            this.btnWalkThrough.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnWalkThrough.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnWalkThrough.SymbolSize = 14F;
            resources.ApplyResources(this.btnWalkThrough, "btnWalkThrough");
            this.btnWalkThrough.Click += new System.EventHandler(this.btnWalkThrough_Click);
            // 
            // btnSlice
            // 
            this.btnSlice.AutoCheckOnClick = true;
            this.btnSlice.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSlice.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSlice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnSlice.ImagePaddingHorizontal = 6;
            this.btnSlice.Name = "btnSlice";
            this.btnSlice.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnSlice.Symbol = "58297";
            this.btnSlice.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnSlice.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnSlice.SymbolSize = 14F;
            resources.ApplyResources(this.btnSlice, "btnSlice");
            this.btnSlice.CheckedChanged += new System.EventHandler(this.btnSlice_CheckedChanged);
            // 
            // btnShadeMode
            // 
            this.btnShadeMode.AutoExpandOnClick = true;
            this.btnShadeMode.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnShadeMode.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnShadeMode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnShadeMode.Icon = ((System.Drawing.Icon)(resources.GetObject("btnShadeMode.Icon")));
            this.btnShadeMode.ImagePaddingHorizontal = 6;
            this.btnShadeMode.Name = "btnShadeMode";
            this.btnShadeMode.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnShadeMode.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnShade,
            this.btnShadeOn,
            this.btnRender,
            this.btnHide,
            this.btnWire2D});
            this.btnShadeMode.Symbol = "\uF06E";
            this.btnShadeMode.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnShadeMode.SymbolSize = 14F;
            resources.ApplyResources(this.btnShadeMode, "btnShadeMode");
            this.btnShadeMode.Click += new System.EventHandler(this.btnShadeOn_Click);
            this.btnShadeMode.ExpandChange += new System.EventHandler(this.btnShadeMode_ExpandChange);
            // 
            // btnShade
            // 
            this.btnShade.Icon = ((System.Drawing.Icon)(resources.GetObject("btnShade.Icon")));
            this.btnShade.Name = "btnShade";
            resources.ApplyResources(this.btnShade, "btnShade");
            this.btnShade.Click += new System.EventHandler(this.btnShade_Click);
            // 
            // btnShadeOn
            // 
            this.btnShadeOn.Icon = ((System.Drawing.Icon)(resources.GetObject("btnShadeOn.Icon")));
            this.btnShadeOn.Name = "btnShadeOn";
            resources.ApplyResources(this.btnShadeOn, "btnShadeOn");
            this.btnShadeOn.Click += new System.EventHandler(this.btnShadeOn_Click_1);
            // 
            // btnRender
            // 
            this.btnRender.Icon = ((System.Drawing.Icon)(resources.GetObject("btnRender.Icon")));
            this.btnRender.Name = "btnRender";
            resources.ApplyResources(this.btnRender, "btnRender");
            this.btnRender.Click += new System.EventHandler(this.btnRender_Click);
            // 
            // btnHide
            // 
            this.btnHide.Icon = ((System.Drawing.Icon)(resources.GetObject("btnHide.Icon")));
            this.btnHide.Name = "btnHide";
            resources.ApplyResources(this.btnHide, "btnHide");
            this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
            // 
            // btnWire2D
            // 
            this.btnWire2D.Icon = ((System.Drawing.Icon)(resources.GetObject("btnWire2D.Icon")));
            this.btnWire2D.Name = "btnWire2D";
            resources.ApplyResources(this.btnWire2D, "btnWire2D");
            this.btnWire2D.Click += new System.EventHandler(this.btnWire2D_Click_1);
            // 
            // btnZoomAll
            // 
            this.btnZoomAll.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnZoomAll.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnZoomAll.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnZoomAll.ImagePaddingHorizontal = 6;
            this.btnZoomAll.Name = "btnZoomAll";
            this.btnZoomAll.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnZoomAll.Symbol = "\uF0B2";
            this.btnZoomAll.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnZoomAll.SymbolSize = 14F;
            resources.ApplyResources(this.btnZoomAll, "btnZoomAll");
            this.btnZoomAll.Click += new System.EventHandler(this.btnZoomAll_Click);
            // 
            // btnRotation
            // 
            this.btnRotation.BeginGroup = true;
            this.btnRotation.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRotation.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnRotation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnRotation.ImagePaddingHorizontal = 6;
            this.btnRotation.Name = "btnRotation";
            this.btnRotation.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnRotation.Symbol = "59469";
            this.btnRotation.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnRotation.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnRotation.SymbolSize = 14F;
            resources.ApplyResources(this.btnRotation, "btnRotation");
            this.btnRotation.Click += new System.EventHandler(this.btnRotation_Click);
            // 
            // btnRotAroundPt
            // 
            this.btnRotAroundPt.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRotAroundPt.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnRotAroundPt.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnRotAroundPt.ImagePaddingHorizontal = 6;
            this.btnRotAroundPt.Name = "btnRotAroundPt";
            this.btnRotAroundPt.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnRotAroundPt.Symbol = "\uF05B";
            this.btnRotAroundPt.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnRotAroundPt.SymbolSize = 14F;
            resources.ApplyResources(this.btnRotAroundPt, "btnRotAroundPt");
            this.btnRotAroundPt.Click += new System.EventHandler(this.btnRotAroundPt_Click);
            // 
            // btnViews
            // 
            this.btnViews.AutoExpandOnClick = true;
            this.btnViews.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnViews.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnViews.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnViews.ImagePaddingHorizontal = 6;
            this.btnViews.Name = "btnViews";
            this.btnViews.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnViews.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnTopView,
            this.btnBottomView,
            this.btnFrontView,
            this.btnBackView,
            this.btnLeftView,
            this.btnRightView,
            this.btnNEView,
            this.btnNWView,
            this.btnSEView,
            this.btnSWView});
            this.btnViews.Symbol = "\uF1B2";
            this.btnViews.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnViews.SymbolSize = 14F;
            resources.ApplyResources(this.btnViews, "btnViews");
            // 
            // btnTopView
            // 
            this.btnTopView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnTopView.Icon")));
            this.btnTopView.Name = "btnTopView";
            resources.ApplyResources(this.btnTopView, "btnTopView");
            this.btnTopView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnBottomView
            // 
            this.btnBottomView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnBottomView.Icon")));
            this.btnBottomView.Name = "btnBottomView";
            resources.ApplyResources(this.btnBottomView, "btnBottomView");
            this.btnBottomView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnFrontView
            // 
            this.btnFrontView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnFrontView.Icon")));
            this.btnFrontView.Name = "btnFrontView";
            resources.ApplyResources(this.btnFrontView, "btnFrontView");
            this.btnFrontView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnBackView
            // 
            this.btnBackView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnBackView.Icon")));
            this.btnBackView.Name = "btnBackView";
            resources.ApplyResources(this.btnBackView, "btnBackView");
            this.btnBackView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnLeftView
            // 
            this.btnLeftView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnLeftView.Icon")));
            this.btnLeftView.Name = "btnLeftView";
            resources.ApplyResources(this.btnLeftView, "btnLeftView");
            this.btnLeftView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnRightView
            // 
            this.btnRightView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnRightView.Icon")));
            this.btnRightView.Name = "btnRightView";
            resources.ApplyResources(this.btnRightView, "btnRightView");
            this.btnRightView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnNEView
            // 
            this.btnNEView.BeginGroup = true;
            this.btnNEView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnNEView.Icon")));
            this.btnNEView.Name = "btnNEView";
            resources.ApplyResources(this.btnNEView, "btnNEView");
            this.btnNEView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnNWView
            // 
            this.btnNWView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnNWView.Icon")));
            this.btnNWView.Name = "btnNWView";
            resources.ApplyResources(this.btnNWView, "btnNWView");
            this.btnNWView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnSEView
            // 
            this.btnSEView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnSEView.Icon")));
            this.btnSEView.Name = "btnSEView";
            resources.ApplyResources(this.btnSEView, "btnSEView");
            this.btnSEView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnSWView
            // 
            this.btnSWView.Icon = ((System.Drawing.Icon)(resources.GetObject("btnSWView.Icon")));
            this.btnSWView.Name = "btnSWView";
            resources.ApplyResources(this.btnSWView, "btnSWView");
            this.btnSWView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnDistance
            // 
            this.btnDistance.AutoExpandOnClick = true;
            this.btnDistance.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnDistance.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnDistance.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnDistance.ImagePaddingHorizontal = 6;
            this.btnDistance.Name = "btnDistance";
            this.btnDistance.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnDistance.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnDist,
            this.btnVerDist,
            this.btnHorDist,
            this.btnArea,
            this.btnCleanDim});
            this.btnDistance.Symbol = "58396";
            this.btnDistance.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnDistance.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnDistance.SymbolSize = 14F;
            resources.ApplyResources(this.btnDistance, "btnDistance");
            // 
            // btnDist
            // 
            this.btnDist.Name = "btnDist";
            resources.ApplyResources(this.btnDist, "btnDist");
            this.btnDist.Click += new System.EventHandler(this.btnDist_Click);
            // 
            // btnVerDist
            // 
            this.btnVerDist.Name = "btnVerDist";
            resources.ApplyResources(this.btnVerDist, "btnVerDist");
            this.btnVerDist.Click += new System.EventHandler(this.btnVerDist_Click);
            // 
            // btnHorDist
            // 
            this.btnHorDist.Name = "btnHorDist";
            resources.ApplyResources(this.btnHorDist, "btnHorDist");
            this.btnHorDist.Click += new System.EventHandler(this.btnHorDist_Click);
            // 
            // btnArea
            // 
            this.btnArea.Name = "btnArea";
            resources.ApplyResources(this.btnArea, "btnArea");
            this.btnArea.Click += new System.EventHandler(this.btnArea_Click);
            // 
            // btnCleanDim
            // 
            this.btnCleanDim.BeginGroup = true;
            this.btnCleanDim.Name = "btnCleanDim";
            resources.ApplyResources(this.btnCleanDim, "btnCleanDim");
            this.btnCleanDim.Click += new System.EventHandler(this.btnCleanDim_Click);
            // 
            // labelItem2
            // 
            this.labelItem2.BeginGroup = true;
            this.labelItem2.ForeColor = System.Drawing.Color.Gray;
            this.labelItem2.Name = "labelItem2";
            resources.ApplyResources(this.labelItem2, "labelItem2");
            this.labelItem2.Visible = false;
            // 
            // comboPerformance
            // 
            this.comboPerformance.DropDownHeight = 106;
            this.comboPerformance.ItemHeight = 18;
            this.comboPerformance.Items.AddRange(new object[] {
            this.itemVideo,
            this.itemBalance,
            this.itemCPU});
            this.comboPerformance.Name = "comboPerformance";
            this.comboPerformance.Visible = false;
            // 
            // itemVideo
            // 
            resources.ApplyResources(this.itemVideo, "itemVideo");
            // 
            // itemBalance
            // 
            resources.ApplyResources(this.itemBalance, "itemBalance");
            // 
            // itemCPU
            // 
            resources.ApplyResources(this.itemCPU, "itemCPU");
            // 
            // btnTrans
            // 
            this.btnTrans.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnTrans.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnTrans.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnTrans.ImagePaddingHorizontal = 6;
            this.btnTrans.Name = "btnTrans";
            this.btnTrans.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnTrans.Symbol = "\uF0C3";
            this.btnTrans.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnTrans.SymbolSize = 14F;
            resources.ApplyResources(this.btnTrans, "btnTrans");
            this.btnTrans.Click += new System.EventHandler(this.btnTrans_Click);
            // 
            // colorPicker
            // 
            this.colorPicker.AutoExpandOnClick = true;
            this.colorPicker.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.colorPicker.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.colorPicker.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.colorPicker.ImagePaddingHorizontal = 6;
            this.colorPicker.Name = "colorPicker";
            this.colorPicker.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.colorPicker.Symbol = "58379";
            this.colorPicker.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.colorPicker.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.colorPicker.SymbolSize = 14F;
            resources.ApplyResources(this.colorPicker, "colorPicker");
            this.colorPicker.SelectedColorChanged += new System.EventHandler(this.colorPicker_SelectedColorChanged);
            // 
            // btnDebug
            // 
            this.btnDebug.AutoExpandOnClick = true;
            this.btnDebug.BeginGroup = true;
            this.btnDebug.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnDebug.ForeColor = System.Drawing.Color.Gray;
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnOpen,
            this.buttonItem10,
            this.btnAddToCurrent,
            this.AddCAdFileToCurrent,
            this.btnSaveCurrent,
            this.buttonItem1,
            this.btnTest,
            this.btnTest2,
            this.openDWG});
            this.btnDebug.Symbol = "\uF188";
            this.btnDebug.SymbolSize = 14F;
            resources.ApplyResources(this.btnDebug, "btnDebug");
            this.btnDebug.Visible = false;
            // 
            // btnOpen
            // 
            this.btnOpen.Name = "btnOpen";
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // buttonItem10
            // 
            this.buttonItem10.Name = "buttonItem10";
            resources.ApplyResources(this.buttonItem10, "buttonItem10");
            this.buttonItem10.Click += new System.EventHandler(this.buttonItem10_Click);
            // 
            // btnAddToCurrent
            // 
            this.btnAddToCurrent.Name = "btnAddToCurrent";
            resources.ApplyResources(this.btnAddToCurrent, "btnAddToCurrent");
            this.btnAddToCurrent.Click += new System.EventHandler(this.btnAddToCurrent_Click);
            // 
            // AddCAdFileToCurrent
            // 
            this.AddCAdFileToCurrent.Name = "AddCAdFileToCurrent";
            resources.ApplyResources(this.AddCAdFileToCurrent, "AddCAdFileToCurrent");
            this.AddCAdFileToCurrent.Click += new System.EventHandler(this.AddCAdFileToCurrent_Click);
            // 
            // btnSaveCurrent
            // 
            this.btnSaveCurrent.Name = "btnSaveCurrent";
            resources.ApplyResources(this.btnSaveCurrent, "btnSaveCurrent");
            this.btnSaveCurrent.Click += new System.EventHandler(this.btnSaveCurrent_Click);
            // 
            // buttonItem1
            // 
            this.buttonItem1.Name = "buttonItem1";
            resources.ApplyResources(this.buttonItem1, "buttonItem1");
            this.buttonItem1.Click += new System.EventHandler(this.buttonItem1_Click);
            // 
            // btnTest
            // 
            this.btnTest.Name = "btnTest";
            this.btnTest.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.buttonItem2,
            this.buttonItem3,
            this.btnRenderMode});
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // buttonItem2
            // 
            this.buttonItem2.Name = "buttonItem2";
            resources.ApplyResources(this.buttonItem2, "buttonItem2");
            this.buttonItem2.Click += new System.EventHandler(this.buttonItem2_Click);
            // 
            // buttonItem3
            // 
            this.buttonItem3.Name = "buttonItem3";
            resources.ApplyResources(this.buttonItem3, "buttonItem3");
            this.buttonItem3.Click += new System.EventHandler(this.buttonItem3_Click);
            // 
            // btnRenderMode
            // 
            this.btnRenderMode.Name = "btnRenderMode";
            resources.ApplyResources(this.btnRenderMode, "btnRenderMode");
            this.btnRenderMode.Click += new System.EventHandler(this.btnRenderMode_Click);
            // 
            // btnTest2
            // 
            this.btnTest2.Name = "btnTest2";
            resources.ApplyResources(this.btnTest2, "btnTest2");
            this.btnTest2.Click += new System.EventHandler(this.btnTest2_Click);
            // 
            // openDWG
            // 
            this.openDWG.Name = "openDWG";
            resources.ApplyResources(this.openDWG, "openDWG");
            this.openDWG.Click += new System.EventHandler(this.openDWG_Click);
            // 
            // toolBar
            // 
            this.toolBar.AntiAlias = true;
            this.toolBar.BackColor = System.Drawing.SystemColors.Control;
            // 
            // 
            // 
            this.toolBar.ColorScheme.ItemBackground = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.IsMaximized = false;
            this.toolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCancel,
            this.btnZoomAll,
            this.btnPerspactive,
            this.btnWalkThrough,
            this.btnSlice,
            this.buttonItem4,
            this.btnTrans,
            this.btnRotation,
            this.btnRotAroundPt,
            this.btnDistance,
            this.btnShadeMode,
            this.btnViews,
            this.colorPicker,
            this.btnDebug,
            this.labelItem2,
            this.comboPerformance,
            this.btnClose});
            this.toolBar.Name = "toolBar";
            this.toolBar.RoundCorners = false;
            this.toolBar.Stretch = true;
            this.toolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.toolBar.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnCancel.ImagePaddingHorizontal = 6;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnCancel.Symbol = "58393";
            this.btnCancel.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnCancel.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnCancel.SymbolSize = 14F;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Click += new System.EventHandler(this.buttonItem9_Click);
            // 
            // buttonItem4
            // 
            this.buttonItem4.AutoCheckOnClick = true;
            this.buttonItem4.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem4.ImagePaddingHorizontal = 6;
            this.buttonItem4.Name = "buttonItem4";
            this.buttonItem4.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.buttonItem4.Symbol = "\uF00D";
            this.buttonItem4.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem4.SymbolSize = 14F;
            resources.ApplyResources(this.buttonItem4, "buttonItem4");
            this.buttonItem4.Visible = false;
            this.buttonItem4.Click += new System.EventHandler(this.buttonItem4_Click);
            // 
            // btnClose
            // 
            this.btnClose.BeginGroup = true;
            this.btnClose.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnClose.ImagePaddingHorizontal = 6;
            this.btnClose.Name = "btnClose";
            this.btnClose.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnClose.Symbol = "59564";
            this.btnClose.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnClose.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnClose.SymbolSize = 14F;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Visible = false;
            this.btnClose.Click += new System.EventHandler(this.buttonItem11_Click);
            // 
            // panelBar
            // 
            resources.ApplyResources(this.panelBar, "panelBar");
            this.panelBar.BackColor = System.Drawing.SystemColors.Control;
            this.panelBar.Name = "panelBar";
            // 
            // comboItem1
            // 
            resources.ApplyResources(this.comboItem1, "comboItem1");
            // 
            // comboItem2
            // 
            resources.ApplyResources(this.comboItem2, "comboItem2");
            // 
            // comboItem3
            // 
            resources.ApplyResources(this.comboItem3, "comboItem3");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Name = "panel1";
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.BackColor = System.Drawing.SystemColors.Control;
            // 
            // 
            // 
            this.bar1.ColorScheme.ItemBackground = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            resources.ApplyResources(this.bar1, "bar1");
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCancel_2D,
            this.buttonItem7,
            this.buttonItem5,
            this.btnZoomE_2D,
            this.btnZoomOut_2D,
            this.btnZoomIn_2D,
            this.btnPan_2D,
            this.buttonItem8,
            this.btnLength_2D,
            this.btnArea_2D,
            this.btnClear2DLine,
            this.btnLayer_brush,
            this.btnLayer_2D,
            this.btnCloseLayer,
            this.btnOrtho,
            this.btnOsnap,
            this.colorPickerDropDown3,
            this.btnSet});
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.bar1.TabStop = false;
            // 
            // btnCancel_2D
            // 
            this.btnCancel_2D.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnCancel_2D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel_2D.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnCancel_2D.ImagePaddingHorizontal = 6;
            this.btnCancel_2D.Name = "btnCancel_2D";
            this.btnCancel_2D.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnCancel_2D.Symbol = "58393";
            this.btnCancel_2D.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnCancel_2D.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnCancel_2D.SymbolSize = 14F;
            resources.ApplyResources(this.btnCancel_2D, "btnCancel_2D");
            this.btnCancel_2D.Visible = false;
            this.btnCancel_2D.Click += new System.EventHandler(this.btnCancel_2D_Click);
            // 
            // buttonItem7
            // 
            this.buttonItem7.AutoExpandOnClick = true;
            this.buttonItem7.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem7.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem7.ImagePaddingHorizontal = 6;
            this.buttonItem7.Name = "buttonItem7";
            this.buttonItem7.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.buttonItem7.Symbol = "\uF002";
            this.buttonItem7.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem7.SymbolSize = 14F;
            resources.ApplyResources(this.buttonItem7, "buttonItem7");
            this.buttonItem7.Visible = false;
            this.buttonItem7.Click += new System.EventHandler(this.buttonItem7_Click_2);
            // 
            // buttonItem5
            // 
            this.buttonItem5.BeginGroup = true;
            this.buttonItem5.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem5.Icon = ((System.Drawing.Icon)(resources.GetObject("buttonItem5.Icon")));
            this.buttonItem5.ImagePaddingHorizontal = 6;
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.buttonItem5.Symbol = "58306";
            this.buttonItem5.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem5.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.buttonItem5.SymbolSize = 14F;
            resources.ApplyResources(this.buttonItem5, "buttonItem5");
            this.buttonItem5.Click += new System.EventHandler(this.buttonItem5_Click_1);
            this.buttonItem5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonItem5_MouseUp);
            // 
            // btnZoomE_2D
            // 
            this.btnZoomE_2D.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnZoomE_2D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnZoomE_2D.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnZoomE_2D.ImagePaddingHorizontal = 6;
            this.btnZoomE_2D.Name = "btnZoomE_2D";
            this.btnZoomE_2D.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnZoomE_2D.Symbol = "\uF0B2";
            this.btnZoomE_2D.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnZoomE_2D.SymbolSize = 14F;
            resources.ApplyResources(this.btnZoomE_2D, "btnZoomE_2D");
            this.btnZoomE_2D.Click += new System.EventHandler(this.btnZoomE_2D_Click);
            // 
            // btnZoomOut_2D
            // 
            this.btnZoomOut_2D.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnZoomOut_2D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnZoomOut_2D.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnZoomOut_2D.Icon = ((System.Drawing.Icon)(resources.GetObject("btnZoomOut_2D.Icon")));
            this.btnZoomOut_2D.ImagePaddingHorizontal = 6;
            this.btnZoomOut_2D.Name = "btnZoomOut_2D";
            this.btnZoomOut_2D.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnZoomOut_2D.Symbol = "\uF00E";
            this.btnZoomOut_2D.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnZoomOut_2D.SymbolSize = 14F;
            resources.ApplyResources(this.btnZoomOut_2D, "btnZoomOut_2D");
            this.btnZoomOut_2D.Click += new System.EventHandler(this.btnZoomOut_2D_Click);
            // 
            // btnZoomIn_2D
            // 
            this.btnZoomIn_2D.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnZoomIn_2D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnZoomIn_2D.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnZoomIn_2D.ImagePaddingHorizontal = 6;
            this.btnZoomIn_2D.Name = "btnZoomIn_2D";
            this.btnZoomIn_2D.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnZoomIn_2D.Symbol = "\uF010";
            this.btnZoomIn_2D.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnZoomIn_2D.SymbolSize = 14F;
            resources.ApplyResources(this.btnZoomIn_2D, "btnZoomIn_2D");
            this.btnZoomIn_2D.Click += new System.EventHandler(this.btnZoomIn_2D_Click);
            // 
            // btnPan_2D
            // 
            this.btnPan_2D.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPan_2D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnPan_2D.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnPan_2D.Icon = ((System.Drawing.Icon)(resources.GetObject("btnPan_2D.Icon")));
            this.btnPan_2D.ImagePaddingHorizontal = 6;
            this.btnPan_2D.Name = "btnPan_2D";
            this.btnPan_2D.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnPan_2D.Symbol = "\uF047";
            this.btnPan_2D.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnPan_2D.SymbolSize = 14F;
            resources.ApplyResources(this.btnPan_2D, "btnPan_2D");
            this.btnPan_2D.Click += new System.EventHandler(this.btnPan_2D_Click);
            // 
            // buttonItem8
            // 
            this.buttonItem8.AutoExpandOnClick = true;
            this.buttonItem8.BeginGroup = true;
            this.buttonItem8.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem8.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonItem8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem8.ImagePaddingHorizontal = 6;
            this.buttonItem8.Name = "buttonItem8";
            this.buttonItem8.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.buttonItem8.Symbol = "58396";
            this.buttonItem8.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.buttonItem8.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.buttonItem8.SymbolSize = 14F;
            resources.ApplyResources(this.buttonItem8, "buttonItem8");
            this.buttonItem8.Click += new System.EventHandler(this.buttonItem8_Click_1);
            // 
            // btnLength_2D
            // 
            this.btnLength_2D.AutoExpandOnClick = true;
            this.btnLength_2D.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnLength_2D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnLength_2D.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnLength_2D.ImagePaddingHorizontal = 6;
            this.btnLength_2D.Name = "btnLength_2D";
            this.btnLength_2D.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnLength_2D.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnOrtho2,
            this.btnMeasureLenght,
            this.btnAlignment,
            this.btnLineMeasure,
            this.btnMarkCard});
            this.btnLength_2D.Symbol = "58396";
            this.btnLength_2D.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnLength_2D.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnLength_2D.SymbolSize = 14F;
            resources.ApplyResources(this.btnLength_2D, "btnLength_2D");
            // 
            // btnOrtho2
            // 
            this.btnOrtho2.Name = "btnOrtho2";
            this.btnOrtho2.Symbol = "57901";
            this.btnOrtho2.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnOrtho2.SymbolSize = 12F;
            resources.ApplyResources(this.btnOrtho2, "btnOrtho2");
            this.btnOrtho2.Visible = false;
            this.btnOrtho2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnOrtho2_MouseUp);
            // 
            // btnMeasureLenght
            // 
            this.btnMeasureLenght.Name = "btnMeasureLenght";
            this.btnMeasureLenght.Symbol = "58396";
            this.btnMeasureLenght.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnMeasureLenght.SymbolSize = 12F;
            resources.ApplyResources(this.btnMeasureLenght, "btnMeasureLenght");
            this.btnMeasureLenght.Visible = false;
            this.btnMeasureLenght.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnMeasureLenght_MouseUp);
            // 
            // btnAlignment
            // 
            this.btnAlignment.Name = "btnAlignment";
            this.btnAlignment.Symbol = "\uF065";
            this.btnAlignment.SymbolSize = 12F;
            resources.ApplyResources(this.btnAlignment, "btnAlignment");
            this.btnAlignment.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnAlignment_MouseUp);
            // 
            // btnLineMeasure
            // 
            this.btnLineMeasure.Name = "btnLineMeasure";
            this.btnLineMeasure.Symbol = "\uF07E";
            this.btnLineMeasure.SymbolSize = 12F;
            resources.ApplyResources(this.btnLineMeasure, "btnLineMeasure");
            this.btnLineMeasure.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnLineMeasure_MouseUp);
            // 
            // btnMarkCard
            // 
            this.btnMarkCard.Name = "btnMarkCard";
            this.btnMarkCard.Symbol = "59572";
            this.btnMarkCard.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnMarkCard.SymbolSize = 12F;
            resources.ApplyResources(this.btnMarkCard, "btnMarkCard");
            this.btnMarkCard.Click += new System.EventHandler(this.btnMarkCord_Click);
            // 
            // btnArea_2D
            // 
            this.btnArea_2D.AutoExpandOnClick = true;
            this.btnArea_2D.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnArea_2D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnArea_2D.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnArea_2D.ImagePaddingHorizontal = 6;
            this.btnArea_2D.Name = "btnArea_2D";
            this.btnArea_2D.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnArea_2D.Symbol = "58307";
            this.btnArea_2D.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnArea_2D.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnArea_2D.SymbolSize = 14F;
            resources.ApplyResources(this.btnArea_2D, "btnArea_2D");
            this.btnArea_2D.Click += new System.EventHandler(this.btnArea_2D_Click);
            // 
            // btnClear2DLine
            // 
            this.btnClear2DLine.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnClear2DLine.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClear2DLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnClear2DLine.ImagePaddingHorizontal = 6;
            this.btnClear2DLine.Name = "btnClear2DLine";
            this.btnClear2DLine.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnClear2DLine.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnClearAllDim,
            this.btnClearSelectDim});
            this.btnClear2DLine.Symbol = "\uF12D";
            this.btnClear2DLine.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnClear2DLine.SymbolSize = 14F;
            resources.ApplyResources(this.btnClear2DLine, "btnClear2DLine");
            // 
            // btnClearAllDim
            // 
            this.btnClearAllDim.Name = "btnClearAllDim";
            resources.ApplyResources(this.btnClearAllDim, "btnClearAllDim");
            this.btnClearAllDim.Click += new System.EventHandler(this.btnClear2DLine_Click);
            // 
            // btnClearSelectDim
            // 
            this.btnClearSelectDim.Name = "btnClearSelectDim";
            resources.ApplyResources(this.btnClearSelectDim, "btnClearSelectDim");
            this.btnClearSelectDim.Click += new System.EventHandler(this.btnClearSelectDim_Click);
            // 
            // btnLayer_brush
            // 
            this.btnLayer_brush.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnLayer_brush.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnLayer_brush.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnLayer_brush.Name = "btnLayer_brush";
            this.btnLayer_brush.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.btnLayer_brush.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnLine,
            this.btnPLine,
            this.btnRect,
            this.btnArc,
            this.btnCircle,
            this.btnBrushClear});
            this.btnLayer_brush.Symbol = "\uF040";
            this.btnLayer_brush.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnLayer_brush.SymbolSize = 12F;
            resources.ApplyResources(this.btnLayer_brush, "btnLayer_brush");
            this.btnLayer_brush.Click += new System.EventHandler(this.buttonItem17_Click);
            // 
            // btnLine
            // 
            this.btnLine.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnLine.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnLine.ImagePaddingHorizontal = 6;
            this.btnLine.Name = "btnLine";
            this.btnLine.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnLine.Symbol = "58276";
            this.btnLine.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnLine.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnLine.SymbolSize = 14F;
            resources.ApplyResources(this.btnLine, "btnLine");
            this.btnLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnLine_MouseUp);
            // 
            // btnPLine
            // 
            this.btnPLine.AutoExpandOnClick = true;
            this.btnPLine.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnPLine.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnPLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnPLine.ImagePaddingHorizontal = 6;
            this.btnPLine.Name = "btnPLine";
            this.btnPLine.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnPLine.Symbol = "57685";
            this.btnPLine.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnPLine.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnPLine.SymbolSize = 14F;
            resources.ApplyResources(this.btnPLine, "btnPLine");
            this.btnPLine.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnPLine_MouseUp);
            // 
            // btnRect
            // 
            this.btnRect.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnRect.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnRect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnRect.ImagePaddingHorizontal = 6;
            this.btnRect.Name = "btnRect";
            this.btnRect.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnRect.Symbol = "58301";
            this.btnRect.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnRect.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnRect.SymbolSize = 14F;
            resources.ApplyResources(this.btnRect, "btnRect");
            this.btnRect.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRect_MouseUp);
            // 
            // btnArc
            // 
            this.btnArc.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnArc.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnArc.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnArc.ImagePaddingHorizontal = 6;
            this.btnArc.Name = "btnArc";
            this.btnArc.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnArc.Symbol = "58705";
            this.btnArc.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnArc.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnArc.SymbolSize = 14F;
            resources.ApplyResources(this.btnArc, "btnArc");
            this.btnArc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnArc_MouseUp);
            // 
            // btnCircle
            // 
            this.btnCircle.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnCircle.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCircle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnCircle.ImagePaddingHorizontal = 6;
            this.btnCircle.Name = "btnCircle";
            this.btnCircle.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnCircle.Symbol = "\uF1DB";
            this.btnCircle.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnCircle.SymbolSize = 14F;
            resources.ApplyResources(this.btnCircle, "btnCircle");
            this.btnCircle.Click += new System.EventHandler(this.btnCircle_Click);
            // 
            // btnBrushClear
            // 
            this.btnBrushClear.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnBrushClear.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnBrushClear.Name = "btnBrushClear";
            this.btnBrushClear.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.btnBrushClear.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnClearAll,
            this.btnClearSelected});
            this.btnBrushClear.Symbol = "\uF12D";
            this.btnBrushClear.SymbolSize = 12F;
            resources.ApplyResources(this.btnBrushClear, "btnBrushClear");
            // 
            // btnClearAll
            // 
            this.btnClearAll.Name = "btnClearAll";
            resources.ApplyResources(this.btnClearAll, "btnClearAll");
            this.btnClearAll.Click += new System.EventHandler(this.btnBrushClear_Click);
            // 
            // btnClearSelected
            // 
            this.btnClearSelected.Name = "btnClearSelected";
            resources.ApplyResources(this.btnClearSelected, "btnClearSelected");
            this.btnClearSelected.Click += new System.EventHandler(this.btnSelectedClear_Click);
            // 
            // btnLayer_2D
            // 
            this.btnLayer_2D.AutoExpandOnClick = true;
            this.btnLayer_2D.BeginGroup = true;
            this.btnLayer_2D.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnLayer_2D.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnLayer_2D.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnLayer_2D.ImagePaddingHorizontal = 6;
            this.btnLayer_2D.Name = "btnLayer_2D";
            this.btnLayer_2D.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnLayer_2D.Symbol = "\uF0C5";
            this.btnLayer_2D.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnLayer_2D.SymbolSize = 14F;
            resources.ApplyResources(this.btnLayer_2D, "btnLayer_2D");
            this.btnLayer_2D.Click += new System.EventHandler(this.btnLayer_2D_Click);
            // 
            // btnCloseLayer
            // 
            this.btnCloseLayer.AutoExpandOnClick = true;
            this.btnCloseLayer.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnCloseLayer.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCloseLayer.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnCloseLayer.Icon = ((System.Drawing.Icon)(resources.GetObject("btnCloseLayer.Icon")));
            this.btnCloseLayer.ImagePaddingHorizontal = 6;
            this.btnCloseLayer.Name = "btnCloseLayer";
            this.btnCloseLayer.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnCloseLayer.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnCloseOtherLayer});
            this.btnCloseLayer.Symbol = "59637";
            this.btnCloseLayer.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnCloseLayer.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnCloseLayer.SymbolSize = 14F;
            resources.ApplyResources(this.btnCloseLayer, "btnCloseLayer");
            this.btnCloseLayer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnCloseLayer_MouseDown);
            // 
            // btnCloseOtherLayer
            // 
            this.btnCloseOtherLayer.Name = "btnCloseOtherLayer";
            this.btnCloseOtherLayer.Symbol = "59637";
            this.btnCloseOtherLayer.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnCloseOtherLayer.SymbolSize = 12F;
            resources.ApplyResources(this.btnCloseOtherLayer, "btnCloseOtherLayer");
            this.btnCloseOtherLayer.Click += new System.EventHandler(this.btnCloseOtherLayer_Click);
            // 
            // btnOrtho
            // 
            this.btnOrtho.BeginGroup = true;
            this.btnOrtho.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnOrtho.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOrtho.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnOrtho.ImagePaddingHorizontal = 6;
            this.btnOrtho.Name = "btnOrtho";
            this.btnOrtho.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnOrtho.Symbol = "57901";
            this.btnOrtho.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnOrtho.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnOrtho.SymbolSize = 14F;
            resources.ApplyResources(this.btnOrtho, "btnOrtho");
            this.btnOrtho.Visible = false;
            // 
            // btnOsnap
            // 
            this.btnOsnap.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnOsnap.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOsnap.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnOsnap.ImagePaddingHorizontal = 6;
            this.btnOsnap.Name = "btnOsnap";
            this.btnOsnap.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnOsnap.Symbol = "58336";
            this.btnOsnap.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnOsnap.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.btnOsnap.SymbolSize = 14F;
            resources.ApplyResources(this.btnOsnap, "btnOsnap");
            this.btnOsnap.Visible = false;
            this.btnOsnap.Click += new System.EventHandler(this.btnOsnap_Click);
            // 
            // colorPickerDropDown3
            // 
            this.colorPickerDropDown3.AutoExpandOnClick = true;
            this.colorPickerDropDown3.BeginGroup = true;
            this.colorPickerDropDown3.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.colorPickerDropDown3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.colorPickerDropDown3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.colorPickerDropDown3.ImagePaddingHorizontal = 6;
            this.colorPickerDropDown3.Name = "colorPickerDropDown3";
            this.colorPickerDropDown3.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.colorPickerDropDown3.Symbol = "58379";
            this.colorPickerDropDown3.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.colorPickerDropDown3.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.colorPickerDropDown3.SymbolSize = 14F;
            resources.ApplyResources(this.colorPickerDropDown3, "colorPickerDropDown3");
            this.colorPickerDropDown3.SelectedColorChanged += new System.EventHandler(this.colorPickerDropDown3_SelectedColorChanged);
            // 
            // btnSet
            // 
            this.btnSet.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnSet.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnSet.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnSet.Icon = ((System.Drawing.Icon)(resources.GetObject("btnSet.Icon")));
            this.btnSet.ImagePaddingHorizontal = 6;
            this.btnSet.Name = "btnSet";
            this.btnSet.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.btnSet.Symbol = "\uF013";
            this.btnSet.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.btnSet.SymbolSize = 14F;
            resources.ApplyResources(this.btnSet, "btnSet");
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // comboItem4
            // 
            resources.ApplyResources(this.comboItem4, "comboItem4");
            // 
            // comboItem5
            // 
            resources.ApplyResources(this.comboItem5, "comboItem5");
            // 
            // comboItem6
            // 
            resources.ApplyResources(this.comboItem6, "comboItem6");
            // 
            // colorPickerDropDown1
            // 
            this.colorPickerDropDown1.AutoExpandOnClick = true;
            this.colorPickerDropDown1.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.colorPickerDropDown1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.colorPickerDropDown1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.colorPickerDropDown1.ImagePaddingHorizontal = 6;
            this.colorPickerDropDown1.Name = "colorPickerDropDown1";
            this.colorPickerDropDown1.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.colorPickerDropDown1.Symbol = "58379";
            this.colorPickerDropDown1.SymbolColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.colorPickerDropDown1.SymbolSet = DevComponents.DotNetBar.eSymbolSet.Material;
            this.colorPickerDropDown1.SymbolSize = 14F;
            resources.ApplyResources(this.colorPickerDropDown1, "colorPickerDropDown1");
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = true;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.文字查找ToolStripMenuItem,
            this.放大ToolStripMenuItem,
            this.缩小ToolStripMenuItem,
            this.itemSelectLarge,
            this.平移horizalMove,
            this.长度ToolStripMenuItem,
            this.面积ToolStripMenuItem,
            this.btnClearLineMenu,
            this.图层ToolStripMenuItem,
            this.清除画笔ToolStripMenuItem1});
            this.contextMenuStrip1.Name = "menuRightClick";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Click += new System.EventHandler(this.menuShowAll_Click);
            // 
            // 文字查找ToolStripMenuItem
            // 
            this.文字查找ToolStripMenuItem.Name = "文字查找ToolStripMenuItem";
            resources.ApplyResources(this.文字查找ToolStripMenuItem, "文字查找ToolStripMenuItem");
            this.文字查找ToolStripMenuItem.Click += new System.EventHandler(this.buttonItem7_Click_2);
            // 
            // 放大ToolStripMenuItem
            // 
            this.放大ToolStripMenuItem.Name = "放大ToolStripMenuItem";
            resources.ApplyResources(this.放大ToolStripMenuItem, "放大ToolStripMenuItem");
            this.放大ToolStripMenuItem.Click += new System.EventHandler(this.btnZoomOut_2D_Click);
            // 
            // 缩小ToolStripMenuItem
            // 
            this.缩小ToolStripMenuItem.Name = "缩小ToolStripMenuItem";
            resources.ApplyResources(this.缩小ToolStripMenuItem, "缩小ToolStripMenuItem");
            this.缩小ToolStripMenuItem.Click += new System.EventHandler(this.btnZoomIn_2D_Click);
            // 
            // itemSelectLarge
            // 
            this.itemSelectLarge.Name = "itemSelectLarge";
            resources.ApplyResources(this.itemSelectLarge, "itemSelectLarge");
            this.itemSelectLarge.Click += new System.EventHandler(this.buttonItem5_Click_1);
            this.itemSelectLarge.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonItem5_MouseUp);
            // 
            // 平移horizalMove
            // 
            this.平移horizalMove.Name = "平移horizalMove";
            resources.ApplyResources(this.平移horizalMove, "平移horizalMove");
            this.平移horizalMove.Click += new System.EventHandler(this.btnPan_2D_Click);
            // 
            // 长度ToolStripMenuItem
            // 
            this.长度ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.任意测量toolStripMenuItem,
            this.正交测量ToolStripMenuItem});
            this.长度ToolStripMenuItem.Name = "长度ToolStripMenuItem";
            resources.ApplyResources(this.长度ToolStripMenuItem, "长度ToolStripMenuItem");
            this.长度ToolStripMenuItem.Click += new System.EventHandler(this.btnLength_2D_Click);
            // 
            // 任意测量toolStripMenuItem
            // 
            this.任意测量toolStripMenuItem.Name = "任意测量toolStripMenuItem";
            resources.ApplyResources(this.任意测量toolStripMenuItem, "任意测量toolStripMenuItem");
            this.任意测量toolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnAlignment_MouseUp);
            // 
            // 正交测量ToolStripMenuItem
            // 
            this.正交测量ToolStripMenuItem.Name = "正交测量ToolStripMenuItem";
            resources.ApplyResources(this.正交测量ToolStripMenuItem, "正交测量ToolStripMenuItem");
            this.正交测量ToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnLineMeasure_MouseUp);
            // 
            // 面积ToolStripMenuItem
            // 
            this.面积ToolStripMenuItem.Name = "面积ToolStripMenuItem";
            resources.ApplyResources(this.面积ToolStripMenuItem, "面积ToolStripMenuItem");
            this.面积ToolStripMenuItem.Click += new System.EventHandler(this.btnArea_2D_Click);
            // 
            // btnClearLineMenu
            // 
            this.btnClearLineMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tripClearAllMeasure,
            this.tripClearSelectMeasure});
            this.btnClearLineMenu.Name = "btnClearLineMenu";
            resources.ApplyResources(this.btnClearLineMenu, "btnClearLineMenu");
            // 
            // tripClearAllMeasure
            // 
            this.tripClearAllMeasure.Name = "tripClearAllMeasure";
            resources.ApplyResources(this.tripClearAllMeasure, "tripClearAllMeasure");
            this.tripClearAllMeasure.Click += new System.EventHandler(this.btnClearLineMenu_Click);
            // 
            // tripClearSelectMeasure
            // 
            this.tripClearSelectMeasure.Name = "tripClearSelectMeasure";
            resources.ApplyResources(this.tripClearSelectMeasure, "tripClearSelectMeasure");
            this.tripClearSelectMeasure.Click += new System.EventHandler(this.btnClearSelectDim_Click);
            // 
            // 图层ToolStripMenuItem
            // 
            this.图层ToolStripMenuItem.Name = "图层ToolStripMenuItem";
            resources.ApplyResources(this.图层ToolStripMenuItem, "图层ToolStripMenuItem");
            this.图层ToolStripMenuItem.Click += new System.EventHandler(this.btnLayer_2D_Click);
            // 
            // 清除画笔ToolStripMenuItem1
            // 
            this.清除画笔ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.全部ToolStripMenuItem1,
            this.选中ToolStripMenuItem1});
            this.清除画笔ToolStripMenuItem1.Name = "清除画笔ToolStripMenuItem1";
            resources.ApplyResources(this.清除画笔ToolStripMenuItem1, "清除画笔ToolStripMenuItem1");
            // 
            // 全部ToolStripMenuItem1
            // 
            this.全部ToolStripMenuItem1.Name = "全部ToolStripMenuItem1";
            resources.ApplyResources(this.全部ToolStripMenuItem1, "全部ToolStripMenuItem1");
            this.全部ToolStripMenuItem1.Click += new System.EventHandler(this.btnBrushClear_Click);
            // 
            // 选中ToolStripMenuItem1
            // 
            this.选中ToolStripMenuItem1.Name = "选中ToolStripMenuItem1";
            resources.ApplyResources(this.选中ToolStripMenuItem1, "选中ToolStripMenuItem1");
            this.选中ToolStripMenuItem1.Click += new System.EventHandler(this.btnSelectedClear_Click);
            // 
            // VDrawCommonControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panelBar);
            this.Controls.Add(this.splitContainerView);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.toolBar);
            resources.ApplyResources(this, "$this");
            this.Name = "VDrawCommonControl";
            this.Load += new System.EventHandler(this.VDrawCommonControl_Load);
            this.splitContainerView.Panel1.ResumeLayout(false);
            this.splitContainerView.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerView)).EndInit();
            this.splitContainerView.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panelvDrawParent.ResumeLayout(false);
            this.panelvDrawParent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bar2)).EndInit();
            this.bar2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridLayer)).EndInit();
            this.splitContainerWindow.Panel1.ResumeLayout(false);
            this.splitContainerWindow.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerWindow)).EndInit();
            this.splitContainerWindow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeModel)).EndInit();
            this.menuRightClick.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainerView;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainerWindow;
		private ButtonItem btnViews;
		private ButtonItem btnTopView;
		private ButtonItem btnBottomView;
		private ButtonItem btnFrontView;
		private ButtonItem btnBackView;
		private ButtonItem btnLeftView;
		private ButtonItem btnRightView;
		private ButtonItem btnNEView;
		private ButtonItem btnNWView;
		private ButtonItem btnSEView;
		private ButtonItem btnSWView;
		private ButtonItem btnDistance;
		private ButtonItem btnDist;
		private ButtonItem btnVerDist;
		private ButtonItem btnHorDist;
		private ButtonItem btnArea;
		private ButtonItem btnCleanDim;
		private ButtonItem btnDebug;
		private ButtonItem btnOpen;
		private ButtonItem btnAddToCurrent;
		private ButtonItem btnSaveCurrent;
		internal System.Windows.Forms.Button button1;
		internal System.Windows.Forms.Button button2;
		internal System.Windows.Forms.Button button3;
		internal ButtonItem buttonItem10;
		internal ButtonItem buttonItem4;
		internal ButtonItem buttonItem6;
		internal ButtonItem buttonItem7;
		internal ButtonItem buttonItem8;
		private ButtonItem buttonItem5;
		internal System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panelvDrawParent;
		private System.Windows.Forms.Panel panelBar;
		private System.Windows.Forms.Panel panel1;
		public Bar bar2;
		public Bar bar1;
		private ButtonItem btnCancel;
		private ButtonItem btnClose;
		private ButtonItem btnZoomAll;
		private ButtonItem btnRotation;
		private ButtonItem btnRotAroundPt;
		private ButtonItem btnZoomE_2D;
		private ButtonItem btnZoomOut_2D;
		private ButtonItem btnZoomIn_2D;
		private ButtonItem btnPan_2D;
		private ButtonItem btnLength_2D;
		private ButtonItem btnOrtho2;
		internal ButtonItem btnMeasureLenght;
		internal ButtonItem btnAlignment;
		private ButtonItem btnArea_2D;
		private ButtonItem btnClear2DLine;
		private ButtonItem btnLine;
		private ButtonItem btnPLine;
		private ButtonItem btnRect;
		private ButtonItem btnArc;
		private ButtonItem btnCircle;
		private ButtonItem btnBrushClear;
		private ButtonItem btnClearAll;
		private ButtonItem btnClearSelected;
		private ButtonItem btnLayer_2D;
		private ButtonItem btnCloseLayer;
		private ButtonItem btnOrtho;
		private ButtonItem btnOsnap;
		private ButtonItem btnSet;
		private ButtonItem btnCancel_2D;
		internal ButtonItem btnLayer_brush;
		internal ButtonItem btnLineMeasure;
		private ButtonItem btnClearAllDim;
		private ButtonItem btnClearSelectDim;
		private LabelItem labelItem2;
		private DevComponents.DotNetBar.Controls.ProgressBarX progressbarX;
		private DevComponents.Editors.ComboItem comboItem3;
		private DevComponents.Editors.ComboItem comboItem2;
		private DevComponents.Editors.ComboItem comboItem1;
		private ButtonItem buttonItem1;
		private ButtonItem AddCAdFileToCurrent;
		private DevComponents.DotNetBar.LabelX labelX1;
		private DevComponents.DotNetBar.LabelX labelX2;
		public System.Windows.Forms.ToolTip tip;
		private ButtonItem buttonItem2;
		private ButtonItem buttonItem3;
		private ButtonItem btnMarkCard;
		private ColorPickerDropDown colorPicker;
		private ColorPickerDropDown colorPickerDropDown1;
		private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
		public System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem itemSelectLarge;
		private System.Windows.Forms.ToolStripMenuItem 平移horizalMove;
		private System.Windows.Forms.ToolStripMenuItem 长度ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 任意测量toolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 正交测量ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 面积ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem btnClearLineMenu;
		private System.Windows.Forms.ToolStripMenuItem tripClearAllMeasure;
		private System.Windows.Forms.ToolStripMenuItem tripClearSelectMeasure;
		private System.Windows.Forms.ToolStripMenuItem 图层ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 清除画笔ToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem 全部ToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem 选中ToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem 文字查找ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 放大ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 缩小ToolStripMenuItem;
		private System.Windows.Forms.ToolTip entityTip;
        private AdvTree treeModel;
        private NodeConnector nodeConnector1;
        private ElementStyle elementStyle1;

    }
}
