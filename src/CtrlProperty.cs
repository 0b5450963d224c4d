/*
 * Displays a drawing figure's extended properties in a two-level tree grid, with an optional QR
 * code panel above it. ShowEntityProperty clears the grid and QR text, fills the QR code from the
 * assigned generator, then adds one row per property: values starting with "----" become level-0
 * heading rows and the rest become level-1 rows. Assigning QrCodeGenerator shows or collapses the
 * QR panel, and the Load handler re-syncs the QR visibility. The control's Text ends up as
 * "category - name".
 */
using System;
using System.Linq;
using System.Text;
using C1.Win.C1FlexGrid;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using System.Windows.Forms;
namespace SelbeNo.VDraw
{
    /// <summary>
    /// 属性栏Ctrl
    /// </summary>
    public class CtrlProperty : UserControl
    {
        public C1.Win.C1FlexGrid.C1FlexGrid gridProperty;
        private C1.Win.C1BarCode.C1QRCode qrCode;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.ComponentModel.IContainer components = null;

        public CtrlProperty()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 修改XProps为显示Props属性
        /// </summary>
        /// <param name="entity"></param>
        public void ShowEntityProperty(vdFigure entity)
        {
            // Keeping one row leaves only the fixed header, which clears the previous figure's
            // rows; with a null entity the grid stays empty and Text stays "构件".
            gridProperty.Rows.Count = 1;
            if (qrCode.Visible) qrCode.Text = string.Empty;
            this.Text = "构件";

            if (entity == null) return;
            // Without a generator the QR text is left as it is; an empty or null result clears it.
            if (_generator != null)
            {
                var qrString = _generator(entity);
                if (!string.IsNullOrEmpty(qrString))
                    qrCode.Text = qrString;
                else
                    qrCode.Text = string.Empty;
            }
            //获取属性集合
            vdXProperties props = entity.XProperties;           
            // When Props is non-empty, the list from GetXProperties is shown instead of
            // XProperties itself.
            if (entity.Props != "")
            {
                props = entity.GetXProperties();
            }
            
            //遍历实体属性
            foreach (vdXProperty eachProp in props)
            {
                // The match ignores case and accepts any part of the name, so "MyExtensions" is
                // skipped as well.
                if (eachProp.Name.ToLower().Contains("extensions")) continue;
                Row NewRow = gridProperty.Rows.Add();
                NewRow.IsNode = true;
                var propertyName = eachProp.Name;
                var propertyValue = eachProp.PropValue.ToString();
                #region  转换属性栏的名称
                // Only these four reserved names get display labels; any other name is shown
                // unchanged.
                switch (propertyName)
                {
                    case "#Internal":
                        NewRow["name"] = "内部使用";
                        break;
                    case "#name":
                        NewRow["name"] = "名称";
                        break;
                    case "#category":
                        NewRow["name"] = "类型";
                        break;
                    case "#guid":
                        NewRow["name"] = "guid";
                        break;
                    default:
                        NewRow["name"] = propertyName;
                        break;
                }
                #endregion
                // A value starting with "----" becomes a level-0 heading in the Subtotal4 style
                // with an empty value cell, and the level-1 rows that follow nest under it in the
                // tree column. For example, "----Size" followed by "Width" gives a header with one
                // child row.
                if (propertyValue.StartsWith("----"))
                {
                    NewRow.Node.Level = 0;
                    NewRow.Style = gridProperty.Styles["Subtotal4"];
                }
                else
                {
                    NewRow.Node.Level = 1;
                    NewRow["value"] = propertyValue;
                }
            }
            string typeVal = string.Empty,nameVal=string.Empty;
            //获取构件名称
            vdXProperty nameProp = entity.XProperties.FindName("#name");
            if (nameProp != null)
                nameVal = nameProp.PropValue.ToString();
            //获取构件类型
            vdXProperty categoryProp = entity.XProperties.FindName("#category");
            if (categoryProp != null)
                typeVal = categoryProp.PropValue.ToString();
            // With category "Beam" and name "B1" the title is "Beam - B1"; with only the name it
            // is " - B1"; with neither it is empty.
            if (nameVal != string.Empty || typeVal != string.Empty)
                this.Text = typeVal + " - " + nameVal;
            else
                this.Text = "";
        }

