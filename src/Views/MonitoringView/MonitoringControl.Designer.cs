namespace ObriVan.Views.MonitoringView
{
    partial class MonitoringControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitoringControl));
            this.cPanel1 = new PTKGenericCommonUI.Controls.RoundedPanel();
            this.monitoingViewContainer = new System.Windows.Forms.SplitContainer();
            this.containerParameters = new System.Windows.Forms.SplitContainer();
            this.panelTop = new System.Windows.Forms.Panel();
            this.gbSelParameter = new System.Windows.Forms.GroupBox();
            this.lblParameterType = new System.Windows.Forms.Label();
            this.lblParameterName = new System.Windows.Forms.Label();
            this.lblMinValue = new System.Windows.Forms.Label();
            this.lblMax = new System.Windows.Forms.Label();
            this.lblMaxValue = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.gbSettings = new System.Windows.Forms.GroupBox();
            this.lbl_MonitoringState = new System.Windows.Forms.Label();
            this.numSampleRate = new System.Windows.Forms.NumericUpDown();
            this.lblms = new System.Windows.Forms.Label();
            this.buttonStop = new System.Windows.Forms.PictureBox();
            this.lblRefreshTime = new System.Windows.Forms.Label();
            this.buttonStart = new System.Windows.Forms.PictureBox();
            this.lblProperties = new System.Windows.Forms.Label();
            this.treeViewParameters = new System.Windows.Forms.TreeView();
            this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsAutoAllignMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsClearAllMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListDrag = new System.Windows.Forms.ImageList(this.components);
            this.toolTipMonitoring = new System.Windows.Forms.ToolTip(this.components);
            this.cPanel1.SuspendLayout();
            this.monitoingViewContainer.Panel1.SuspendLayout();
            this.monitoingViewContainer.SuspendLayout();
            this.containerParameters.Panel1.SuspendLayout();
            this.containerParameters.Panel2.SuspendLayout();
            this.containerParameters.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.gbSelParameter.SuspendLayout();
            this.gbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonStart)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // cPanel1
            // 
            this.cPanel1.AutoScroll = true;
            this.cPanel1.BackColor = System.Drawing.Color.Transparent;
            this.cPanel1.BorderColor = System.Drawing.Color.Green;
            this.cPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.cPanel1.BorderWidth = 2;
            this.cPanel1.Controls.Add(this.monitoingViewContainer);
            this.cPanel1.Curvature = 8;
            this.cPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cPanel1.Location = new System.Drawing.Point(12, 12);
            this.cPanel1.Name = "cPanel1";
            this.cPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.cPanel1.Size = new System.Drawing.Size(920, 636);
            this.cPanel1.TabIndex = 0;
            // 
            // monitoingViewContainer
            // 
            this.monitoingViewContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.monitoingViewContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.monitoingViewContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.monitoingViewContainer.Location = new System.Drawing.Point(10, 10);
            this.monitoingViewContainer.Name = "monitoingViewContainer";
            // 
            // monitoingViewContainer.Panel1
            // 
            this.monitoingViewContainer.Panel1.AutoScroll = true;
            this.monitoingViewContainer.Panel1.Controls.Add(this.containerParameters);
            this.monitoingViewContainer.Panel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monitoingViewContainer.Panel1MinSize = 250;
            // 
            // monitoingViewContainer.Panel2
            // 
            this.monitoingViewContainer.Panel2.AllowDrop = true;
            this.monitoingViewContainer.Panel2.AutoScroll = true;
            this.monitoingViewContainer.Panel2.BackColor = System.Drawing.Color.White;
            this.monitoingViewContainer.Panel2.ContextMenuStrip = this.contextMenuStrip;
            this.monitoingViewContainer.Panel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.monitoingViewContainer.Panel2.DragOver += new System.Windows.Forms.DragEventHandler(this.MonitoingViewContainerPanel2DragOver);
            this.monitoingViewContainer.Panel2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MonitoingViewContainerPanel2MouseMove);
            this.monitoingViewContainer.Panel2.Click += new System.EventHandler(this.Panel2_MouseEnter);
            this.monitoingViewContainer.Panel2.DragDrop += new System.Windows.Forms.DragEventHandler(this.MonitoingViewContainerPanel2DragDrop);
            this.monitoingViewContainer.Panel2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MonitoingViewContainerPanel2MouseClick);
            this.monitoingViewContainer.Panel2.Enter += new System.EventHandler(this.Panel2_Enter);
            this.monitoingViewContainer.Panel2.DragEnter += new System.Windows.Forms.DragEventHandler(this.MonitoingViewContainerPanel2DragEnter);
            this.monitoingViewContainer.Panel2.MouseEnter += new System.EventHandler(this.Panel2_MouseEnter);
            this.monitoingViewContainer.Size = new System.Drawing.Size(900, 616);
            this.monitoingViewContainer.SplitterDistance = 267;
            this.monitoingViewContainer.SplitterWidth = 2;
            this.monitoingViewContainer.TabIndex = 5;
            // 
            // containerParameters
            // 
            this.containerParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.containerParameters.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.containerParameters.Location = new System.Drawing.Point(0, 0);
            this.containerParameters.Name = "containerParameters";
            this.containerParameters.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // containerParameters.Panel1
            // 
            this.containerParameters.Panel1.Controls.Add(this.panelTop);
            this.containerParameters.Panel1MinSize = 200;
            // 
            // containerParameters.Panel2
            // 
            this.containerParameters.Panel2.Controls.Add(this.treeViewParameters);
            this.containerParameters.Panel2.Controls.Add(this.label1);
            this.containerParameters.Size = new System.Drawing.Size(265, 614);
            this.containerParameters.SplitterDistance = 265;
            this.containerParameters.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.AutoScroll = true;
            this.panelTop.Controls.Add(this.gbSelParameter);
            this.panelTop.Controls.Add(this.gbSettings);
            this.panelTop.Controls.Add(this.lblProperties);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(265, 265);
            this.panelTop.TabIndex = 0;
            // 
            // gbSelParameter
            // 
            this.gbSelParameter.Controls.Add(this.lblParameterType);
            this.gbSelParameter.Controls.Add(this.lblParameterName);
            this.gbSelParameter.Controls.Add(this.lblMinValue);
            this.gbSelParameter.Controls.Add(this.lblMax);
            this.gbSelParameter.Controls.Add(this.lblMaxValue);
            this.gbSelParameter.Controls.Add(this.lblMin);
            this.gbSelParameter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbSelParameter.Location = new System.Drawing.Point(14, 123);
            this.gbSelParameter.Name = "gbSelParameter";
            this.gbSelParameter.Size = new System.Drawing.Size(239, 134);
            this.gbSelParameter.TabIndex = 13;
            this.gbSelParameter.TabStop = false;
            this.gbSelParameter.Text = "Selected Parameter";
            // 
            // lblParameterType
            // 
            this.lblParameterType.AutoSize = true;
            this.lblParameterType.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.lblParameterType.Location = new System.Drawing.Point(14, 37);
            this.lblParameterType.Name = "lblParameterType";
            this.lblParameterType.Size = new System.Drawing.Size(64, 13);
            this.lblParameterType.TabIndex = 10;
            this.lblParameterType.Text = "Parameter :";
            // 
            // lblParameterName
            // 
            this.lblParameterName.AutoSize = true;
            this.lblParameterName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParameterName.Location = new System.Drawing.Point(95, 37);
            this.lblParameterName.Name = "lblParameterName";
            this.lblParameterName.Size = new System.Drawing.Size(23, 13);
            this.lblParameterName.TabIndex = 7;
            this.lblParameterName.Text = "##";
            // 
            // lblMinValue
            // 
            this.lblMinValue.AutoSize = true;
            this.lblMinValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinValue.Location = new System.Drawing.Point(95, 63);
            this.lblMinValue.Name = "lblMinValue";
            this.lblMinValue.Size = new System.Drawing.Size(23, 13);
            this.lblMinValue.TabIndex = 5;
            this.lblMinValue.Text = "##";
            // 
            // lblMax
            // 
            this.lblMax.AutoSize = true;
            this.lblMax.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMax.Location = new System.Drawing.Point(15, 89);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(61, 13);
            this.lblMax.TabIndex = 5;
            this.lblMax.Text = "Maximum : ";
            // 
            // lblMaxValue
            // 
            this.lblMaxValue.AutoSize = true;
            this.lblMaxValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxValue.Location = new System.Drawing.Point(95, 89);
            this.lblMaxValue.Name = "lblMaxValue";
            this.lblMaxValue.Size = new System.Drawing.Size(23, 13);
            this.lblMaxValue.TabIndex = 5;
            this.lblMaxValue.Text = "##";
            // 
            // lblMin
            // 
            this.lblMin.AutoSize = true;
            this.lblMin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMin.Location = new System.Drawing.Point(14, 63);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(57, 13);
            this.lblMin.TabIndex = 5;
            this.lblMin.Text = "Minimum : ";
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.lbl_MonitoringState);
            this.gbSettings.Controls.Add(this.numSampleRate);
            this.gbSettings.Controls.Add(this.lblms);
            this.gbSettings.Controls.Add(this.buttonStop);
            this.gbSettings.Controls.Add(this.lblRefreshTime);
            this.gbSettings.Controls.Add(this.buttonStart);
            this.gbSettings.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbSettings.Location = new System.Drawing.Point(14, 32);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.Size = new System.Drawing.Size(239, 85);
            this.gbSettings.TabIndex = 12;
            this.gbSettings.TabStop = false;
            this.gbSettings.Text = "Settings";
            // 
            // lbl_MonitoringState
            // 
            this.lbl_MonitoringState.AutoSize = true;
            this.lbl_MonitoringState.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_MonitoringState.ForeColor = System.Drawing.Color.Gray;
            this.lbl_MonitoringState.Location = new System.Drawing.Point(94, 56);
            this.lbl_MonitoringState.Name = "lbl_MonitoringState";
            this.lbl_MonitoringState.Size = new System.Drawing.Size(29, 13);
            this.lbl_MonitoringState.TabIndex = 15;
            this.lbl_MonitoringState.Text = "Idle";
            // 
            // numSampleRate
            // 
            this.numSampleRate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numSampleRate.Location = new System.Drawing.Point(94, 23);
            this.numSampleRate.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.numSampleRate.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numSampleRate.Name = "numSampleRate";
            this.numSampleRate.Size = new System.Drawing.Size(64, 21);
            this.numSampleRate.TabIndex = 14;
            this.numSampleRate.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numSampleRate.ValueChanged += new System.EventHandler(this.numSampleRate_ValueChanged);
            // 
            // lblms
            // 
            this.lblms.AutoSize = true;
            this.lblms.Location = new System.Drawing.Point(164, 25);
            this.lblms.Name = "lblms";
            this.lblms.Size = new System.Drawing.Size(29, 13);
            this.lblms.TabIndex = 11;
            this.lblms.Text = "Secs";
            // 
            // buttonStop
            // 
            this.buttonStop.BackColor = System.Drawing.Color.White;
            this.buttonStop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.buttonStop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonStop.Enabled = false;
            this.buttonStop.Image = ((System.Drawing.Image)(resources.GetObject("buttonStop.Image")));
            this.buttonStop.Location = new System.Drawing.Point(41, 53);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(18, 18);
            this.buttonStop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.buttonStop.TabIndex = 13;
            this.buttonStop.TabStop = false;
            this.toolTipMonitoring.SetToolTip(this.buttonStop, "Click to Stop Monitoring");
            this.buttonStop.Click += new System.EventHandler(this.PboStopClick);
            // 
            // lblRefreshTime
            // 
            this.lblRefreshTime.AutoSize = true;
            this.lblRefreshTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRefreshTime.Location = new System.Drawing.Point(14, 25);
            this.lblRefreshTime.Name = "lblRefreshTime";
            this.lblRefreshTime.Size = new System.Drawing.Size(77, 13);
            this.lblRefreshTime.TabIndex = 6;
            this.lblRefreshTime.Text = "RefreshTime : ";
            // 
            // buttonStart
            // 
            this.buttonStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.buttonStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonStart.Image = ((System.Drawing.Image)(resources.GetObject("buttonStart.Image")));
            this.buttonStart.Location = new System.Drawing.Point(17, 53);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(18, 18);
            this.buttonStart.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.buttonStart.TabIndex = 12;
            this.buttonStart.TabStop = false;
            this.toolTipMonitoring.SetToolTip(this.buttonStart, "Click to Start Monitoring");
            this.buttonStart.Click += new System.EventHandler(this.PboStartClick);
            // 
            // lblProperties
            // 
            this.lblProperties.BackColor = System.Drawing.SystemColors.Control;
            this.lblProperties.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProperties.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblProperties.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProperties.Image = ((System.Drawing.Image)(resources.GetObject("lblProperties.Image")));
            this.lblProperties.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblProperties.Location = new System.Drawing.Point(0, 0);
            this.lblProperties.Name = "lblProperties";
            this.lblProperties.Size = new System.Drawing.Size(265, 26);
            this.lblProperties.TabIndex = 0;
            this.lblProperties.Text = "Configuration";
            this.lblProperties.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // treeViewParameters
            // 
            this.treeViewParameters.AllowDrop = true;
            this.treeViewParameters.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewParameters.ImageIndex = 0;
            this.treeViewParameters.ImageList = this.imageListTreeView;
            this.treeViewParameters.Location = new System.Drawing.Point(0, 26);
            this.treeViewParameters.Name = "treeViewParameters";
            this.treeViewParameters.SelectedImageIndex = 0;
            this.treeViewParameters.Size = new System.Drawing.Size(265, 319);
            this.treeViewParameters.TabIndex = 2;
            this.treeViewParameters.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewParametersBeforeSelect);
            this.treeViewParameters.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeViewParametersItemDrag);
            // 
            // imageListTreeView
            // 
            this.imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeView.ImageStream")));
            this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTreeView.Images.SetKeyName(0, "Parameter.png");
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(265, 26);
            this.label1.TabIndex = 1;
            this.label1.Text = "Parameters";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsAutoAllignMenu,
            this.toolStripSeparator1,
            this.tsClearAllMenu});
            this.contextMenuStrip.Name = "contextMenuStrip1";
            this.contextMenuStrip.Size = new System.Drawing.Size(183, 54);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip1Opening);
            // 
            // tsAutoAllignMenu
            // 
            this.tsAutoAllignMenu.Name = "tsAutoAllignMenu";
            this.tsAutoAllignMenu.Size = new System.Drawing.Size(182, 22);
            this.tsAutoAllignMenu.Text = "Auto Allign Controls";
            this.tsAutoAllignMenu.ToolTipText = "Allign Controls automatic";
            this.tsAutoAllignMenu.Click += new System.EventHandler(this.TsAutoAllignMenuClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(179, 6);
            // 
            // tsClearAllMenu
            // 
            this.tsClearAllMenu.Name = "tsClearAllMenu";
            this.tsClearAllMenu.Size = new System.Drawing.Size(182, 22);
            this.tsClearAllMenu.Text = "Clear All";
            this.tsClearAllMenu.ToolTipText = "Clear All";
            this.tsClearAllMenu.Click += new System.EventHandler(this.TsdeleteAllMenuClick);
            // 
            // imageListDrag
            // 
            this.imageListDrag.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageListDrag.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListDrag.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolTipMonitoring
            // 
            this.toolTipMonitoring.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipMonitoring.ToolTipTitle = "Monitoring";
            // 
            // MonitoringControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.cPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "MonitoringControl";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Size = new System.Drawing.Size(944, 660);
            this.Leave += new System.EventHandler(this.MonitoringControlLeave);
            this.Enter += new System.EventHandler(this.MonitoringControlEnter);
            this.cPanel1.ResumeLayout(false);
            this.monitoingViewContainer.Panel1.ResumeLayout(false);
            this.monitoingViewContainer.ResumeLayout(false);
            this.containerParameters.Panel1.ResumeLayout(false);
            this.containerParameters.Panel2.ResumeLayout(false);
            this.containerParameters.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.gbSelParameter.ResumeLayout(false);
            this.gbSelParameter.PerformLayout();
            this.gbSettings.ResumeLayout(false);
            this.gbSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSampleRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonStart)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private PTKGenericCommonUI.Controls.RoundedPanel cPanel1;
        private System.Windows.Forms.SplitContainer monitoingViewContainer;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.GroupBox gbSelParameter;
        private System.Windows.Forms.Label lblParameterType;
        private System.Windows.Forms.Label lblParameterName;
        private System.Windows.Forms.PictureBox buttonStop;
        private System.Windows.Forms.PictureBox buttonStart;
        private System.Windows.Forms.Label lblMinValue;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.Label lblMaxValue;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.GroupBox gbSettings;
        private System.Windows.Forms.NumericUpDown numSampleRate;
        private System.Windows.Forms.Label lblms;
        private System.Windows.Forms.Label lblRefreshTime;
        private System.Windows.Forms.Label lblProperties;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsAutoAllignMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsClearAllMenu;
        private System.Windows.Forms.ImageList imageListDrag;
        private System.Windows.Forms.SplitContainer containerParameters;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView treeViewParameters;
        private System.Windows.Forms.ToolTip toolTipMonitoring;
        private System.Windows.Forms.ImageList imageListTreeView;
        private System.Windows.Forms.Label lbl_MonitoringState;
    }
}
