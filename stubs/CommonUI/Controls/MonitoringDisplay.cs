// Stand-in for the shared part of the monitoring displays of the common UI controls
// (PTKGenericCommonUI.Controls): CircularGauge, LinearGauge and NumericLED all keep the value,
// limits, unit and invalid text that MonitoringWidget hands them, and forward mouse presses.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace PTKGenericCommonUI.Controls
{
    /// <summary>
    /// Base of the three displays. MonitoringWidget adds one at (0, 0) of its middle panel, calls
    /// Initialize and then sets the texts. Value and limits arrive already multiplied by the unit
    /// scaling and formatted by the widget, so they are drawn as given; an empty limit means "none".
    /// </summary>
    public abstract class MonitoringDisplay : UserControl
    {
        private string currentVal = "0";
        private string minVal = string.Empty;
        private string maxVal = string.Empty;
        private string unitScale = "1";
        private string unitName = string.Empty;
        private string invalidText;

        /// <summary>Raised on every mouse press on the display, with the MouseEventArgs.</summary>
        public event EventHandler MouseDownHandler;

        protected MonitoringDisplay()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            Size = new Size(150, 127);
        }

        /// <summary>The value text; an empty text is shown as "0", as the widget does.</summary>
        public string CurrentVal
        {
            get { return currentVal; }
            set { currentVal = value ?? string.Empty; Invalidate(); }
        }

        public string MinVal
        {
            get { return minVal; }
            set { minVal = value ?? string.Empty; Invalidate(); }
        }

        public string MaxVal
        {
            get { return maxVal; }
            set { maxVal = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>
        /// The scaling factor as text. The widget has already applied it to every value it sets, so
        /// it is kept for reference and not applied a second time.
        /// </summary>
        public string UnitScale
        {
            get { return unitScale; }
            set { unitScale = value ?? "1"; Invalidate(); }
        }

        public string UnitName
        {
            get { return unitName; }
            set { unitName = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>True between SetInvalid and ReSetInvalid.</summary>
        public bool IsInvalid
        {
            get { return invalidText != null; }
        }

        /// <summary>The text given to SetInvalid, or null while the value is valid.</summary>
        protected string InvalidText
        {
            get { return invalidText; }
        }

        /// <summary>Fills the parent and clears value, limits, unit and invalid state.</summary>
        public virtual void Initialize()
        {
            Dock = DockStyle.Fill;
            currentVal = "0";
            minVal = string.Empty;
            maxVal = string.Empty;
            unitScale = "1";
            unitName = string.Empty;
            invalidText = null;
            Invalidate();
        }

        /// <summary>Shows the given text in place of the value until ReSetInvalid.</summary>
        public void SetInvalid(string text)
        {
            invalidText = text ?? string.Empty;
            Invalidate();
        }

        /// <summary>Shows the value again.</summary>
        public void ReSetInvalid()
        {
            invalidText = null;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            MouseDownHandler?.Invoke(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PaintDisplay(e.Graphics, ClientSize.Width, ClientSize.Height);
        }

        /// <summary>Draws the display (anti-aliased) into its client area of the given size.</summary>
        protected abstract void PaintDisplay(Graphics g, int width, int height);

        /// <summary>The value text with the unit, e.g. "12.5 mA".</summary>
        protected string ValueWithUnit
        {
            get
            {
                string text = currentVal.Length == 0 ? "0" : currentVal;
                return unitName.Length == 0 ? text : text + " " + unitName;
            }
        }

        protected static bool TryParse(string text, out double value)
        {
            if (double.TryParse((text ?? string.Empty).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) &&
                !double.IsNaN(value) && !double.IsInfinity(value))
            {
                return true;
            }
            value = 0;
            return false;
        }

        /// <summary>
        /// What a gauge draws: the range, where the value lies in it (from 0 to 1), and whether the
        /// value is shown (not while invalid nor when it is no number, then taken as 0). The range:
        /// the limits that parse, and for a missing one a round number (1, 2 or 5 times a power of
        /// ten) that takes in both zero and the value.
        /// </summary>
        protected bool GetReading(out double min, out double max, out float fraction)
        {
            double value = 0;
            bool showValue = !IsInvalid && TryParse(currentVal.Length == 0 ? "0" : currentVal, out value);
            bool hasMin = TryParse(minVal, out min);
            bool hasMax = TryParse(maxVal, out max);
            if (!hasMin)
            {
                min = value < 0 ? -RoundUp(-value) : 0;
                if (hasMax && max <= min)
                {
                    min = max - RoundUp(max == 0 ? 100 : Math.Abs(max));
                }
            }
            if (!hasMax)
            {
                double top = Math.Max(value, min);
                max = top > 0 ? RoundUp(top) : 0;
            }
            if (max < min)
            {
                double swap = min;
                min = max;
                max = swap;
            }
            if (max - min <= 0)
            {
                max = min + (min == 0 ? 100 : Math.Abs(min));
            }
            fraction = Fraction(value, min, max);
            return showValue;
        }

        /// <summary>Where value lies between min and max, from 0 to 1.</summary>
        private static float Fraction(double value, double min, double max)
        {
            double fraction = (value - min) / (max - min);
            if (double.IsNaN(fraction))
            {
                return 0;
            }
            return (float)Math.Max(0, Math.Min(1, fraction));
        }

        /// <summary>A limit as given, or the computed one when none is given.</summary>
        protected static string LimitText(string given, double computed)
        {
            return string.IsNullOrEmpty(given) ? computed.ToString("G4", CultureInfo.InvariantCulture) : given;
        }

        /// <summary>The value with its unit, or the invalid text in red, centred in bounds in bold.</summary>
        protected void DrawValue(Graphics g, float maxHeight, RectangleF bounds)
        {
            DrawFitted(g, IsInvalid ? InvalidText : ValueWithUnit, FontFamily.GenericSansSerif, FontStyle.Bold, maxHeight, bounds,
                IsInvalid ? Color.Firebrick : Color.Black, StringAlignment.Center);
        }

        /// <summary>
        /// Draws text inside bounds, shrinking the font (pixel size at most maxHeight) until the
        /// text fits the width.
        /// </summary>
        protected static void DrawFitted(Graphics g, string text, FontFamily family, FontStyle style, float maxHeight,
            RectangleF bounds, Color color, StringAlignment alignment)
        {
            if (string.IsNullOrEmpty(text) || bounds.Width < 4 || bounds.Height < 4)
            {
                return;
            }
            using (Font font = FitFont(g, text, family, style, maxHeight, bounds.Width))
            using (Brush brush = new SolidBrush(color))
            using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
            {
                format.Alignment = alignment;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisCharacter;
                g.DrawString(text, font, brush, bounds, format);
            }
        }

        protected static Font FitFont(Graphics g, string text, FontFamily family, FontStyle style, float maxHeight, float width)
        {
            float size = Math.Max(6, maxHeight);
            using (Font probe = new Font(family, size, style, GraphicsUnit.Pixel))
            {
                float measured = g.MeasureString(text, probe).Width;
                if (measured > width)
                {
                    size = Math.Max(6, size * width / measured);
                }
            }
            return new Font(family, size, style, GraphicsUnit.Pixel);
        }

        private static double RoundUp(double value)
        {
            if (value <= 0)
            {
                return 1;
            }
            double power = Math.Pow(10, Math.Floor(Math.Log10(value)));
            foreach (double step in new[] { 1.0, 2.0, 5.0, 10.0 })
            {
                if (step * power >= value)
                {
                    return step * power;
                }
            }
            return 10 * power;
        }
    }
}
