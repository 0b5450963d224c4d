// The host's part, and no more: a Form that docks the shared viewer and opens the drawing named on the command line.
using System;
using System.Windows.Forms;
using SelbeNo.VDraw;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        var form = new Form { Text = "VDraw Viewer", Width = 1280, Height = 800 };
        VDrawCommonControl viewer = Instantce.VDrawViewer;
        viewer.Dock = DockStyle.Fill;
        form.Controls.Add(viewer);
        if (args.Length > 0)
        {
            form.Shown += (s, e) =>
            {
                if (viewer.IsDwgFile(args[0]))
                {
                    viewer.SetBarVisible(false, true);
                    viewer.OpenDwgFile(args[0]);
                }
                else
                {
                    viewer.SetBarVisible(true, false);
                    viewer.OpenFile(args[0]);
                }
            };
        }
        Application.Run(form);
    }
}
