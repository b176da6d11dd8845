using System.Drawing;
using System.Drawing.Drawing2D;

namespace ResizeImage
{
    /// <summary>
    /// Resizes a picture (report logos, diagram pictures) to fit within a width and height while
    /// keeping its aspect ratio.
    /// </summary>
    public class Class_Image_Resize_AspectRatio
    {
        /// <summary>
        /// Scales img to the largest size that fits width x height. With pad the result is exactly
        /// width x height, the picture centred on white; without it the result has the scaled size.
        /// </summary>
        public Image FixedSize(Image img, int width, int height, bool pad)
        {
            float scale = System.Math.Min((float)width / img.Width, (float)height / img.Height);
            int w = System.Math.Max(1, (int)(img.Width * scale));
            int h = System.Math.Max(1, (int)(img.Height * scale));
            Bitmap result = pad ? new Bitmap(width, height) : new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(result))
            {
                if (pad)
                    g.Clear(Color.White);
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(img, (result.Width - w) / 2, (result.Height - h) / 2, w, h);
            }
            return result;
        }
    }
}

// The callers name the class without a using of ResizeImage, from both programs' namespaces.
namespace FMEAWindows
{
    public class Class_Image_Resize_AspectRatio : ResizeImage.Class_Image_Resize_AspectRatio { }
}

namespace FMEAReports
{
    public class Class_Image_Resize_AspectRatio : ResizeImage.Class_Image_Resize_AspectRatio { }
}
