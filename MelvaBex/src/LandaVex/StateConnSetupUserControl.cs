/*
 * Chooses and checks the serial port the Golden Unit is on. The constructor fills the port list,
 * preselects cf.GUCOM and enables Next only when that port is in the list. Auto-find asks the PLT
 * DLL for the port and selects it, and verify opens the port, then sets the general params and
 * checks the LED through the PLT DLL. Each handler disables mouse clicks around its blocking
 * calls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using plt_dll_ops;

namespace LandaVex
{
	public partial class StateConnSetupUserControl
	{
		public StateConnSetupUserControl(MelvaBex._fw_upgrade_config conf, MelvaBex._methods methods_t, MelvaBex._fw_upgrade_resources resx_t)
		{
			this.cf = conf;
			this.mds_t = methods_t;
			this.resx = resx_t;
			// If any step throws, constructed stays false and finally disposes the control before
			// the exception leaves the constructor.
			bool constructed = false;
			try
			{
				InitializeComponent();

				this.AutoScroll = true;
				this.Dock = DockStyle.Fill;
				this.Location = new Point(0, 0);
				this.Name = "StateConnSetupUserControl_t";
				this.TabIndex = 0;

				// Filling the list changes its selection: that is not the operator's choice.
				this.UCLoading = true;
				this.GUComSetCombobox.BindingContext = new BindingContext();
				Module1.com_ports_to_combobox(ref this.GUComSetCombobox);
				this.GUComSetCombobox.SelectedItem = "COM" + this.cf.GUCOM.ToString();
				// SelectedItem stays null when "COMn" is not listed, for example GUCOM 5 with only
				// COM1 and COM3 present.
				if (this.GUComSetCombobox.SelectedItem == null)
				{
					this.GUComSetCombobox.SelectedIndex = -1;
				}
				this.UCLoading = false;

				this.resx._Previous.Enabled = true;
				this.resx._Next.Enabled = (this.GUComSetCombobox.SelectedItem != null);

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

		/// <summary>
		/// Finds the GU's port through the PLT DLL and selects it; the Auto button's colour shows
		/// the result.
		/// </summary>
		public unsafe void GU_fw_AutoFindButton_Click(object sender, EventArgs e)
		{
			int gu_com_port = 0;
			MelvaBex._sys_ret_code ret_code;
			this.mds_t._DisableMouseClicks();
			using (PLT_DLL plt_dll = new PLT_DLL())
			{
				ret_code = plt_dll._pltd_init();
				if (ret_code == MelvaBex._sys_ret_code.SYS_CONFIG_SUCCESS)
				{
					ret_code = plt_dll._GU_com_find(&gu_com_port);
					// Close runs only after a successful init, whether or not the find succeeded.
					plt_dll._pltd_close();
				}
			}
			// On failure gu_com_port is left at 0 and is not used.
			if (ret_code == MelvaBex._sys_ret_code.SYS_CONFIG_SUCCESS)
			{
				this.GUComSetCombobox.SelectedItem = "COM" + gu_com_port.ToString();
				this.GUComAutoFindButton.ForeColor = Color.Green;
			}
			else
			{
				this.GUComAutoFindButton.ForeColor = Color.Red;
			}
			this.mds_t._EnableMouseClicks();
			if (ret_code != MelvaBex._sys_ret_code.SYS_CONFIG_SUCCESS)
			{
				this.mds_t._print_sys_error("Could not find the Golden Unit COM port.", ret_code);
			}
		}

		/// <summary>
		/// Checks that the chosen port is available and that the GU answers on it.
		/// </summary>
		public unsafe void PortVerifyButton_Click(object sender, EventArgs e)
		{
			this.mds_t._DisableMouseClicks();
			MelvaBex._sys_ret_code port_status = this.mds_t._CheckCOMAvail(this.cf.GUCOM);
			// If the port cannot be opened, the DLL steps are skipped and check_status keeps the
			// port's result.
			MelvaBex._sys_ret_code check_status = port_status;
			if (port_status == MelvaBex._sys_ret_code.SUCCESS)
			{
				__pltd_general_params pltd_general_params = new __pltd_general_params();
				pltd_general_params.gu_com_port = this.cf.GUCOM;
				using (PLT_DLL plt_dll = new PLT_DLL())
				{
					// The chain stops at the first failing step, and the close below still runs.
					if (plt_dll._pltd_init() != MelvaBex._sys_ret_code.SYS_CONFIG_SUCCESS
						|| plt_dll._pltd_set_general_params(&pltd_general_params) != MelvaBex._sys_ret_code.SYS_CONFIG_SUCCESS
						|| plt_dll._pltd_GU_check_LED() != MelvaBex._sys_ret_code.SYS_CONFIG_SUCCESS)
					{
						check_status = MelvaBex._sys_ret_code.FAIL;
					}
					plt_dll._pltd_close();
				}
			}
			this.GUCOMGfxUpdate(port_status, check_status);
			this.mds_t._EnableMouseClicks();
		}
	}
}
