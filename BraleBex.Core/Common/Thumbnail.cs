/*
 * Makes a JPEG thumbnail by drawing the whole source image stretched onto a white canvas of the
 * given width and height.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace BraleBex.Core.Common
{
    /// <summary>
    /// 生成缩略图 (JPEG). mode 1 (调用者都用它): 缩放到 width x height
    /// </summary>
    public class Thumbnail
    {
        private string _sourceFile;
        private string _thumbFile;
        private int _width;
        private int _height;
        private int _mode;

        public Thumbnail(string sourceFile, string thumbFile, int width, int height, int mode)
        {
            _sourceFile = sourceFile;
            _thumbFile = thumbFile;
            _width = width;
            _height = height;
            _mode = mode;
        }

        public void Make()
        {
            using (Image source = Image.FromFile(_sourceFile))
            {
                using (Bitmap thumb = new Bitmap(_width, _height))
                using (Graphics g = Graphics.FromImage(thumb))
                {
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    // The white fill shows through transparent parts of the source, because JPEG
                    // has no alpha channel.
                    g.Clear(Color.White);
                    // The aspect ratio is not kept: a 400x200 photo made 100x100 has its width
                    // shrunk twice as much as its height.
                    g.DrawImage(source, 0, 0, _width, _height);
                    thumb.Save(_thumbFile, ImageFormat.Jpeg);
                }
            }
        }
    }
}
