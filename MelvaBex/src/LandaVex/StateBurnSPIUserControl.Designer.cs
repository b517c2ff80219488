namespace LandaVex
{
    public partial class StateBurnSPIUserControl : System.Windows.Forms.UserControl
    {
        public MelvaBex._fw_upgrade_config cf;
        public MelvaBex._methods mds_t;
        public MelvaBex._fw_upgrade_resources resx;
        private bool FwMemEr;
        private bool FwBurnOK;
        private bool FwLoadOK;
        private bool FwVerMatch;
        private System.Windows.Forms.TextBox NewFwFilePathTextbox;
        private System.Windows.Forms.Button NewFwBurnButton;
        private System.Windows.Forms.GroupBox StateBurnSPIGroupbox;
        private System.Windows.Forms.Button NewFwBrowseButton;
        private System.Windows.Forms.Label FwBurnStatusLabel;
        private System.Windows.Forms.Label NewFwBleVerValLabel;
        private System.Windows.Forms.Label NewFwAppVerValLabel;
        private System.Windows.Forms.Label NewFwBleVerLabel;
        private System.Windows.Forms.Label NewFwAppVerLabel;
        private System.Windows.Forms.PictureBox FwBurnStatusPicturebox;
        private System.Windows.Forms.Label NewFwFilePathLabel;

        private System.Windows.Forms.ToolTip Tooltip;
        private System.ComponentModel.IContainer components;

        public StateBurnSPIUserControl(MelvaBex._fw_upgrade_config conf, MelvaBex._methods methods_t, MelvaBex._fw_upgrade_resources resx_t)
        {
            cf = conf;
            mds_t = methods_t;
            resx = resx_t;
            FwMemEr = false;
            FwBurnOK = false;
            FwLoadOK = false;
            FwVerMatch = false;
            bool constructed = false;
            try
            {
                InitializeComponent();
                AutoScroll = true;
                Dock = System.Windows.Forms.DockStyle.Fill;
                this.Location = new System.Drawing.Point(0, 0);
                this.Name = "StateBurnSPIUserControl_t";
                this.TabIndex = 0;
                NewFwFilePathTextbox.Text = cf.NewFwPath;
                NewFwBurnButton.Enabled = System.Convert.ToBoolean(string.Compare(cf.NewFwPath, string.Empty));
                resx._Previous.Enabled = true;
                resx._Next.Text = "Finish";
                resx._Next.Enabled = false;
                updateGfx(true);
                constructed = true;
            }
            finally
            {
                if(!constructed)
                    base.Dispose(true);
            }
        }

        private void CleanupResources()
        {
            resx._StatusValStripLabel.Visible = false;
            resx._StatusValStripProgressBar.Visible = false;
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void updateGfx([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool clearGfx)
        {
            if(clearGfx)
            {
                NewFwAppVerLabel.Enabled = false;
                NewFwBleVerLabel.Enabled = false;
                NewFwAppVerValLabel.Enabled = false;
                NewFwBleVerValLabel.Enabled = false;
                FwBurnStatusLabel.Enabled = false;
                FwBurnStatusPicturebox.Visible = false;
                NewFwAppVerValLabel.Text = string.Empty;
                NewFwBleVerValLabel.Text = string.Empty;
            }

            else
            {
                NewFwAppVerLabel.Enabled = true;
                NewFwBleVerLabel.Enabled = true;
                NewFwAppVerValLabel.Enabled = true;
                NewFwBleVerValLabel.Enabled = true;
                FwBurnStatusLabel.Enabled = true;
                FwBurnStatusPicturebox.Visible = true;
                NewFwAppVerValLabel.Text = cf.VerLoadNewAppFW;
                NewFwBleVerValLabel.Text = cf.VerLoadNewBleFW;
                NewFwFilePathTextbox.Text = cf.NewFwPath;
                System.Drawing.Image m;
                if(FwLoadOK)
                    m = resx._success;
                else
                    m = resx._warning;
                FwBurnStatusPicturebox.Image = m;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.NewFwBurnButton = new System.Windows.Forms.Button();
            this.NewFwFilePathTextbox = new System.Windows.Forms.TextBox();
            this.NewFwFilePathLabel = new System.Windows.Forms.Label();
            this.NewFwBleVerLabel = new System.Windows.Forms.Label();
            this.NewFwAppVerLabel = new System.Windows.Forms.Label();
            this.FwBurnStatusPicturebox = new System.Windows.Forms.PictureBox();
            this.StateBurnSPIGroupbox = new System.Windows.Forms.GroupBox();
            this.NewFwBleVerValLabel = new System.Windows.Forms.Label();
            this.NewFwAppVerValLabel = new System.Windows.Forms.Label();
            this.FwBurnStatusLabel = new System.Windows.Forms.Label();
            this.NewFwBrowseButton = new System.Windows.Forms.Button();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.FwBurnStatusPicturebox)).BeginInit();
            this.StateBurnSPIGroupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // NewFwBurnButton
            // 
            this.NewFwBurnButton.Enabled = false;
            this.NewFwBurnButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NewFwBurnButton.Location = new System.Drawing.Point(40, 100);
            this.NewFwBurnButton.Name = "NewFwBurnButton";
            this.NewFwBurnButton.Size = new System.Drawing.Size(400, 70);
            this.NewFwBurnButton.TabIndex = 2;
            this.NewFwBurnButton.Text = "Burn";
            this.Tooltip.SetToolTip(this.NewFwBurnButton, "Burn the selected firmware to the SPI Flash memory.");
            this.NewFwBurnButton.UseVisualStyleBackColor = true;
            this.NewFwBurnButton.Click += new System.EventHandler(this.NewFwBurnButton_Click);
            // 
            // NewFwFilePathTextbox
            // 
            this.NewFwFilePathTextbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NewFwFilePathTextbox.Location = new System.Drawing.Point(5, 50);
            this.NewFwFilePathTextbox.Name = "NewFwFilePathTextbox";
            this.NewFwFilePathTextbox.ReadOnly = true;
            this.NewFwFilePathTextbox.Size = new System.Drawing.Size(438, 20);
            this.NewFwFilePathTextbox.TabIndex = 3;
            // 
            // NewFwFilePathLabel
            // 
            this.NewFwFilePathLabel.AutoSize = true;
            this.NewFwFilePathLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NewFwFilePathLabel.Location = new System.Drawing.Point(5, 30);
            this.NewFwFilePathLabel.Name = "NewFwFilePathLabel";
            this.NewFwFilePathLabel.Size = new System.Drawing.Size(95, 13);
            this.NewFwFilePathLabel.TabIndex = 15;
            this.NewFwFilePathLabel.Text = "Select firmware file";
            // 
            // NewFwBleVerLabel
            // 
            this.NewFwBleVerLabel.AutoSize = true;
            this.NewFwBleVerLabel.Enabled = false;
            this.NewFwBleVerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NewFwBleVerLabel.Location = new System.Drawing.Point(5, 220);
            this.NewFwBleVerLabel.Name = "NewFwBleVerLabel";
            this.NewFwBleVerLabel.Size = new System.Drawing.Size(68, 13);
            this.NewFwBleVerLabel.TabIndex = 12;
            this.NewFwBleVerLabel.Text = "BLE Version:";
            // 
            // NewFwAppVerLabel
            // 
            this.NewFwAppVerLabel.AutoSize = true;
            this.NewFwAppVerLabel.Enabled = false;
            this.NewFwAppVerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NewFwAppVerLabel.Location = new System.Drawing.Point(5, 200);
            this.NewFwAppVerLabel.Name = "NewFwAppVerLabel";
            this.NewFwAppVerLabel.Size = new System.Drawing.Size(67, 13);
            this.NewFwAppVerLabel.TabIndex = 11;
            this.NewFwAppVerLabel.Text = "App Version:";
            // 
            // FwBurnStatusPicturebox
            // 
            this.FwBurnStatusPicturebox.Location = new System.Drawing.Point(79, 234);
            this.FwBurnStatusPicturebox.Name = "FwBurnStatusPicturebox";
            this.FwBurnStatusPicturebox.Size = new System.Drawing.Size(25, 25);
            this.FwBurnStatusPicturebox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.FwBurnStatusPicturebox.TabIndex = 1010;
            this.FwBurnStatusPicturebox.TabStop = false;
            this.FwBurnStatusPicturebox.Visible = false;
            // 
            // StateBurnSPIGroupbox
            // 
            this.StateBurnSPIGroupbox.Controls.Add(this.NewFwBleVerValLabel);
            this.StateBurnSPIGroupbox.Controls.Add(this.NewFwAppVerValLabel);
            this.StateBurnSPIGroupbox.Controls.Add(this.FwBurnStatusLabel);
            this.StateBurnSPIGroupbox.Controls.Add(this.FwBurnStatusPicturebox);
            this.StateBurnSPIGroupbox.Controls.Add(this.NewFwBrowseButton);
            this.StateBurnSPIGroupbox.Controls.Add(this.NewFwBurnButton);
            this.StateBurnSPIGroupbox.Controls.Add(this.NewFwBleVerLabel);
            this.StateBurnSPIGroupbox.Controls.Add(this.NewFwFilePathTextbox);
            this.StateBurnSPIGroupbox.Controls.Add(this.NewFwAppVerLabel);
            this.StateBurnSPIGroupbox.Controls.Add(this.NewFwFilePathLabel);
            this.StateBurnSPIGroupbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StateBurnSPIGroupbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.StateBurnSPIGroupbox.Location = new System.Drawing.Point(10, 10);
            this.StateBurnSPIGroupbox.Name = "StateBurnSPIGroupbox";
            this.StateBurnSPIGroupbox.Padding = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.StateBurnSPIGroupbox.Size = new System.Drawing.Size(480, 370);
            this.StateBurnSPIGroupbox.TabIndex = 1;
            this.StateBurnSPIGroupbox.TabStop = false;
            this.StateBurnSPIGroupbox.Text = "Burn Firmware";
            // 
            // NewFwBleVerValLabel
            // 
            this.NewFwBleVerValLabel.AutoSize = true;
            this.NewFwBleVerValLabel.Enabled = false;
            this.NewFwBleVerValLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NewFwBleVerValLabel.Location = new System.Drawing.Point(78, 220);
            this.NewFwBleVerValLabel.Name = "NewFwBleVerValLabel";
            this.NewFwBleVerValLabel.Size = new System.Drawing.Size(0, 13);
            this.NewFwBleVerValLabel.TabIndex = 1032;
            // 
            // NewFwAppVerValLabel
            // 
            this.NewFwAppVerValLabel.AutoSize = true;
            this.NewFwAppVerValLabel.Enabled = false;
            this.NewFwAppVerValLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NewFwAppVerValLabel.Location = new System.Drawing.Point(78, 200);
            this.NewFwAppVerValLabel.Name = "NewFwAppVerValLabel";
            this.NewFwAppVerValLabel.Size = new System.Drawing.Size(0, 13);
            this.NewFwAppVerValLabel.TabIndex = 1031;
            // 
            // FwBurnStatusLabel
            // 
            this.FwBurnStatusLabel.AutoSize = true;
            this.FwBurnStatusLabel.Enabled = false;
            this.FwBurnStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.FwBurnStatusLabel.Location = new System.Drawing.Point(5, 240);
            this.FwBurnStatusLabel.Name = "FwBurnStatusLabel";
            this.FwBurnStatusLabel.Size = new System.Drawing.Size(40, 13);
            this.FwBurnStatusLabel.TabIndex = 1030;
            this.FwBurnStatusLabel.Text = "Result:";
            // 
            // NewFwBrowseButton
            // 
            this.NewFwBrowseButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.NewFwBrowseButton.Location = new System.Drawing.Point(449, 48);
            this.NewFwBrowseButton.Name = "NewFwBrowseButton";
            this.NewFwBrowseButton.Size = new System.Drawing.Size(25, 23);
            this.NewFwBrowseButton.TabIndex = 1;
            this.NewFwBrowseButton.Text = "...";
            this.Tooltip.SetToolTip(this.NewFwBrowseButton, "The path to the file name to burn in the SPI.");
            this.NewFwBrowseButton.UseVisualStyleBackColor = true;
            this.NewFwBrowseButton.Click += new System.EventHandler(this.NewFwBrowseButton_Click);
            // 
            // Tooltip
            // 
            this.Tooltip.IsBalloon = true;
            this.Tooltip.ShowAlways = true;
            // 
            // StateBurnSPIUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.StateBurnSPIGroupbox);
            this.Name = "StateBurnSPIUserControl";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 80);
            this.Size = new System.Drawing.Size(500, 460);
            ((System.ComponentModel.ISupportInitialize)(this.FwBurnStatusPicturebox)).EndInit();
            this.StateBurnSPIGroupbox.ResumeLayout(false);
            this.StateBurnSPIGroupbox.PerformLayout();
            this.ResumeLayout(false);

        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    CleanupResources();
                    return;
                }
                finally{
                    base.Dispose(true);
                }
            }
            base.Dispose(false);
        }
    }
}
