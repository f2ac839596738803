// Stand-in für FontAwesome.Sharp (NuGet hier nicht verfügbar): IconButton ist ein normaler Button,
// dessen Image aus IconChar, IconColor und IconSize erzeugt wird. Statt der Font-Awesome-Schrift wird
// ein ähnliches Unicode-Zeichen gezeichnet.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FontAwesome.Sharp
{
    // Codepoints wie in Font Awesome 6.
    public enum IconChar
    {
        None = 0,
        Gear = 0xF013,
        Xmark = 0xF00D,
        CirclePlay = 0xF144,
        Cubes = 0xF1B3,
        Newspaper = 0xF1EA,
        CircleUser = 0xF2BD,
        ChartColumn = 0xE0E3,
    }

    public enum IconFont { Auto }

    public class IconButton : Button
    {
        private IconChar _iconChar = IconChar.None;
        private Color _iconColor = Color.Black;
        private IconFont _iconFont = IconFont.Auto;
        private int _iconSize = 48;

        public IconChar IconChar
        {
            get => _iconChar;
            set { _iconChar = value; UpdateIcon(); }
        }

        public Color IconColor
        {
            get => _iconColor;
            set { _iconColor = value; UpdateIcon(); }
        }

        public IconFont IconFont
        {
            get => _iconFont;
            // IconFont is stored but CreateIcon never reads it in this stub, unlike
            // FontAwesome.Sharp, where it picks the Font Awesome style such as solid, regular or
            // brands.
            set { _iconFont = value; UpdateIcon(); }
        }

        // Kantenlänge des Icons in Pixeln; gezeichnet wird höchstens so groß, wie der Button Platz hat.
        public int IconSize
        {
            get => _iconSize;
            set { _iconSize = value; UpdateIcon(); }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateIcon();
        }

        private void UpdateIcon()
        {
            var old = Image;
            Image = CreateIcon();
            old?.Dispose();
        }

        private Bitmap? CreateIcon()
        {
            string glyph = Glyph(_iconChar);
            int size = Math.Min(_iconSize, Math.Min(ClientSize.Width, ClientSize.Height) - Padding.Vertical);
            if (glyph.Length == 0 || size < 4) return null;

            var bmp = new Bitmap(size, size);
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font("Segoe UI Symbol", size * 0.7f, FontStyle.Regular, GraphicsUnit.Pixel))
            using (var brush = new SolidBrush(_iconColor))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                g.DrawString(glyph, font, brush, new RectangleF(0, 0, size, size), format);
            }
            return bmp;
        }

        // Ersatzzeichen für die Font-Awesome-Glyphen
        private static string Glyph(IconChar icon) => icon switch
        {
            IconChar.Gear => "\u2699",        // ⚙
            IconChar.Xmark => "\u2715",       // ✕
            IconChar.CirclePlay => "\u25B6",  // ▶
            IconChar.Cubes => "\u25A6",       // ▦
            IconChar.Newspaper => "\u2630",   // ☰
            IconChar.CircleUser => "\u263B",  // ☻
            IconChar.ChartColumn => "\u25A5", // ▥
            _ => "",
        };
    }
}
