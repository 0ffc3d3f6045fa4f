// Stand-in for the context-menu colours of the common UI controls
// (PTKGenericCommonUI.Controls.CustomTanColorTable): a ProfessionalColorTable with tan shades for
// ToolStripProfessionalRenderer.
using System.Drawing;
using System.Windows.Forms;

namespace PTKGenericCommonUI.Controls
{
    /// <summary>
    /// Supplies four fixed tan shades for the drop-down background, image margin, borders, selected
    /// and pressed gradients, check backgrounds and separators; colours not overridden keep the
    /// ProfessionalColorTable defaults.
    /// </summary>
    public class CustomTanColorTable : ProfessionalColorTable
    {
        private static readonly Color Pale = Color.FromArgb(250, 246, 238);
        private static readonly Color Light = Color.FromArgb(239, 228, 206);
        private static readonly Color Medium = Color.FromArgb(210, 180, 140);
        private static readonly Color Dark = Color.FromArgb(150, 120, 80);

        public CustomTanColorTable()
        {
            UseSystemColors = false;
        }

        public override Color ToolStripDropDownBackground => Pale;
        public override Color ImageMarginGradientBegin => Light;
        public override Color ImageMarginGradientMiddle => Light;
        public override Color ImageMarginGradientEnd => Medium;
        public override Color MenuBorder => Dark;
        public override Color MenuItemBorder => Dark;
        public override Color MenuItemSelected => Light;
        public override Color MenuItemSelectedGradientBegin => Light;
        public override Color MenuItemSelectedGradientEnd => Medium;
        public override Color MenuItemPressedGradientBegin => Medium;
        public override Color MenuItemPressedGradientEnd => Light;
        public override Color CheckBackground => Light;
        public override Color CheckSelectedBackground => Medium;
        public override Color SeparatorDark => Medium;
        public override Color SeparatorLight => Pale;
    }
}
