namespace ObriVan.common {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Visual Studio", "9.0.0.0")]
    public partial class SIdentificationArea : System.Windows.Forms.UserControl, MmSoftware.DtmManager.DtmUi.WinFormsControls.IDtmUiArea<MmSoftware.DtmManager.DtmUi.ViewModel.IdentificationAreaViewModel> {
        
        private const int Spacing = 8;
        private const string DtmSpecificAreaHostId = "DtmSpecificAreaHost";
        
        private System.ComponentModel.IContainer _components;
        
        private System.Windows.Forms.PictureBox _devicePictureBox;
        
        private System.Windows.Forms.PictureBox _companyLogoBox;
        
        private System.Windows.Forms.Label _deviceNameLabel;
        
        private System.Windows.Forms.Label _deviceDescriptionLabel;
        
        private System.Windows.Forms.Label _dtmSpecificLineLabel;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (_components != null)) {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Component Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._devicePictureBox = new System.Windows.Forms.PictureBox();
            this._companyLogoBox = new System.Windows.Forms.PictureBox();
            this._deviceNameLabel = new System.Windows.Forms.Label();
            this._deviceDescriptionLabel = new System.Windows.Forms.Label();
            this._dtmSpecificLineLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._companyLogoBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _devicePictureBox
            // 
            this._devicePictureBox.Location = new System.Drawing.Point(11, 10);
            this._devicePictureBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._devicePictureBox.Name = "_devicePictureBox";
            this._devicePictureBox.Size = new System.Drawing.Size(85, 79);
            this._devicePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this._devicePictureBox.TabIndex = 0;
            this._devicePictureBox.TabStop = false;
            // 
            // _companyLogoBox
            // 
            this._companyLogoBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._companyLogoBox.Location = new System.Drawing.Point(576, 5);
            this._companyLogoBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this._companyLogoBox.Name = "_companyLogoBox";
            this._companyLogoBox.Size = new System.Drawing.Size(213, 86);
            this._companyLogoBox.TabIndex = 1;
            this._companyLogoBox.TabStop = false;
            // 
            // _deviceNameLabel
            // 
            this._deviceNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._deviceNameLabel.Location = new System.Drawing.Point(107, 10);
            this._deviceNameLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._deviceNameLabel.Name = "_deviceNameLabel";
            this._deviceNameLabel.Size = new System.Drawing.Size(323, 17);
            this._deviceNameLabel.TabIndex = 2;
            this._deviceNameLabel.Text = "Device Name";
            // 
            // _deviceDescriptionLabel
            // 
            this._deviceDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._deviceDescriptionLabel.Location = new System.Drawing.Point(107, 41);
            this._deviceDescriptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._deviceDescriptionLabel.Name = "_deviceDescriptionLabel";
            this._deviceDescriptionLabel.Size = new System.Drawing.Size(323, 17);
            this._deviceDescriptionLabel.TabIndex = 3;
            this._deviceDescriptionLabel.Text = "Device Description";
            // 
            // _dtmSpecificLineLabel
            // 
            this._dtmSpecificLineLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._dtmSpecificLineLabel.Location = new System.Drawing.Point(107, 71);
            this._dtmSpecificLineLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._dtmSpecificLineLabel.Name = "_dtmSpecificLineLabel";
            this._dtmSpecificLineLabel.Size = new System.Drawing.Size(320, 17);
            this._dtmSpecificLineLabel.TabIndex = 4;
            this._dtmSpecificLineLabel.Text = "DTM Specific Line (optional)";
            // 
            // SIdentificationArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this._dtmSpecificLineLabel);
            this.Controls.Add(this._deviceDescriptionLabel);
            this.Controls.Add(this._deviceNameLabel);
            this.Controls.Add(this._companyLogoBox);
            this.Controls.Add(this._devicePictureBox);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "SIdentificationArea";
            this.Size = new System.Drawing.Size(803, 98);
            ((System.ComponentModel.ISupportInitialize)(this._devicePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._companyLogoBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
