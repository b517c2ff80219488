/*
 * This wizard step chooses a new firmware file and test-loads it into the Golden Unit's RAM. It
 * then shows the app and BLE versions the unit reports. Next is gated by this sequence. Browse
 * accepts a file that passes CheckFwFileType, stores it in cf.NewFwPath, disables Next and enables
 * Test. Test loads the file through U_DLL over cf.GUCOM and then reads the versions through P_DLL.
 * It stores them in cf and enables Next only when both calls succeed. updateGfx copies the path
 * and versions from cf into the read-only boxes.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.IO.Ports;
using System.IO;
using System.ComponentModel;
using System.Drawing;

namespace LandaVex
{
    public partial class StateNewSWVerUserControl : UserControl
    {
        #region VARIABLES
        // Miscellaneous local variables
        public MelvaBex._fw_upgrade_config cf;	// Struct for the configuration variables for this GU updating program
        public MelvaBex._methods mds_t;		// Local struct with custom functions needed for this GU updating program
        public MelvaBex._fw_upgrade_resources resx;

        private System.Windows.Forms.Label HeaderLabel;
        private System.Windows.Forms.GroupBox SelectNewFwGroupbox;
        private System.Windows.Forms.TextBox NewFwFilePathTextbox;
        private System.Windows.Forms.Button NewFwFilePathButton;
        private System.Windows.Forms.Button NewFwLoadButton;
        private System.Windows.Forms.GroupBox NewFwVerGroupbox;
        private System.Windows.Forms.Label NewFwBleVerLabel;
        private System.Windows.Forms.Label NewFwAppVerLabel;
        private System.Windows.Forms.TextBox NewFwBleVerValTextbox;
        private System.Windows.Forms.TextBox NewFwAppVerValTextbox;
        private System.Windows.Forms.ToolTip Tooltip;
        private System.Windows.Forms.RichTextBox MainRichTextbox;
        private System.ComponentModel.IContainer components;

        /*UserControl overrides dispose to clean up the component list.*/
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Skips disposal when the designer never ran or when called from the finalizer.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
            }
            finally
            {
                // Runs even if disposing the components throws.
                base.Dispose(disposing);
            }
        }
        #endregion

        #region USERCONTROLS
        public StateNewSWVerUserControl(MelvaBex._fw_upgrade_config conf, MelvaBex._methods methods_t, MelvaBex._fw_upgrade_resources resx_t)
        {
            cf = conf;
            mds_t = methods_t;
            resx = resx_t;

            // Must run before the child controls below are touched.
            InitializeComponent();
            this.AutoScroll = true;
            this.Dock = DockStyle.Fill;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "StateNewSWVerUserControl_t";
            this.TabIndex = 0;

            MainRichTextbox.Text = "In this step the firmware to be burned will be downloaded to the GoldenUnit's RAM."
                                  + "This will verify that the new firmware is able to boot successfully\n"
                                  + "and the version of this firmware is the correct one.\n\n"
                                  + "Note: This is temporary.The new firmware will not be burned in the SPI in this step.\n"
                                  + "In the next reboot the Golden Unit will boot with its previous firmware."
                                  + "\n\n"
                                  + "Press next to continue.";

            resx._Previous.Enabled = true;
            // Next is on when any of the three cf values is non-empty. On a first visit, all three
            // are empty and Next starts disabled; returning after a successful Test enables it.
            resx._Next.Enabled = (cf.VerCheckNewAppFW != string.Empty || cf.VerCheckNewBleFW != string.Empty || cf.NewFwPath != string.Empty);
            // Test is available only once a path has been chosen.
            NewFwLoadButton.Enabled = (cf.NewFwPath != string.Empty);
            NewFwVerGroupbox.Enabled = (cf.VerCheckNewAppFW != string.Empty || cf.VerCheckNewBleFW != string.Empty || cf.NewFwPath != string.Empty);

            resx._Next.Text = "Next";

            // Next is off only when all three values are empty, so updateGfx would write nothing
            // but empty text; the designer defaults are left as they are.
            if (resx._Next.Enabled == false)
                return;

            updateGfx();
        }

        #region UPDATE GFX ETC INSIDE USERCONTROL
        private void updateGfx()
        {
            NewFwVerGroupbox.Enabled = (cf.VerCheckNewAppFW != string.Empty || cf.VerCheckNewBleFW != string.Empty || cf.NewFwPath != string.Empty);
            NewFwAppVerValTextbox.Text = cf.VerCheckNewAppFW;
            NewFwBleVerValTextbox.Text = cf.VerCheckNewBleFW;
            NewFwFilePathTextbox.Text = cf.NewFwPath;
        }
        #endregion

        #region BUTTON CLICK HANDLERS
        private void NewFwFilePathButton_Click(object sender, EventArgs e)
        {
            using OpenFileDialog file = new OpenFileDialog();
            file.Title = "Select the firmware file";
            // No filter is set, so any file can be picked and CheckFwFileType below is the only
            // type check.
            file.DefaultExt = "txt";
            // Cancel leaves the stored path and both buttons unchanged.
            if (file.ShowDialog() != DialogResult.OK)
                return;

            if (!CheckFwFileType(file.FileName))
            {
                // CheckFwFileType has already shown the error; the stored path is cleared and
                // redrawn as empty.
                cf.NewFwPath = "";
                updateGfx();
                return;
            }
            cf.NewFwPath = file.FileName;
            // Versions in cf come from an earlier Test, so Next waits until this file is tested.
            resx._Next.Enabled = false;
            NewFwLoadButton.Enabled = true;

            updateGfx();
        }

        /// <summary>
        /// Loads the chosen file into the GU's RAM (not its flash) and reads the versions that it
        /// boots with.
        /// </summary>
        private unsafe void NewFwLoadButton_Click(object sender, EventArgs e)
        {
            MelvaBex._sys_ret_code ret_code;
            // Their addresses go to the U_DLL and P_DLL constructors, which is why the handler is
            // unsafe. Being locals, they are valid only until the handler returns, and each
            // wrapper is disposed inside it.
            __udll_fw_versions udll_fw_versions = new __udll_fw_versions();
            __pdll_fw_versions pdll_fw_versions = new __pdll_fw_versions();

            // Blocks clicks during the long serial work; re-enabled before any error box is shown.
            mds_t._DisableMouseClicks();
            // Cleared first so a failed Test leaves both versions empty on screen.
            cf.VerCheckNewAppFW = string.Empty;
            cf.VerCheckNewBleFW = string.Empty;
            using (u_dll_ops.U_DLL u_dll = new u_dll_ops.U_DLL(&udll_fw_versions))
            {
                u_dll.baudRate = 115200;
                // The baud rate is set before this call, and the auto-reset setting comes from the
                // shared resources.
                ret_code = u_dll._udll_load_fw(cf.NewFwPath, cf.GUCOM, false, resx._AutoRst);
            }
            // Versions are read only after a successful load; otherwise ret_code keeps the load
            // error for the message below.
            if (ret_code == MelvaBex._sys_ret_code.SYS_RET_OK)
            {
                using (p_dll_ops.P_DLL p_dll = new p_dll_ops.P_DLL(&pdll_fw_versions))
                {
                    ret_code = p_dll._pdll_read_fw_versions(cf.GUCOM);
                }
            }
            if (ret_code == MelvaBex._sys_ret_code.SYS_RET_OK)
            {
                cf.VerCheckNewAppFW = mds_t._char_to_string(pdll_fw_versions.app_ver);
                cf.VerCheckNewBleFW = mds_t._char_to_string(pdll_fw_versions.ble_ver);
            }
            updateGfx();
            // True only when both the load and the version read returned SYS_RET_OK.
            resx._Next.Enabled = (ret_code == MelvaBex._sys_ret_code.SYS_RET_OK);
            mds_t._EnableMouseClicks();

            // Reports the code of whichever step failed, after clicks are enabled again.
            if (ret_code != MelvaBex._sys_ret_code.SYS_RET_OK)
                mds_t._print_sys_error("Could not load the firmware into the RAM of the Golden Unit.", ret_code);
        }
        #endregion
        #endregion

        /// <summary>
        /// The firmware file-type rule of both Browse buttons: a .txt, .hex or .s19 file, else an
        /// error message.
        /// </summary>
        internal static bool CheckFwFileType(string fileName)
        {
            // GetExtension keeps the dot and the comparison is case-sensitive. "fw.s19" passes,
            // "fw.HEX" fails, and a name without an extension gives "" and fails.
            if ((Path.GetExtension(fileName) != ".txt")
                && (Path.GetExtension(fileName) != ".hex")
                && (Path.GetExtension(fileName) != ".s19"))
            {
                System.Windows.Forms.MessageBox.Show("Error: Selected file is of wrong filetype. Is it Golden Unit fw..?",
                                                     "Error",
                                                     MessageBoxButtons.OK,
                                                     MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        #region DESIGNER
        /// <summary>
        /// Layout: file picker group at y=54, versions group at y=165 (disabled until there is
        /// data) and help text at y=236.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MainRichTextbox = new System.Windows.Forms.RichTextBox();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.NewFwVerGroupbox = new System.Windows.Forms.GroupBox();
            this.NewFwBleVerValTextbox = new System.Windows.Forms.TextBox();
            this.NewFwAppVerValTextbox = new System.Windows.Forms.TextBox();
            this.NewFwBleVerLabel = new System.Windows.Forms.Label();
            this.NewFwAppVerLabel = new System.Windows.Forms.Label();
            this.NewFwFilePathButton = new System.Windows.Forms.Button();
            this.NewFwFilePathTextbox = new System.Windows.Forms.TextBox();
            this.NewFwLoadButton = new System.Windows.Forms.Button();
            this.SelectNewFwGroupbox = new System.Windows.Forms.GroupBox();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.NewFwVerGroupbox.SuspendLayout();
            this.SelectNewFwGroupbox.SuspendLayout();
            this.SuspendLayout();

            // MainRichTextbox
            this.MainRichTextbox.BackColor = System.Drawing.SystemColors.Window;
            this.MainRichTextbox.Location = new System.Drawing.Point(47, 236);
            this.MainRichTextbox.Name = "MainRichTextbox";
            this.MainRichTextbox.ReadOnly = true;
            this.MainRichTextbox.Size = new System.Drawing.Size(400, 110);
            this.MainRichTextbox.TabIndex = 1021;
            this.MainRichTextbox.Text = "";

            // HeaderLabel
            this.HeaderLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HeaderLabel.Location = new System.Drawing.Point(10, 10);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(480, 20);
            this.HeaderLabel.TabIndex = 1020;
            this.HeaderLabel.Text = "Software Setup";
            this.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // NewFwVerGroupbox
            this.NewFwVerGroupbox.Controls.Add(this.NewFwBleVerValTextbox);
            this.NewFwVerGroupbox.Controls.Add(this.NewFwAppVerValTextbox);
            this.NewFwVerGroupbox.Controls.Add(this.NewFwBleVerLabel);
            this.NewFwVerGroupbox.Controls.Add(this.NewFwAppVerLabel);
            this.NewFwVerGroupbox.Enabled = false;
            this.NewFwVerGroupbox.Location = new System.Drawing.Point(47, 165);
            this.NewFwVerGroupbox.Name = "NewFwVerGroupbox";
            this.NewFwVerGroupbox.Size = new System.Drawing.Size(400, 65);
            this.NewFwVerGroupbox.TabIndex = 1023;
            this.NewFwVerGroupbox.TabStop = false;
            this.NewFwVerGroupbox.Text = "New Firmware's PDLL Version";

            // NewFwBleVerValTextbox
            this.NewFwBleVerValTextbox.Location = new System.Drawing.Point(140, 37);
            this.NewFwBleVerValTextbox.Name = "NewFwBleVerValTextbox";
            this.NewFwBleVerValTextbox.ReadOnly = true;
            this.NewFwBleVerValTextbox.Size = new System.Drawing.Size(254, 20);
            this.NewFwBleVerValTextbox.TabIndex = 1027;

            // NewFwAppVerValTextbox
            this.NewFwAppVerValTextbox.Location = new System.Drawing.Point(140, 17);
            this.NewFwAppVerValTextbox.Name = "NewFwAppVerValTextbox";
            this.NewFwAppVerValTextbox.ReadOnly = true;
            this.NewFwAppVerValTextbox.Size = new System.Drawing.Size(254, 20);
            this.NewFwAppVerValTextbox.TabIndex = 1026;

            // NewFwBleVerLabel
            this.NewFwBleVerLabel.AutoSize = true;
            this.NewFwBleVerLabel.Location = new System.Drawing.Point(15, 40);
            this.NewFwBleVerLabel.Name = "NewFwBleVerLabel";
            this.NewFwBleVerLabel.Size = new System.Drawing.Size(68, 13);
            this.NewFwBleVerLabel.TabIndex = 12;
            this.NewFwBleVerLabel.Text = "BLE Version:";

            // NewFwAppVerLabel
            this.NewFwAppVerLabel.AutoSize = true;
            this.NewFwAppVerLabel.Location = new System.Drawing.Point(15, 20);
            this.NewFwAppVerLabel.Name = "NewFwAppVerLabel";
            this.NewFwAppVerLabel.Size = new System.Drawing.Size(67, 13);
            this.NewFwAppVerLabel.TabIndex = 11;
            this.NewFwAppVerLabel.Text = "App Version:";

            // NewFwFilePathButton
            this.NewFwFilePathButton.Location = new System.Drawing.Point(319, 45);
            this.NewFwFilePathButton.Name = "NewFwFilePathButton";
            this.NewFwFilePathButton.Size = new System.Drawing.Size(75, 23);
            this.NewFwFilePathButton.TabIndex = 1025;
            this.NewFwFilePathButton.Text = "Browse";
            this.NewFwFilePathButton.UseVisualStyleBackColor = true;
            this.NewFwFilePathButton.Click += new System.EventHandler(this.NewFwFilePathButton_Click);

            // NewFwFilePathTextbox
            this.NewFwFilePathTextbox.Location = new System.Drawing.Point(18, 19);
            this.NewFwFilePathTextbox.Name = "NewFwFilePathTextbox";
            this.NewFwFilePathTextbox.ReadOnly = true;
            this.NewFwFilePathTextbox.Size = new System.Drawing.Size(376, 20);
            this.NewFwFilePathTextbox.TabIndex = 16;

            // NewFwLoadButton
            this.NewFwLoadButton.Enabled = false;
            this.NewFwLoadButton.Location = new System.Drawing.Point(319, 74);
            this.NewFwLoadButton.Name = "NewFwLoadButton";
            this.NewFwLoadButton.Size = new System.Drawing.Size(75, 23);
            this.NewFwLoadButton.TabIndex = 1025;
            this.NewFwLoadButton.Text = "Test";
            this.NewFwLoadButton.UseVisualStyleBackColor = true;
            this.NewFwLoadButton.Click += new System.EventHandler(this.NewFwLoadButton_Click);

            // SelectNewFwGroupbox
            this.SelectNewFwGroupbox.Controls.Add(this.NewFwLoadButton);
            this.SelectNewFwGroupbox.Controls.Add(this.NewFwFilePathButton);
            this.SelectNewFwGroupbox.Controls.Add(this.NewFwFilePathTextbox);
            this.SelectNewFwGroupbox.Location = new System.Drawing.Point(47, 54);
            this.SelectNewFwGroupbox.Name = "SelectNewFwGroupbox";
            this.SelectNewFwGroupbox.Size = new System.Drawing.Size(400, 105);
            this.SelectNewFwGroupbox.TabIndex = 1026;
            this.SelectNewFwGroupbox.TabStop = false;
            this.SelectNewFwGroupbox.Text = "Select New Golden Unit Firmware";

            // Tooltip
            this.Tooltip.IsBalloon = true;
            this.Tooltip.ShowAlways = true;

            // StateNewSWVerUserControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SelectNewFwGroupbox);
            this.Controls.Add(this.NewFwVerGroupbox);
            this.Controls.Add(this.MainRichTextbox);
            this.Controls.Add(this.HeaderLabel);
            this.Name = "StateNewSWVerUserControl";
            this.Padding = new System.Windows.Forms.Padding(10, 10, 10, 80);
            this.Size = new System.Drawing.Size(500, 460);
            this.NewFwVerGroupbox.ResumeLayout(false);
            this.NewFwVerGroupbox.PerformLayout();
            this.SelectNewFwGroupbox.ResumeLayout(false);
            this.SelectNewFwGroupbox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
