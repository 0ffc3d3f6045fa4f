/*
 * Code-behind for the identification header control, which shows a device name, a description, a
 * specific line and two images, and lets a host place one extra control beside the labels. On
 * construction it attaches its own SIdentificationAreaViewModel and copies the texts from it. When
 * the specific line holds parts separated by "::", the last two parts become the device picture
 * and logo paths. Placed inside an OnlineUserInterface, it subscribes to that host's
 * identification notification, which overwrites the labels and images with the host's product
 * data. The specific-area host panel is created on demand and removed when null is assigned, and
 * the labels are resized each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;
using ObriVan.common;
using System.IO;
namespace ObriVan.common
{
    public partial class SIdentificationArea : UserControl, IDtmUiArea<IdentificationAreaViewModel>
    {

        public SIdentificationArea()
        {
            InitializeComponent();
            // The host notification can only be subscribed once a parent exists, so the
            // subscription waits for ParentChanged.
            ParentChanged += SIdentificationArea_ParentChanged;
            SIdentificationAreaViewModel vm = new SIdentificationAreaViewModel();
            // Attaching in the constructor means ViewModelElement is set from the start, until
            // ReleaseViewModelElement clears it.
            this.AttachViewModelElement(vm);
        }
        void SIdentificationArea_ParentChanged(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                // Only a parent of type OnlineUserInterface leads to a subscription. Any other
                // parent is ignored.
                OnlineUserInterface uiHost = Parent as OnlineUserInterface;
                if (uiHost != null)
                {
                    uiHost.NotifyIdentificationArea += parent_NotifyIdentificationArea;
                }
            }
        }

        void parent_NotifyIdentificationArea(object sender, EventArgs e)
        {
            OnlineUserInterface ui = sender as OnlineUserInterface;
            if (ui != null)
            {
                var dir = new FileInfo(ui.ProfilePath).DirectoryName;
                _devicePictureBox.ImageLocation = dir + "\\" + ui.SmallImage;
                _companyLogoBox.ImageLocation = dir + "\\" + ui.CompanyImage;

                // These host values overwrite whatever the view model supplied in
                // AttachViewModelElement.
                _deviceNameLabel.Text = ui.ProductName;
                _deviceDescriptionLabel.Text = ui.ProductDescription;
                _dtmSpecificLineLabel.Text = ui.ProductSpecificLine;

            }
        }

        [System.ComponentModel.Browsable(false)]

        public IdentificationAreaViewModel ViewModelElement
        {
            get;
            private set;
        }

        [System.ComponentModel.Category("Design")]
        public System.Drawing.Image CompanyLogo
        {
            get { return _companyLogoBox.Image; }
            set { _companyLogoBox.Image = value; }
        }

        [System.ComponentModel.Category("Design")]
        public System.Drawing.Image DevicePicture
        {
            get { return _devicePictureBox.Image; }
            set { _devicePictureBox.Image = value; }
        }

        [System.ComponentModel.Category("Design")]
        public PictureBoxSizeMode CompanyLogoSizeMode
        {
            get { return _companyLogoBox.SizeMode; }
            set { _companyLogoBox.SizeMode = value; }
        }

        [System.ComponentModel.Category("Design")]
        public PictureBoxSizeMode DevicePictureSizeMode
        {
            get { return _devicePictureBox.SizeMode; }
            set { _devicePictureBox.SizeMode = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public Control DtmSpecificArea
        {
            // Returns the single child of the host panel. It returns null when there is no host or
            // when the host holds other than exactly one control.
            get { return GetDtmSepcificAreaControl(); }
            set { SetDtmSpecificArea(value); }
        }

        public void AttachViewModelElement(IdentificationAreaViewModel viewModelElement)
        {
            if (viewModelElement == null)
            {
                throw new ArgumentNullException("viewModelElement");
            }

            // Any current view model is released first, so its PropertyChanged handler is removed
            // before the new one is hooked up. A null argument has already thrown before anything
            // changes.
            ReleaseViewModelElement();
            ViewModelElement = viewModelElement;
            ViewModelElement.PropertyChanged += ViewModelElement_PropertyChanged;
            _deviceNameLabel.Text = ViewModelElement.DeviceName;
            _deviceDescriptionLabel.Text = ViewModelElement.DeviceType;
            _dtmSpecificLineLabel.Text = ViewModelElement.DtmSpecificLine;
            if (ViewModelElement.DtmSpecificLine != null)
            {
                // The specific line doubles as image paths. For "line::dev.png::logo.png" there
                // are three parts, so the device picture gets dev.png and the logo gets logo.png,
                // while the label still shows the whole text. Fewer than two parts leave the
                // images as they were.
                string[] FilePathList = ViewModelElement.DtmSpecificLine.Split(new string[] { "::" }, StringSplitOptions.None);
                if (FilePathList.Length >= 2)
                {
                    _devicePictureBox.ImageLocation = FilePathList[FilePathList.Length - 2];
                    _companyLogoBox.ImageLocation = FilePathList[FilePathList.Length - 1];
                }
            }
        }

        private void ViewModelElement_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }
        }

        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                // Clears the labels' data bindings and unsubscribes before dropping the reference,
                // so the released view model no longer reaches this control.
                _dtmSpecificLineLabel.DataBindings.Clear();
                _deviceNameLabel.DataBindings.Clear();
                _deviceDescriptionLabel.DataBindings.Clear();
                ViewModelElement.PropertyChanged -= ViewModelElement_PropertyChanged;
                ViewModelElement = null;
            }
        }

        #region helper methods for adding or removing custom dtm specific area
        private Control GetDtmSepcificAreaControl()
        {
            if (!Controls.ContainsKey(DtmSpecificAreaHostId))
            {
                return null;
            }

            var host = Controls[DtmSpecificAreaHostId];
            if (host.Controls.Count == 1)
            {
                return host.Controls[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Splits the width at the middle. The labels run from their left edge to 8 pixels short of
        /// the center, and the panel fills from the center to 8 pixels short of the logo, each at
        /// least 1 pixel wide. With Width 803, a logo Left of 576 and a label Left of 107,
        /// host_Left is 401, the labels get 286 and the host gets 167.
        /// </summary>
        private Control GetOrCreateDtmSpecificAreaHost()
        {
            if (Controls.ContainsKey(DtmSpecificAreaHostId))
            {
                return Controls[DtmSpecificAreaHostId];
            }

            int host_Left = (Width / 2);
            int labels_Width = Math.Max(1, host_Left - _deviceNameLabel.Left - 8);
            _deviceNameLabel.Width = _deviceDescriptionLabel.Width = _dtmSpecificLineLabel.Width = labels_Width;

            int host_width = Math.Max(1, (_companyLogoBox.Left - host_Left) - 8);
            // The panel is anchored on all sides, so it grows with the control, and it spans the
            // full height.
            var host = new Panel()
            {
                Name = DtmSpecificAreaHostId,
                Top = 0,
                Height = Height,
                Left = host_Left,
                Width = host_width,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            };

            Controls.Add(host);
            return host;
        }

        private void RemoveDtmSpecificAreaHost()
        {
            if (!Controls.ContainsKey(DtmSpecificAreaHostId))
            {
                return;
            }

            var host = Controls[DtmSpecificAreaHostId];
            Controls.Remove(host);
            host.Dispose();

            // The labels regain the width up to 8 pixels before the logo. With the designer layout
            // that is 576 - 107 - 8 = 461.
            int labels_Width = Math.Max(1, _companyLogoBox.Left - _deviceNameLabel.Left - 8);
            _deviceNameLabel.Width = _deviceDescriptionLabel.Width = _dtmSpecificLineLabel.Width = labels_Width;
        }

        private void SetDtmSpecificArea(Control control)
        {
            // Assigning null removes and disposes the host panel, and disposing a panel also
            // disposes the control it hosts.
            if (control == null)
            {
                RemoveDtmSpecificAreaHost();
                return;
            }

            var host = GetOrCreateDtmSpecificAreaHost();
            // Clearing first keeps at most one control in the host, which
            // GetDtmSepcificAreaControl needs in order to return it. Controls.Clear removes the
            // replaced control without disposing it.
            host.Controls.Clear();
            control.Dock = DockStyle.Fill;
            host.Controls.Add(control);
        }
        #endregion
    }
}
