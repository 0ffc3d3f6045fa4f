// Stand-in for FdtImageControl of MmSoftware.DtmManager.DtmUi.WinFormsControls: the picture of an
// ImageControlViewModel read from its ImagePath (a relative path is taken from the UiManager's
// folder); ResourceId images are not available in the stand-in and show an empty frame.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;

namespace MmSoftware.DtmManager.DtmUi.WinFormsControls
{
    public class FdtImageControl : FdtControlBase<ImageControlViewModel>, IUiManagerClient
    {
        private readonly PictureBox _pictureBox;
        private UiManager _uiManager;

        public FdtImageControl()
        {
            _pictureBox = new PictureBox { Name = "_pictureBox", SizeMode = PictureBoxSizeMode.Zoom };
            SetEditor(_pictureBox);
        }

        UiManager IUiManagerClient.UiManager
        {
            get { return _uiManager; }
            set { _uiManager = value; }
        }

        protected override bool ShowsLabel
        {
            get { return false; }
        }

        protected override void UpdateProperty(string propertyName)
        {
            var vm = ViewModelElement;
            if (vm != null && (string.IsNullOrEmpty(propertyName) || propertyName == "ImagePath" || propertyName == "ResourceId"))
            {
                LoadImage(vm.ImagePath);
            }

            base.UpdateProperty(propertyName);
            if (vm != null && (propertyName == "Width" || propertyName == "Height" || propertyName == "ImagePath"))
            {
                ArrangeChildren();
            }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // A relative path can only be resolved once the control knows its UiManager.
            if (_pictureBox.Image == null && ViewModelElement != null)
            {
                RunUpdate("ImagePath");
            }
        }

        protected override Color DefaultEditorBackColor
        {
            get { return SystemColors.Control; }
        }

        protected override void UpdateReadOnly(bool readOnly)
        {
        }

        protected override Size GetEditorDefaultSize()
        {
            var vm = ViewModelElement;
            var image = _pictureBox.Image;
            var width = vm != null && vm.Width > 0 ? vm.Width : (image != null ? image.Width : 32);
            var height = vm != null && vm.Height > 0 ? vm.Height : (image != null ? image.Height : 32);
            return new Size(width, height);
        }

        private void LoadImage(string imagePath)
        {
            var old = _pictureBox.Image;
            _pictureBox.Image = null;
            if (old != null)
            {
                old.Dispose();
            }

            var path = ResolvePath(imagePath);
            if (path == null)
            {
                return;
            }

            try
            {
                // Read through a copy so the file is not kept locked.
                using (var stream = new MemoryStream(File.ReadAllBytes(path)))
                using (var image = Image.FromStream(stream))
                {
                    _pictureBox.Image = new Bitmap(image);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("FdtImageControl: cannot load '" + path + "': " + e.Message);
            }
        }

        private string ResolvePath(string imagePath)
        {
            if (string.IsNullOrEmpty(imagePath))
            {
                return null;
            }

            try
            {
                if (Path.IsPathRooted(imagePath))
                {
                    return File.Exists(imagePath) ? imagePath : null;
                }

                var manager = _uiManager ?? UiManager.FindFor(this);
                var folder = manager != null ? manager.Folder : null;
                if (!string.IsNullOrEmpty(folder))
                {
                    var combined = Path.Combine(folder, imagePath);
                    if (File.Exists(combined))
                    {
                        return combined;
                    }
                }

                return File.Exists(imagePath) ? Path.GetFullPath(imagePath) : null;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}
