// Stand-in for the rounded panel of the common UI controls (PTKGenericCommonUI.Controls.RoundedPanel):
// a Panel that draws a border of BorderColor and BorderWidth with corners rounded by Curvature.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PTKGenericCommonUI.Controls
{
    public class RoundedPanel : Panel
    {
        private Color borderColor = Color.Black;
        private int borderWidth = 1;
        private int curvature;

        public RoundedPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        /// <summary>Width of the border in pixels; 0 draws none.</summary>
        public int BorderWidth
        {
            get { return borderWidth; }
            set { borderWidth = Math.Max(0, value); Invalidate(); }
        }

        /// <summary>Radius of the corners in pixels; 0 draws square corners.</summary>
        public int Curvature
        {
            get { return curvature; }
            set { curvature = Math.Max(0, value); Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (borderWidth == 0 || ClientSize.Width <= borderWidth || ClientSize.Height <= borderWidth)
            {
                return;
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            float inset = borderWidth / 2f;
            RectangleF bounds = new RectangleF(inset, inset, ClientSize.Width - borderWidth, ClientSize.Height - borderWidth);
            using (GraphicsPath path = CreateRoundedPath(bounds, curvature))
            using (Pen pen = new Pen(borderColor, borderWidth))
            {
                e.Graphics.DrawPath(pen, path);
            }
        }

        /// <summary>The border stays at the edge of the visible area, so scrolling redraws it.</summary>
        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Invalidate();
        }

        /// <summary>A rectangle outline with corners of the given radius.</summary>
        internal static GraphicsPath CreateRoundedPath(RectangleF bounds, float radius)
        {
            GraphicsPath path = new GraphicsPath();
            float diameter = Math.Min(2 * radius, Math.Min(bounds.Width, bounds.Height));
            if (diameter <= 0)
            {
                path.AddRectangle(bounds);
                return path;
            }
            path.AddArc(bounds.Left, bounds.Top, diameter, diameter, 180, 90);
            path.AddArc(bounds.Right - diameter, bounds.Top, diameter, diameter, 270, 90);
            path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, 0, 90);
            path.AddArc(bounds.Left, bounds.Bottom - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
