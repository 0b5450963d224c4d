using System;
using System.Drawing;
using System.Windows.Forms;
using VectorDraw.Professional.Control;
using VectorDraw.Professional.vdObjects;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 捕捉设置：勾选的捕捉模式写入文档的osnapMode
    /// </summary>
    public class frmSnapSet : Form
    {
        private static readonly OsnapMode[] modes = { OsnapMode.END, OsnapMode.INTERS };
        private readonly CheckedListBox lstMode = new CheckedListBox { CheckOnClick = true, Location = new Point(10, 10), Size = new Size(200, 60) };

        /// <summary>
        /// 要设置捕捉的控件
        /// </summary>
        public VectorDrawBaseControl VDraw { get; set; }

        public frmSnapSet()
        {
            Text = "捕捉设置";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            ClientSize = new Size(220, 115);
            lstMode.Items.AddRange(new object[] { "端点", "交点" });
            var btnOk = new Button { Text = "确定", Location = new Point(54, 80), Width = 75 };
            var btnCancel = new Button { Text = "取消", Location = new Point(135, 80), Width = 75, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { lstMode, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            OsnapMode cur = VDraw?.ActiveDocument?.osnapMode ?? OsnapMode.NONE;
            for (int i = 0; i < modes.Length; i++) lstMode.SetItemChecked(i, (cur & modes[i]) != 0);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            OsnapMode mode = OsnapMode.NONE;
            for (int i = 0; i < modes.Length; i++)
                if (lstMode.GetItemChecked(i)) mode |= modes[i];
            if (VDraw?.ActiveDocument != null) VDraw.ActiveDocument.osnapMode = mode;
            DialogResult = DialogResult.OK;
        }
    }
}
