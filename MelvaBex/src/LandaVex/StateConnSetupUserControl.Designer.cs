using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LandaVex
{
	public partial class StateConnSetupUserControl : System.Windows.Forms.UserControl
	{
		public MelvaBex._fw_upgrade_config cf;

		public MelvaBex._methods mds_t;

		public MelvaBex._fw_upgrade_resources resx;

		private bool UCLoading;

		private System.Windows.Forms.GroupBox StateGUCOMConnGroupbox;

		private System.Windows.Forms.Panel SpacerPanel;

		private System.Windows.Forms.Panel GUComSetPanel;

		private System.Windows.Forms.GroupBox GUComCheckGroupbox;

		private System.Windows.Forms.Panel GuCOMVerPanel;

		internal System.Windows.Forms.Label GUComSetLabel;

		internal System.Windows.Forms.Label PortAvailLabel;

		private System.Windows.Forms.PictureBox PortAvailPicturebox;

		private System.Windows.Forms.Button PortVerifyButton;

		private System.Windows.Forms.ComboBox GUComSetCombobox;

		private System.Windows.Forms.Button GUComRefreshButton;

		private System.Windows.Forms.Button GUComAutoFindButton;

		private System.Windows.Forms.ToolTip Tooltip;

		private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.resx._StatusValStripLabel.Visible = false;
					this.resx._StatusValStripProgressBar.Visible = false;
					if (this.components != null)
					{
						this.components.Dispose();
					}
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.GUComSetLabel = new System.Windows.Forms.Label();
            this.GUComAutoFindButton = new System.Windows.Forms.Button();
            this.GUComRefreshButton = new System.Windows.Forms.Button();
            this.GUComSetCombobox = new System.Windows.Forms.ComboBox();
            this.GuCOMVerPanel = new System.Windows.Forms.Panel();
            this.PortAvailPicturebox = new System.Windows.Forms.PictureBox();
            this.PortVerifyButton = new System.Windows.Forms.Button();
            this.PortAvailLabel = new System.Windows.Forms.Label();
            this.GUComCheckGroupbox = new System.Windows.Forms.GroupBox();
            this.StateGUCOMConnGroupbox = new System.Windows.Forms.GroupBox();
            this.GUComSetPanel = new System.Windows.Forms.Panel();
            this.SpacerPanel = new System.Windows.Forms.Panel();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.GuCOMVerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PortAvailPicturebox)).BeginInit();
            this.GUComCheckGroupbox.SuspendLayout();
            this.StateGUCOMConnGroupbox.SuspendLayout();
            this.GUComSetPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // GUComSetLabel
            // 
            this.GUComSetLabel.AutoSize = true;
            this.GUComSetLabel.BackColor = System.Drawing.Color.Transparent;
            this.GUComSetLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.GUComSetLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GUComSetLabel.Location = new System.Drawing.Point(2, 10);
            this.GUComSetLabel.Name = "GUComSetLabel";
            this.GUComSetLabel.Size = new System.Drawing.Size(122, 13);
            this.GUComSetLabel.TabIndex = 1001;
            this.GUComSetLabel.Text = "Select the GU COM port";
            this.Tooltip.SetToolTip(this.GUComSetLabel, "The Golden Unit COM port. Press \'Auto\' to automatically find it.\nFor this to wo" +
                    "rk a special serial number should be programmed in the GU FTDI chip.");
            // 
            // GUComAutoFindButton
            // 
            this.GUComAutoFindButton.BackColor = System.Drawing.SystemColors.Control;
            this.GUComAutoFindButton.FlatAppearance.BorderSize = 0;
            this.GUComAutoFindButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.GUComAutoFindButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GUComAutoFindButton.Location = new System.Drawing.Point(224, 6);
            this.GUComAutoFindButton.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.GUComAutoFindButton.Name = "GUComAutoFindButton";
            this.GUComAutoFindButton.Size = new System.Drawing.Size(75, 23);
            this.GUComAutoFindButton.TabIndex = 1;
            this.GUComAutoFindButton.Text = "Auto";
            this.GUComAutoFindButton.UseCompatibleTextRendering = true;
            this.GUComAutoFindButton.UseVisualStyleBackColor = false;
            this.GUComAutoFindButton.Click += new System.EventHandler(this.GU_fw_AutoFindButton_Click);
            // 
            // GUComRefreshButton
            // 
            this.GUComRefreshButton.BackColor = System.Drawing.SystemColors.Control;
            this.GUComRefreshButton.FlatAppearance.BorderSize = 0;
            this.GUComRefreshButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.GUComRefreshButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GUComRefreshButton.Location = new System.Drawing.Point(309, 6);
            this.GUComRefreshButton.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.GUComRefreshButton.Name = "GUComRefreshButton";
            this.GUComRefreshButton.Size = new System.Drawing.Size(75, 23);
            this.GUComRefreshButton.TabIndex = 2;
            this.GUComRefreshButton.Text = "Refresh";
            this.GUComRefreshButton.UseCompatibleTextRendering = true;
            this.GUComRefreshButton.UseVisualStyleBackColor = false;
            this.GUComRefreshButton.Click += new System.EventHandler(this.GU_fw_ComRefreshButton_Click);
            // 
            // GUComSetCombobox
            // 
            this.GUComSetCombobox.BackColor = System.Drawing.SystemColors.Control;
            this.GUComSetCombobox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.GUComSetCombobox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.GUComSetCombobox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GUComSetCombobox.FormattingEnabled = true;
            this.GUComSetCombobox.Location = new System.Drawing.Point(394, 7);
            this.GUComSetCombobox.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.GUComSetCombobox.Name = "GUComSetCombobox";
            this.GUComSetCombobox.Size = new System.Drawing.Size(70, 21);
            this.GUComSetCombobox.TabIndex = 3;
            this.Tooltip.SetToolTip(this.GUComSetCombobox, "The Golden Unit COM port. Press \'Auto\' to automatically find it.\nFor this to wo" +
                    "rk a special serial number should be programmed in the GU FTDI chip.");
            this.GUComSetCombobox.SelectedIndexChanged += new System.EventHandler(this.GUComSetCombobox_SelectedIndexChanged);
            // 
            // GuCOMVerPanel
            // 
            this.GuCOMVerPanel.AutoSize = true;
            this.GuCOMVerPanel.Controls.Add(this.PortAvailPicturebox);
            this.GuCOMVerPanel.Controls.Add(this.PortVerifyButton);
            this.GuCOMVerPanel.Controls.Add(this.PortAvailLabel);
            this.GuCOMVerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GuCOMVerPanel.Location = new System.Drawing.Point(3, 22);
            this.GuCOMVerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.GuCOMVerPanel.Name = "GuCOMVerPanel";
            this.GuCOMVerPanel.Size = new System.Drawing.Size(474, 40);
            this.GuCOMVerPanel.TabIndex = 1;
            this.GuCOMVerPanel.TabStop = true;
            // 
            // PortAvailPicturebox
            // 
            this.PortAvailPicturebox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PortAvailPicturebox.Location = new System.Drawing.Point(81, 4);
            this.PortAvailPicturebox.Name = "PortAvailPicturebox";
            this.PortAvailPicturebox.Size = new System.Drawing.Size(25, 25);
            this.PortAvailPicturebox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PortAvailPicturebox.TabIndex = 1008;
            this.PortAvailPicturebox.TabStop = false;
            // 
            // PortVerifyButton
            // 
            this.PortVerifyButton.BackColor = System.Drawing.SystemColors.Control;
            this.PortVerifyButton.FlatAppearance.BorderSize = 0;
            this.PortVerifyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.PortVerifyButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PortVerifyButton.Location = new System.Drawing.Point(411, 6);
            this.PortVerifyButton.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.PortVerifyButton.Name = "PortVerifyButton";
            this.PortVerifyButton.Size = new System.Drawing.Size(53, 23);
            this.PortVerifyButton.TabIndex = 1;
            this.PortVerifyButton.Text = "Check";
            this.Tooltip.SetToolTip(this.PortVerifyButton, "Test the availability of the selected COM port and check the communication with t" +
                    "he Golden Unit");
            this.PortVerifyButton.UseCompatibleTextRendering = true;
            this.PortVerifyButton.UseVisualStyleBackColor = false;
            this.PortVerifyButton.Click += new System.EventHandler(this.PortVerifyButton_Click);
            // 
            // PortAvailLabel
            // 
            this.PortAvailLabel.AutoSize = true;
            this.PortAvailLabel.BackColor = System.Drawing.Color.Transparent;
            this.PortAvailLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.PortAvailLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PortAvailLabel.Location = new System.Drawing.Point(2, 10);
            this.PortAvailLabel.Name = "PortAvailLabel";
            this.PortAvailLabel.Size = new System.Drawing.Size(74, 13);
            this.PortAvailLabel.TabIndex = 1004;
            this.PortAvailLabel.Text = "Port available:";
            // 
            // GUComCheckGroupbox
            // 
            this.GUComCheckGroupbox.Controls.Add(this.GuCOMVerPanel);
            this.GUComCheckGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.GUComCheckGroupbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.GUComCheckGroupbox.Location = new System.Drawing.Point(10, 95);
            this.GUComCheckGroupbox.Name = "GUComCheckGroupbox";
            this.GUComCheckGroupbox.Size = new System.Drawing.Size(480, 65);
            this.GUComCheckGroupbox.TabIndex = 2;
            this.GUComCheckGroupbox.TabStop = false;
            this.GUComCheckGroupbox.Text = "Check COM Port";
            // 
            // StateGUCOMConnGroupbox
            // 
            this.StateGUCOMConnGroupbox.Controls.Add(this.GUComSetPanel);
            this.StateGUCOMConnGroupbox.Dock = System.Windows.Forms.DockStyle.Top;
            this.StateGUCOMConnGroupbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.StateGUCOMConnGroupbox.Location = new System.Drawing.Point(10, 10);
            this.StateGUCOMConnGroupbox.Name = "StateGUCOMConnGroupbox";
            this.StateGUCOMConnGroupbox.Size = new System.Drawing.Size(480, 65);
            this.StateGUCOMConnGroupbox.TabIndex = 1;
            this.StateGUCOMConnGroupbox.TabStop = false;
            this.StateGUCOMConnGroupbox.Text = "GU COM Port";
            // 
            // GUComSetPanel
            // 
            this.GUComSetPanel.Controls.Add(this.GUComSetCombobox);
            this.GUComSetPanel.Controls.Add(this.GUComSetLabel);
            this.GUComSetPanel.Controls.Add(this.GUComRefreshButton);
            this.GUComSetPanel.Controls.Add(this.GUComAutoFindButton);
            this.GUComSetPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.GUComSetPanel.Location = new System.Drawing.Point(3, 22);
            this.GUComSetPanel.Name = "GUComSetPanel";
            this.GUComSetPanel.Size = new System.Drawing.Size(474, 40);
            this.GUComSetPanel.TabIndex = 1;
            this.GUComSetPanel.TabStop = true;
            // 
            // SpacerPanel
            // 
            this.SpacerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.SpacerPanel.Location = new System.Drawing.Point(10, 75);
            this.SpacerPanel.MinimumSize = new System.Drawing.Size(0, 20);
            this.SpacerPanel.Name = "SpacerPanel";
            this.SpacerPanel.Size = new System.Drawing.Size(480, 20);
            this.SpacerPanel.TabIndex = 3;
            // 
            // Tooltip
            // 
            this.Tooltip.IsBalloon = true;
            this.Tooltip.ShowAlways = true;
            // 
            // StateConnSetupUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GUComCheckGroupbox);
            this.Controls.Add(this.SpacerPanel);
            this.Controls.Add(this.StateGUCOMConnGroupbox);
            this.Name = "StateConnSetupUserControl";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 80);
            this.Size = new System.Drawing.Size(500, 460);
            this.GuCOMVerPanel.ResumeLayout(false);
            this.GuCOMVerPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PortAvailPicturebox)).EndInit();
            this.GUComCheckGroupbox.ResumeLayout(false);
            this.GUComCheckGroupbox.PerformLayout();
            this.StateGUCOMConnGroupbox.ResumeLayout(false);
            this.GUComSetPanel.ResumeLayout(false);
            this.GUComSetPanel.PerformLayout();
            this.ResumeLayout(false);

		}

		public void GU_fw_ComRefreshButton_Click(object sender, EventArgs e)
		{
			this.mds_t._DisableMouseClicks();
			this.GUCOMGfxUpdate(MelvaBex._sys_ret_code.NONE, MelvaBex._sys_ret_code.NONE);
			this.GUComAutoFindButton.ForeColor = SystemColors.ControlText;
			this.GUComAutoFindButton.BackColor = SystemColors.ControlLight;
			this.PortAvailPicturebox.Image = null;
			Application.DoEvents();
			this.GUComAutoFindButton.ForeColor = SystemColors.ControlText;
			Module1.com_ports_to_combobox(ref this.GUComSetCombobox);
			this.mds_t._EnableMouseClicks();
		}

		public void GUComSetCombobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!this.UCLoading)
			{
				this.cf.GUCOM = System.Convert.ToInt32(this.GUComSetCombobox.SelectedValue.ToString().Substring(3, this.GUComSetCombobox.SelectedValue.ToString().Length - 3));
				if (base.Enabled)
				{
					this.GUCOMGfxUpdate(MelvaBex._sys_ret_code.SUCCESS, MelvaBex._sys_ret_code.NONE);
					this.GUComAutoFindButton.ForeColor = SystemColors.ControlText;
					this.GUComAutoFindButton.BackColor = SystemColors.ControlLight;
					this.PortAvailPicturebox.Image = null;
					Application.DoEvents();
					this.resx._StatusValStripLabel.Visible = false;
					this.resx._StatusValStripProgressBar.Visible = false;
				}
				else
				{
					this.GUCOMGfxUpdate(MelvaBex._sys_ret_code.SUCCESS, MelvaBex._sys_ret_code.NONE);
				}
				this.resx._Next.Enabled = true;
			}
		}

		private void GUCOMGfxUpdate(MelvaBex._sys_ret_code portStatus, MelvaBex._sys_ret_code checkStatus)
		{
			string text = "-";
			switch (portStatus)
			{
			case MelvaBex._sys_ret_code.SUCCESS:
				{
					text = "COM" + this.cf.GUCOM.ToString();
					this.resx._GUCOMStripLabel.Enabled = true;
					this.resx._GUCOMValStripLabel.Enabled = true;
					break;
				}
			case MelvaBex._sys_ret_code.FAIL:
				{
					this.resx._GUCOMStripLabel.Enabled = true;
					this.resx._GUCOMValStripLabel.Enabled = true;
					text = "-";
					break;
				}
			default:
				{
					if (portStatus == MelvaBex._sys_ret_code.NONE)
					{
						this.resx._GUCOMStripLabel.Enabled = false;
						this.resx._GUCOMValStripLabel.Enabled = false;
						text = this.resx._GUCOMValStripLabel.Text;
					}
					break;
				}
			}
			switch (checkStatus)
			{
			case MelvaBex._sys_ret_code.SUCCESS:
				{
					this.PortAvailPicturebox.Image = this.resx._success;
					break;
				}
			case MelvaBex._sys_ret_code.FAIL:
				{
					this.PortAvailPicturebox.Image = this.resx._warning;
					break;
				}
			}
			this.resx._GUCOMValStripLabel.Text = text;
		}
	}
}
