// Stand-in for the frame application's window: it hosts the UI control as a frame does (Init with
// a function call, SubscribeActiveXForCET, PrepareToRelease before closing) and has a menu that
// makes the stand-in driver act as a device and its frame would, and reads the CET property Dirty.
using System;
using System.Drawing;
using System.Windows.Forms;
using Jigfdt.Fdt100;
using ObriVan;
using SchneiderElectric.Cet.FrameDtm;
using StandInFrame.Driver;

namespace StandInFrame
{
    public class FrameForm : Form
    {
        private const string FunctionCall =
            "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">" +
            "<CallFunction fdt:functionId=\"1\" fdt:operationPhase=\"allPhases\" /></FDT>";

        private readonly StandInDtm _driver;
        private readonly CetFrame _cetFrame;
        private readonly string _invokeId = Guid.NewGuid().ToString();
        private readonly OnlineUserInterface _ui;
        private bool _initialized;
        private bool _released;

        public FrameForm(StandInDtm driver, CetFrame cetFrame)
        {
            _driver = driver;
            _cetFrame = cetFrame;
            Text = "Stand-in frame - " + driver.GetDtmID();
            ClientSize = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;

            // Created here, on the UI thread, whose synchronization context the control keeps.
            _ui = new OnlineUserInterface { Dock = DockStyle.Fill };
            var menu = CreateMenu();
            Controls.Add(_ui);
            Controls.Add(menu);
            MainMenuStrip = menu;

            _driver.CloseRequested += invokeId => BeginInvoke(new Action(Close));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _initialized = ((IDtmActiveXControl)_ui).Init(_invokeId, FunctionCall, _driver);
            if (!_initialized)
            {
                MessageBox.Show(this, "The UI refused Init.", Text);
                return;
            }
            ((ICetDtmActiveX)_ui).SubscribeActiveXForCET();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // PrepareToRelease may answer false (e.g. the user keeps unsaved widgets): the window stays.
            if (_initialized && !_released)
            {
                try
                {
                    _released = ((IDtmActiveXControl)_ui).PrepareToRelease();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(this, "PrepareToRelease failed; closing anyway.\n" + exception, Text);
                    _released = true;
                }
                e.Cancel = !_released;
            }
            base.OnFormClosing(e);
        }

        private MenuStrip CreateMenu()
        {
            var frame = new ToolStripMenuItem("&Frame");
            frame.DropDownItems.Add("Read CET property &Dirty", null, (s, e) => ShowDirty());
            frame.DropDownItems.Add(new ToolStripSeparator());
            frame.DropDownItems.Add("&Close", null, (s, e) => Close());

            var device = new ToolStripMenuItem("&Device");
            device.DropDownItems.Add("Go &online", null, (s, e) => _driver.GoOnline());
            device.DropDownItems.Add("Go o&ffline", null, (s, e) => _driver.GoOffline());
            device.DropDownItems.Add("&Lose communication", null, (s, e) => _driver.LoseCommunication());
            device.DropDownItems.Add(new ToolStripSeparator());
            device.DropDownItems.Add("&Reload layout", null, (s, e) => _driver.ReloadLayout());
            device.DropDownItems.Add("&Upload values", null, (s, e) => _driver.UploadValues());

            var menu = new MenuStrip();
            menu.Items.Add(frame);
            menu.Items.Add(device);
            return menu;
        }

        private void ShowDirty()
        {
            var presenter = _cetFrame.Presenter;
            if (presenter == null)
            {
                MessageBox.Show(this, "No CET presenter: the UI has not subscribed.", "CET property Dirty");
                return;
            }
            string value;
            int error = presenter.GetProperty("Dirty", out value);
            MessageBox.Show(this, "Presenter " + presenter.PresenterID + "\nGetProperty(\"Dirty\") returned " + error + "\n" + value,
                "CET property Dirty");
        }
    }
}
