/*
 * One step of the firmware update wizard. It shows the version strings of the tools and the Golden
 * Unit's current app and BLE firmware, all held in the shared config cf. The constructor stores
 * the three shared objects it is given, builds the controls, sets the help text, enables the
 * wizard's Previous and Next buttons from resx, and then draws. Pressing Update calls seven
 * getters on mds_t and writes each result into cf. updateGfx then copies cf into the read-only
 * boxes and labels Next "Skip" while every version is empty.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.IO.Ports;
using System.ComponentModel;
using System.Drawing;

namespace LandaVex
{
    public class StateCurrSWVerUserControl : UserControl
    {
        #region VARIABLES
        // Miscellaneous local variables
        public MelvaBex._fw_upgrade_config cf;	// Struct for the configuration variables for this GU updating program
        public MelvaBex._methods mds_t;		// Local struct with custom functions needed for this GU updating program
        /// <summary>
        /// Holds the wizard's shared navigation buttons, which this step enables and relabels.
        /// </summary>
        public MelvaBex._fw_upgrade_resources resx;

        private System.Windows.Forms.GroupBox ProgVerGroupbox;
        private System.Windows.Forms.Label VerFWUpGUILabel;
        private System.Windows.Forms.Label VerLorvofenDllLabel;
        private System.Windows.Forms.Label VerPDllLabel;
        private System.Windows.Forms.Label VerUDllLabel;
        private System.Windows.Forms.Label VerFlashProgLabel;
        private System.Windows.Forms.TextBox VerFWUpGUIValTextbox;
        private System.Windows.Forms.TextBox VerLorvofenDllValTextbox;
        private System.Windows.Forms.TextBox VerUDllValTextbox;
        private System.Windows.Forms.TextBox VerPDllValTextbox;
        private System.Windows.Forms.TextBox VerFlashProgValTextbox;
        private System.Windows.Forms.GroupBox CurrFwVerGroupbox;
        private System.Windows.Forms.Label CurrFwAppVerLabel;
        private System.Windows.Forms.Label CurrFwBleVerLabel;
        private System.Windows.Forms.TextBox CurrFwAppVerValTextbox;
        private System.Windows.Forms.TextBox CurrFwBleVerValTextbox;
        private System.Windows.Forms.Button ProgVerUpButton;
        private System.Windows.Forms.Label HeaderLabel;
        private System.Windows.Forms.RichTextBox MainRichTextbox;
        private System.Windows.Forms.ToolTip Tooltip;
        private System.ComponentModel.IContainer components;

        /*UserControl overrides dispose to clean up the component list.*/
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // components is null when InitializeComponent never ran, and disposing is false on
                // the finalizer path; in both cases nothing is disposed here.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                // In finally so the base control is still released if disposing the components
                // throws.
                base.Dispose(disposing);
            }
        }
        #endregion

        #region USERCONTROLS
        public StateCurrSWVerUserControl(MelvaBex._fw_upgrade_config conf, MelvaBex._methods methods_t, MelvaBex._fw_upgrade_resources resx_t)
        {
            cf = conf;
            mds_t = methods_t;
            resx = resx_t;

            // Must come first: every child control is null until InitializeComponent creates it.
            InitializeComponent();
            this.AutoScroll = true;
            // Fill replaces the designer's 500x500 size, and AutoScroll adds scroll bars when the
            // host is smaller than the laid-out controls.
            this.Dock = DockStyle.Fill;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "StateCurrSWVerUserControl_t";
            this.TabIndex = 0;

            MainRichTextbox.Text = "In this step the version of the tools used is shown, including the firmware version of the Golden Unit.\n\n"
                                 + "Press \"Update\" to perform a version retrieval and then \"Next\",\n"
                                 + "or \"Skip\" to skip this step and move on to the next step.";

            resx._Previous.Enabled = true;
            resx._Next.Enabled = true;

            // Shows whatever cf already holds, for example versions read on an earlier visit to
            // this step.
            updateGfx();
        }

        #region UPDATE GFX ETC INSIDE USERCONTROL
        private void updateGfx()
        {
            VerFWUpGUIValTextbox.Text = cf.VerFWProg;
            VerLorvofenDllValTextbox.Text = cf.VerPLTDLL;
            VerPDllValTextbox.Text = cf.VerPDLL;
            VerUDllValTextbox.Text = cf.VerUDLL;
            VerFlashProgValTextbox.Text = cf.VerFlashProg;
            CurrFwAppVerValTextbox.Text = cf.VerOldAppFW;
            CurrFwBleVerValTextbox.Text = cf.VerOldBleFW;

            // Exact comparison with string.Empty, so a null field counts as present. For example,
            // all seven empty gives "Skip", while VerOldAppFW = "1.2" alone gives "Next".
            if ((cf.VerFWProg == string.Empty)
                && (cf.VerPLTDLL == string.Empty)
                && (cf.VerPDLL == string.Empty)
                && (cf.VerUDLL == string.Empty)
                && (cf.VerFlashProg == string.Empty)
                && (cf.VerOldAppFW == string.Empty)
                && (cf.VerOldBleFW == string.Empty))
            {
                // Next stays enabled in both branches; only its label changes.
                resx._Next.Text = "Skip";
            }
            else
            {
                resx._Next.Text = "Next";
            }
        }
        #endregion

        #region BUTTON CLICK HANDLERS
        private void ProgVerUpButton_Click(object sender, EventArgs e)
        {
            // The getters run one after another on the UI thread, so the control does not respond
            // until all seven return.
            cf.VerFWProg = mds_t.getFwUpGUIVersion();
            cf.VerPLTDLL = mds_t.getPlttesterDLLVersion();
            cf.VerPDLL = mds_t.getPDLLVersion();
            cf.VerUDLL = mds_t.getUDLLVersion();
            cf.VerFlashProg = mds_t.getFlashProgVersion();
            cf.VerOldAppFW = mds_t.getCurrAppVersion();
            cf.VerOldBleFW = mds_t.getCurrBleVersion();

            // Redraws only after all seven fields are written, so the boxes and the Next label
            // match one another.
            updateGfx();
        }
        #endregion
        #endregion

        #region DESIGNER
        /// <summary>
        /// Layout: header docked at the top, programmer versions at y=100, current firmware at
        /// y=225, Update at y=290 and help text at y=350.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.MainRichTextbox = new System.Windows.Forms.RichTextBox();
            this.CurrFwVerGroupbox = new System.Windows.Forms.GroupBox();
            this.CurrFwAppVerValTextbox = new System.Windows.Forms.TextBox();
            this.CurrFwBleVerValTextbox = new System.Windows.Forms.TextBox();
            this.CurrFwBleVerLabel = new System.Windows.Forms.Label();
            this.CurrFwAppVerLabel = new System.Windows.Forms.Label();
            this.ProgVerGroupbox = new System.Windows.Forms.GroupBox();
            this.VerFlashProgValTextbox = new System.Windows.Forms.TextBox();
            this.VerFlashProgLabel = new System.Windows.Forms.Label();
            this.VerUDllValTextbox = new System.Windows.Forms.TextBox();
            this.VerPDllValTextbox = new System.Windows.Forms.TextBox();
            this.VerLorvofenDllValTextbox = new System.Windows.Forms.TextBox();
            this.VerFWUpGUIValTextbox = new System.Windows.Forms.TextBox();
            this.VerUDllLabel = new System.Windows.Forms.Label();
            this.VerPDllLabel = new System.Windows.Forms.Label();
            this.VerLorvofenDllLabel = new System.Windows.Forms.Label();
            this.VerFWUpGUILabel = new System.Windows.Forms.Label();
            this.ProgVerUpButton = new System.Windows.Forms.Button();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.CurrFwVerGroupbox.SuspendLayout();
            this.ProgVerGroupbox.SuspendLayout();
            this.SuspendLayout();

            // HeaderLabel
            this.HeaderLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeaderLabel.Location = new System.Drawing.Point(0, 30);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(500, 20);
            this.HeaderLabel.TabIndex = 1018;
            this.HeaderLabel.Text = "Software Setup";
            this.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // MainRichTextbox
            this.MainRichTextbox.BackColor = System.Drawing.SystemColors.Window;
            this.MainRichTextbox.Location = new System.Drawing.Point(50, 350);
            this.MainRichTextbox.Name = "MainRichTextbox";
            this.MainRichTextbox.ReadOnly = true;
            this.MainRichTextbox.Size = new System.Drawing.Size(400, 110);
            this.MainRichTextbox.TabIndex = 1019;
            this.MainRichTextbox.Text = "";

            // CurrFwVerGroupbox
            this.CurrFwVerGroupbox.Controls.Add(this.CurrFwAppVerValTextbox);
            this.CurrFwVerGroupbox.Controls.Add(this.CurrFwBleVerValTextbox);
            this.CurrFwVerGroupbox.Controls.Add(this.CurrFwBleVerLabel);
            this.CurrFwVerGroupbox.Controls.Add(this.CurrFwAppVerLabel);
            this.CurrFwVerGroupbox.Location = new System.Drawing.Point(50, 225);
            this.CurrFwVerGroupbox.Name = "CurrFwVerGroupbox";
            this.CurrFwVerGroupbox.Size = new System.Drawing.Size(400, 60);
            this.CurrFwVerGroupbox.TabIndex = 1020;
            this.CurrFwVerGroupbox.TabStop = false;
            this.CurrFwVerGroupbox.Text = "Current FW Version";

            // CurrFwAppVerValTextbox
            this.CurrFwAppVerValTextbox.Location = new System.Drawing.Point(140, 13);
            this.CurrFwAppVerValTextbox.Name = "CurrFwAppVerValTextbox";
            this.CurrFwAppVerValTextbox.ReadOnly = true;
            this.CurrFwAppVerValTextbox.Size = new System.Drawing.Size(254, 20);
            this.CurrFwAppVerValTextbox.TabIndex = 17;

            // CurrFwBleVerValTextbox
            this.CurrFwBleVerValTextbox.Location = new System.Drawing.Point(140, 33);
            this.CurrFwBleVerValTextbox.Name = "CurrFwBleVerValTextbox";
            this.CurrFwBleVerValTextbox.ReadOnly = true;
            this.CurrFwBleVerValTextbox.Size = new System.Drawing.Size(254, 20);
            this.CurrFwBleVerValTextbox.TabIndex = 16;

            // CurrFwBleVerLabel
            this.CurrFwBleVerLabel.AutoSize = true;
            this.CurrFwBleVerLabel.Location = new System.Drawing.Point(10, 40);
            this.CurrFwBleVerLabel.Name = "CurrFwBleVerLabel";
            this.CurrFwBleVerLabel.Size = new System.Drawing.Size(68, 13);
            this.CurrFwBleVerLabel.TabIndex = 6;
            this.CurrFwBleVerLabel.Text = "BLE Version:";

            // CurrFwAppVerLabel
            this.CurrFwAppVerLabel.AutoSize = true;
            this.CurrFwAppVerLabel.Location = new System.Drawing.Point(10, 20);
            this.CurrFwAppVerLabel.Name = "CurrFwAppVerLabel";
            this.CurrFwAppVerLabel.Size = new System.Drawing.Size(67, 13);
            this.CurrFwAppVerLabel.TabIndex = 5;
            this.CurrFwAppVerLabel.Text = "App Version:";

            // ProgVerGroupbox
            this.ProgVerGroupbox.Controls.Add(this.VerFlashProgValTextbox);
            this.ProgVerGroupbox.Controls.Add(this.VerFlashProgLabel);
            this.ProgVerGroupbox.Controls.Add(this.VerUDllValTextbox);
            this.ProgVerGroupbox.Controls.Add(this.VerPDllValTextbox);
            this.ProgVerGroupbox.Controls.Add(this.VerLorvofenDllValTextbox);
            this.ProgVerGroupbox.Controls.Add(this.VerFWUpGUIValTextbox);
            this.ProgVerGroupbox.Controls.Add(this.VerUDllLabel);
            this.ProgVerGroupbox.Controls.Add(this.VerPDllLabel);
            this.ProgVerGroupbox.Controls.Add(this.VerLorvofenDllLabel);
            this.ProgVerGroupbox.Controls.Add(this.VerFWUpGUILabel);
            this.ProgVerGroupbox.Location = new System.Drawing.Point(50, 100);
            this.ProgVerGroupbox.Name = "ProgVerGroupbox";
            this.ProgVerGroupbox.Size = new System.Drawing.Size(400, 125);
            this.ProgVerGroupbox.TabIndex = 1021;
            this.ProgVerGroupbox.TabStop = false;
            this.ProgVerGroupbox.Text = "Programmer Version";

            // VerFlashProgValTextbox
            this.VerFlashProgValTextbox.Location = new System.Drawing.Point(140, 97);
            this.VerFlashProgValTextbox.Name = "VerFlashProgValTextbox";
            this.VerFlashProgValTextbox.ReadOnly = true;
            this.VerFlashProgValTextbox.Size = new System.Drawing.Size(254, 20);
            this.VerFlashProgValTextbox.TabIndex = 23;

            // VerFlashProgLabel
            this.VerFlashProgLabel.AutoSize = true;
            this.VerFlashProgLabel.Location = new System.Drawing.Point(10, 100);
            this.VerFlashProgLabel.Name = "VerFlashProgLabel";
            this.VerFlashProgLabel.Size = new System.Drawing.Size(132, 13);
            this.VerFlashProgLabel.TabIndex = 22;
            this.VerFlashProgLabel.Text = "Flash Programmer Version:";

            // VerUDllValTextbox
            this.VerUDllValTextbox.Location = new System.Drawing.Point(140, 77);
            this.VerUDllValTextbox.Name = "VerUDllValTextbox";
            this.VerUDllValTextbox.ReadOnly = true;
            this.VerUDllValTextbox.Size = new System.Drawing.Size(254, 20);
            this.VerUDllValTextbox.TabIndex = 21;

            // VerPDllValTextbox
            this.VerPDllValTextbox.Location = new System.Drawing.Point(140, 57);
            this.VerPDllValTextbox.Name = "VerPDllValTextbox";
            this.VerPDllValTextbox.ReadOnly = true;
            this.VerPDllValTextbox.Size = new System.Drawing.Size(254, 20);
            this.VerPDllValTextbox.TabIndex = 20;

            // VerLorvofenDllValTextbox
            this.VerLorvofenDllValTextbox.Location = new System.Drawing.Point(140, 37);
            this.VerLorvofenDllValTextbox.Name = "VerLorvofenDllValTextbox";
            this.VerLorvofenDllValTextbox.ReadOnly = true;
            this.VerLorvofenDllValTextbox.Size = new System.Drawing.Size(254, 20);
            this.VerLorvofenDllValTextbox.TabIndex = 19;

            // VerFWUpGUIValTextbox
            this.VerFWUpGUIValTextbox.Location = new System.Drawing.Point(140, 17);
            this.VerFWUpGUIValTextbox.Name = "VerFWUpGUIValTextbox";
            this.VerFWUpGUIValTextbox.ReadOnly = true;
            this.VerFWUpGUIValTextbox.Size = new System.Drawing.Size(254, 20);
            this.VerFWUpGUIValTextbox.TabIndex = 18;

            // VerUDllLabel
            this.VerUDllLabel.AutoSize = true;
            this.VerUDllLabel.Location = new System.Drawing.Point(10, 80);
            this.VerUDllLabel.Name = "VerUDllLabel";
            this.VerUDllLabel.Size = new System.Drawing.Size(77, 13);
            this.VerUDllLabel.TabIndex = 7;
            this.VerUDllLabel.Text = "u DLL Version:";

            // VerPDllLabel
            this.VerPDllLabel.AutoSize = true;
            this.VerPDllLabel.Location = new System.Drawing.Point(10, 60);
            this.VerPDllLabel.Name = "VerPDllLabel";
            this.VerPDllLabel.Size = new System.Drawing.Size(77, 13);
            this.VerPDllLabel.TabIndex = 2;
            this.VerPDllLabel.Text = "p DLL Version:";

            // VerLorvofenDllLabel
            this.VerLorvofenDllLabel.AutoSize = true;
            this.VerLorvofenDllLabel.Location = new System.Drawing.Point(10, 40);
            this.VerLorvofenDllLabel.Name = "VerLorvofenDllLabel";
            this.VerLorvofenDllLabel.Size = new System.Drawing.Size(91, 13);
            this.VerLorvofenDllLabel.TabIndex = 1;
            this.VerLorvofenDllLabel.Text = "LORVOFEN DLL Version:";

            // VerFWUpGUILabel
            this.VerFWUpGUILabel.AutoSize = true;
            this.VerFWUpGUILabel.Location = new System.Drawing.Point(10, 20);
            this.VerFWUpGUILabel.Name = "VerFWUpGUILabel";
            this.VerFWUpGUILabel.Size = new System.Drawing.Size(118, 13);
            this.VerFWUpGUILabel.TabIndex = 0;
            this.VerFWUpGUILabel.Text = "Firmware Upgrade GUI:";

            // ProgVerUpButton
            this.ProgVerUpButton.Location = new System.Drawing.Point(375, 290);
            this.ProgVerUpButton.Name = "ProgVerUpButton";
            this.ProgVerUpButton.Size = new System.Drawing.Size(75, 23);
            this.ProgVerUpButton.TabIndex = 1;
            this.ProgVerUpButton.Text = "Update";
            this.ProgVerUpButton.UseVisualStyleBackColor = true;
            this.ProgVerUpButton.Click += new System.EventHandler(this.ProgVerUpButton_Click);

            // Tooltip
            this.Tooltip.IsBalloon = true;
            this.Tooltip.ShowAlways = true;

            // StateCurrSWVerUserControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ProgVerGroupbox);
            this.Controls.Add(this.CurrFwVerGroupbox);
            this.Controls.Add(this.MainRichTextbox);
            this.Controls.Add(this.HeaderLabel);
            this.Controls.Add(this.ProgVerUpButton);
            this.Name = "StateCurrSWVerUserControl";
            this.Padding = new System.Windows.Forms.Padding(0, 30, 0, 0);
            this.Size = new System.Drawing.Size(500, 500);
            this.CurrFwVerGroupbox.ResumeLayout(false);
            this.CurrFwVerGroupbox.PerformLayout();
            this.ProgVerGroupbox.ResumeLayout(false);
            this.ProgVerGroupbox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