        private void CtrlProperty_Load(object sender, EventArgs e)
        {
            // Only the QR control's visibility is synced here; the split panel is collapsed only
            // by the QrCodeGenerator setter.
            qrCode.Visible = _generator != null;
        }

        private GenerateQrCodeFromFigure _generator = null;
        public GenerateQrCodeFromFigure QrCodeGenerator
        {
            get { return _generator; }
            set
            {
                // A null generator collapses the top panel so the grid fills the control. The QR
                // shown for the current figure is not refreshed until the next ShowEntityProperty
                // call.
                this.splitContainer1.Panel1Collapsed = value == null;
                qrCode.Visible = value != null;
                _generator = value;
            }
        }
        /// <summary>
        /// 使得属性栏的滚轮滑动有效，不然滑动屏幕会触发滚轮事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridProperty_MouseEnter(object sender, EventArgs e)
        {
            gridProperty.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a horizontal split with the QR code in the fixed-height top panel (231) and the
        /// grid filling the bottom panel, with grid columns and styles loaded from resources. The
        /// constructor calls this before any member can use the controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlProperty));
            this.gridProperty = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.qrCode = new C1.Win.C1BarCode.C1QRCode();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.gridProperty)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridProperty
            // 
            this.gridProperty.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
            this.gridProperty.ColumnInfo = resources.GetString("gridProperty.ColumnInfo");
            this.gridProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridProperty.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.gridProperty.ExtendLastCol = true;
            this.gridProperty.Location = new System.Drawing.Point(0, 0);
            this.gridProperty.Margin = new System.Windows.Forms.Padding(4);
            this.gridProperty.Name = "gridProperty";
            this.gridProperty.Rows.Count = 1;
            this.gridProperty.Rows.DefaultSize = 20;
            this.gridProperty.Rows.MinSize = 21;
            this.gridProperty.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Cell;
            this.gridProperty.Size = new System.Drawing.Size(267, 314);
            this.gridProperty.StyleInfo = resources.GetString("gridProperty.StyleInfo");
            this.gridProperty.TabIndex = 14;
            this.gridProperty.Text = "0";
            this.gridProperty.Tree.Column = 1;
            this.gridProperty.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("gridProperty.Tree.NodeImageCollapsed")));
            this.gridProperty.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("gridProperty.Tree.NodeImageExpanded")));
            this.gridProperty.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Simple | C1.Win.C1FlexGrid.TreeStyleFlags.Leaf;
            this.gridProperty.MouseEnter += new System.EventHandler(this.gridProperty_MouseEnter);
            // 
            // qrCode
            // 
            this.qrCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.qrCode.ErrorCorrectionLevel = C1.Win.C1BarCode.ErrorCorrectionLevel.M;
            this.qrCode.Location = new System.Drawing.Point(0, 0);
            this.qrCode.Name = "qrCode";
            this.qrCode.Size = new System.Drawing.Size(267, 231);
            this.qrCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.qrCode.TabIndex = 54;
            this.qrCode.Text = "dfaasfasfasdfasdf";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.qrCode);
            this.splitContainer1.Panel2.Controls.Add(this.gridProperty);
            this.splitContainer1.Size = new System.Drawing.Size(267, 549);
            this.splitContainer1.SplitterDistance = 231;
            this.splitContainer1.TabIndex = 55;
            // 
            // CtrlProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CtrlProperty";
            this.Size = new System.Drawing.Size(267, 549);
            this.Load += new System.EventHandler(this.CtrlProperty_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridProperty)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
     
    }

}
