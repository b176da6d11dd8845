// Stand-in (not the vendor's code) for the save format, image/PDF export and text measuring of the
// diagram control library. Diagrams are stored in the database as the XML text written here (a format
// of our own). Written from the FMEA forms' calls (SaveToString, LoadFromString, CreateImage, PdfExporter).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MindFusion.Common;
using MindFusion.Common.Reporting;
using MindFusion.Diagramming.Export.Pdf;
using MindFusion.Diagramming.WinForms.Serialization;

namespace MindFusion.Diagramming.Serialization
{
    /// <summary>&lt;diagram bounds&gt; with one &lt;node&gt; per node and one &lt;link&gt; per link (ends given by
    /// node position in the list). Numbers use the invariant culture; a tag keeps its type (s, d, i, b).</summary>
    internal static class XmlFormat
    {
        internal static string Save(Diagram d)
        {
            var root = new XElement("diagram", new XAttribute("bounds", Rect(d.Bounds)));
            var ids = new Dictionary<DiagramNode, int>();
            foreach (DiagramNode n in d.Nodes)
            {
                ids[n] = ids.Count;
                // Every node is cast to ShapeNode, so saving a diagram that holds any other node
                // kind throws InvalidCastException here, whereas the library's SaveToString also
                // stores its table and container nodes.
                var s = (ShapeNode)n;
                var x = new XElement("node", new XAttribute("bounds", Rect(s.Bounds)), new XAttribute("shape", s.Shape.Id),
                    new XAttribute("color", ColorText.Format(s.TextColor)), new XAttribute("align", s.ImageAlign),
                    new XAttribute("transparent", s.Transparent), new XAttribute("in", s.AllowIncomingLinks), new XAttribute("out", s.AllowOutgoingLinks),
                    new XAttribute("limits", Join(s.Constraints.MinWidth, s.Constraints.MinHeight, s.Constraints.MaxWidth, s.Constraints.MaxHeight)),
                    new XAttribute("format", Join((int)s.TextFormat.Alignment, (int)s.TextFormat.LineAlignment, (int)s.TextFormat.FormatFlags)),
                    new XAttribute("text", s.Text));
                Common(x, s, s.Brush);
                if (s.Image != null) x.Add(new XElement("image", ImageText.Encode(s.Image)));
                root.Add(x);
            }
            foreach (DiagramLink l in d.Links)
            {
                int from, to;
                if (l.Origin == null || l.Destination == null || !ids.TryGetValue(l.Origin, out from) || !ids.TryGetValue(l.Destination, out to)) continue;
                var x = new XElement("link", new XAttribute("from", from), new XAttribute("to", to), new XAttribute("text", l.Text),
                    new XAttribute("pen", ColorText.Format(l.Pen.Color)), new XAttribute("width", l.Pen.Width),
                    new XAttribute("head", l.HeadShape), new XAttribute("route", l.Route));
                Common(x, l, l.Brush);
                root.Add(x);
            }
            return root.ToString(SaveOptions.DisableFormatting);
        }

        internal static void Load(Diagram d, string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            XElement root = XElement.Parse(text);
            if (root.Name != "diagram") throw new FormatException("The text is not a diagram written by SaveToString.");
            d.SetBounds(ParseRect((string)root.Attribute("bounds")));
            var nodes = new List<ShapeNode>();
            foreach (XElement x in root.Elements("node"))
            {
                float[] lim = Floats((string)x.Attribute("limits")), fmt = Floats((string)x.Attribute("format"));
                var n = new ShapeNode
                {
                    Bounds = ParseRect((string)x.Attribute("bounds")), Shape = Shape.FromId((string)x.Attribute("shape")),
                    TextColor = ColorText.Parse((string)x.Attribute("color")),
                    ImageAlign = (Drawing.ImageAlign)Enum.Parse(typeof(Drawing.ImageAlign), (string)x.Attribute("align")),
                    Transparent = (bool)x.Attribute("transparent"), AllowIncomingLinks = (bool)x.Attribute("in"), AllowOutgoingLinks = (bool)x.Attribute("out"),
                    TextFormat = new StringFormat((StringFormatFlags)(int)fmt[2]) { Alignment = (StringAlignment)(int)fmt[0], LineAlignment = (StringAlignment)(int)fmt[1] },
                    Text = (string)x.Attribute("text")
                };
                n.Constraints.MinWidth = lim[0]; n.Constraints.MinHeight = lim[1]; n.Constraints.MaxWidth = lim[2]; n.Constraints.MaxHeight = lim[3];
                n.Brush = ReadCommon(x, n);
                XElement image = x.Element("image");
                if (image != null) n.Image = ImageText.Decode(image.Value);
                d.Nodes.Add(n);
                nodes.Add(n);
            }
            foreach (XElement x in root.Elements("link"))
            {
                var l = new DiagramLink(d, nodes[(int)x.Attribute("from")], nodes[(int)x.Attribute("to")]) { Text = (string)x.Attribute("text") };
                l.Pen.Color = ColorText.Parse((string)x.Attribute("pen"));
                l.Pen.Width = (float)x.Attribute("width");
                l.HeadShape = (ArrowHead)Enum.Parse(typeof(ArrowHead), (string)x.Attribute("head"));
                l.Route = (Route)Enum.Parse(typeof(Route), (string)x.Attribute("route"));
                l.Brush = ReadCommon(x, l);
                d.Links.Add(l);
            }
        }

