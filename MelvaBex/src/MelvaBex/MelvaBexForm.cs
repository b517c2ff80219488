/*
 * A Windows Forms wizard that walks an operator through numbered pages, one UserControl per state,
 * to prepare and burn firmware. The constructor builds three shared objects (conf, _resx,
 * methods_t), fills them, and shows the first page. Each page receives the same three objects, so
 * values one page stores are seen by later pages. Next and Back move current_state, and ShowState
 * swaps in a fresh page. The static callbacks in methods_t reach this form through mf, read
 * versions through PLT_DLL, P_DLL and Module1, and block or restore left clicks around long work.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LandaVex;
using plt_dll_ops;
using p_dll_ops;
using System.Resources;
using System.Reflection;
namespace MelvaBex
{
	public partial class MelvaBexForm : Form
	{
		public enum _fw_upgrade_opts
		{
			OPT_PANEL,
			OPTS_MAX_VAL
		}

		/// <summary>
		/// Member order sets the numeric values: STATE_MAX_VAL is 6, and the two states after it
		/// are 7 and 8. Reordering changes every value after the move.
		/// </summary>
		public enum _fw_upgrade_state
		{
			STATE_INIT,
			STATE_PLT_HW_VER,
			STATE_PLT_HW_PREP,
			STATE_GU_RESET_SETUP,
			STATE_CONN_SETUP,
			STATE_BURN_TO_SPI,
			/// <summary>
			/// STATE_MAX_VAL ends the walk. Next on STATE_BURN_TO_SPI (5) finds 5 + 1 ==
			/// STATE_MAX_VAL and closes the form instead of advancing.
			/// </summary>
			STATE_MAX_VAL,
			/// <summary>
			/// Next and Back never reach the states after STATE_MAX_VAL, and ShowState builds no
			/// page for them.
			/// </summary>
			STATE_CHECK_NEW_SW,
			STATE_CURR_SW_VER
		}

		/// <summary>
		/// DisableMouseClicks installs this filter for the whole application while work runs, and
		/// EnableMouseClicks removes it.
		/// </summary>
		private class MouseClickMessageFilter : IMessageFilter
		{
			[return: MarshalAs(UnmanagedType.U1)]
			public virtual bool PreFilterMessage(ref Message m)
			{
				// 513, 514 and 515 are the Win32 left-button down, up and double-click messages.
				// Returning false lets every other message through, so the keyboard and the other
				// mouse buttons still work.
				if (m.Msg != 513 && m.Msg != 514 && m.Msg != 515)
				{
					return false;
				}
				// Each dropped message code is appended to the debug string, tab separated.
				// Returning true discards the click.
				MelvaBexForm.DBG_tmp_str = MelvaBexForm.DBG_tmp_str + m.Msg + "\t";
				return true;
			}
		}

		/// <summary>
		/// This is the page now on screen. ShowState disposes it when it builds the next page, and
		/// the click-blocking methods toggle its Enabled.
		/// </summary>
		public UserControl prev_UC;
		/// <summary>
		/// prev_state holds the state before the latest Next or Back.
		/// </summary>
		public _fw_upgrade_state current_state;
		public _fw_upgrade_state prev_state;
		public object[,] gfx_lut;
		public bool load_failed;
		/// <summary>
		/// The constructor sets this before anything else, and the static callbacks reach Filter,
		/// LowerMainPanel, prev_UC and conf.GUCOM through it.
		/// </summary>
		public static MelvaBexForm mf;
		public readonly _fw_upgrade_resources _resx;
		public readonly _fw_upgrade_config conf;
		public readonly _methods methods_t;
		public StatusStrip statusStrip;
		public ToolStripStatusLabel HWVerStripLabel;
		public ToolStripStatusLabel HWVerValStripLabel;
		public ToolStripStatusLabel GUCOMStripLabel;
		public ToolStripStatusLabel GUCOMValStripLabel;
		public ToolStripStatusLabel StatusValStripLabel;
		public ToolStripProgressBar StatusValStripProgressBar;
		public StateInitUserControl StateInitUserControl_t;
		public StateHwVerUserControl StateHwVerUserControl_t;
		public StateHwPrepUserControl StateHwPrepUserControl_t;
		public StateGUResetUserControl StateGUResetUserControl_t;
		public StateConnSetupUserControl StateConnSetupUserControl_t;
		public StateCurrSWVerUserControl StateCurrSWVerUserControl_t;
		public StateNewSWVerUserControl StateNewSWVerUserControl_t;
		public StateBurnSPIUserControl StateBurnSPIUserControl_t;

		private Panel LowerMainPanel;
		private Button PreviousButton;
		private Button NextButton;
		private Button CancelButton;
		private ToolTip ToolTip;
		/// <summary>
		/// This is non-null exactly while left clicks are being dropped.
		/// </summary>
		private MouseClickMessageFilter Filter;
		private IContainer components;
		/// <summary>
		/// This holds a text log of dropped click codes. DisableMouseClicks resets it to a header,
		/// and EnableMouseClicks clears it to null.
		/// </summary>
		private static string DBG_tmp_str;

		public MelvaBexForm()
		{
			this.conf = new _fw_upgrade_config();
			this._resx = new _fw_upgrade_resources();
			this.methods_t = new _methods();
			// mf is set first so that callbacks used by the first page can find this form.
			MelvaBexForm.mf = this;
			// This must come before LoadResources, which copies the buttons and strip items into
			// _resx, and before ShowState, which sets NextButton.Text.
			this.InitializeComponent();
			this.InitConfigParams();
			this.AllocAndFillGfxObjs();
			this.LoadResources();
			this.AssignMethods();
			this.current_state = _fw_upgrade_state.STATE_INIT;
			this.prev_state = _fw_upgrade_state.STATE_INIT;
			// prev_UC is still null here, so the first page is added without removing anything.
			this.ShowState();
		}

		[STAThread]
		public static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MelvaBexForm());
		}

		/// <summary>
		/// Next and Back walk the states before STATE_MAX_VAL; Next on the last one (Finish) and
		/// Cancel close the wizard through AppClosing's question.
		/// </summary>
		private void ControlButton_Click(object sender, EventArgs e)
		{
			// All three buttons share this handler, and sender tells them apart. The final else
			// branch is the Back button.
			if (sender == this.CancelButton)
			{
				this.Close();
				return;
			}
			if (sender == this.NextButton)
			{
				if (this.current_state == _fw_upgrade_state.STATE_PLT_HW_VER)
				{
					// When leaving STATE_PLT_HW_VER, the strip shows the chosen hardware version.
					// The enum name loses its first seven characters, so HW_VER_D becomes "D".
					this.HWVerStripLabel.Enabled = true;
					this.HWVerValStripLabel.Enabled = true;
					this.HWVerValStripLabel.Text = ((_plt_hw_ver)this._resx._HwVer).ToString().Substring(7);
				}
				if (this.current_state + 1 == _fw_upgrade_state.STATE_MAX_VAL)
				{
					this.Close();
					return;
				}
				// The post-increment stores the old state in prev_state and then advances. From
				// STATE_INIT (0), prev_state becomes 0 and current_state becomes 1.
				this.prev_state = this.current_state++;
			}
			else if (this.current_state > _fw_upgrade_state.STATE_INIT)
			{
				this.prev_state = this.current_state--;
			}
			this.ShowState();
		}

		/// <summary>
		/// Builds the page of current_state anew and removes and disposes the page left.
		/// </summary>
		private void ShowState()
		{
			UserControl uc = null;
			// Each page starts with the label "Next". A page can relabel the button through
			// _resx._Next.
			this.NextButton.Text = "Next";
			switch (this.current_state)
			{
				case _fw_upgrade_state.STATE_INIT:
					// The typed field keeps the newest page of its kind and is not cleared when
					// that page is later disposed.
					uc = this.StateInitUserControl_t = new StateInitUserControl(this.conf, this.methods_t, this._resx);
					break;
				case _fw_upgrade_state.STATE_PLT_HW_VER:
					uc = this.StateHwVerUserControl_t = new StateHwVerUserControl(this.conf, this.methods_t, this._resx);
					break;
				case _fw_upgrade_state.STATE_PLT_HW_PREP:
					uc = this.StateHwPrepUserControl_t = new StateHwPrepUserControl(this.conf, this.methods_t, this._resx);
					break;
				case _fw_upgrade_state.STATE_GU_RESET_SETUP:
					uc = this.StateGUResetUserControl_t = new StateGUResetUserControl(this.conf, this.methods_t, this._resx);
					break;
				case _fw_upgrade_state.STATE_CONN_SETUP:
					uc = this.StateConnSetupUserControl_t = new StateConnSetupUserControl(this.conf, this.methods_t, this._resx);
					break;
				case _fw_upgrade_state.STATE_BURN_TO_SPI:
					uc = this.StateBurnSPIUserControl_t = new StateBurnSPIUserControl(this.conf, this.methods_t, this._resx);
					break;
			}
			// The old page is removed only after the new one has been constructed.
			if (this.prev_UC != null)
			{
				this.Controls.Remove(this.prev_UC);
				this.prev_UC.Dispose();
			}
			this.Controls.Add(uc);
			uc.BringToFront();
			// From here on, DisableMouseClicks and EnableMouseClicks act on this page.
			this.prev_UC = uc;
		}

		/// <summary>
		/// components is disposed inside try so that base.Dispose still runs if it throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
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

		/// <summary>
		/// This builds the fixed frame: a bottom panel whose three buttons share
		/// ControlButton_Click, and a status strip whose labels start disabled and whose status
		/// items start hidden until pages change them. Hooking FormClosing to AppClosing makes
		/// Cancel, Finish and the title bar all ask for confirmation.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.LowerMainPanel = new Panel();
			this.NextButton = new Button();
			this.PreviousButton = new Button();
			this.CancelButton = new Button();
			this.ToolTip = new ToolTip(this.components);
			this.statusStrip = new StatusStrip();
			this.HWVerStripLabel = new ToolStripStatusLabel();
			this.HWVerValStripLabel = new ToolStripStatusLabel();
			this.GUCOMStripLabel = new ToolStripStatusLabel();
			this.GUCOMValStripLabel = new ToolStripStatusLabel();
			this.StatusValStripLabel = new ToolStripStatusLabel();
			this.StatusValStripProgressBar = new ToolStripProgressBar();
			this.LowerMainPanel.SuspendLayout();
			this.statusStrip.SuspendLayout();
			base.SuspendLayout();
			this.LowerMainPanel.Controls.Add(this.NextButton);
			this.LowerMainPanel.Controls.Add(this.PreviousButton);
			this.LowerMainPanel.Controls.Add(this.CancelButton);
			this.LowerMainPanel.Dock = DockStyle.Bottom;
			this.LowerMainPanel.Location = new Point(0, 406);
			this.LowerMainPanel.Name = "LowerMainPanel";
			this.LowerMainPanel.Size = new Size(500, 50);
			this.LowerMainPanel.TabIndex = 10;
			this.NextButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.NextButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.NextButton.Location = new Point(257, 13);
			this.NextButton.Name = "NextButton";
			this.NextButton.Size = new Size(110, 25);
			this.NextButton.TabIndex = 1;
			this.NextButton.Text = "Next";
			this.NextButton.UseVisualStyleBackColor = true;
			this.NextButton.Click += new EventHandler(this.ControlButton_Click);
			this.PreviousButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.PreviousButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.PreviousButton.Enabled = false;
			this.PreviousButton.Location = new Point(141, 13);
			this.PreviousButton.Name = "PreviousButton";
			this.PreviousButton.Size = new Size(110, 25);
			this.PreviousButton.TabIndex = 2;
			this.PreviousButton.Text = "Back";
			this.PreviousButton.UseVisualStyleBackColor = true;
			this.PreviousButton.Click += new EventHandler(this.ControlButton_Click);
			this.CancelButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.CancelButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.CancelButton.Location = new Point(373, 13);
			this.CancelButton.Name = "CancelButton";
			this.CancelButton.Size = new Size(110, 25);
			this.CancelButton.TabIndex = 3;
			this.CancelButton.Text = "Cancel";
			this.CancelButton.UseVisualStyleBackColor = true;
			this.CancelButton.Click += new EventHandler(this.ControlButton_Click);
			this.statusStrip.Items.AddRange(new ToolStripItem[]
			{
				this.HWVerStripLabel,
				this.HWVerValStripLabel,
				this.GUCOMStripLabel,
				this.GUCOMValStripLabel,
				this.StatusValStripLabel,
				this.StatusValStripProgressBar
			});
			this.statusStrip.Location = new Point(0, 456);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new Size(500, 24);
			this.statusStrip.SizingGrip = false;
			this.statusStrip.TabIndex = 4;
			this.statusStrip.Text = "statusStrip1";
			this.HWVerStripLabel.Enabled = false;
			this.HWVerStripLabel.Name = "HWVerStripLabel";
			this.HWVerStripLabel.Size = new Size(50, 19);
			this.HWVerStripLabel.Text = "HW Ver:";
			this.HWVerValStripLabel.BorderSides = (ToolStripStatusLabelBorderSides.Right);
			this.HWVerValStripLabel.Enabled = false;
			this.HWVerValStripLabel.Name = "HWVerValStripLabel";
			this.HWVerValStripLabel.Size = new Size(16, 19);
			this.HWVerValStripLabel.Text = "-";
			this.GUCOMStripLabel.Enabled = false;
			this.GUCOMStripLabel.Name = "GUCOMStripLabel";
			this.GUCOMStripLabel.Size = new Size(57, 19);
			this.GUCOMStripLabel.Text = "GU COM:";
			this.GUCOMValStripLabel.BorderSides = (ToolStripStatusLabelBorderSides.Right);
			this.GUCOMValStripLabel.Enabled = false;
			this.GUCOMValStripLabel.Name = "GUCOMValStripLabel";
			this.GUCOMValStripLabel.Size = new Size(16, 19);
			this.GUCOMValStripLabel.Text = "-";
			this.StatusValStripLabel.AutoSize = false;
			this.StatusValStripLabel.DisplayStyle = (ToolStripItemDisplayStyle.Text);
			this.StatusValStripLabel.Name = "StatusValStripLabel";
			this.StatusValStripLabel.Size = new Size(244, 19);
			this.StatusValStripLabel.Spring = true;
			this.StatusValStripLabel.Visible = false;
			this.StatusValStripProgressBar.Alignment = (ToolStripItemAlignment.Right);
			this.StatusValStripProgressBar.Name = "StatusValStripProgressBar";
			this.StatusValStripProgressBar.Size = new Size(100, 18);
			this.StatusValStripProgressBar.Style = (ProgressBarStyle.Continuous);
			this.StatusValStripProgressBar.Value = 50;
			this.StatusValStripProgressBar.Visible = false;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = (AutoScaleMode.Font);
			this.ClientSize = new Size(500, 480);
			this.Controls.Add(this.LowerMainPanel);
			this.Controls.Add(this.statusStrip);
			this.DoubleBuffered = true;
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.Name = "MelvaBexForm";
			this.Text = "Golden Unit - Firmware Upgrade";
			this.FormClosing += new FormClosingEventHandler(this.AppClosing);
			this.LowerMainPanel.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Every version string starts empty. FwBurn starts as SYS_CONFIG_NOT_RUN, so no burn
		/// result is reported before a burn has been tried.
		/// </summary>
		private void InitConfigParams()
		{
			this.conf.GUCOM = 0;
			this.conf.VerFWProg = string.Empty;
			this.conf.VerPLTDLL = string.Empty;
			this.conf.VerPDLL = string.Empty;
			this.conf.VerUDLL = string.Empty;
			this.conf.VerFlashProg = string.Empty;
			this.conf.VerOldAppFW = string.Empty;
			this.conf.VerOldBleFW = string.Empty;
			this.conf.VerCheckNewAppFW = string.Empty;
			this.conf.VerCheckNewBleFW = string.Empty;
			this.conf.VerLoadNewAppFW = string.Empty;
			this.conf.VerLoadNewBleFW = string.Empty;
			this.conf.NewFwPath = string.Empty;
			this.conf.FwBurn = _sys_ret_code.SYS_CONFIG_NOT_RUN;
		}

		/// <summary>
		/// The table is allocated only on the first call, with 6 rows and 1 column. Later calls
		/// keep the existing contents.
		/// </summary>
		private void AllocAndFillGfxObjs()
		{
			if (this.gfx_lut == null)
			{
				this.gfx_lut = new object[6, 1];
			}
		}

		/// <summary>
		/// If any load throws, a message is shown and every assignment after the failing line is
		/// skipped. Those fields keep their previous values.
		/// </summary>
		private void LoadResources()
		{
			try
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				// The resource base name is the assembly name followed by ".MelvaBex".
				ResourceManager resources = new ResourceManager(assembly.GetName().Name + ".MelvaBex", assembly);
				// These two defaults are set before any image is read, so a failing resource load
				// still leaves them set.
				this._resx._AutoRst = true;
				this._resx._HwVer = _plt_hw_ver.HW_VER_D;
				// GetObject gives null for a missing name, and the cast passes that null on. A
				// missing resource set throws and skips every later line.
				base.Icon = (Icon)resources.GetObject("melvabex");
				this._resx._PLTVerC = (Bitmap)resources.GetObject("PLTVersionC");
				this._resx._PLTVerD = (Bitmap)resources.GetObject("PLTVersionD");
				this._resx._PLTGUReset = (Bitmap)resources.GetObject("PLTReset");
				this._resx._PLTBoard = (Bitmap)resources.GetObject("PLTBoard");
				this._resx._PLTVersion = (Bitmap)resources.GetObject("PLTVersion");
				this._resx._success = (Bitmap)resources.GetObject("success");
				this._resx._warning = (Bitmap)resources.GetObject("warning");
				// Handing these controls to _resx lets pages relabel the navigation buttons and
				// show status text and progress.
				this._resx._Previous = this.PreviousButton;
				this._resx._Next = this.NextButton;
				this._resx._HWVerStripLabel = this.HWVerStripLabel;
				this._resx._HWVerValStripLabel = this.HWVerValStripLabel;
				this._resx._GUCOMStripLabel = this.GUCOMStripLabel;
				this._resx._GUCOMValStripLabel = this.GUCOMValStripLabel;
				this._resx._StatusValStripLabel = this.StatusValStripLabel;
				this._resx._StatusValStripProgressBar = this.StatusValStripProgressBar;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Storing the delegates in methods_t keeps them referenced for as long as the form lives.
		/// </summary>
		private unsafe void AssignMethods()
		{
			// Pages call these two around long work so that clicks made meanwhile are dropped.
			this.methods_t._EnableMouseClicks = new VoidCallback(MelvaBexForm.EnableMouseClicks);
			this.methods_t._DisableMouseClicks = new VoidCallback(MelvaBexForm.DisableMouseClicks);
			this.methods_t._string_to_char = new _string_to_char_Callback(Module1.string_to_char);
			this.methods_t._char_to_string = new _char_to_string_Callback(Module1.char_to_string);
			this.methods_t._print_sys_error = new _print_sys_error_Callback(Module1.print_sys_error);
			this.methods_t._CheckCOMAvail = new _CheckCOMAvail_Callback(Module1.CheckCOMAvail);
			// Each version getter asks its library anew on every call and returns an empty string
			// on failure.
			this.methods_t.getFwUpGUIVersion = new StringCallback(MelvaBexForm.getFwUpGUIVersion);
			this.methods_t.getPlttesterDLLVersion = new StringCallback(MelvaBexForm.getPlttesterDLLVersion);
			this.methods_t.getPDLLVersion = new StringCallback(MelvaBexForm.getPDLLVersion);
			this.methods_t.getUDLLVersion = new StringCallback(MelvaBexForm.getUDLLVersion);
			this.methods_t.getFlashProgVersion = new StringCallback(MelvaBexForm.getFlashProgVersion);
			this.methods_t.getCurrAppVersion = new StringCallback(MelvaBexForm.getCurrAppVersion);
			this.methods_t.getCurrBleVersion = new StringCallback(MelvaBexForm.getCurrBleVersion);
		}

		private static string getFwUpGUIVersion()
		{
			return Application.ProductVersion;
		}

		private static unsafe string getPlttesterDLLVersion()
		{
			// The pointer starts null, and _pltd_get_versions fills it with the address of the
			// version record.
			__pltd_versions* pltd_versions_t = null;
			using (PLT_DLL plt_dll = new PLT_DLL())
			{
				// Any code other than SYS_CONFIG_SUCCESS gives an empty string.
				if (plt_dll._pltd_get_versions(&pltd_versions_t) != _sys_ret_code.SYS_CONFIG_SUCCESS)
				{
					return string.Empty;
				}
			}
			return Module1.char_to_string(pltd_versions_t->pltd_ver);
		}

		private static unsafe string getPDLLVersion()
		{
			__pdll_fw_versions pdll_fw_versions = new __pdll_fw_versions();
			// Module1 reports success with 0 here, unlike the _sys_ret_code results used by the
			// DLL wrappers.
			return Module1.pdll_get_version(&pdll_fw_versions) == 0 ? Module1.char_to_string(pdll_fw_versions.pdll_ver) : string.Empty;
		}

		private static unsafe string getUDLLVersion()
		{
			__udll_fw_versions udll_fw_versions = new __udll_fw_versions();
			return Module1.udll_get_versions(&udll_fw_versions) == 0 ? Module1.char_to_string(udll_fw_versions.udll_ver) : string.Empty;
		}

		private static unsafe string getFlashProgVersion()
		{
			__udll_fw_versions udll_fw_versions = new __udll_fw_versions();
			// This makes the same call as getUDLLVersion but returns the flash programmer field.
			return Module1.udll_get_versions(&udll_fw_versions) == 0 ? Module1.char_to_string(udll_fw_versions.flash_prog_ver) : string.Empty;
		}

		/// <summary>
		/// Boots the GU on its COM port through the P DLL and reads the versions it runs; empty
		/// strings when it does not answer.
		/// </summary>
		private static unsafe void getCurrVersions(out string app_ver, out string ble_ver)
		{
			// The record stays on this method's stack. P_DLL gets its address and fills it in
			// _pdll_read_fw_versions. The using block disposes p_dll before the method returns.
			__pdll_fw_versions pdll_fw_versions = new __pdll_fw_versions();
			app_ver = string.Empty;
			ble_ver = string.Empty;
			using (P_DLL p_dll = new P_DLL(&pdll_fw_versions))
			{
				// Versions are copied only on SYS_RET_OK, so any other code leaves both outputs
				// empty.
				if (p_dll._pdll_read_fw_versions(MelvaBexForm.mf.conf.GUCOM) == _sys_ret_code.SYS_RET_OK)
				{
					app_ver = Module1.char_to_string(pdll_fw_versions.app_ver);
					ble_ver = Module1.char_to_string(pdll_fw_versions.ble_ver);
				}
			}
		}

		/// <summary>
		/// Each getter runs a full read of the unit, so fetching both versions through these
		/// getters talks to it twice.
		/// </summary>
		private static string getCurrAppVersion()
		{
			string app_ver, ble_ver;
			MelvaBexForm.getCurrVersions(out app_ver, out ble_ver);
			return app_ver;
		}

		private static string getCurrBleVersion()
		{
			string app_ver, ble_ver;
			MelvaBexForm.getCurrVersions(out app_ver, out ble_ver);
			return ble_ver;
		}

		/// <summary>
		/// This relies on mf and prev_UC being set. The filter is added only once, so repeated
		/// calls do not stack filters.
		/// </summary>
		private static void DisableMouseClicks()
		{
			if (MelvaBexForm.mf.Filter == null)
			{
				MelvaBexForm.mf.Filter = new MelvaBexForm.MouseClickMessageFilter();
				MelvaBexForm.DBG_tmp_str = "Skipping left click messages: ";
				Application.AddMessageFilter(MelvaBexForm.mf.Filter);
			}
			// The cursor and the disabled panel and page are set on every call, even when the
			// filter already exists.
			MelvaBexForm.mf.Cursor = Cursors.WaitCursor;
			MelvaBexForm.mf.LowerMainPanel.Enabled = false;
			MelvaBexForm.mf.prev_UC.Enabled = false;
			// The filter is already installed here, so clicks still queued are dispatched into it
			// and dropped. The wait cursor and disabled controls are also repainted before the
			// work blocks the thread.
			Application.DoEvents();
		}

		/// <summary>
		/// This does nothing when no filter is installed, so a call without a matching disable, or
		/// a second call, changes nothing.
		/// </summary>
		private static void EnableMouseClicks()
		{
			if (MelvaBexForm.mf.Filter != null)
			{
				Application.RemoveMessageFilter(MelvaBexForm.mf.Filter);
				if (MelvaBexForm.DBG_tmp_str != null)
				{
					// Clearing the string drops the log of skipped clicks from the last blocked
					// period.
					MelvaBexForm.DBG_tmp_str = null;
				}
				MelvaBexForm.mf.Filter = null;
				// This undoes each change DisableMouseClicks made, but only inside the check, so
				// the page stays enabled when no filter was installed.
				MelvaBexForm.mf.Cursor = Cursors.Default;
				MelvaBexForm.mf.LowerMainPanel.Enabled = true;
				MelvaBexForm.mf.prev_UC.Enabled = true;
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Every close request passes through here, including Next on the last page and Cancel.
		/// </summary>
		private void AppClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is cancelled only when the operator answers No.
			if (MessageBox.Show("Are you sure you want to exit?", "Production Line Tool - Golden Unit Firmware Upgrade", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
			{
				// The null check allows direct calls without event arguments, which then cannot
				// cancel anything.
				if (e != null)
				{
					e.Cancel = true;
				}
			}
		}
	}
}
