// Stand-in für MaterialSkin.2 (NuGet hier nicht verfügbar): nur die Typen und Member, die src/ benutzt,
// aufgebaut auf den normalen WinForms-Controls (Form, TextBox, CheckBox, Button, Label) mit schlichtem Verhalten.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MaterialSkin.Controls;

namespace MaterialSkin
{
    // Maus-Zustand der Material-Controls (hier nur gespeichert).
    public enum MouseState { HOVER, OUT }

    // Farbwerte wie im Original: das Enum trägt den RGB-Wert.
    public enum Primary { BlueGrey500 = 0x607D8B, BlueGrey800 = 0x37474F, BlueGrey900 = 0x263238 }

    public enum Accent { LightBlue200 = 0x80D8FF }

    public enum TextShade { WHITE = 0xFFFFFF }

    // Farbschema: Primär-, dunkle Primär-, helle Primär-, Akzent- und Textfarbe.
    public class ColorScheme
    {
        public Color PrimaryColor { get; }
        public Color DarkPrimaryColor { get; }
        public Color LightPrimaryColor { get; }
        public Color AccentColor { get; }
        public Color TextColor { get; }

        public ColorScheme(Primary primary, Primary darkPrimary, Primary lightPrimary, Accent accent, TextShade textShade)
        {
            PrimaryColor = ToColor((int)primary);
            DarkPrimaryColor = ToColor((int)darkPrimary);
            LightPrimaryColor = ToColor((int)lightPrimary);
            AccentColor = ToColor((int)accent);
            TextColor = ToColor((int)textShade);
        }

        private static Color ToColor(int rgb) => Color.FromArgb(255, Color.FromArgb(rgb));
    }

    // Verwaltet Theme und Farbschema und wendet sie schlicht auf die angemeldeten Formulare an.
    public class MaterialSkinManager
    {
        public enum Themes { LIGHT, DARK }

        public enum fontType { H2, Subtitle1, Body1 }

        private static MaterialSkinManager? _instance;
        private readonly List<Form> _forms = new List<Form>();
        private Themes _theme = Themes.LIGHT;
        private ColorScheme _colorScheme = new ColorScheme(Primary.BlueGrey800, Primary.BlueGrey900, Primary.BlueGrey500, Accent.LightBlue200, TextShade.WHITE);

        private MaterialSkinManager() { }

        public static MaterialSkinManager Instance => _instance ??= new MaterialSkinManager();

        public Themes Theme
        {
            get => _theme;
            set { _theme = value; UpdateForms(); }
        }

        public ColorScheme ColorScheme
        {
            get => _colorScheme;
            set { _colorScheme = value ?? throw new ArgumentNullException(nameof(value)); UpdateForms(); }
        }

        // Hintergrund- und Textfarbe des Themes
        internal Color BackgroundColor => _theme == Themes.LIGHT ? Color.FromArgb(242, 242, 242) : Color.FromArgb(50, 50, 50);
        internal Color TextColor => _theme == Themes.LIGHT ? Color.FromArgb(33, 33, 33) : Color.White;

        public void AddFormToManage(Form form)
        {
            if (form == null) throw new ArgumentNullException(nameof(form));
            if (!_forms.Contains(form))
            {
                _forms.Add(form);
                form.Disposed += (s, e) => _forms.Remove(form);
            }
            UpdateForm(form);
        }

        private void UpdateForms()
        {
            foreach (var form in _forms.ToArray())
                UpdateForm(form);
        }

        private void UpdateForm(Form form)
        {
            form.BackColor = BackgroundColor;
            form.ForeColor = TextColor;
            ApplyToControls(form);
            form.Invalidate(true);
        }

        // Material-Buttons im Formular bekommen die Farben des aktuellen Schemas.
        private void ApplyToControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is MaterialButton button)
                    button.ApplySkin();
                ApplyToControls(c);
            }
        }

        // Schriftgröße (in Pixeln) je Schrifttyp wie bei Material Design.
        internal static float FontSize(fontType type) => type switch
        {
            fontType.H2 => 60f,
            fontType.Subtitle1 => 16f,
            _ => 14f,
        };
    }
}

namespace MaterialSkin.Controls
{
    // Formular im Material-Stil: FormStyle legt die Höhe der Statusleiste oben fest, Sizable den Rahmen.
    public class MaterialForm : Form
    {
        public enum FormStyles { ActionBar_None }

        private const int StatusBarHeight = 24;
        private FormStyles _formStyle = FormStyles.ActionBar_None;
        private bool _sizable = true;
        private Point? _dragStart;

        public MaterialForm()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            FormBorderStyle = FormBorderStyle.Sizable;
        }

        public FormStyles FormStyle
        {
            get => _formStyle;
            set { _formStyle = value; Invalidate(); }
        }

        public bool Sizable
        {
            get => _sizable;
            set
            {
                _sizable = value;
                // Wie im Original: ohne Systemrahmen, damit ClientSize == Size bleibt (MaximumSize schneidet sonst ab).
                FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.None;
            }
        }

