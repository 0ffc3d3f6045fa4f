// Stand-in for the part shared by FdtBitEnumeratedControl and FdtOptionControl of
// MmSoftware.DtmManager.DtmUi.WinFormsControls: a button per entry, one below the other.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public abstract class FdtButtonListControlBase<TViewModel> : FdtControlBase<TViewModel>
        where TViewModel : ParameterControlViewModel
    {
        private readonly Panel _panel;

        protected FdtButtonListControlBase()
        {
            _panel = new Panel { Name = "_panel" };
            SetEditor(_panel);
        }

        protected Control.ControlCollection Buttons
        {
            get { return _panel.Controls; }
        }

        protected override Color DefaultEditorBackColor
        {
            get { return SystemColors.Control; }
        }

        protected override Size GetEditorDefaultSize()
        {
            return new Size(EditorWidth, Math.Max(1, _panel.Controls.Count) * LineHeight);
        }

        /// <summary>Replaces the buttons with one made by create per entry, tagged with it.</summary>
        protected void RebuildButtons<TEntry>(IEnumerable<TEntry> entries, Func<TEntry, ButtonBase> create)
        {
            var oldButtons = new Control[_panel.Controls.Count];
            _panel.Controls.CopyTo(oldButtons, 0);
            _panel.Controls.Clear();
            foreach (var old in oldButtons)
            {
                old.Dispose();
            }

            var y = 0;
            foreach (var entry in entries)
            {
                var button = create(entry);
                button.Tag = entry;
                button.Location = new Point(0, y);
                button.Size = new Size(EditorWidth, LineHeight - 2);
                _panel.Controls.Add(button);
                y += LineHeight;
            }
        }
    }
}
