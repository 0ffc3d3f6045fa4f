// Stand-in for the bar gauge of the common UI controls (PTKGenericCommonUI.Controls.LinearGauge):
// the value with its unit above a horizontal bar from MinVal to MaxVal, filled up to the value and
// marked there, and the invalid text in place of the value while it is invalid.
using System;
using System.Drawing;

namespace PTKGenericCommonUI.Controls
{
    public class LinearGauge : MonitoringDisplay
    {
        protected override void PaintDisplay(Graphics g, int width, int height)
        {
            const float margin = 10;
            float barWidth = width - 2 * margin;
            if (barWidth < 10 || height < 40)
            {
                return;
            }

            double min, max;
            float fraction;
            bool showValue = GetReading(out min, out max, out fraction);
            FontFamily family = FontFamily.GenericSansSerif;

            // Value and unit, or the invalid text, in the upper third.
            RectangleF textBounds = new RectangleF(margin, 4, barWidth, height * 0.33f);
            DrawValue(g, textBounds.Height * 0.6f, textBounds);

            // The bar, with ticks at each quarter above it.
            float barHeight = Math.Max(8, height * 0.14f);
            RectangleF bar = new RectangleF(margin, height * 0.45f, barWidth, barHeight);
            using (Pen tick = new Pen(Color.DimGray, 1))
            {
                for (int i = 0; i <= 4; i++)
                {
                    float x = bar.Left + barWidth * i / 4;
                    g.DrawLine(tick, x, bar.Top - (i % 2 == 0 ? 6 : 3), x, bar.Top - 1);
                }
            }
            g.FillRectangle(Brushes.Gainsboro, bar);
            if (showValue && fraction > 0)
            {
                using (Brush fill = new SolidBrush(Color.FromArgb(79, 166, 0)))
                {
                    g.FillRectangle(fill, bar.Left, bar.Top, barWidth * fraction, barHeight);
                }
            }
            g.DrawRectangle(Pens.Gray, bar.Left, bar.Top, bar.Width, bar.Height);

            // The marker: a line across the bar and a triangle pointing up at it from below.
            if (showValue)
            {
                float x = bar.Left + barWidth * fraction;
                using (Pen line = new Pen(Color.FromArgb(200, 40, 30), 2))
                {
                    g.DrawLine(line, x, bar.Top - 2, x, bar.Bottom + 2);
                }
                using (Brush marker = new SolidBrush(Color.FromArgb(200, 40, 30)))
                {
                    g.FillPolygon(marker, new[]
                    {
                        new PointF(x, bar.Bottom + 2), new PointF(x - 6, bar.Bottom + 11), new PointF(x + 6, bar.Bottom + 11)
                    });
                }
            }

            // Limits below the two ends of the bar.
            float limitTop = bar.Bottom + 12;
            float limitHeight = Math.Min(16, height - limitTop);
            DrawFitted(g, LimitText(MinVal, min), family, FontStyle.Regular, 11,
                new RectangleF(margin - 8, limitTop, width / 2f - margin, limitHeight), Color.DimGray, StringAlignment.Near);
            DrawFitted(g, LimitText(MaxVal, max), family, FontStyle.Regular, 11,
                new RectangleF(width / 2f, limitTop, width / 2f - margin + 8, limitHeight), Color.DimGray, StringAlignment.Far);
        }
    }
}
