/*
 * Tree node that shows a disabled state by greying its text and carries a drag flag; Enabled swaps
 * ForeColor between GrayText and the colour captured at construction.
 */
using System.Drawing;
using System.Windows.Forms;
using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.Views.MonitoringView
{
    public class ParameterTreeNode : TreeNode
    {
        private Color originalColor;
        private bool enabled = true;
        private bool draggable = true;

        public ParameterTreeNode(bool enabled)
            : base()
        {
            // Must be captured before Enabled is set, or a node built disabled would remember
            // GrayText as its normal colour.
            this.originalColor = this.ForeColor;
            this.Enabled = enabled;
        }

        public ParameterTreeNode()
            :this(true)
        { }

        public bool Draggable
        {
            get { return draggable; }
            set { draggable = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                this.ForeColor = value ? this.originalColor : SystemColors.GrayText;
                enabled = value;
            }
        }
    }
}
