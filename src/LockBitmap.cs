using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace SelbeNo.VDraw
{
    /// <summary>
    /// 直接读写位图像素：LockBits把像素按行紧密排列(B,G,R[,A])复制到Pixels，UnlockBits写回位图
    /// </summary>
    public class LockBitmap
    {
        private readonly Bitmap source;
        private BitmapData data;

        public byte[] Pixels { get; set; }
        public int Depth { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public LockBitmap(Bitmap source)
        {
            this.source = source;
        }

        public void LockBits()
        {
            Width = source.Width;
            Height = source.Height;
            Depth = Image.GetPixelFormatSize(source.PixelFormat);
            data = source.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.ReadWrite, source.PixelFormat);
            int row = Width * Depth / 8;
            Pixels = new byte[row * Height];
            for (int y = 0; y < Height; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, Pixels, y * row, row);
        }

        public void UnlockBits()
        {
            if (data == null) return;
            int row = Width * Depth / 8;
            for (int y = 0; y < Height; y++)
                Marshal.Copy(Pixels, y * row, data.Scan0 + y * data.Stride, row);
            source.UnlockBits(data);
            data = null;
        }
    }
}
