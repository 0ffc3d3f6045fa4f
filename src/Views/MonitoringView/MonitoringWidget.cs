/*
 * Shows one monitored parameter as a draggable tile: a title bar, and a middle panel holding one
 * display control, which is a circular gauge, a linear gauge or a numeric LED. AddControl builds
 * that control and copies the stored value, limits, unit and scaling into it. After that, the
 * property setters push each change straight to whichever control is first in the panel. An
 * attached MonitoringWidgetViewModel drives updates through UpdateProperty, which scales raw
 * values with GetDisplayValue before they reach the setters. Mouse handlers move the tile inside
 * its parent, and a context menu switches the display type or removes the tile.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MmSoftware.DtmManager.DtmUi.ViewModel;
using MmSoftware.DtmManager.DtmUi.WinFormsControls;
using ObriVan.Properties;
using PTKGenericCommonUI.Controls;
using System.Diagnostics;

namespace ObriVan.Views.MonitoringView
{
    public class MonitoringWidget : UserControl, IDtmUiArea<MonitoringWidgetViewModel>, IDtmUiArea
    {
        #region Designer Fields

        private IContainer components;
        private Label lblWidgetTitle;
        private PictureBox pictureBox1;
        private ContextMenuStrip cMenuMonitoring;
        private ToolStripMenuItem tsgaugeMenuItem;
        private ToolStripMenuItem tsLinearMenuItem;
        private ToolStripMenuItem tsDigitalMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsdeleteMenuItem;
        private Panel pnlTop;
        private Panel pnlMiddle;

        #endregion

        #region Events

        /// <summary>
        /// Raised on a mouse press on the tile, its middle panel, its title label or the display
        /// control, after the tile is brought to the front.
        /// </summary>
        public event EventHandler ControlSelectedEvent;

        /// <summary>
        /// Raised after one of the Gauge, Linear or Digital menu items is clicked, whether or not
        /// the display control was rebuilt.
        /// </summary>
        public event EventHandler WidgetChangeEvent;

        #endregion

        #region Private Fields

        /// <summary>
        /// Pointer offset inside the tile, taken at mouse-down, so a drag keeps the grabbed point
        /// under the cursor.
        /// </summary>
        private Point _pMousePosition = Point.Empty;
        private String _mCurrentValue = string.Empty;
        private String _mMaxValue = string.Empty;
        private String _mMinValue = string.Empty;
        private String _mUnit = string.Empty;
        /// <summary>
        /// Scaling factor kept as text. It starts at "1" so values pass through GetDisplayValue
        /// unchanged until a view model supplies another factor.
        /// </summary>
        private String _unitScaling = "1";
        /// <summary>
        /// Current value with the scaling divided back out. It is filled by AddControl and by the
        /// invalid-value branch of UpdateProperty, and handed to the view model's GetDisplayValue
        /// when an invalid value is shown.
        /// </summary>
        private String currentValWithoutScaling = string.Empty;
        /// <summary>
        /// True from a mouse press until the matching release; while true, MouseMove repositions
        /// the tile.
        /// </summary>
        private bool _pDragging;

        #endregion

        #region Public Fields

        /// <summary>
        /// Gets the ImageBox
        /// </summary>
        public PictureBox Pic
        {
            get
            {
                return pictureBox1;
            }
        }

        /// <summary>
        /// Gets the Paramter Label
        /// </summary>
        public Label LabelParam
        {
            get
            {
                return lblWidgetTitle;
            }
        }

        /// <summary>
        /// Gets and sets the  UnitScaling of monitor value 
        /// </summary>
        public String UnitScaling
        {
            get { return _unitScaling; }
            // Only the exact string "0" is replaced by "1"; other zero spellings such as "0.0" are
            // stored as given. Like the other setters here, it reads the panel's first child, so a
            // display control must already have been added.
            set
            {
                _unitScaling = value;
                if (_unitScaling.Equals("0"))
                {
                    _unitScaling = "1";
                }
                if (pnlMiddle.Controls[0] is CircularGauge)
                {
                    CircularGauge circulargauge = (pnlMiddle.Controls[0] as CircularGauge);
                    circulargauge.UnitScale = _unitScaling;
                }
                else if (pnlMiddle.Controls[0] is LinearGauge)
                {
                    LinearGauge lineargauge = (pnlMiddle.Controls[0] as LinearGauge);
                    lineargauge.UnitScale = _unitScaling;
                }
                else if (pnlMiddle.Controls[0] is NumericLED)
                {
                    NumericLED numericLED = (pnlMiddle.Controls[0] as NumericLED);
                    numericLED.UnitScale = _unitScaling;
                }

            }

        }

        /// <summary>
        /// Gets and sets the  current value of monitor value 
        /// </summary>
        public String CurrentValue
        {
            get { return _mCurrentValue; }
            // An empty string is stored and shown as "0". Only the first child of the middle panel
            // gets the value, so it must be the display control that AddControl put there.
            set
            {
                _mCurrentValue = value;
                if (_mCurrentValue.Equals(""))
                {
                    _mCurrentValue = "0";
                }
                if (pnlMiddle.Controls[0] is CircularGauge)
                {
                    CircularGauge circulargauge = (pnlMiddle.Controls[0] as CircularGauge);
                    circulargauge.CurrentVal = _mCurrentValue;
                }
                else if (pnlMiddle.Controls[0] is LinearGauge)
                {
                    LinearGauge lineargauge = (pnlMiddle.Controls[0] as LinearGauge);
                    lineargauge.CurrentVal = _mCurrentValue;
                }
                else if (pnlMiddle.Controls[0] is NumericLED)
                {
                    NumericLED numericLED = (pnlMiddle.Controls[0] as NumericLED);
                    numericLED.CurrentVal = _mCurrentValue;
                }

            }
        }

        /// <summary>
        /// Gets and sets the Widget Type 
        /// </summary>
        public MonitoringWidgetType WidgetType { get; set; }

        /// <summary>
        /// Gets and sets whether the widget is in online mode
        /// </summary>
        public bool IsOnline { get; set; }

        /// <summary>
        /// Gets and sets min value for the  monitor value 
        /// </summary>
        public String MinValue
        {
            get { return _mMinValue; }
            // The value is stored only when the panel's first child is one of the three display
            // types; otherwise the getter keeps returning the earlier minimum.
            set
            {
                if (this.pnlMiddle != null && pnlMiddle.Controls[0] is CircularGauge)
                {
                    _mMinValue = value;
                    CircularGauge circulargauge = (pnlMiddle.Controls[0] as CircularGauge);
                    if (circulargauge != null)
                    {
                        circulargauge.MinVal = _mMinValue;
                    }
                }
                else if (pnlMiddle.Controls[0] is LinearGauge)
                {
                    _mMinValue = value;
                    LinearGauge lineargauge = (pnlMiddle.Controls[0] as LinearGauge);
                    if (lineargauge != null)
                    {
                        lineargauge.MinVal = _mMinValue;
                    }
                }
                else if (pnlMiddle.Controls[0] is NumericLED)
                {
                    _mMinValue = value;
                    NumericLED numericLED = (pnlMiddle.Controls[0] as NumericLED);
                    if (numericLED != null)
                    {
                        numericLED.MinVal = _mMinValue;
                    }
                }

            }
        }

        /// <summary>
        /// Gets and sets max value for the  monitor value 
        /// </summary>
        public String MaxValue
        {
            get { return _mMaxValue; }
            // Same rule as MinValue: the maximum is stored only when the panel's first child is a
            // gauge, linear gauge or LED, and is then pushed into it.
            set
            {
                if (this.pnlMiddle != null && pnlMiddle.Controls[0] is CircularGauge)
                {
                    _mMaxValue = value;
                    CircularGauge circulargauge = (pnlMiddle.Controls[0] as CircularGauge);
                    if (circulargauge != null)
                    {
                        circulargauge.MaxVal = _mMaxValue;
                    }
                }
                else if (pnlMiddle.Controls[0] is LinearGauge)
                {
                    _mMaxValue = value;
                    LinearGauge lineargauge = (pnlMiddle.Controls[0] as LinearGauge);
                    if (lineargauge != null)
                    {
                        lineargauge.MaxVal = _mMaxValue;
                    }
                }
                else if (pnlMiddle.Controls[0] is NumericLED)
                {
                    _mMaxValue = value;
                    NumericLED numericLED = (pnlMiddle.Controls[0] as NumericLED);
                    if (numericLED != null)
                    {
                        numericLED.MaxVal = _mMaxValue;
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets value  parameter identifier
        /// </summary>
        public string WidgetParamId { get; set; }

        /// <summary>
        /// Gets and sets unit for the  monitor value 
        /// </summary>
        public String UnitName
        {
            get { return _mUnit; }
            // The unit is stored first and then copied into whichever display type is currently
            // first in the panel.
            set
            {
                _mUnit = value;
                if (pnlMiddle.Controls[0] is CircularGauge)
                {
                    CircularGauge circulargauge = (pnlMiddle.Controls[0] as CircularGauge);
                    circulargauge.UnitName = _mUnit;
                }
                else if (pnlMiddle.Controls[0] is LinearGauge)
                {
                    LinearGauge lineargauge = (pnlMiddle.Controls[0] as LinearGauge);
                    lineargauge.UnitName = _mUnit;
                }
                else if (pnlMiddle.Controls[0] is NumericLED)
                {
                    NumericLED numericLED = (pnlMiddle.Controls[0] as NumericLED);
                    numericLED.UnitName = _mUnit;
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of MonitoringWidget class
        /// </summary>
        /// <param name="parameterId">Identifier for the Paramter</param>
        public MonitoringWidget(string parameterId)
        {
            // The id is set before the designer code runs. InitializeComponent must come before
            // the setup call and AddControl, because both use the controls it creates.
            WidgetParamId = parameterId;
            InitializeComponent();
            MonitoringWidget_Initialise(parameterId);
            // With no type given, the tile starts as a digital LED. CurrentValue is still empty at
            // this point, so the LED shows "0".
            AddControl(MonitoringWidgetType.Digital);

        }

        /// <summary>
        /// Initializes a new instance of MonitoringWidget class
        /// </summary>
        /// <param name="parameterId">Identifier for the Paramter</param>
        /// <param name="widgetType"> Type of the (guage,linear width) digital control in string</param>
        public MonitoringWidget(string parameterId, string widgetType)
        {
            WidgetParamId = parameterId;
            InitializeComponent();
            MonitoringWidget_Initialise(parameterId);
            // Only the exact, case-sensitive strings "Gauge", "Linear", "Digital" and
            // "DigitalWithoutDecimals" add a display control. Any other string leaves the middle
            // panel empty, and the property setters that read its first child need a control
            // there.
            if (widgetType == "Gauge")
                AddControl(MonitoringWidgetType.Gauge);
            if (widgetType == "Linear")
                AddControl(MonitoringWidgetType.Linear);
            if (widgetType == "Digital")
                AddControl(MonitoringWidgetType.Digital);
            if (widgetType == "DigitalWithoutDecimals")
                AddControl(MonitoringWidgetType.DigitalWithoutDecimals);
        }

        /// <summary>
        /// Enabling the controls marks the tile offline, and disabling marks it online. The
        /// menu-opening handler uses that flag to allow Delete only when offline.
        /// </summary>
        public void EnableControls(Boolean enable)
        {
            IsOnline = !enable;
            pictureBox1.Enabled = enable;
            tsgaugeMenuItem.Enabled = enable;
            tsLinearMenuItem.Enabled = enable;
            tsDigitalMenuItem.Enabled = enable;
        }

        /// <summary>
        /// Hooks the drag handlers to the title label so the tile can be moved by its title. The
        /// tooltip carries the full parameter id, because the label shortens long text with an
        /// ellipsis.
        /// </summary>
        private void MonitoringWidget_Initialise(String parameterId)
        {
            Application.EnableVisualStyles();
            // The context menu is drawn with a professional renderer using the CustomTanColorTable
            // colours.
            cMenuMonitoring.Renderer = new ToolStripProfessionalRenderer(new CustomTanColorTable());
            lblWidgetTitle.MouseMove += FrameControl1_MouseMove;
            lblWidgetTitle.MouseDown += FrameControl1_MouseDown;
            lblWidgetTitle.MouseUp += FrameControl1_MouseUp;
            lblWidgetTitle.Text = parameterId;
            var toolTip1 = new ToolTip();
            toolTip1.SetToolTip(lblWidgetTitle, parameterId);
        }
        #endregion

        #region Designer

        /// <summary>
        /// Disposes the component container, which owns the context menu created in
        /// InitializeComponent, and then lets the base class dispose the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the title bar, close picture, middle panel and context menu. Drag handlers are
        /// wired to the tile and the middle panel, and the display control gets its own in
        /// AddControl. The Gauge item starts checked whatever type is built, but
        /// CMenuMonitoringOpening resets the checks from WidgetType every time the menu opens.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            lblWidgetTitle = new Label();
            cMenuMonitoring = new ContextMenuStrip(components);
            tsgaugeMenuItem = new ToolStripMenuItem();
            tsLinearMenuItem = new ToolStripMenuItem();
            tsDigitalMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            tsdeleteMenuItem = new ToolStripMenuItem();
            pnlTop = new Panel();
            pictureBox1 = new PictureBox();
            pnlMiddle = new Panel();
            cMenuMonitoring.SuspendLayout();
            pnlTop.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // lblWidgetTitle
            // 
            lblWidgetTitle.AutoEllipsis = true;
            lblWidgetTitle.BackColor = Color.Transparent;
            lblWidgetTitle.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblWidgetTitle.ForeColor = SystemColors.ActiveCaptionText;
            lblWidgetTitle.Location = new Point(3, 4);
            lblWidgetTitle.Name = "lblWidgetTitle";
            lblWidgetTitle.Padding = new Padding(2, 0, 0, 0);
            lblWidgetTitle.Size = new Size(129, 19);
            lblWidgetTitle.TabIndex = 2;
            lblWidgetTitle.Text = "lblTitle";
            lblWidgetTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cMenuMonitoring
            // 
            cMenuMonitoring.Items.AddRange(new ToolStripItem[] { tsgaugeMenuItem, tsLinearMenuItem, tsDigitalMenuItem, toolStripSeparator1, tsdeleteMenuItem });
            cMenuMonitoring.Name = "cMenuMonitoring";
            cMenuMonitoring.Size = new Size(109, 98);
            cMenuMonitoring.Opening += CMenuMonitoringOpening;
            // 
            // tsgaugeMenuItem
            // 
            tsgaugeMenuItem.Checked = true;
            tsgaugeMenuItem.CheckOnClick = true;
            tsgaugeMenuItem.CheckState = CheckState.Checked;
            tsgaugeMenuItem.Name = "tsgaugeMenuItem";
            tsgaugeMenuItem.Size = new Size(108, 22);
            tsgaugeMenuItem.Text = "Gauge";
            tsgaugeMenuItem.Click += TsgaugeMenuItemClick;
            // 
            // tsLinearMenuItem
            // 
            tsLinearMenuItem.CheckOnClick = true;
            tsLinearMenuItem.Name = "tsLinearMenuItem";
            tsLinearMenuItem.Size = new Size(108, 22);
            tsLinearMenuItem.Text = "Linear";
            tsLinearMenuItem.Click += TsLinearMenuItemClick;
            // 
            // tsDigitalMenuItem
            // 
            tsDigitalMenuItem.CheckOnClick = true;
            tsDigitalMenuItem.Name = "tsDigitalMenuItem";
            tsDigitalMenuItem.Size = new Size(108, 22);
            tsDigitalMenuItem.Text = "Digital";
            tsDigitalMenuItem.Click += TsDigitalMenuItemClick;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(105, 6);
            // 
            // tsdeleteMenuItem
            // 
            tsdeleteMenuItem.Name = "tsdeleteMenuItem";
            tsdeleteMenuItem.Size = new Size(108, 22);
            tsdeleteMenuItem.Text = "Delete";
            tsdeleteMenuItem.Click += TsdeleteMenuItemClick;
            // 
            // pnlTop
            // 
            pnlTop.BackColor = Color.FromArgb(79, 166, 0);
            pnlTop.Controls.Add(pictureBox1);
            pnlTop.Controls.Add(lblWidgetTitle);
            pnlTop.Dock = DockStyle.Top;
            pnlTop.Location = new Point(0, 0);
            pnlTop.Name = "pnlTop";
            pnlTop.Size = new Size(150, 23);
            pnlTop.TabIndex = 10;
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pictureBox1.BackColor = Color.FromArgb(79, 166, 0);
            pictureBox1.Image = Resources.CloseButton;
            pictureBox1.Location = new Point(130, 2);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(18, 19);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 3;
            pictureBox1.TabStop = false;
            pictureBox1.Click += PictureBox1_Click;
            // 
            // pnlMiddle
            // 
            pnlMiddle.Dock = DockStyle.Fill;
            pnlMiddle.Location = new Point(0, 23);
            pnlMiddle.Name = "pnlMiddle";
            pnlMiddle.Size = new Size(150, 127);
            pnlMiddle.TabIndex = 11;
            pnlMiddle.MouseMove += FrameControl1_MouseMove;
            pnlMiddle.MouseDown += FrameControl1_MouseDown;
            pnlMiddle.MouseHover += PnlMiddleMouseHover;
            pnlMiddle.MouseUp += FrameControl1_MouseUp;
            // 
            // MonitoringWidget
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = Color.White;
            ContextMenuStrip = cMenuMonitoring;
            Controls.Add(pnlMiddle);
            Controls.Add(pnlTop);
            Name = "MonitoringWidget";
            Load += FrameControl1_Load;
            Paint += MonitoringWidgetPaint;
            MouseMove += FrameControl1_MouseMove;
            MouseDown += FrameControl1_MouseDown;
            MouseUp += FrameControl1_MouseUp;
            cMenuMonitoring.ResumeLayout(false);
            pnlTop.ResumeLayout(false);
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region Method

        /// <summary>
        /// Displays the frame for control
        /// </summary>
        public void DisplayFrame()
        {
            // The close picture is hidden when the tile loads and shown again on mouse movement or
            // hover.
            pictureBox1.Show();
        }

        /// <summary>
        /// Hides the frame for control
        /// </summary>
        public void HideFrame()
        {
            pictureBox1.Hide();
        }

        #endregion

        #region Event
        /// <summary>
        /// Forwards a display control's MouseDownHandler event to the normal press logic. The cast
        /// yields null when e is not a MouseEventArgs, and MouseDown only passes it on to
        /// ControlSelectedEvent.
        /// </summary>
        void newGauge_MouseDownHandler(object sender, EventArgs e)
        {
            FrameControl1_MouseDown(sender, e as MouseEventArgs);

        }

        private void FrameControl1_Load(object sender, EventArgs e)
        {
            HideFrame();
        }

        private void FrameControl1_MouseDown(object sender, MouseEventArgs e)
        {
            BringToFront();
            // Stores the pointer position relative to this tile. MouseMove subtracts it so the
            // tile does not jump to put its top-left corner under the cursor.
            _pMousePosition = PointToClient(MousePosition);
            _pDragging = true;
            if (ControlSelectedEvent != null)
                ControlSelectedEvent(this, e);
        }

        private void FrameControl1_MouseMove(object sender, MouseEventArgs e)
        {
            // Any movement over the tile shows the close picture, even when no drag is in
            // progress.
            DisplayFrame();

            // Only a left-button drag that started with a press on this tile moves it.
            if (!_pDragging || e.Button != MouseButtons.Left) return;
            // Example: pressed at (20, 5) inside the tile, pointer now at (220, 105) in the
            // parent, so the new Location is (200, 100). When the pointer is left of the parent's
            // edge, X is pinned to 1 instead, with no offset.
            Point pPoint = Parent.PointToClient(MousePosition);
            if (pPoint.X < 0)
            {
                pPoint.X = 1;
            }
            else
            {
                pPoint.X -= _pMousePosition.X;
            }
            pPoint.Y -= _pMousePosition.Y;
            Location = pPoint;
        }

        private void FrameControl1_MouseUp(object sender, MouseEventArgs e)
        {
            _pDragging = false;
        }

        private void MonitoringWidgetPaint(object sender, PaintEventArgs e)
        {
            // The border follows the tile's edge, whatever part is repainted. One pixel is taken
            // off the width and height so the right and bottom edges fall inside the tile.
            e.Graphics.DrawRectangle(Pens.GreenYellow, ClientRectangle.Left,
            ClientRectangle.Top, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
        }

        /// <summary>
        /// Clicking the close picture removes the tile from its parent's controls, the same as the
        /// Delete menu item.
        /// </summary>
        private void PictureBox1_Click(object sender, EventArgs e)
        {
            Parent.Controls.Remove(this);
        }

        private void PnlMiddleMouseHover(object sender, EventArgs e)
        {
            DisplayFrame();

        }

        /// <summary>
        /// Removes and disposes every gauge, linear gauge or LED in the middle panel, so that
        /// AddControl can put a fresh one first.
        /// </summary>
        private void RemoveControl()
        {
            foreach (Control control in pnlMiddle.Controls)
            {
                if (control is CircularGauge || control is LinearGauge || control is NumericLED)
                {
                    pnlMiddle.Controls.Remove(control);
                    control.Dispose();
                }
            }
        }

        private void TsdeleteMenuItemClick(object sender, EventArgs e)
        {
            Parent.Controls.Remove(this);
        }

        private void TsDigitalMenuItemClick(object sender, EventArgs e)
        {
            // CheckOnClick flips Checked before Click fires. A click on an unchecked item
            // therefore arrives checked and rebuilds the display. A click on the item already
            // shown arrives unchecked, skips the rebuild and is checked again below.
            if (tsDigitalMenuItem.Checked)
            {
                RemoveControl();
                AddControl(MonitoringWidgetType.Digital);

            }
            // Clears the other two type items so the menu shows exactly one type as checked.
            tsgaugeMenuItem.Checked = false;
            tsLinearMenuItem.Checked = false;
            tsDigitalMenuItem.Checked = true;
            WidgetChangeEvent(this, e);
        }

        private void TsgaugeMenuItemClick(object sender, EventArgs e)
        {
            // Same toggle rule as the Digital item: the display is rebuilt only when this click
            // changed the item from unchecked to checked.
            if (tsgaugeMenuItem.Checked)
            {
                RemoveControl();
                AddControl(MonitoringWidgetType.Gauge);
            }
            tsDigitalMenuItem.Checked = false;
            tsLinearMenuItem.Checked = false;
            tsgaugeMenuItem.Checked = true;
            WidgetChangeEvent(this, e);


        }

        private void TsLinearMenuItemClick(object sender, EventArgs e)
        {
            // The display is rebuilt as a linear gauge only when the click changed this item from
            // unchecked to checked.
            if (tsLinearMenuItem.Checked)
            {
                RemoveControl();
                AddControl(MonitoringWidgetType.Linear);

            }
            tsDigitalMenuItem.Checked = false;
            tsgaugeMenuItem.Checked = false;
            tsLinearMenuItem.Checked = true;
            WidgetChangeEvent(this, e);
        }

        /// <summary>
        /// Replaces the display control with a new one of the given type and copies the stored
        /// state into it. The new control is the only child that counts, because the setters always
        /// address the panel's first control.
        /// </summary>
        internal void AddControl(MonitoringWidgetType controlType)
        {
            //gets the initial current value from it
            double doubleCurrVal = 0;
            double scalingFactor = 1;
            WidgetType = controlType;
            RemoveControl();
            // Removing the handler before adding it keeps exactly one subscription when AddControl
            // runs again on a type switch.
            pnlMiddle.MouseDown -= FrameControl1_MouseDown;
            pnlMiddle.MouseDown += FrameControl1_MouseDown;
            try
            {

                // Divides the scaling back out of the shown value. Example: CurrentValue "50" with
                // UnitScaling "10" gives "5". If either parse throws a FormatException, the step
                // stops, and currentValWithoutScaling keeps its earlier value.
                if (!String.IsNullOrEmpty(CurrentValue))
                {
                    doubleCurrVal = Double.Parse(CurrentValue, CultureInfo.InvariantCulture);
                }
                scalingFactor = Double.Parse(UnitScaling, CultureInfo.InvariantCulture);
               Trace.WriteLine("GernicMBDTM::MonitoringWidget->AddControl-> Parsing of scaling factor result - " +
                            scalingFactor + "UnitScaling-- " + UnitScaling);
                doubleCurrVal = doubleCurrVal / scalingFactor;
                currentValWithoutScaling = doubleCurrVal.ToString(CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                Trace.WriteLine("MonitoringWidget.cs:AddControl" + e.Message);
            }

            switch (controlType)
            {
                case MonitoringWidgetType.Gauge:


                    var newGauge = new CircularGauge { Location = new Point(0, 0) };
                    // The gauge is added to the panel before Initialize and before the value and
                    // limits are set, so the setters that address the panel's first child reach
                    // it.
                    pnlMiddle.Controls.Add(newGauge);

                    newGauge.Initialize();
                    // An invalid value is passed to the view model with the scaling removed.
                    // Otherwise the stored value is shown as it is. Inside the constructor no view
                    // model is attached yet, so the stored value is used.
                    if (ViewModelElement != null && ViewModelElement.IsInvalidValue)
                    {
                        newGauge.SetInvalid(ViewModelElement.GetDisplayValue(currentValWithoutScaling, true));
                    }
                    else
                    {
                        newGauge.CurrentVal = CurrentValue; 
                    }
                    newGauge.MaxVal = MaxValue;
                    newGauge.MinVal = MinValue;
                    newGauge.UnitName = UnitName;
                    newGauge.UnitScale = UnitScaling;

                    newGauge.MouseDown += FrameControl1_MouseDown;
                    newGauge.MouseMove += FrameControl1_MouseMove;
                    newGauge.MouseUp += FrameControl1_MouseUp;
                    newGauge.MouseDownHandler += newGauge_MouseDownHandler;
                    newGauge.BorderStyle = BorderStyle.None;
                    break;
                case MonitoringWidgetType.Linear:

                    var newLGauge = new LinearGauge { Location = new Point(0, 0) };
                    pnlMiddle.Controls.Add(newLGauge);
                    newLGauge.Initialize();

                    // Same rule as the gauge: an invalid value is shown through the view model
                    // using the unscaled value, and otherwise the stored current value is shown.
                    if (ViewModelElement != null && ViewModelElement.IsInvalidValue)
                    {
                        newLGauge.SetInvalid(ViewModelElement.GetDisplayValue(currentValWithoutScaling, true));
                    }
                    else
                    {
                        newLGauge.CurrentVal = CurrentValue;
		    }
                    newLGauge.MaxVal = MaxValue;
                    newLGauge.MinVal = MinValue;
                    newLGauge.UnitName = UnitName;
                    newLGauge.UnitScale = UnitScaling;
                    newLGauge.MouseDown += FrameControl1_MouseDown;
                    newLGauge.MouseMove += FrameControl1_MouseMove;
                    newLGauge.MouseUp += FrameControl1_MouseUp;
                    newLGauge.MouseDownHandler += newGauge_MouseDownHandler;
                    newLGauge.BorderStyle = BorderStyle.None;
                    break;

                case MonitoringWidgetType.Digital:
                    var newDigital = new NumericLED();
                    newDigital.Hide(true);
                    newDigital.Location = new Point(0, 0);
                    pnlMiddle.Controls.Add(newDigital);
                    newDigital.Initialize();
                    // Unlike the gauges, the LED receives "0" when no current value is stored yet.
                    // Min and max are not copied into it here.
                    if (ViewModelElement != null && ViewModelElement.IsInvalidValue)
                    {
                        newDigital.SetInvalid(ViewModelElement.GetDisplayValue(currentValWithoutScaling, true));
                    }
                    else if (!String.IsNullOrEmpty(CurrentValue))
                    {
                        newDigital.CurrentVal = CurrentValue; 
                    }
                    else
                    {
                        newDigital.CurrentVal = "0";
                    }
                    newDigital.UnitName = UnitName;
                    newDigital.UnitScale = UnitScaling;
                    newDigital.MouseDown += FrameControl1_MouseDown;
                    newDigital.MouseMove += FrameControl1_MouseMove;
                    newDigital.MouseUp += FrameControl1_MouseUp;
                    newDigital.MouseDownHandler += newGauge_MouseDownHandler;
                    newDigital.BorderStyle=BorderStyle.None;
                    break;
                case MonitoringWidgetType.DigitalWithoutDecimals:
                    var newDigitalWithout = new NumericLED();

                    newDigitalWithout.Location = new Point(0, 0);
                    pnlMiddle.Controls.Add(newDigitalWithout);
                    newDigitalWithout.Initialize();
                    // The MouseDownHandler hook is added only in the valid-value branch. The
                    // current value, unit and scaling are copied in both cases, after the invalid
                    // text has been set.
                    if (ViewModelElement != null && ViewModelElement.IsInvalidValue)
                    {
                        newDigitalWithout.SetInvalid(ViewModelElement.GetDisplayValue(currentValWithoutScaling, true));
                    }
                    else 
                    {
                        newDigitalWithout.MouseDownHandler += newGauge_MouseDownHandler;
                    }

                    newDigitalWithout.BorderStyle=BorderStyle.None;
                    newDigitalWithout.CurrentVal = CurrentValue;
                    newDigitalWithout.UnitName = UnitName;
                    newDigitalWithout.UnitScale = UnitScaling;
                    newDigitalWithout.MouseDown += FrameControl1_MouseDown;
                    newDigitalWithout.MouseMove += FrameControl1_MouseMove;
                    newDigitalWithout.MouseUp += FrameControl1_MouseUp;
                    newDigitalWithout.BorderStyle=BorderStyle.None;
                    // This LED variant is flagged with IsBitString, and it is the only branch that
                    // sets that flag.
                    newDigitalWithout.IsBitString = true;
                    newDigitalWithout.Hide(true);
                    break;
            }
        }

        /// <summary>
        /// Each time the menu opens, the check marks are rebuilt from WidgetType, and Delete is
        /// allowed only when the tile is offline. For DigitalWithoutDecimals none of the three type
        /// items is checked.
        /// </summary>
        private void CMenuMonitoringOpening(object sender, CancelEventArgs e)
        {
            tsdeleteMenuItem.Enabled = !IsOnline;
            tsgaugeMenuItem.Checked = false;
            tsLinearMenuItem.Checked = false;
            tsDigitalMenuItem.Checked = false;
            switch (WidgetType)
            {
                case MonitoringWidgetType.Gauge:

                    tsgaugeMenuItem.Checked = true;
                    break;
                case MonitoringWidgetType.Linear:
                    tsLinearMenuItem.Checked = true;
                    break;
                case MonitoringWidgetType.Digital:
                    tsDigitalMenuItem.Checked = true;
                    break;
            }
        }
        #endregion

        #region Implementation of IDtmUiArea<MonitoringWidgetViewModel>

        /// <summary>
        /// Gets the view model element of this widget.
        /// </summary>
        public MonitoringWidgetViewModel ViewModelElement { get; private set; }

        /// <summary>
        /// Attaches a view model element to this widget. Updates the widget accordingly.
        /// </summary>
        /// <param name="viewModelElement">View model element to be attached.</param>
        public void AttachViewModelElement(MonitoringWidgetViewModel viewModelElement)
        {
            // The old view model is released first so its PropertyChanged no longer reaches this
            // tile. The full refresh then runs before the new subscription, so the tile shows
            // every property once before it reacts to changes.
            if (viewModelElement == null)
                throw new ArgumentNullException("viewModelElement");

            ReleaseViewModelElement();

            ViewModelElement = viewModelElement;
            UpdateProperty(null);
            ViewModelElement.PropertyChanged += HandleViewModelElementPropertyChanged;
        }

        /// <summary>
        /// Releases the attached view model element of this widget. Updates the widget accordingly.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (ViewModelElement != null)
            {
                // The handler is removed before the reference is cleared, because once it is null
                // the tile can no longer unsubscribe.
                ViewModelElement.PropertyChanged -= HandleViewModelElementPropertyChanged;

                ViewModelElement = null;
            }
        }

        /// <summary>
        /// Event handler for the <see cref="ViewModelElement"/>'s PropertyChanged event.
        /// </summary>
        private void HandleViewModelElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Each property change refreshes only the parts of the tile tied to that property
            // name.
            UpdateProperty(e.PropertyName);
        }

        /// <summary>
        /// Reset to false on each UpdateProperty call, and set true when the view model reports a
        /// BitString data type during a full refresh or a MinimumValue change.
        /// </summary>
        private bool isBitString = false;

        /// <summary>
        /// A null or empty name means a full refresh. A change to the value, display value, invalid
        /// values or the toggle reapplies scaling, value, limits and the invalid state. Unit,
        /// UnitScaling, MinimumValue and MaximumValue each refresh only their own part.
        /// </summary>
        private void UpdateProperty(string propertyName)
        {
            isBitString = false;

            bool isInitializing = string.IsNullOrEmpty(propertyName);

            if (isInitializing || propertyName == "Value" ||
                propertyName == "CurrentDisplayValue" || propertyName == "InvalidValues" || propertyName == "Toggle")
            {

                // A scaling text that contains "{" leaves the current UnitScaling untouched.
                // Otherwise the parsed factor is rounded to 7 decimals, so "0.123456789" becomes
                // "0.1234568". Text that does not parse falls back to "1".
                if (!ViewModelElement.UnitScaling.Contains("{"))
                {
                    bool isValue = false;
                    double value = 0;
                    isValue = Double.TryParse(ViewModelElement.UnitScaling, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value);
                    Trace.WriteLine("GernicMBDTM::MonitoringWidget->UpdateProperty-> Parsing of scaling factor result1 - " +
                            isValue + "ViewModelElement.UnitScaling-- " + ViewModelElement.UnitScaling + "parsedScalingFactor-- " + value);

                    if (isValue)
                    {
                        double formattedValue = Math.Round(value, 7);
                        // Small factors come out in exponent form, for example 0.00001 becomes
                        // "1E-05", which GetDisplayValue accepts because it allows exponents.
                        UnitScaling = formattedValue.ToString(CultureInfo.InvariantCulture);
                        Trace.WriteLine("GernicMBDTM::MonitoringWidget->UpdateProperty-> Formating the scaling factor1" +
                            formattedValue + "UnitScaling" + UnitScaling);
                    }
                    else
                    {
                        UnitScaling = "1";
                    }
                }

                decimal currentVal = 0;
                decimal.TryParse(ViewModelElement.Value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out currentVal);
                // On a full refresh, a value that is zero or unparseable (TryParse leaves 0) is
                // shown raw and unscaled. Every later update goes through GetDisplayValue.
                if ((String.IsNullOrEmpty(propertyName)) && currentVal == 0)//while creating parameter if updted value is 0 in that case show value as it is. 
                {
                    CurrentValue = ViewModelElement.Value;
                }
                else
                {
                    // The raw value is multiplied by the scaling that was just set, so the scaling
                    // has to be updated before this line.
                    CurrentValue = GetDisplayValue(ViewModelElement.Value, false);
                }

                // Limits are shown only when the reported limit matches the actual one and the
                // data type is not STRING; otherwise the limit text is cleared.
                if (ViewModelElement.MaximumValue == ViewModelElement.ActualMaximumValue &&
                    !ViewModelElement.DataTypeAsString.Equals("STRING", StringComparison.InvariantCultureIgnoreCase))
                {
                    MaxValue = GetDisplayValue(ViewModelElement.MaximumValue, false);
                }
                else
                {
                    MaxValue = string.Empty;
                }

                if (ViewModelElement.MinimumValue == ViewModelElement.ActualMinimumValue &&
                   !ViewModelElement.DataTypeAsString.Equals("STRING", StringComparison.InvariantCultureIgnoreCase))
                {
                    MinValue = GetDisplayValue(ViewModelElement.MinimumValue, false);
                }
                else
                {
                    MinValue = string.Empty;
                }

                if (ViewModelElement.IsInvalidValue)
                {
                    try
                    {
                        // CurrentValue already holds the scaled display value, so dividing by the
                        // factor recovers the raw one. Example: "5" with scaling "0.1" gives "50".
                        double doubleCurrVal = double.Parse(CurrentValue, CultureInfo.InvariantCulture);
                        double scalingFactor = double.Parse(UnitScaling, CultureInfo.InvariantCulture);
                        doubleCurrVal = doubleCurrVal / scalingFactor;
                        currentValWithoutScaling = doubleCurrVal.ToString(CultureInfo.InvariantCulture);
                    }
                    catch (FormatException e)
                    {
                        Trace.WriteLine("MonitoringWidget.cs:UpdateProperty" + e.Message);
                    }
                    // The invalid text goes into whichever display type is first in the panel, and
                    // the LED also receives whether this is a full refresh.
                    if (pnlMiddle.Controls[0] is CircularGauge)
                    {
                        CircularGauge circulargauge = (pnlMiddle.Controls[0] as CircularGauge);
                        circulargauge.SetInvalid(ViewModelElement.GetDisplayValue(currentValWithoutScaling, true));
                    }
                    else if (pnlMiddle.Controls[0] is LinearGauge)
                    {
                        LinearGauge lineargauge = (pnlMiddle.Controls[0] as LinearGauge);
                        lineargauge.SetInvalid(ViewModelElement.GetDisplayValue(currentValWithoutScaling, true));
                    }
                    else if (pnlMiddle.Controls[0] is NumericLED)
                    {
                        NumericLED numericLED = (pnlMiddle.Controls[0] as NumericLED);
                        numericLED.SetInvalid(ViewModelElement.GetDisplayValue(currentValWithoutScaling, true));
                        numericLED.Hide(isInitializing);
                    }
                    // Returning here skips the Unit, UnitScaling, MinimumValue and MaximumValue
                    // blocks below. The scaling and limits are already set above; on a full
                    // refresh the unit is taken here.
                    if (isInitializing)
                        UnitName = ViewModelElement.Unit;
                    return;
                }
                else
                {
                    // A valid value clears any invalid state left from an earlier update on the
                    // current display control.
                    if (pnlMiddle.Controls[0] is CircularGauge)
                    {
                        CircularGauge circulargauge = (pnlMiddle.Controls[0] as CircularGauge);
                        circulargauge.ReSetInvalid();
                    }
                    else if (pnlMiddle.Controls[0] is LinearGauge)
                    {
                        LinearGauge lineargauge = (pnlMiddle.Controls[0] as LinearGauge);
                        lineargauge.ReSetInvalid();
                    }
                    else if (pnlMiddle.Controls[0] is NumericLED)
                    {
                        NumericLED numericLED = (pnlMiddle.Controls[0] as NumericLED);
                        numericLED.ReSetInvalid();
                        numericLED.Hide(isInitializing);
                    }
                }
            }
            // The unit is copied on a full refresh or when the Unit property changes.
            if (isInitializing || propertyName == "Unit")
                UnitName = ViewModelElement.Unit;

            if (isInitializing || propertyName == "UnitScaling")
            {
                // Same parsing as in the value group: text containing "{" is skipped, parseable
                // text is rounded to 7 decimals, and anything else becomes "1".
                if (!ViewModelElement.UnitScaling.Contains("{"))
                {
                    bool isValue = false;
                    double value = 0;
                    isValue = Double.TryParse(ViewModelElement.UnitScaling, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out value);
                    Trace.WriteLine("GernicMBDTM::MonitoringWidget->UpdateProperty-> Parsing of scaling factor result2 - " +
                            isValue + "ViewModelElement.UnitScaling-- " + ViewModelElement.UnitScaling + "parsedScalingFactor-- " + value);

                    if (isValue)
                    {
                        double formattedValue = Math.Round(value, 7);
                        UnitScaling = formattedValue.ToString(CultureInfo.InvariantCulture);
                        Trace.WriteLine("GernicMBDTM::MonitoringWidget->UpdateProperty-> Formating the scaling factor2" +
                            formattedValue + "UnitScaling" + UnitScaling);
                    }
                    else
                    {
                        UnitScaling = "1";
                    }
                }

            }

            // On a change to MinimumValue, the same matching and non-STRING rule decides whether
            // the minimum is shown or cleared.
            if (isInitializing || propertyName == "MinimumValue")
            {
                if (ViewModelElement.MinimumValue == ViewModelElement.ActualMinimumValue &&
                   !ViewModelElement.DataTypeAsString.Equals("STRING", StringComparison.InvariantCultureIgnoreCase))
                {
                    MinValue = GetDisplayValue(ViewModelElement.MinimumValue, false);
                }
                else
                {
                    MinValue = string.Empty;
                }

                if (ViewModelElement.DataTypeAsString.Equals("BitString",
                                StringComparison.InvariantCultureIgnoreCase))
                {
                    isBitString = true;
                }
            }

            // On a change to MaximumValue, the maximum is shown scaled only when it equals the
            // actual maximum and the type is not STRING.
            if (isInitializing || propertyName == "MaximumValue")
            {
                if (ViewModelElement.MaximumValue == ViewModelElement.ActualMaximumValue &&
                    !ViewModelElement.DataTypeAsString.Equals("STRING", StringComparison.InvariantCultureIgnoreCase))
                {
                    MaxValue = GetDisplayValue(ViewModelElement.MaximumValue, false);
                }
                else
                {
                    MaxValue = string.Empty;
                }
            }
        }

        #endregion

        /// <summary>
        /// Multiplies a numeric value by the current scaling, rounds it to three decimals and
        /// switches to exponent form above 100000. Non-numeric text, a zero scaling or unparseable
        /// scaling returns the input unchanged. The iscurrentValue flag is not read.
        /// </summary>
        public string GetDisplayValue(string value, bool iscurrentValue)
        {
            decimal unitScaleValue = 0;
            decimal parsedValue = 0;
            // The scaling may be signed or in exponent form such as "1E-05", which double.ToString
            // in UpdateProperty gives for small factors.
            bool isValue = decimal.TryParse(_unitScaling, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out unitScaleValue);
            Trace.WriteLine("GernicMBDTM::MonitoringWidget->GetDisplayValue-> Parsing of scaling factor result - " +
                            isValue + "_unitScaling-- " + _unitScaling + "unitScaleValue-- " + unitScaleValue);

            isValue = decimal.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out parsedValue);

            // Example: "12.3456" with scaling "0.1" gives 1.23456, which is rounded to "1.235".
            // Values too large for decimal fail TryParse and are returned as given.
            if (isValue && unitScaleValue != 0)
            {
                parsedValue = (parsedValue * unitScaleValue);
                parsedValue = Math.Round(parsedValue, 3);
                // Only positive results switch form. "200000" with scaling "1" becomes
                // "2.00e+005", while "-200000" stays "-200000".
                if (parsedValue > 100000)
                {
                    return parsedValue.ToString("e2", CultureInfo.InvariantCulture);
                }
                else
                {
                    return parsedValue.ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                return value;
            }
        }
    }
}
