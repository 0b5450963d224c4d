using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Geometry;
using VectorDraw.Professional.Control;
using VectorDraw.Render;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 选项设置：编辑C_Globals.optionParam并应用到控件，确定返回DialogResult.OK
    /// </summary>
    public class frmOption : Form
    {
        /// <summary>
        /// 要应用设置的控件
        /// </summary>
        public VectorDrawBaseControl vdraw;
        private readonly CheckBox chkFill = new CheckBox { Text = "绘制面积填充", Location = new Point(15, 12), AutoSize = true };
        private readonly CheckBox chkLineWidth = new CheckBox { Text = "按线宽显示", Location = new Point(15, 38), AutoSize = true };
        private readonly CheckBox chkTransparent = new CheckBox { Text = "透明显示填充", Location = new Point(15, 64), AutoSize = true };
        private readonly CheckBox chkSpeed = new CheckBox { Text = "速度优先显示", Location = new Point(15, 90), AutoSize = true };
        private readonly CheckBox chkArea = new CheckBox { Text = "面积显示实际值(否则显示平方米)", Location = new Point(15, 116), AutoSize = true };
        private readonly ComboBox cboFont = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 145), Width = 150 };
        private readonly NumericUpDown numScale = new NumericUpDown { DecimalPlaces = 2, Minimum = 0.01m, Maximum = 100000m, Value = 1, Location = new Point(90, 177), Width = 150 };

        public frmOption()
        {
            Text = "选项设置";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(260, 250);
            cboFont.Items.AddRange(new object[] { "宋体", "仿宋", "黑体", "探索者", "天正" });
            var btnOk = new Button { Text = "确定", Location = new Point(84, 212), Width = 75 };
            var btnCancel = new Button { Text = "取消", Location = new Point(165, 212), Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { chkFill, chkLineWidth, chkTransparent, chkSpeed, chkArea,
                new Label { Text = "字体：", Location = new Point(15, 148), AutoSize = true }, cboFont,
                new Label { Text = "绘图比例：", Location = new Point(15, 180), AutoSize = true }, numScale, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetOptionParam p = C_Globals.optionParam ?? new SetOptionParam();
            chkFill.Checked = p.IsFill;
            chkLineWidth.Checked = p.IsDisplayLineWidth;
            chkTransparent.Checked = p.IsTransparent;
            chkSpeed.Checked = p.IsFirstSpeed;
            chkArea.Checked = p.IsSet ? p.IsMearsureAreaRealValue : C_Globals.IsMearsureAreaRealValue;
            cboFont.SelectedItem = p.FontName ?? C_Globals.FontName ?? "宋体";
            if (cboFont.SelectedIndex < 0) cboFont.SelectedIndex = 0;
            double scale = p.HeightScale > 0 ? p.HeightScale : C_Globals.HeightScale;
            numScale.Value = Math.Min(numScale.Maximum, Math.Max(numScale.Minimum, (decimal)(scale > 0 ? scale : 1)));
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            SetOptionParam p = C_Globals.optionParam ?? new SetOptionParam();
            p.IsFill = chkFill.Checked;
            p.IsDisplayLineWidth = chkLineWidth.Checked;
            p.IsTransparent = chkTransparent.Checked;
            p.IsFirstSpeed = chkSpeed.Checked;
            p.IsMearsureAreaRealValue = chkArea.Checked;
            p.FontName = cboFont.SelectedItem as string;
            p.HeightScale = (double)numScale.Value;
            p.IsSet = true;
            C_Globals.optionParam = p;
            C_Globals.FontName = p.FontName;
            C_Globals.HeightScale = p.HeightScale;
            C_Globals.IsMearsureAreaRealValue = p.IsMearsureAreaRealValue;
            Globals.ShowLineWidth = p.IsDisplayLineWidth;
            Globals.SolidHatchAlpha = p.IsTransparent ? (byte)200 : (byte)255;
            if (vdraw?.ActiveDocument != null)
            {
                vdraw.ActiveDocument.RenderingQuality = p.IsFirstSpeed ? vdRender.RenderingQualityMode.HighSpeed : vdRender.RenderingQualityMode.HighQuality;
                vdraw.ActiveDocument.GlobalRenderProperties.ShowPolyHatch = p.IsFill;
                vdraw.ActiveDocument.Redraw(true);
            }
            DialogResult = DialogResult.OK;
        }
    }
}
