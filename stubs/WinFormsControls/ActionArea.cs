// Stand-in for ActionArea of MmSoftware.DtmManager.DtmUi.WinFormsControls: a row of buttons at the
// bottom right, one per standard button of the ActionAreaViewModel (text and Enabled follow it; a
// click raises StandardButtonActivated with the button's id) and, while ShowHelpButton, a Help
// button (activating StandardActionButtonId.Help, which the DtmUiViewModel turns into a help
// request for the current view's HelpContextId).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class ActionArea : UserControl, IDtmUiArea<ActionAreaViewModel>
    {
        private readonly FlowLayoutPanel _panel;
        private readonly Button _helpButton;
        private readonly List<KeyValuePair<ActionAreaStandardButtonViewModel, Button>> _buttons = new List<KeyValuePair<ActionAreaStandardButtonViewModel, Button>>();

        public ActionArea()
        {
            Name = "ActionArea";
            _panel = new FlowLayoutPanel
            {
                Name = "_panel",
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.RightToLeft,
                WrapContents = false,
                Padding = new Padding(4, 8, 4, 4)
            };
            _helpButton = new Button { Name = "_helpButton", Text = "Help", Visible = false, UseVisualStyleBackColor = true };
            _helpButton.Click += HandleHelpClick;
            _panel.Controls.Add(_helpButton);
            Controls.Add(_panel);
        }

        [Browsable(false)]
        public ActionAreaViewModel ViewModelElement { get; private set; }

        public void AttachViewModelElement(ActionAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            UiThread.RunFor(this, vm =>
            {
                BuildButtons();
                _helpButton.Visible = vm.ShowHelpButton;
            });
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                ViewModelElement = null;
                UiThread.Run(this, delegate
                {
                    if (ViewModelElement == null)
                    {
                        RemoveButtons();
                        _helpButton.Visible = false;
                    }
                });
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return (keyData == Keys.F1 && HelpKey.RequestHelp(this)) || base.ProcessCmdKey(ref msg, keyData);
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var name = e.PropertyName;
            UiThread.RunFor(this, vm =>
            {
                var all = string.IsNullOrEmpty(name);
                if (all || name == "StandardButtons")
                {
                    BuildButtons();
                }

                if (all || name == "ShowHelpButton")
                {
                    _helpButton.Visible = vm.ShowHelpButton;
                }
            });
        }

        private void HandleButtonPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var buttonViewModel = sender as ActionAreaStandardButtonViewModel;
            UiThread.Run(this, delegate
            {
                foreach (var pair in _buttons)
                {
                    if (ReferenceEquals(pair.Key, buttonViewModel))
                    {
                        UpdateButton(pair.Key, pair.Value);
                    }
                }
            });
        }

        private void BuildButtons()
        {
            RemoveButtons();
            var vm = ViewModelElement;
            if (vm == null)
            {
                return;
            }

            _panel.SuspendLayout();
            // Right to left: the last button of the list ends up at the right border, after Help.
            for (var i = vm.StandardButtons.Count - 1; i >= 0; i--)
            {
                var buttonViewModel = vm.StandardButtons[i];
                var button = new Button { UseVisualStyleBackColor = true, Tag = buttonViewModel };
                button.Click += HandleStandardButtonClick;
                buttonViewModel.PropertyChanged += HandleButtonPropertyChanged;
                UpdateButton(buttonViewModel, button);
                _buttons.Add(new KeyValuePair<ActionAreaStandardButtonViewModel, Button>(buttonViewModel, button));
                _panel.Controls.Add(button);
            }

            // The Help button stays the leftmost one.
            _panel.Controls.SetChildIndex(_helpButton, _panel.Controls.Count - 1);
            _panel.ResumeLayout(true);
        }

        private void RemoveButtons()
        {
            foreach (var pair in _buttons)
            {
                pair.Key.PropertyChanged -= HandleButtonPropertyChanged;
                _panel.Controls.Remove(pair.Value);
                pair.Value.Dispose();
            }

            _buttons.Clear();
        }

        private static void UpdateButton(ActionAreaStandardButtonViewModel buttonViewModel, Button button)
        {
            button.Text = buttonViewModel.Text ?? buttonViewModel.ButtonId.ToString();
            button.Name = "_button" + buttonViewModel.ButtonId;
            button.Enabled = buttonViewModel.Enabled;
        }

        private void HandleStandardButtonClick(object sender, EventArgs e)
        {
            var buttonViewModel = ((Button)sender).Tag as ActionAreaStandardButtonViewModel;
            var vm = ViewModelElement;
            if (vm != null && buttonViewModel != null && buttonViewModel.Enabled)
            {
                vm.ActivateStandardButton(buttonViewModel.ButtonId);
            }
        }

        private void HandleHelpClick(object sender, EventArgs e)
        {
            var vm = ViewModelElement;
            if (vm != null && vm.Parent is DtmUiViewModel)
            {
                // The DtmUiViewModel answers the Help id with the help request of the current view.
                vm.ActivateStandardButton(StandardActionButtonId.Help);
            }
            else
            {
                HelpKey.RequestHelp(this);
            }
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
