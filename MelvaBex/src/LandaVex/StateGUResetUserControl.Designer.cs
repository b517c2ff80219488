using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LandaVex
{
	public class StateGUResetUserControl : System.Windows.Forms.UserControl
	{
		public MelvaBex._fw_upgrade_config cf;

		public MelvaBex._methods mds_t;

		public MelvaBex._fw_upgrade_resources resx;

		private System.Windows.Forms.Panel GURstModePanel;

		private System.Windows.Forms.RadioButton GUManualRstRadiobutton;

		private System.Windows.Forms.RadioButton GUAutoRstRadiobutton;

		private System.Windows.Forms.GroupBox StateGUResetGroupbox;

		private System.Windows.Forms.Label MainLabel;

		private System.Windows.Forms.Label SecondLabel;

		private System.Windows.Forms.PictureBox PLTGuRstPictureBox;

		private System.Windows.Forms.ToolTip Tooltip;

		private System.ComponentModel.IContainer components;

		public StateGUResetUserControl(MelvaBex._fw_upgrade_config conf, MelvaBex._methods methods_t, MelvaBex._fw_upgrade_resources resx_t)
		{
			this.cf = conf;
			this.mds_t = methods_t;
			this.resx = resx_t;
 			bool constructed = false;
			try
			{
				InitializeComponent();

				this.AutoScroll = true;
				this.Dock = DockStyle.Fill;
				this.Location = new Point(0, 0);
				this.Name = "StateGUResetUserControl_t";
				this.TabIndex = 0;

				this.PLTGuRstPictureBox.Image = resx._PLTGUReset;

				if (this.resx._AutoRst)
				{
					this.GUAutoRstRadiobutton.Checked = true;
				}
				else
				{
					this.GUManualRstRadiobutton.Checked = true;
				}

				this.resx._Previous.Enabled = true;
				this.resx._Next.Enabled = true;

                constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					base.Dispose(true);
				}
			}
		}

        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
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

		public void GURstRadiobutton_CheckedChanged(object sender, EventArgs e)
		{
			this.resx._AutoRst = this.GUAutoRstRadiobutton.Checked;
		}

        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.StateGUResetGroupbox = new System.Windows.Forms.GroupBox();
            this.PLTGuRstPictureBox = new System.Windows.Forms.PictureBox();
            this.GURstModePanel = new System.Windows.Forms.Panel();
            this.GUManualRstRadiobutton = new System.Windows.Forms.RadioButton();
            this.GUAutoRstRadiobutton = new System.Windows.Forms.RadioButton();
            this.MainLabel = new System.Windows.Forms.Label();
            this.SecondLabel = new System.Windows.Forms.Label();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.StateGUResetGroupbox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PLTGuRstPictureBox)).BeginInit();
            this.GURstModePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // StateGUResetGroupbox
            // 
            this.StateGUResetGroupbox.Controls.Add(this.PLTGuRstPictureBox);
            this.StateGUResetGroupbox.Controls.Add(this.GURstModePanel);
            this.StateGUResetGroupbox.Controls.Add(this.MainLabel);
            this.StateGUResetGroupbox.Controls.Add(this.SecondLabel);
            this.StateGUResetGroupbox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StateGUResetGroupbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.StateGUResetGroupbox.Location = new System.Drawing.Point(10, 10);
            this.StateGUResetGroupbox.Name = "StateGUResetGroupbox";
            this.StateGUResetGroupbox.Padding = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.StateGUResetGroupbox.Size = new System.Drawing.Size(480, 370);
            this.StateGUResetGroupbox.TabIndex = 1;
            this.StateGUResetGroupbox.TabStop = false;
            this.StateGUResetGroupbox.Text = "Golden Unit Reset";
            // 
            // PLTGuRstPictureBox
            // 
            this.PLTGuRstPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.PLTGuRstPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PLTGuRstPictureBox.Location = new System.Drawing.Point(3, 89);
            this.PLTGuRstPictureBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.PLTGuRstPictureBox.Name = "PLTGuRstPictureBox";
            this.PLTGuRstPictureBox.Size = new System.Drawing.Size(474, 215);
            this.PLTGuRstPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PLTGuRstPictureBox.TabIndex = 1028;
            this.PLTGuRstPictureBox.TabStop = false;
            // 
            // GURstModePanel
            // 
            this.GURstModePanel.Controls.Add(this.GUManualRstRadiobutton);
            this.GURstModePanel.Controls.Add(this.GUAutoRstRadiobutton);
            this.GURstModePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.GURstModePanel.Location = new System.Drawing.Point(3, 304);
            this.GURstModePanel.Name = "GURstModePanel";
            this.GURstModePanel.Size = new System.Drawing.Size(474, 45);
            this.GURstModePanel.TabIndex = 1;
            this.GURstModePanel.TabStop = true;
            // 
            // GUManualRstRadiobutton
            // 
            this.GUManualRstRadiobutton.AutoSize = true;
            this.GUManualRstRadiobutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.GUManualRstRadiobutton.Location = new System.Drawing.Point(90, 15);
            this.GUManualRstRadiobutton.Name = "GUManualRstRadiobutton";
            this.GUManualRstRadiobutton.Size = new System.Drawing.Size(60, 17);
            this.GUManualRstRadiobutton.TabIndex = 2;
            this.GUManualRstRadiobutton.TabStop = true;
            this.GUManualRstRadiobutton.Text = "Manual";
            this.Tooltip.SetToolTip(this.GUManualRstRadiobutton, "The tool will show a message of when to press the reset button to manually reset t" +
                    "he Golden Unit when needed.\nNote: This  should only be used when the PLT hardware" +
                    " does not support automatic reset!");
            this.GUManualRstRadiobutton.UseVisualStyleBackColor = true;
            this.GUManualRstRadiobutton.CheckedChanged += new System.EventHandler(this.GURstRadiobutton_CheckedChanged);
            // 
            // GUAutoRstRadiobutton
            // 
            this.GUAutoRstRadiobutton.AutoSize = true;
            this.GUAutoRstRadiobutton.Checked = true;
            this.GUAutoRstRadiobutton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.GUAutoRstRadiobutton.Location = new System.Drawing.Point(10, 15);
            this.GUAutoRstRadiobutton.Name = "GUAutoRstRadiobutton";
            this.GUAutoRstRadiobutton.Size = new System.Drawing.Size(72, 17);
            this.GUAutoRstRadiobutton.TabIndex = 1;
            this.GUAutoRstRadiobutton.TabStop = true;
            this.GUAutoRstRadiobutton.Text = "Automatic";
            this.Tooltip.SetToolTip(this.GUAutoRstRadiobutton, "The tool will automatically reset the Golden Unit when needed.");
            this.GUAutoRstRadiobutton.UseVisualStyleBackColor = true;
            this.GUAutoRstRadiobutton.CheckedChanged += new System.EventHandler(this.GURstRadiobutton_CheckedChanged);
            // 
            // MainLabel
            // 
            this.MainLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.MainLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.MainLabel.Location = new System.Drawing.Point(3, 24);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new System.Drawing.Size(474, 65);
            this.MainLabel.TabIndex = 1027;
            this.MainLabel.Text = "Select the way the Golden Unit will be reset.\nAutomatic : The tool will automatic" +
                "ally reset the Golden Unit.\nManual     : The tool will instruct the user to m" +
                "anually reset the Golden Unit when needed, using the reset button shown on the" +
                " picture below.";
            // 
            // SecondLabel
            // 
            this.SecondLabel.AutoSize = true;
            this.SecondLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SecondLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.SecondLabel.Location = new System.Drawing.Point(3, 349);
            this.SecondLabel.Name = "SecondLabel";
            this.SecondLabel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.SecondLabel.Size = new System.Drawing.Size(115, 18);
            this.SecondLabel.TabIndex = 1026;
            this.SecondLabel.Text = "Press next to continue.";
            // 
            // Tooltip
            // 
            this.Tooltip.IsBalloon = true;
            this.Tooltip.ShowAlways = true;
            // 
            // StateGUResetUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.StateGUResetGroupbox);
            this.Name = "StateGUResetUserControl";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 80);
            this.Size = new System.Drawing.Size(500, 460);
            this.StateGUResetGroupbox.ResumeLayout(false);
            this.StateGUResetGroupbox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PLTGuRstPictureBox)).EndInit();
            this.GURstModePanel.ResumeLayout(false);
            this.GURstModePanel.PerformLayout();
            this.ResumeLayout(false);

		}
	}
}
