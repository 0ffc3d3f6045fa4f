// Stand-in for the digital display of the common UI controls (PTKGenericCommonUI.Controls.NumericLED):
// the value as green digits on a dark LED panel with the unit below them, and the invalid text in
// their place while the value is invalid.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text.RegularExpressions;

namespace PTKGenericCommonUI.Controls
{
    public class NumericLED : MonitoringDisplay
    {
        private static readonly Color LitColor = Color.FromArgb(90, 255, 90);
        private static readonly Color UnlitColor = Color.FromArgb(48, 88, 48);
        private bool isBitString;
        private bool hideUnlitSegments;

        /// <summary>
        /// True for a display without decimals (the widget's DigitalWithoutDecimals): a numeric
        /// value is shown rounded to a whole number.
        /// </summary>
        public bool IsBitString
        {
            get { return isBitString; }
            set { isBitString = value; Invalidate(); }
        }

        /// <summary>
        /// Hide(true) draws only the lit digits; Hide(false) also draws the unlit segments faintly
        /// behind them (an 8 in every digit place), as a seven-segment display shows them.
        /// Initialize leaves this setting as it is.
        /// </summary>
        public void Hide(bool hideUnlit)
        {
            hideUnlitSegments = hideUnlit;
            Invalidate();
        }

        /// <summary>The digits as shown: the value text, or the whole number for IsBitString.</summary>
        private string Digits
        {
            get
            {
                string text = CurrentVal.Length == 0 ? "0" : CurrentVal;
                double value;
                if (isBitString && TryParse(text, out value))
                {
                    return Math.Round(value, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture);
                }
                return text;
            }
        }

        protected override void PaintDisplay(Graphics g, int width, int height)
        {
            RectangleF panel = new RectangleF(6, 6, width - 12, height - 12);
            if (panel.Width < 20 || panel.Height < 20)
            {
                return;
            }
            using (GraphicsPath path = RoundedPanel.CreateRoundedPath(panel, 8))
            using (Brush background = new SolidBrush(Color.FromArgb(20, 28, 20)))
            {
                g.FillPath(background, path);
                g.DrawPath(Pens.Gray, path);
            }

            RectangleF digitBounds = new RectangleF(panel.X + 8, panel.Y + 4, panel.Width - 16, panel.Height * 0.62f);
            RectangleF unitBounds = new RectangleF(panel.X + 8, digitBounds.Bottom, panel.Width - 16, panel.Bottom - digitBounds.Bottom - 6);

            if (IsInvalid)
            {
                DrawFitted(g, InvalidText, FontFamily.GenericSansSerif, FontStyle.Bold, digitBounds.Height * 0.45f,
                    digitBounds, Color.Orange, StringAlignment.Center);
            }
            else
            {
                string digits = Digits;
                using (Font font = FitFont(g, digits, FontFamily.GenericMonospace, FontStyle.Bold, digitBounds.Height * 0.7f, digitBounds.Width))
                using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
                {
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Center;
                    if (!hideUnlitSegments)
                    {
                        // Same length in a monospaced font, so every 8 sits under its digit.
                        using (Brush unlit = new SolidBrush(UnlitColor))
                        {
                            g.DrawString(Regex.Replace(digits, "[0-9]", "8"), font, unlit, digitBounds, format);
                        }
                    }
                    using (Brush lit = new SolidBrush(LitColor))
                    {
                        g.DrawString(digits, font, lit, digitBounds, format);
                    }
                }
            }
            DrawFitted(g, UnitName, FontFamily.GenericSansSerif, FontStyle.Regular, Math.Min(16, unitBounds.Height * 0.8f),
                unitBounds, Color.FromArgb(170, 220, 170), StringAlignment.Far);
        }
    }
}