        static void Common(XElement x, DiagramItem item, Drawing.Brush brush)
        {
            if (brush != null) x.SetAttributeValue("brush", ColorText.Format(brush.Fill));
            if (item.ToolTip != null) x.SetAttributeValue("tip", item.ToolTip);
            object tag = item.Tag;
            if (tag == null) return;
            x.SetAttributeValue("tagtype", tag is double ? "d" : tag is int ? "i" : tag is bool ? "b" : "s");
            x.SetAttributeValue("tag", tag is double || tag is int || tag is bool ? tag : tag.ToString());
        }

        static Drawing.Brush ReadCommon(XElement x, DiagramItem item)
        {
            item.ToolTip = (string)x.Attribute("tip");
            XAttribute tag = x.Attribute("tag");
            switch ((string)x.Attribute("tagtype"))
            {
                case "d": item.Tag = (double)tag; break;
                case "i": item.Tag = (int)tag; break;
                case "b": item.Tag = (bool)tag; break;
                case "s": item.Tag = (string)tag; break;
            }
            string brush = (string)x.Attribute("brush");
            return brush == null ? null : new Drawing.SolidBrush(ColorText.Parse(brush));
        }

        static string Join(params float[] v) { return string.Join(" ", v.Select(f => f.ToString("R", CultureInfo.InvariantCulture))); }
        static float[] Floats(string s) { return s.Split(' ').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray(); }
        static string Rect(RectangleF r) { return Join(r.X, r.Y, r.Width, r.Height); }
        static RectangleF ParseRect(string s) { float[] v = Floats(s); return new RectangleF(v[0], v[1], v[2], v[3]); }
    }
}

namespace MindFusion.Diagramming.WinForms.Serialization
{
    /// <summary>Node images in the saved diagram: PNG bytes as base64 text.</summary>
    internal static class ImageText
    {
        internal static string Encode(Image image)
        {
            using (var ms = new MemoryStream()) { image.Save(ms, ImageFormat.Png); return Convert.ToBase64String(ms.ToArray()); }
        }

        internal static Image Decode(string text)
        {
            using (var ms = new MemoryStream(Convert.FromBase64String(text)))
            using (Image read = Image.FromStream(ms))
                return new Bitmap(read);
        }
    }
}

namespace MindFusion.Common.Reporting
{
    /// <summary>Renders part of a diagram to a bitmap (white background, no selection handles).</summary>
    internal static class Snapshot
    {
        internal static Bitmap Render(Diagramming.Diagram d, RectangleF area, int dpi)
        {
            if (dpi <= 0) dpi = 96;
            double px = Math.Max(1, area.Width * dpi / 25.4) * Math.Max(1, area.Height * dpi / 25.4);
            if (px > 40e6) dpi = (int)(dpi * Math.Sqrt(40e6 / px));
            var bmp = new Bitmap(Math.Max(1, (int)Math.Ceiling(area.Width * dpi / 25.4)), Math.Max(1, (int)Math.Ceiling(area.Height * dpi / 25.4)), PixelFormat.Format24bppRgb);
            bmp.SetResolution(dpi, dpi);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.ScaleTransform(dpi / 25.4f, dpi / 25.4f);
                g.TranslateTransform(-area.X, -area.Y);
                d.Draw(g, area, false);
            }
            return bmp;
        }
    }
}

