using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 透明度设置：trackBar1取值0(全透明)到255(不透明)，确定返回DialogResult.Yes
    /// </summary>
    public class frmTransparent : Form
    {
        public TrackBar trackBar1 = new TrackBar { Minimum = 0, Maximum = 255, TickFrequency = 15, Value = 255, Location = new Point(10, 30), Width = 260 };
        private readonly Label lblValue = new Label { Location = new Point(12, 8), AutoSize = true };

        public frmTransparent()
        {
            Text = "透明度设置";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(280, 120);
            var btnOk = new Button { Text = "确定", Location = new Point(110, 85), Width = 75, DialogResult = DialogResult.Yes };
            var btnCancel = new Button { Text = "取消", Location = new Point(195, 85), Width = 75, DialogResult = DialogResult.Cancel };
            trackBar1.ValueChanged += (s, e) => lblValue.Text = "不透明度：" + trackBar1.Value;
            Controls.AddRange(new Control[] { lblValue, trackBar1, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            lblValue.Text = "不透明度：" + trackBar1.Value;
        }
    }
}
