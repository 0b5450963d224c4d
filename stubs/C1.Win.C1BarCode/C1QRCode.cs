// Stand-in for ComponentOne's QR code control: written from what SelbeNo.VDraw calls; not the vendor's code.
// A PictureBox whose image is the QR code of its Text, encoded by QRCoder.
using System.Drawing;
using System.Windows.Forms;
using QRCoder;

namespace C1.Win.C1BarCode
{
    /// <summary>
    /// Renders Text as a QR code: setting Text or the correction level re-encodes it with QRCoder
    /// into four-pixel black cells on white and disposes the previous image.
    /// </summary>
    public enum ErrorCorrectionLevel { M = (int)QRCodeGenerator.ECCLevel.M }

    public class C1QRCode : PictureBox
    {
        private ErrorCorrectionLevel _level = ErrorCorrectionLevel.M;

        public ErrorCorrectionLevel ErrorCorrectionLevel
        {
            get { return _level; }
            set { _level = value; Encode(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Encode(); }
        }

        private void Encode()
        {
            var old = Image;
            Image = string.IsNullOrEmpty(Text) ? null : Draw(Text, (QRCodeGenerator.ECCLevel)_level);
            old?.Dispose();
        }

        private static Bitmap Draw(string text, QRCodeGenerator.ECCLevel level)
        {
            const int cell = 4;
            var matrix = QRCodeGenerator.GenerateQrCode(text, level).ModuleMatrix;
            var bmp = new Bitmap(matrix.Count * cell, matrix.Count * cell);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                for (int y = 0; y < matrix.Count; y++)
                    for (int x = 0; x < matrix.Count; x++)
                        if (matrix[y][x]) g.FillRectangle(Brushes.Black, x * cell, y * cell, cell, cell);
            }
            return bmp;
        }
    }
}
