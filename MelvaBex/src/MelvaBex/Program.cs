/*
 * Defines the shared data for a page-by-page hardware firmware upgrade wizard, a small
 * device-handle wrapper, and three wizard pages. Each page receives the same config, callback
 * table and resources objects, and its constructor sets the shared Previous/Next buttons. The
 * hardware version page writes the chosen revision into the shared resources, and the power supply
 * page reads it once, when it is constructed, to choose its instruction text and picture. So the
 * version page must update the resources before the supply page is created. FTDI_OPS holds a raw
 * device handle and closes it when disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelvaBex
{
/// <summary>
/// Results of the wizard's operations. Success is 0: the DLL wrappers start from SYS_RET_OK and
/// callers test the result for != SYS_RET_OK.
/// </summary>
public enum _sys_ret_code
    {
    SYS_RET_OK = 0,
    /// <summary>
    /// This shares the value 0 with SYS_RET_OK, so the two names compare equal and a stored 0
    /// cannot show which one was meant.
    /// </summary>
    SYS_CONFIG_SUCCESS = 0,
    SYS_RET_ERROR = 1,
    SYS_CONFIG_ERROR = 2,
    SYS_CONFIG_NOT_RUN = 3,
    /// <summary>
    /// SUCCESS is 4, so a check written as != SYS_RET_OK treats it as not OK; the two success names
    /// cannot be swapped for each other.
    /// </summary>
    SUCCESS = 4,
    FAIL = 5,
    NONE = 6
    }

/// <summary>
/// PLT hardware revisions, in the order of the hardware version page's items "A" to "D".
/// </summary>
public enum _plt_hw_ver
    {
    /// <summary>
    /// These values are also used directly as combo box indices, so they must stay 0 to 3 and
    /// contiguous.
    /// </summary>
    HW_VER_A = 0,
    HW_VER_B = 1,
    HW_VER_C = 2,
    HW_VER_D = 3
    }

public delegate void VoidCallback();
/// <summary>
/// Delegates that take sbyte pointers must be created and invoked from unsafe code.
/// </summary>
public unsafe delegate void _string_to_char_Callback(string str_t, sbyte* char_t);
public unsafe delegate string _char_to_string_Callback(sbyte* char_t);
public delegate void _print_sys_error_Callback(string msg, _sys_ret_code ret_code);
public delegate _sys_ret_code _CheckCOMAvail_Callback(int com_port);
public delegate string StringCallback();

/// <summary>
/// This holds fields only and has no behaviour; pages keep the reference they are given, so their
/// writes are seen by whoever built them.
/// </summary>
public class _fw_upgrade_config
    {
    public int GUCOM;
    public string VerFWProg;
    public string VerPLTDLL;
    public string VerPDLL;
    public string VerUDLL;
    public string VerFlashProg;
    public string VerOldAppFW;
    public string VerOldBleFW;
    public string VerCheckNewAppFW;
    public string VerCheckNewBleFW;
    public string VerLoadNewAppFW;
    public string VerLoadNewBleFW;
    public string NewFwPath;
    public _sys_ret_code FwBurn;
    }

/// <summary>
/// One instance is shared by all pages, so a change made by one page is seen by every page built
/// after it.
/// </summary>
public class _fw_upgrade_resources
    {
    public bool _AutoRst;
    /// <summary>
    /// This is typed as Enum and holds a boxed _plt_hw_ver. It carries the revision chosen on the
    /// hardware version page to the later pages.
    /// </summary>
    public Enum _HwVer;
    public Image _PLTVerC;
    public Image _PLTVerD;
    public Image _PLTBoard;
    public Image _PLTGUReset;
    public Image _PLTVersion;
    public Image _success;
    public Image _warning;
    public Button _Previous;
    public Button _Next;
    public ToolStripStatusLabel _HWVerStripLabel;
    public ToolStripStatusLabel _HWVerValStripLabel;
    public ToolStripStatusLabel _GUCOMStripLabel;
    public ToolStripStatusLabel _GUCOMValStripLabel;
    public ToolStripStatusLabel _StatusValStripLabel;
    public ToolStripProgressBar _StatusValStripProgressBar;
    }

/// <summary>
/// This is a table of delegates supplied by the host. A field that is never assigned stays null,
/// and invoking it throws NullReferenceException.
/// </summary>
public class _methods
    {
    public VoidCallback _EnableMouseClicks;
    public VoidCallback _DisableMouseClicks;
    public _string_to_char_Callback _string_to_char;
    public _char_to_string_Callback _char_to_string;
    public _print_sys_error_Callback _print_sys_error;
    public _CheckCOMAvail_Callback _CheckCOMAvail;
    public StringCallback getFwUpGUIVersion;
    public StringCallback getPlttesterDLLVersion;
    public StringCallback getPDLLVersion;
    public StringCallback getUDLLVersion;
    public StringCallback getFlashProgVersion;
    public StringCallback getCurrAppVersion;
    public StringCallback getCurrBleVersion;
    }
}

namespace ftdi_ops
{
	using System;
	using System.Collections.Generic;
	using MelvaBex;

	public class FTDI_OPS : IDisposable
    {
	/// <summary>
	/// This field is static, so every FTDI_OPS instance shares the same last result.
	/// </summary>
	public static _sys_ret_code FTDI_res;
	/// <summary>
	/// This is null after construction, because the constructor does not set it.
	/// </summary>
	public unsafe void* ftHandle_p;

	public FTDI_OPS()
	    {
            }

        /// <summary>
        /// Because the handle is zeroed, a second Dispose passes a null handle to Module1.FT_Close.
        /// </summary>
        unsafe private void CloseDevice()
	    {
	    // The handle is zeroed after closing, so ftHandle_p no longer refers to the closed device.
	    Module1.FT_Close(ftHandle_p);
            ftHandle_p = (void*)0;
	    }

        protected virtual void Dispose(bool disposing)
	    {
	    // The device is closed only on the explicit Dispose path.
	    if (disposing)
		{
		CloseDevice();
		}
	    }

        public void Dispose()
	    {
            this.Dispose(true);
            // This skips finalization for an object whose handle has already been closed.
            GC.SuppressFinalize(this);
	    }
	}
}


namespace LandaVex
{
	using ftdi_ops;
	using MelvaBex;

    /// <summary>
    /// This is the first wizard page: it shows the board picture and introductory text, and
    /// disables Previous.
    /// </summary>
    public class StateInitUserControl : UserControl
        {
        #region Variables

		public _fw_upgrade_config cf;
		public _methods mds_t;
		public _fw_upgrade_resources resx;

        private Panel SpacerPanel;
        private PictureBox PLTBoardPictureBox;
        private GroupBox StateInitGroupbox;
        private Label MainLabel;
        private Label SecondLabel;
        private ToolTip Tooltip;
        private IContainer components;

        #endregion

        #region Constructor

        /// <summary>
        /// resx and its _Previous and _Next buttons must be non-null, or this constructor throws
        /// NullReferenceException.
        /// </summary>
        public StateInitUserControl(_fw_upgrade_config conf, _methods methods_t, _fw_upgrade_resources resx_t)
            {
            this.cf = conf;
            this.mds_t = methods_t;
            this.resx = resx_t;

            // The designer fields exist only after this call, so the image assignments must come
            // after it.
            this.InitializeComponent();

            AutoScroll = true;
            Dock = DockStyle.Fill;
            Location = new Point(0, 0);
            // This overwrites the name InitializeComponent set, so at run time the control is
            // called "StateInitUserControl_t".
            Name = "StateInitUserControl_t";
            TabIndex = 0;
            PLTBoardPictureBox.Image = resx._PLTBoard;

            // The first page has nothing to go back to.
            this.resx._Previous.Enabled = false;
            this.resx._Next.Enabled = true;
            }

        #endregion

        #region Designer

        /// <summary>
        /// components owns the ToolTip, so disposing it releases the tooltip along with the page.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// Docking is laid out in reverse order of addition. The top label takes the top, the
        /// bottom label and spacer stack at the bottom, and the picture, added first, fills what is
        /// left.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new Container();
            this.StateInitGroupbox = new GroupBox();
            this.PLTBoardPictureBox = new PictureBox();
            this.SpacerPanel = new Panel();
            this.SecondLabel = new Label();
            this.MainLabel = new Label();
            this.Tooltip = new ToolTip(this.components);
            this.StateInitGroupbox.SuspendLayout();
            ((ISupportInitialize)(this.PLTBoardPictureBox)).BeginInit();
            this.SuspendLayout();
            // StateInitGroupbox
            this.StateInitGroupbox.Controls.Add(this.PLTBoardPictureBox);
            this.StateInitGroupbox.Controls.Add(this.SpacerPanel);
            this.StateInitGroupbox.Controls.Add(this.SecondLabel);
            this.StateInitGroupbox.Controls.Add(this.MainLabel);
            this.StateInitGroupbox.Dock = DockStyle.Fill;
            this.StateInitGroupbox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.StateInitGroupbox.Location = new Point(10, 10);
            this.StateInitGroupbox.Name = "StateInitGroupbox";
            this.StateInitGroupbox.Padding = new Padding(3, 5, 3, 3);
            this.StateInitGroupbox.Size = new Size(480, 370);
            this.StateInitGroupbox.TabIndex = 1;
            this.StateInitGroupbox.TabStop = false;
            this.StateInitGroupbox.Text = "Golden Unit Firmware Upgrade";
            // PLTBoardPictureBox
            this.PLTBoardPictureBox.BackgroundImageLayout = ImageLayout.Zoom;
            this.PLTBoardPictureBox.Dock = DockStyle.Fill;
            this.PLTBoardPictureBox.Location = new Point(3, 89);
            this.PLTBoardPictureBox.Margin = new Padding(3, 2, 3, 3);
            this.PLTBoardPictureBox.Name = "PLTBoardPictureBox";
            this.PLTBoardPictureBox.Size = new Size(474, 215);
            this.PLTBoardPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.PLTBoardPictureBox.TabIndex = 3;
            this.PLTBoardPictureBox.TabStop = false;
            // SpacerPanel
            this.SpacerPanel.Dock = DockStyle.Bottom;
            this.SpacerPanel.Location = new Point(3, 304);
            this.SpacerPanel.Name = "SpacerPanel";
            this.SpacerPanel.Size = new Size(474, 45);
            this.SpacerPanel.TabIndex = 1003;
            // SecondLabel
            this.SecondLabel.AutoSize = true;
            this.SecondLabel.Dock = DockStyle.Bottom;
            this.SecondLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.SecondLabel.Location = new Point(3, 349);
            this.SecondLabel.Name = "SecondLabel";
            this.SecondLabel.Padding = new Padding(0, 5, 0, 0);
            this.SecondLabel.Size = new Size(115, 18);
            this.SecondLabel.TabIndex = 2;
            this.SecondLabel.Text = "Press next to continue.";
            // MainLabel
            this.MainLabel.Dock = DockStyle.Top;
            this.MainLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.MainLabel.Location = new Point(3, 24);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new Size(474, 65);
            this.MainLabel.TabIndex = 1;
            this.MainLabel.Text = "This wizard will update the Golden Unit firmware on the PLT hardware board.\nPlease step through this wizard by reading instructions carefully.";
            // Tooltip
            this.Tooltip.IsBalloon = true;
            this.Tooltip.ShowAlways = true;
            // StateInitUserControl
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.StateInitGroupbox);
            this.Name = "StateInitUserControl";
            this.Padding = new Padding(10, 10, 10, 80);
            this.Size = new Size(500, 460);
            this.StateInitGroupbox.ResumeLayout(false);
            this.StateInitGroupbox.PerformLayout();
            ((ISupportInitialize)(this.PLTBoardPictureBox)).EndInit();
            this.ResumeLayout(false);
            }

        #endregion
        }

    /// <summary>
    /// This page lets the user pick the PLT hardware revision and stores it in the shared
    /// resources.
    /// </summary>
    public class StateHwVerUserControl : UserControl
        {
        #region Variables

		public _fw_upgrade_config cf;
		public _methods mds_t;
		public _fw_upgrade_resources resx;

        private GroupBox StateHWVerGroupbox;
        private Label MainLabel;
        private Label SecondLabel;
        private Panel HWVerSetPanel;
        internal Label HWVerSetLabel;
        internal ComboBox HWVerSetCombobox;
        private PictureBox PLTSupplyPictureBox;
        private ToolTip Tooltip;
        private IContainer components;

        #endregion

        #region Constructor

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null _HwVer, so an unset revision selects "A". For
        /// example, a stored HW_VER_C converts to 2 and selects "C".
        /// </summary>
        public StateHwVerUserControl(_fw_upgrade_config conf, _methods methods_t, _fw_upgrade_resources resx_t)
            {
            this.cf = conf;
            this.mds_t = methods_t;
            this.resx = resx_t;

            this.InitializeComponent();

            AutoScroll = true;
            Dock = DockStyle.Fill;
            Location = new Point(0, 0);
            Name = "StateHwVerUserControl_t";
            TabIndex = 0;
            PLTSupplyPictureBox.Image = resx._PLTVersion;

            // Setting SelectedIndex raises SelectedIndexChanged, which is already wired by
            // InitializeComponent, so the value is written straight back into resx._HwVer. Only 0
            // to 3 are valid here (items "A" to "D"); any other value throws
            // ArgumentOutOfRangeException.
            HWVerSetCombobox.SelectedIndex = Convert.ToInt32(resx._HwVer);

            // Each page sets the shared navigation buttons when it is constructed, so their state
            // follows whichever page was built last.
            this.resx._Previous.Enabled = true;
            this.resx._Next.Enabled = true;
            }

        #endregion

        #region Events
        /// <summary>
        /// This also runs during construction, when the constructor sets SelectedIndex.
        /// </summary>
        public void HWVerSetCombobox_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            // This assumes the item order "A" to "D" matches the numeric values of _plt_hw_ver.
            // Reordering the items silently changes the stored revision.
            resx._HwVer = (_plt_hw_ver)HWVerSetCombobox.SelectedIndex;
            }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// The combo box uses DropDownList, so only the four listed items can be chosen and
        /// SelectedIndex stays within 0 to 3 once set.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new Container();
            this.StateHWVerGroupbox = new GroupBox();
            this.PLTSupplyPictureBox = new PictureBox();
            this.HWVerSetPanel = new Panel();
            this.HWVerSetLabel = new Label();
            this.HWVerSetCombobox = new ComboBox();
            this.MainLabel = new Label();
            this.SecondLabel = new Label();
            this.Tooltip = new ToolTip(this.components);
            this.StateHWVerGroupbox.SuspendLayout();
            ((ISupportInitialize)(this.PLTSupplyPictureBox)).BeginInit();
            this.HWVerSetPanel.SuspendLayout();
            this.SuspendLayout();
            // StateHWVerGroupbox
            this.StateHWVerGroupbox.Controls.Add(this.PLTSupplyPictureBox);
            this.StateHWVerGroupbox.Controls.Add(this.HWVerSetPanel);
            this.StateHWVerGroupbox.Controls.Add(this.MainLabel);
            this.StateHWVerGroupbox.Controls.Add(this.SecondLabel);
            this.StateHWVerGroupbox.Dock = DockStyle.Fill;
            this.StateHWVerGroupbox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.StateHWVerGroupbox.Location = new Point(10, 10);
            this.StateHWVerGroupbox.Name = "StateHWVerGroupbox";
            this.StateHWVerGroupbox.Padding = new Padding(3, 5, 3, 3);
            this.StateHWVerGroupbox.Size = new Size(480, 370);
            this.StateHWVerGroupbox.TabIndex = 1;
            this.StateHWVerGroupbox.TabStop = false;
            this.StateHWVerGroupbox.Text = "Hardware Version";
            // PLTSupplyPictureBox
            this.PLTSupplyPictureBox.BackgroundImageLayout = ImageLayout.Zoom;
            this.PLTSupplyPictureBox.Dock = DockStyle.Fill;
            this.PLTSupplyPictureBox.Location = new Point(3, 89);
            this.PLTSupplyPictureBox.Margin = new Padding(3, 2, 3, 3);
            this.PLTSupplyPictureBox.Name = "PLTSupplyPictureBox";
            this.PLTSupplyPictureBox.Size = new Size(474, 215);
            this.PLTSupplyPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            this.PLTSupplyPictureBox.TabIndex = 1026;
            this.PLTSupplyPictureBox.TabStop = false;
            // HWVerSetPanel
            this.HWVerSetPanel.Controls.Add(this.HWVerSetLabel);
            this.HWVerSetPanel.Controls.Add(this.HWVerSetCombobox);
            this.HWVerSetPanel.Dock = DockStyle.Bottom;
            this.HWVerSetPanel.Location = new Point(3, 304);
            this.HWVerSetPanel.Name = "HWVerSetPanel";
            this.HWVerSetPanel.Size = new Size(474, 45);
            this.HWVerSetPanel.TabIndex = 1;
            this.HWVerSetPanel.TabStop = true;
            // HWVerSetLabel
            this.HWVerSetLabel.AutoSize = true;
            this.HWVerSetLabel.BackColor = Color.Transparent;
            this.HWVerSetLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.HWVerSetLabel.ForeColor = SystemColors.ControlText;
            this.HWVerSetLabel.Location = new Point(10, 15);
            this.HWVerSetLabel.Name = "HWVerSetLabel";
            this.HWVerSetLabel.Size = new Size(91, 13);
            this.HWVerSetLabel.TabIndex = 1003;
            this.HWVerSetLabel.Text = "Hardware Version";
            this.Tooltip.SetToolTip(this.HWVerSetLabel, "Select the version of the PLT Hardware you have.");
            // HWVerSetCombobox
            this.HWVerSetCombobox.BackColor = SystemColors.Control;
            this.HWVerSetCombobox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.HWVerSetCombobox.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.HWVerSetCombobox.ForeColor = SystemColors.ControlText;
            this.HWVerSetCombobox.FormattingEnabled = true;
            this.HWVerSetCombobox.Items.AddRange(new object[] {
                "A",
                "B",
                "C",
                "D"});
            this.HWVerSetCombobox.Location = new Point(104, 12);
            this.HWVerSetCombobox.Margin = new Padding(0, 0, 10, 0);
            this.HWVerSetCombobox.Name = "HWVerSetCombobox";
            this.HWVerSetCombobox.Size = new Size(70, 21);
            this.HWVerSetCombobox.TabIndex = 1;
            this.Tooltip.SetToolTip(this.HWVerSetCombobox, "Select the version of the PLT Hardware you have.");
            this.HWVerSetCombobox.SelectedIndexChanged += new System.EventHandler(this.HWVerSetCombobox_SelectedIndexChanged);
            // MainLabel
            this.MainLabel.Dock = DockStyle.Top;
            this.MainLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.MainLabel.Location = new Point(3, 24);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new Size(474, 65);
            this.MainLabel.TabIndex = 1025;
            this.MainLabel.Text = "Select the version of the PLT hardware you have.\nThe location of the version number is shown in the picture below.\n";
            // SecondLabel
            this.SecondLabel.AutoSize = true;
            this.SecondLabel.Dock = DockStyle.Bottom;
            this.SecondLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.SecondLabel.Location = new Point(3, 349);
            this.SecondLabel.Name = "SecondLabel";
            this.SecondLabel.Padding = new Padding(0, 5, 0, 0);
            this.SecondLabel.Size = new Size(115, 18);
            this.SecondLabel.TabIndex = 1024;
            this.SecondLabel.Text = "Press next to continue.";
            // Tooltip
            this.Tooltip.IsBalloon = true;
            this.Tooltip.ShowAlways = true;
            // StateHwVerUserControl
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.StateHWVerGroupbox);
            this.Name = "StateHwVerUserControl";
            this.Padding = new Padding(10, 10, 10, 80);
            this.Size = new Size(500, 460);
            this.StateHWVerGroupbox.ResumeLayout(false);
            this.StateHWVerGroupbox.PerformLayout();
            ((ISupportInitialize)(this.PLTSupplyPictureBox)).EndInit();
            this.HWVerSetPanel.ResumeLayout(false);
            this.HWVerSetPanel.PerformLayout();
            this.ResumeLayout(false);
            }

        #endregion

        }

    /// <summary>
    /// This page lists the power and jumper checks and shows the supply picture that matches the
    /// stored revision.
    /// </summary>
    public class StateHwPrepUserControl : UserControl
        {
        #region Variables

		public _fw_upgrade_config cf;
		public _methods mds_t;
		public _fw_upgrade_resources resx;

        private Panel SpacerPanel;
        private PictureBox PLTSupplyPicturebox;
        private GroupBox StateHwPrepGroupbox;
        private Label MainLabel;
        private Label SecondLabel;
        private ToolTip Tooltip;
        private IContainer components;

        #endregion

        #region Constructor

        /// <summary>
        /// _HwVer is read only here, so a revision changed after this page is built does not update
        /// it. For example, HW_VER_D appends item 4 and shows _PLTVerD, while HW_VER_B leaves three
        /// items and shows _PLTVerC.
        /// </summary>
        public StateHwPrepUserControl(_fw_upgrade_config conf, _methods methods_t, _fw_upgrade_resources resx_t)
            {
            this.cf = conf;
            this.mds_t = methods_t;
            this.resx = resx_t;

            this.InitializeComponent();

            AutoScroll = true;
            Dock = DockStyle.Fill;
            Location = new Point(0, 0);
            Name = "StateHwPrepUserControl_t";
            TabIndex = 0;

	    // This unboxes resx._HwVer, so it throws if the field is null or holds a different enum
	    // type. The designer text ends with a newline, so item 4 starts on its own line.
	    if((_plt_hw_ver)resx._HwVer == _plt_hw_ver.HW_VER_D)
		{
            	MainLabel.Text = MainLabel.Text + "4. Jumper J47 is placed.";
	        }

            // Every revision other than D, including A and B, gets the version C picture.
            PLTSupplyPicturebox.Image = (_plt_hw_ver)(resx._HwVer) == _plt_hw_ver.HW_VER_D ? resx._PLTVerD : resx._PLTVerC;

            resx._Previous.Enabled = true;
            resx._Next.Enabled = true;
            }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }

        /// <summary>
        /// As on the other pages, the Fill picture is added first so that the docked labels and
        /// spacer claim their edges before it takes the remaining space.
        /// </summary>
        private void InitializeComponent()
            {
            this.components = new Container();
            this.StateHwPrepGroupbox = new GroupBox();
            this.PLTSupplyPicturebox = new PictureBox();
            this.SpacerPanel = new Panel();
            this.MainLabel = new Label();
            this.SecondLabel = new Label();
            this.Tooltip = new ToolTip(this.components);
            this.StateHwPrepGroupbox.SuspendLayout();
            ((ISupportInitialize)(this.PLTSupplyPicturebox)).BeginInit();
            this.SuspendLayout();
            // StateHwPrepGroupbox
            this.StateHwPrepGroupbox.Controls.Add(this.PLTSupplyPicturebox);
            this.StateHwPrepGroupbox.Controls.Add(this.SpacerPanel);
            this.StateHwPrepGroupbox.Controls.Add(this.MainLabel);
            this.StateHwPrepGroupbox.Controls.Add(this.SecondLabel);
            this.StateHwPrepGroupbox.Dock = DockStyle.Fill;
            this.StateHwPrepGroupbox.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            this.StateHwPrepGroupbox.Location = new Point(10, 10);
            this.StateHwPrepGroupbox.Name = "StateHwPrepGroupbox";
            this.StateHwPrepGroupbox.Padding = new Padding(3, 5, 3, 3);
            this.StateHwPrepGroupbox.Size = new Size(480, 370);
            this.StateHwPrepGroupbox.TabIndex = 1;
            this.StateHwPrepGroupbox.TabStop = false;
            this.StateHwPrepGroupbox.Text = "Power Supply";
            // PLTSupplyPicturebox
            this.PLTSupplyPicturebox.Dock = DockStyle.Fill;
            this.PLTSupplyPicturebox.Location = new Point(3, 89);
            this.PLTSupplyPicturebox.Name = "PLTSupplyPicturebox";
            this.PLTSupplyPicturebox.Size = new Size(474, 215);
            this.PLTSupplyPicturebox.SizeMode = PictureBoxSizeMode.Zoom;
            this.PLTSupplyPicturebox.TabIndex = 1031;
            this.PLTSupplyPicturebox.TabStop = false;
            // SpacerPanel
            this.SpacerPanel.Dock = DockStyle.Bottom;
            this.SpacerPanel.Location = new Point(3, 304);
            this.SpacerPanel.Name = "SpacerPanel";
            this.SpacerPanel.Size = new Size(474, 45);
            this.SpacerPanel.TabIndex = 1030;
            // MainLabel
            this.MainLabel.Dock = DockStyle.Top;
            this.MainLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.MainLabel.Location = new Point(3, 24);
            this.MainLabel.Name = "MainLabel";
            this.MainLabel.Size = new Size(474, 65);
            this.MainLabel.TabIndex = 1027;
            this.MainLabel.Text = "Make sure of the following:\n1. PLT is powered (5V, VDDIO = 3.3V, VBAT).\n2. GU USB cable is connected.\n3. Jumper J37 is NOT placed.\n";
            // SecondLabel
            this.SecondLabel.AutoSize = true;
            this.SecondLabel.Dock = DockStyle.Bottom;
            this.SecondLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.SecondLabel.Location = new Point(3, 349);
            this.SecondLabel.Name = "SecondLabel";
            this.SecondLabel.Padding = new Padding(0, 5, 0, 0);
            this.SecondLabel.Size = new Size(115, 18);
            this.SecondLabel.TabIndex = 1026;
            this.SecondLabel.Text = "Press next to continue.";
            // Tooltip
            this.Tooltip.IsBalloon = true;
            this.Tooltip.ShowAlways = true;
            // StateHwPrepUserControl
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.StateHwPrepGroupbox);
            this.Name = "StateHwPrepUserControl";
            this.Padding = new Padding(10, 10, 10, 80);
            this.Size = new Size(500, 460);
            this.StateHwPrepGroupbox.ResumeLayout(false);
            this.StateHwPrepGroupbox.PerformLayout();
            ((ISupportInitialize)(this.PLTSupplyPicturebox)).EndInit();
            this.ResumeLayout(false);
            }

        #endregion
        }

}