        // Verschieben des Fensters durch Ziehen an der Statusleiste
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && e.Y < StatusBarHeight && WindowState == FormWindowState.Normal)
                _dragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragStart is Point start)
                Location = new Point(Location.X + e.X - start.X, Location.Y + e.Y - start.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _dragStart = null;
        }

        // ActionBar_None: nur die 24px-Statusleiste in der dunklen Primärfarbe.
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using var brush = new SolidBrush(MaterialSkinManager.Instance.ColorScheme.DarkPrimaryColor);
            // Only the bar is filled in this stub; MaterialSkin.2 also draws its window buttons in
            // this bar when the control box is on.
            e.Graphics.FillRectangle(brush, 0, 0, ClientSize.Width, StatusBarHeight);
        }
    }

    // Textfeld mit Hinweistext: ein graues Label im Feld zeigt Hint, solange Text leer ist.
    public class MaterialTextBox2 : TextBox
    {
        // Feld-Initialisierer, da der TextBox-Konstruktor schon die überschriebenen On...Changed aufruft.
        private readonly Label _hintLabel = new Label
        {
            AutoSize = true,
            ForeColor = Color.Gray,
            Location = new Point(1, 1),
            Cursor = Cursors.IBeam,
        };

        public MaterialTextBox2()
        {
            _hintLabel.BackColor = BackColor;
            _hintLabel.Font = Font;
            _hintLabel.Click += (s, e) => Focus();
            Controls.Add(_hintLabel);
        }

        public string Hint
        {
            get => _hintLabel.Text;
            set { _hintLabel.Text = value ?? ""; UpdateHint(); }
        }

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public bool AnimateReadOnly { get; set; }
        public Image? LeadingIcon { get; set; }
        public Image? TrailingIcon { get; set; }
        public string? PrefixSuffixText { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            UpdateHint();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            _hintLabel.Font = Font;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            _hintLabel.BackColor = BackColor;
        }

        private void UpdateHint() => _hintLabel.Visible = TextLength == 0 && _hintLabel.Text.Length > 0;
    }

    // Checkbox im Material-Stil; ReadOnly verhindert das Umschalten per Klick.
    public class MaterialCheckbox : CheckBox
    {
        private bool _readOnly;

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public Point MouseLocation { get; set; }
        /// <summary>
        /// Ripple is only stored in this stub, while in MaterialSkin.2 it turns the checkbox's
        /// click ripple animation on or off.
        /// </summary>
        public bool Ripple { get; set; }

        public bool ReadOnly
        {
            get => _readOnly;
            set { _readOnly = value; AutoCheck = !value; }
        }
    }

    // Button im Material-Stil: Type (Contained/Text) und UseAccentColor bestimmen die Farben.
    public class MaterialButton : Button
    {
        public enum MaterialButtonType { Text, Contained }

        public enum MaterialButtonDensity { Default }

        private MaterialButtonType _type = MaterialButtonType.Contained;
        private bool _useAccentColor;
        private bool _highEmphasis = true;
        private Color _noAccentTextColor = Color.Empty;

        public MaterialButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            UseVisualStyleBackColor = false;
            ApplySkin();
        }

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public MaterialButtonDensity Density { get; set; }

        public MaterialButtonType Type
        {
            get => _type;
            set { _type = value; ApplySkin(); }
        }

        public bool HighEmphasis
        {
            get => _highEmphasis;
            set { _highEmphasis = value; ApplySkin(); }
        }

        public bool UseAccentColor
        {
            get => _useAccentColor;
            set { _useAccentColor = value; ApplySkin(); }
        }

        // Textfarbe für Text-Buttons ohne Akzent (Color.Empty = Primärfarbe)
        public Color NoAccentTextColor
        {
            get => _noAccentTextColor;
            set { _noAccentTextColor = value; ApplySkin(); }
        }

        public Image? Icon
        {
            get => Image;
            set => Image = value;
        }

        internal void ApplySkin()
        {
            var scheme = MaterialSkinManager.Instance.ColorScheme;
            var main = _useAccentColor ? scheme.AccentColor : scheme.PrimaryColor;
            if (_type == MaterialButtonType.Contained && _highEmphasis)
            {
                BackColor = main;
                ForeColor = scheme.TextColor;
            }
            else
            {
                BackColor = Parent?.BackColor ?? SystemColors.Control;
                ForeColor = !_useAccentColor && !_noAccentTextColor.IsEmpty ? _noAccentTextColor : main;
            }
            FlatAppearance.MouseOverBackColor = ControlPaint.Light(BackColor, 0.2f);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            ApplySkin();
        }
    }

    // Label im Material-Stil: FontType setzt die Schriftgröße (solange keine Schrift ausdrücklich gesetzt ist),
    // der Hintergrund ist der des Parents.
    public class MaterialLabel : Label
    {
        private MaterialSkinManager.fontType _fontType = MaterialSkinManager.fontType.Body1;
        private bool _fontSet;

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public bool HighEmphasis { get; set; }

        public MaterialSkinManager.fontType FontType
        {
            get => _fontType;
            set
            {
                _fontType = value;
                if (!_fontSet)
                    base.Font = new Font(Font.FontFamily, MaterialSkinManager.FontSize(value), Font.Style, GraphicsUnit.Pixel);
            }
        }

        public override Font Font
        {
            get => base.Font;
            set { _fontSet = value != null; base.Font = value; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using var brush = new SolidBrush(Parent?.BackColor ?? BackColor);
            e.Graphics.FillRectangle(brush, ClientRectangle);
        }
    }
}
