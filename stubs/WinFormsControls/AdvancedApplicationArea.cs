// Stand-in for AdvancedApplicationArea of MmSoftware.DtmManager.DtmUi.WinFormsControls: the
// navigation tree (left, shown while NavigationAreaVisible) and the application area (filling
// the rest), both direct children of this control.
using System.ComponentModel;
using System.Windows.Forms;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class AdvancedApplicationArea : UserControl
    {
        private readonly ApplicationArea _applicationArea;
        private readonly NavigationArea _navigationArea;
        private bool _navigationAreaVisible = true;

        public AdvancedApplicationArea()
        {
            Name = "AdvancedApplicationArea";
            _applicationArea = new ApplicationArea { Name = "_applicationArea", Dock = DockStyle.Fill };
            _navigationArea = new NavigationArea { Name = "_navigationArea", Dock = DockStyle.Left, Width = 180 };
            SuspendLayout();
            // The Fill control is added first so the docked tree takes its place before it.
            Controls.Add(_applicationArea);
            Controls.Add(_navigationArea);
            ResumeLayout(false);
        }

        [Browsable(false)]
        public ApplicationArea ApplicationArea
        {
            get { return _applicationArea; }
        }

        [Browsable(false)]
        public NavigationArea NavigationArea
        {
            get { return _navigationArea; }
        }

        [DefaultValue(true)]
        public bool NavigationAreaVisible
        {
            get { return _navigationAreaVisible; }
            set
            {
                _navigationAreaVisible = value;
                _navigationArea.Visible = value;
            }
        }
    }
}
