using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 比例标定：显示测量长度，输入实际长度，Scale为实际长度/测量长度，确定返回DialogResult.Yes
    /// </summary>
    public class frmAdjust : Form
    {
        private readonly TextBox txtMeasure = new TextBox { ReadOnly = true, Location = new Point(100, 15), Width = 150 };
        private readonly TextBox txtReal = new TextBox { Location = new Point(100, 48), Width = 150 };
        private double measureValue;

        /// <summary>
        /// 比例：实际长度/测量长度
        /// </summary>
        public new double Scale { get; private set; } = 1;

        public frmAdjust()
        {
            Text = "比例标定";
            StartPosition = FormStartPosition.Manual;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(270, 120);
            var btnOk = new Button { Text = "确定", Location = new Point(94, 82), Width = 75 };
            var btnCancel = new Button { Text = "取消", Location = new Point(175, 82), Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] {
                new Label { Text = "测量长度：", Location = new Point(15, 18), AutoSize = true }, txtMeasure,
                new Label { Text = "实际长度：", Location = new Point(15, 51), AutoSize = true }, txtReal, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// 设置测量得到的长度
        /// </summary>
        public void SetMeasureValue(double value)
        {
            measureValue = value;
            txtMeasure.Text = Math.Round(value, 3).ToString();
            txtReal.Text = txtMeasure.Text;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            double real;
            if (!double.TryParse(txtReal.Text.Trim(), out real) || real <= 0 || measureValue <= 0)
            {
                MessageBox.Show("请输入大于0的实际长度！");
                return;
            }
            Scale = real / measureValue;
            DialogResult = DialogResult.Yes;
        }
    }
}