namespace MindFusion.Diagramming.Text
{
    /// <summary>Text in millimetre coordinates. The text is measured and drawn in pixels with a font sized
    /// in pixels (Mono's drawing ignores page units for text), so it scales with the shapes.</summary>
    internal static class TextFit
    {
        static Font PixelFont(Font font, float pixelsPerMm)
        {
            return new Font(font.FontFamily, Math.Max(0.5f, font.SizeInPoints * 25.4f / 72 * pixelsPerMm), font.Style, GraphicsUnit.Pixel);
        }

        /// <summary>Size in millimetres; width 0 means one unwrapped line per paragraph.</summary>
        internal static SizeF Measure(string text, Font font, float width, StringFormat format)
        {
            const float s = 10;
            using (var bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font f = PixelFont(font, s))
            {
                SizeF z = width > 0 ? g.MeasureString(text, f, new SizeF(width * s, 1e6f), format) : g.MeasureString(text, f, PointF.Empty, format);
                return new SizeF(z.Width / s, z.Height / s);
            }
        }

        /// <summary>Draws text into r (millimetres) through g's current scale-and-move transform.</summary>
        internal static void Draw(Graphics g, string text, Font font, Color color, RectangleF r, StringFormat format)
        {
            using (Matrix m = g.Transform)
            {
                PointF[] p = { r.Location, new PointF(r.Right, r.Bottom) };
                m.TransformPoints(p);
                g.ResetTransform();
                using (Font f = PixelFont(font, m.Elements[0]))
                using (var b = new System.Drawing.SolidBrush(color))
                    g.DrawString(text, f, b, RectangleF.FromLTRB(p[0].X, p[0].Y, p[1].X, p[1].Y), format);
                g.Transform = m;
            }
        }
    }
}

namespace MindFusion.Diagramming.Export
{
    public class PdfExporter
    {
        /// <summary>Writes a one-page PDF file holding a picture of the whole diagram, page size equal to the diagram's.</summary>
        public void Export(Diagram diagram, string fileName)
        {
            RectangleF area = diagram.Extent;
            // The library's PdfExporter writes the items as PDF vector drawing and text, while
            // this stub embeds one raster picture rendered at 150 dpi and stored as JPEG. The text
            // in the file therefore cannot be selected, and it loses sharpness when zoomed.
            using (Bitmap image = Snapshot.Render(diagram, area, 150))
                PdfFile.Write(image, area.Width * 72 / 25.4f, area.Height * 72 / 25.4f, fileName);
        }
    }
}

namespace MindFusion.Diagramming.Export.Pdf
{
    /// <summary>A minimal PDF: one page showing one JPEG image full size.</summary>
    internal static class PdfFile
    {
        internal static void Write(Image image, float width, float height, string path)
        {
            byte[] jpeg;
            using (var ms = new MemoryStream()) { image.Save(ms, ImageFormat.Jpeg); jpeg = ms.ToArray(); }
            string w = width.ToString("0.##", CultureInfo.InvariantCulture), h = height.ToString("0.##", CultureInfo.InvariantCulture);
            string draw = "q " + w + " 0 0 " + h + " 0 0 cm /Im0 Do Q";
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + w + " " + h + "] /Resources << /XObject << /Im0 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /XObject /Subtype /Image /Width " + image.Width + " /Height " + image.Height +
                    " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode /Length " + jpeg.Length + " >>\nstream\n",
                "<< /Length " + draw.Length + " >>\nstream\n" + draw + "\nendstream"
            };
            using (var pdf = new MemoryStream())
            {
                Action<string> put = s => { byte[] b = Encoding.ASCII.GetBytes(s); pdf.Write(b, 0, b.Length); };
                var offsets = new List<long>();
                put("%PDF-1.4\n");
                for (int i = 0; i < objects.Length; i++)
                {
                    offsets.Add(pdf.Position);
                    put((i + 1) + " 0 obj\n" + objects[i]);
                    if (i == 3) { pdf.Write(jpeg, 0, jpeg.Length); put("\nendstream"); }
                    put("\nendobj\n");
                }
                long xref = pdf.Position;
                put("xref\n0 " + (objects.Length + 1) + "\n0000000000 65535 f \n");
                foreach (long o in offsets) put(o.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
                put("trailer\n<< /Size " + (objects.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
                File.WriteAllBytes(path, pdf.ToArray());
            }
        }
    }
}
