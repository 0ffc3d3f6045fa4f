// Stand-in for the round gauge of the common UI controls (PTKGenericCommonUI.Controls.CircularGauge):
// a needle over a 240 degree arc from MinVal to MaxVal, the value with its unit below the hub, and
// the invalid text in its place while the value is invalid.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PTKGenericCommonUI.Controls
{
    public class CircularGauge : MonitoringDisplay
    {
        private const float StartAngle = 150;
        private const float SweepAngle = 240;

        protected override void PaintDisplay(Graphics g, int width, int height)
        {
            // The arc reaches half a radius below the centre at its ends; a line of limit text
            // goes below that.
            float radius = Math.Min((width - 24) / 2f, (height - 24) / 1.5f);
            if (radius < 12)
            {
                return;
            }
            PointF center = new PointF(width / 2f, 6 + radius);
            float thickness = Math.Max(4, radius / 7);
            float arcRadius = radius - thickness / 2;
            RectangleF arcBounds = new RectangleF(center.X - arcRadius, center.Y - arcRadius, 2 * arcRadius, 2 * arcRadius);

            double min, max;
            float fraction;
            bool showValue = GetReading(out min, out max, out fraction);

            using (Pen track = new Pen(Color.Gainsboro, thickness))
            {
                g.DrawArc(track, arcBounds, StartAngle, SweepAngle);
            }
            if (showValue && fraction > 0)
            {
                using (Pen fill = new Pen(Color.FromArgb(79, 166, 0), thickness))
                {
                    g.DrawArc(fill, arcBounds, StartAngle, SweepAngle * fraction);
                }
            }

            // Ticks at every tenth of the range, the ends and the middle longer.
            using (Pen tick = new Pen(Color.DimGray, 1))
            {
                for (int i = 0; i <= 10; i++)
                {
                    float length = i % 5 == 0 ? thickness * 1.4f : thickness * 0.7f;
                    float inner = radius - thickness - 2 - length;
                    g.DrawLine(tick, PointAt(center, inner, StartAngle + SweepAngle * i / 10),
                        PointAt(center, radius - thickness - 2, StartAngle + SweepAngle * i / 10));
                }
            }

            // Limits under the two ends of the arc.
            float limitTop = center.Y + radius / 2 + 2;
            float limitHeight = Math.Min(16, height - limitTop);
            FontFamily family = FontFamily.GenericSansSerif;
            DrawFitted(g, LimitText(MinVal, min), family, FontStyle.Regular, 11,
                new RectangleF(2, limitTop, width / 2f - 4, limitHeight), Color.DimGray, StringAlignment.Near);
            DrawFitted(g, LimitText(MaxVal, max), family, FontStyle.Regular, 11,
                new RectangleF(width / 2f + 2, limitTop, width / 2f - 4, limitHeight), Color.DimGray, StringAlignment.Far);

            if (showValue)
            {
                using (Pen needle = new Pen(Color.FromArgb(200, 40, 30), Math.Max(2, thickness / 3)))
                {
                    needle.StartCap = LineCap.Round;
                    needle.EndCap = LineCap.Round;
                    g.DrawLine(needle, center, PointAt(center, radius - thickness - 4, StartAngle + SweepAngle * fraction));
                }
            }
            float hub = Math.Max(3, thickness * 0.6f);
            using (Brush brush = new SolidBrush(Color.FromArgb(60, 60, 60)))
            {
                g.FillEllipse(brush, center.X - hub, center.Y - hub, 2 * hub, 2 * hub);
            }

            // Value and unit, or the invalid text, in the opening of the arc below the hub, over the needle.
            RectangleF textBounds = new RectangleF(center.X - radius * 0.7f, center.Y + radius * 0.16f, radius * 1.4f, radius * 0.4f);
            DrawValue(g, textBounds.Height * 0.75f, textBounds);
        }

        private static PointF PointAt(PointF center, float distance, float angle)
        {
            double radians = angle * Math.PI / 180;
            return new PointF(center.X + distance * (float)Math.Cos(radians), center.Y + distance * (float)Math.Sin(radians));
        }
    }
}
