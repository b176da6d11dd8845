// Stand-in (not the vendor's code) for the brushes, pens and image alignment of the diagram control
// library, plus the colour text helper its save format uses. Written from the FMEA forms' calls.
using System;
using System.Drawing;
using System.Globalization;
using MindFusion.Common;

namespace MindFusion.Drawing
{
    /// <summary>How a node's image sits inside its box; the image is shrunk to fit when too big.</summary>
    public enum ImageAlign { Center, BottomCenter }

    /// <summary>Fill of a node, a link head or the diagram background.</summary>
    public abstract class Brush
    {
        internal Brush() { }
        internal abstract System.Drawing.Brush ToGdi();
        internal abstract Color Fill { get; }
    }

    public sealed class SolidBrush : Brush
    {
        public SolidBrush(Color color) { Color = color; }

        /// <summary>A colour written as "#AARRGGBB", "#RRGGBB" or a colour name.</summary>
        public SolidBrush(string color) { Color = ColorText.Parse(color); }

        public Color Color { get; private set; }
        internal override Color Fill { get { return Color; } }
        internal override System.Drawing.Brush ToGdi() { return new System.Drawing.SolidBrush(Color); }
    }

    /// <summary>Line style of a link; Width is in millimetres, 0 draws the thinnest line.</summary>
    public sealed class Pen
    {
        internal Pen() { Color = Color.Black; }
        public Color Color { get; set; }
        public float Width { get; set; }
    }
}

namespace MindFusion.Common
{
    /// <summary>Colours as text in the saved diagram; named colours keep their name (the ETA form
    /// tells node kinds apart by a brush colour's Name).</summary>
    internal static class ColorText
    {
        internal static string Format(Color c)
        {
            return c.IsNamedColor ? c.Name : "#" + c.ToArgb().ToString("X8", CultureInfo.InvariantCulture);
        }

        internal static Color Parse(string s)
        {
            if (string.IsNullOrEmpty(s)) return Color.Empty;
            if (s[0] != '#') return Color.FromName(s);
            uint v = uint.Parse(s.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (s.Length <= 7) v |= 0xFF000000;
            return Color.FromArgb(unchecked((int)v));
        }
    }
}
