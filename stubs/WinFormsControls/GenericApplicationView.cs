// Stand-in for GenericApplicationView of MmSoftware.DtmManager.DtmUi.WinFormsControls: the view of
// a GenericApplicationViewViewModel. It builds a control per control view model through the
// UiManager's templates, adds each directly to its own Controls and places it by the view model's
// layout fields (LayoutManager; Column and NewRow, or LocationX/LocationY). A control that docks
// itself (e.g. MonitoringControl) keeps its docking.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class GenericApplicationView : UserControl, IDtmUiArea<GenericApplicationViewViewModel>, IUiManagerClient
    {
        private const int EdgeMargin = 8;
        private const int ColumnGap = 24;
        private const int RowGap = 2;

        private readonly List<KeyValuePair<ControlViewModel, Control>> _children = new List<KeyValuePair<ControlViewModel, Control>>();
        private UiManager _uiManager;
        private bool _arranging;

        public GenericApplicationView()
        {
            AutoScroll = true;
            Name = "GenericApplicationView";
        }

        [Browsable(false)]
        public GenericApplicationViewViewModel ViewModelElement { get; private set; }

        UiManager IUiManagerClient.UiManager
        {
            get { return _uiManager; }
            set { _uiManager = value; }
        }

        public void AttachViewModelElement(GenericApplicationViewViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += HandleViewModelPropertyChanged;
            BuildControls();
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                ViewModelElement.PropertyChanged -= HandleViewModelPropertyChanged;
                RemoveControls();
                ViewModelElement = null;
            }
        }

        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var name = e.PropertyName;
            UiThread.RunFor(this, vm =>
            {
                if (string.IsNullOrEmpty(name) || name == "Controls")
                {
                    BuildControls();
                }
                else if (name == "LayoutManager")
                {
                    ArrangeControls();
                }
            });
        }

        private void BuildControls()
        {
            RemoveControls();
            var vm = ViewModelElement;
            var manager = _uiManager ?? UiManager.FindFor(this);
            if (vm == null || manager == null)
            {
                return;
            }

            foreach (var controlViewModel in vm.Controls)
            {
                var control = manager.CreateControl(controlViewModel);
                if (control != null)
                {
                    _children.Add(new KeyValuePair<ControlViewModel, Control>(controlViewModel, control));
                }
            }

            SuspendLayout();
            ArrangeControls();
            foreach (var pair in _children)
            {
                Controls.Add(pair.Value);
                pair.Value.SizeChanged += HandleChildLayoutChanged;
                pair.Value.VisibleChanged += HandleChildLayoutChanged;
            }

            ResumeLayout(true);
        }

        private void RemoveControls()
        {
            if (_children.Count == 0)
            {
                return;
            }

            SuspendLayout();
            foreach (var pair in _children)
            {
                pair.Value.SizeChanged -= HandleChildLayoutChanged;
                pair.Value.VisibleChanged -= HandleChildLayoutChanged;
                var area = pair.Value as IDtmUiArea;
                if (area != null)
                {
                    area.ReleaseViewModelElement();
                }

                Controls.Remove(pair.Value);
                pair.Value.Dispose();
            }

            _children.Clear();
            ResumeLayout(false);
        }

        private void HandleChildLayoutChanged(object sender, EventArgs e)
        {
            if (!_arranging)
            {
                ArrangeControls();
            }
        }

        /// <summary>
        /// Places the controls that do not dock themselves.
        /// </summary>
        private void ArrangeControls()
        {
            var vm = ViewModelElement;
            if (vm == null || _arranging)
            {
                return;
            }

            _arranging = true;
            try
            {
                var placed = _children.Where(p => p.Value.Dock == DockStyle.None).ToList();
                var scroll = AutoScrollPosition;
                switch (vm.LayoutManager)
                {
                    case LayoutManager.Absolute:
                        foreach (var pair in placed)
                        {
                            pair.Value.Location = new Point(pair.Key.LocationX + scroll.X, pair.Key.LocationY + scroll.Y);
                        }

                        break;

                    case LayoutManager.Flow:
                        var y = EdgeMargin;
                        foreach (var pair in placed.Where(p => p.Key.Visible))
                        {
                            pair.Value.Location = new Point(EdgeMargin + scroll.X, y + scroll.Y);
                            y += pair.Value.Height + RowGap;
                        }

                        break;

                    default:
                        ArrangeInColumns(placed.Where(p => p.Key.Visible).ToList(), scroll);
                        break;
                }
            }
            finally
            {
                _arranging = false;
            }
        }

        /// <summary>
        /// Rows of cells: a control with NewRow starts a row, each goes into the cell of its Column
        /// (several in one cell stack). A column is as wide as its widest cell.
        /// </summary>
        private void ArrangeInColumns(List<KeyValuePair<ControlViewModel, Control>> placed, Point scroll)
        {
            var rows = new List<Dictionary<int, List<Control>>>();
            foreach (var pair in placed)
            {
                if (rows.Count == 0 || pair.Key.NewRow)
                {
                    rows.Add(new Dictionary<int, List<Control>>());
                }

                var column = Math.Max(0, pair.Key.Column);
                List<Control> cell;
                if (!rows[rows.Count - 1].TryGetValue(column, out cell))
                {
                    cell = new List<Control>();
                    rows[rows.Count - 1][column] = cell;
                }

                cell.Add(pair.Value);
            }

            var columnCount = rows.SelectMany(r => r.Keys).DefaultIfEmpty(-1).Max() + 1;
            var widths = new int[Math.Max(columnCount, 0)];
            foreach (var row in rows)
            {
                foreach (var cell in row)
                {
                    widths[cell.Key] = Math.Max(widths[cell.Key], cell.Value.Max(c => c.Width));
                }
            }

            var columnX = new int[widths.Length];
            var x = EdgeMargin;
            for (var i = 0; i < widths.Length; i++)
            {
                columnX[i] = x;
                if (widths[i] > 0)
                {
                    x += widths[i] + ColumnGap;
                }
            }

            var y = EdgeMargin;
            foreach (var row in rows)
            {
                var rowHeight = 0;
                foreach (var cell in row)
                {
                    var cellY = y;
                    foreach (var control in cell.Value)
                    {
                        control.Location = new Point(columnX[cell.Key] + scroll.X, cellY + scroll.Y);
                        cellY += control.Height + RowGap;
                    }

                    rowHeight = Math.Max(rowHeight, cellY - y);
                }

                y += rowHeight;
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
