// Stand-in for PTKStatusArea (PTKGenericCommonUI.Helpers): the status bar OnlineUserInterface docks
// at the bottom. It shows the texts of a StatusAreaViewModel side by side (connection, data
// source, parameter state, data set state, communication in progress while it lasts, device
// diagnosis while visible, direct mode while on, user info while visible) and follows their
// changes.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;

namespace PTKGenericCommonUI.Helpers
{
    public class PTKStatusArea : UserControl, IDtmUiArea<StatusAreaViewModel>
    {
        private readonly FlowLayoutPanel _panel;
        private readonly Label _connectionLabel;
        private readonly Label _dataSourceLabel;
        private readonly Label _parameterStateLabel;
        private readonly Label _dataSetStateLabel;
        private readonly Label _communicationLabel;
        private readonly Label _diagnosisLabel;
        private readonly Label _directModeLabel;
        private readonly Label _userInfoLabel;

        public PTKStatusArea()
        {
            Name = "PTKStatusArea";
            Size = new Size(755, 25);
            _panel = new FlowLayoutPanel
            {
                Name = "_panel",
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.LeftToRight,
                WrapContents = false,
                Padding = new Padding(2, 2, 2, 0)
            };
            _connectionLabel = NewLabel("_connectionLabel");
            _dataSourceLabel = NewLabel("_dataSourceLabel");
            _parameterStateLabel = NewLabel("_parameterStateLabel");
            _dataSetStateLabel = NewLabel("_dataSetStateLabel");
            _communicationLabel = NewLabel("_communicationLabel");
            _diagnosisLabel = NewLabel("_diagnosisLabel");
            _directModeLabel = NewLabel("_directModeLabel");
            _userInfoLabel = NewLabel("_userInfoLabel");
            _panel.Controls.AddRange(new Control[]
            {
                _connectionLabel, _dataSourceLabel, _parameterStateLabel, _dataSetStateLabel,
                _communicationLabel, _diagnosisLabel, _directModeLabel, _userInfoLabel
            });
            _panel.Paint += HandlePanelPaint;
            Controls.Add(_panel);
        }

        [Browsable(false)]
        public StatusAreaViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(StatusAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            ScheduleUpdate();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ViewModelElement = null;
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ScheduleUpdate();
        }

        /// <summary>
        /// Shows the view model's current texts; a change from a pool thread is moved to the UI
        /// thread first.
        /// </summary>
        private void ScheduleUpdate()
        {
            if (ViewModelElement != null)
            {
                UiThread.RunFor(this, UpdateTexts);
            }
        }

        private void UpdateTexts(StatusAreaViewModel vm)
        {
            _panel.SuspendLayout();
            SetText(_connectionLabel, vm.ConnectionStateText, true);
            SetText(_dataSourceLabel, vm.DataSourceText, true);
            SetText(_parameterStateLabel, vm.ParameterStateText, true);
            SetText(_dataSetStateLabel, vm.InstanceDataSetStateText, true);
            SetText(_communicationLabel, vm.CommunicationInProgressText, vm.CommunicationInProgress);
            SetText(_diagnosisLabel, vm.DeviceDiagnosisStateText, vm.DeviceDiagnosisStateVisible);
            SetText(_directModeLabel, vm.DirectModeText, vm.DirectMode);
            SetText(_userInfoLabel, vm.UserInfo, vm.UserInfoVisible);
            _panel.ResumeLayout(true);
            _panel.Invalidate();
        }

        private void HandlePanelPaint(object sender, PaintEventArgs e)
        {
            foreach (Control label in _panel.Controls)
            {
                if (label.Visible)
                {
                    var x = label.Right + 4;
                    e.Graphics.DrawLine(SystemPens.ControlDark, x, 2, x, _panel.Height - 3);
                    e.Graphics.DrawLine(SystemPens.ControlLightLight, x + 1, 2, x + 1, _panel.Height - 3);
                }
            }
        }

        private static void SetText(Label label, string text, bool shown)
        {
            label.Text = text ?? string.Empty;
            label.Visible = shown && !string.IsNullOrEmpty(text);
        }

        private static Label NewLabel(string name)
        {
            return new Label
            {
                Name = name,
                AutoSize = true,
                // No label border: Mono draws no text in a bordered auto-size label when visual
                // styles are on; the panel paints separators between the texts instead.
                Margin = new Padding(0, 3, 9, 0),
                Visible = false
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseViewModelElement();
            }

            base.Dispose(disposing);
        }
    }
}
