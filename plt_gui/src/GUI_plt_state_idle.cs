/*
 * Handles the window between runs; unlike the step states, its menu, settings, quick-option and
 * START handlers act. Loading or refreshing the parameter XML fills the shared configuration
 * through the CFG DLL and redraws the window. The settings dialog edits the configuration and the
 * window's grids in place. START checks that an XML is loaded, resets the multiple-run counter and
 * hands the active DUTs to the main window, which then replaces this state with the first ticked
 * step. Closing the window is allowed in this state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

#pragma warning disable 108
#pragma warning disable 414
#pragma warning disable 219
#pragma warning disable 162

namespace plt_gui
{
	/// <summary>
	/// The state between runs: the window's menus, settings and quick options act.
	/// </summary>
	public class GUI_plt_state_idle : PltGuiStates
	{
		public GUI_plt_state_idle(plt_gui_MainForm main_form) :base(main_form, main_form.dbg, main_form.worker, "IDLE")
		{
			try{
				c = main_form.conf;
				Init();
			}
			catch{
				this.Dispose(true);
				throw;
			}
		}
		
		void Init()
		{
			// Returning to idle after a run hides the progress bar and brings START back.
			m.ProgressBar.Visible = false;
			m.StartButton.Visible = true;
		}

		/// <summary>False, after saying so, when no parameter XML is loaded.</summary>
		static bool XmlLoaded(string xml_file)
		{
			// An empty path means no XML has been loaded yet.
			if (xml_file != string.Empty)
				return true;
			MessageBox.Show("No XML parameter file is loaded.", "CalveZa Production Line Tool", MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}

		/// <summary>
		/// Open XML file asks for a file; Refresh XML file loads the loaded one again.
		/// </summary>
		public override unsafe void OnLoadXMLClick(object sender)
		{
			__cfg_params cfg_params_t = new __cfg_params();
			string xml_file = c.xml_path;

			// Any other sender, such as the Refresh item, reloads the current path.
			if (sender == m.OpenXmlFileMenuItem)
			{
				using (OpenFileDialog file = new OpenFileDialog())
				{
					file.Title = "Select the XML parameter file";
					file.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
					// Cancelling the dialog leaves the configuration unchanged.
					if (file.ShowDialog(m) != DialogResult.OK)
						return;
					xml_file = file.FileName;
				}
			}
			if (!XmlLoaded(xml_file))
				return;
			// Only a successful load replaces the configuration; after a failed one the old values
			// and path stay.
			if (cf.plt_gui_cfg_load(xml_file, &cfg_params_t))
			{
				c.from_params(&cfg_params_t, xml_file);
				m.plt_gui_show_config();
			}
		}

		public override void OnViewXMLClick()
		{
			if (!XmlLoaded(c.xml_path))
				return;
			plt_gui_MainForm.plt_gui_view_file(c.xml_path);
		}

		public override void OnOpenCSVClick(object sender)
		{
			using (OpenFileDialog file = new OpenFileDialog())
			{
				file.Title = "Select the CSV file";
				file.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
				if (file.ShowDialog(m) == DialogResult.OK)
					plt_gui_MainForm.plt_gui_view_file(file.FileName);
			}
		}

		public override void OnAppExitClick()
		{
			m.Close();
		}

		public override void OnAppClosing(FormClosingEventArgs e){}

		/// <summary>
		/// The dialog acts on the window at once; Close keeps its choices, and the production
		/// tests and memory programming choices are saved to the XML.
		/// </summary>
		public override unsafe void OnOpenSettings()
		{
			__cfg_params cfg_params_t = new __cfg_params();
			// Kept so that the XML is saved only when one of these two choices actually changed.
			bool prod_tests = c.prod_tests;
			bool mem_prog = c.mem_prog;

			using (GUI_plt_settings settings = new GUI_plt_settings(m))
			{
				// The dialog gets the window's grids and labels and the mult_runs and vbat_uart
				// objects themselves, so its changes show on the window at once.
				settings._DUTGrid = m.dutGrid;
				settings._GUGrid = m.guGrid;
				settings._InstrGrid = m.instrumentGrid;
				// Columns 1 to 3 are the BD address, code and status cells that WorkerProgress
				// fills.
				settings.HideBdA = !m.dutGrid.Columns[1].Visible;
				settings.HideCode = !m.dutGrid.Columns[2].Visible;
				settings.HideStatus = !m.dutGrid.Columns[3].Visible;
				settings.HideGU = !m.guGrid.Visible;
				settings.ProdTests = c.prod_tests;
				settings.MemProg = c.mem_prog;
				settings.RetestFailDUT = c.retest_failed;
				settings._UartCheckBaudRateCombobox = c.uart_check_baud_rate;
				settings.__MultRunsGroupbox = m.MultRunsGroupbox;
				settings._MultRunsCurrDataLabel = m.MultRunsCurrDataLabel;
				settings._MultRunsTotalDataLabel = m.MultRunsTotalDataLabel;
				settings.MultRunOpts = c.mult_runs;
				settings.VBATUartOpts = c.vbat_uart;
				settings.ShowDialog(m);

				// Read back after the dialog closes, however it was closed.
				c.prod_tests = settings.ProdTests;
				c.mem_prog = settings.MemProg;
				c.retest_failed = settings.RetestFailDUT;
				c.retest_failed_ask = settings.RetestFailDUTAsk;
				c.uart_check_baud_rate = settings._UartCheckBaudRateCombobox;
			}
			m.StatusStripRetry.Text = "Retest failed: " + (c.retest_failed ? "Enabled" : "Disabled");
			// Nothing is written while no XML is loaded.
			if (c.xml_path != string.Empty && (prod_tests != c.prod_tests || mem_prog != c.mem_prog))
			{
				c.to_params(&cfg_params_t);
				cf.plt_gui_cfg_save(c.xml_path, &cfg_params_t);
			}
		}

		public override void OnQuickOptsChange(object sender)
		{
			// All four boxes are read on any change, whichever one the sender is.
			c.com_enum = m.ComEnumCheckbox.Checked;
			c.gu_check = m.GuCheckbox.Checked;
			c.vbat_uart_check = m.VbatUartCheckbox.Checked;
			c.uart_check = m.UartCheckCheckbox.Checked;
		}

		/// <summary>Starts cfg_gui.exe from the same folder.</summary>
		public override void OnRunCfgGUI()
		{
			// The path is built from the working directory, and the started process is kept in
			// cfg_gui_process.
			m.cfg_gui_process = Process.Start(Path.Combine(Directory.GetCurrentDirectory(), "cfg_gui.exe"));
		}

		/// <summary>START: Space on the START button, Enter on the window, or a click.</summary>
		public override void OnTestStartBtnPress(KeyPressEventArgs e)
		{
			// Other keys pressed on the button are ignored.
			if (e.KeyChar == ' ')
			{
				e.Handled = true;
				StartRun();
			}
		}

		public override void OnTestStartBtnClick(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				StartRun();
		}

		public override void OnMainFormKeyPress(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				// SuppressKeyPress keeps the Enter from also reaching the focused control as a key
				// press.
				e.SuppressKeyPress = true;
				StartRun();
			}
		}

		void StartRun()
		{
			if (!XmlLoaded(c.xml_path))
				return;
			// Every START counts multiple runs again from 1.
			c.mult_runs.curr_run = 1;
			m.MultRunsCurrDataLabel.Text = c.mult_runs.curr_run.ToString();
			// false marks a normal run, so failed DUTs may still be retested after it.
			m.plt_gui_run_start(c.active_duts, false);
		}
		public override void OnWorkerStart(System.ComponentModel.DoWorkEventArgs e){}
		public override void OnWorkerFinished(System.ComponentModel.RunWorkerCompletedEventArgs e){}
		public override void OnGridSelChange(){ m.plt_gui_clear_grid_selection(); }
		public override void OnDutLogOpenClick(object sender, DataGridViewCellEventArgs e){ m.plt_gui_open_log(sender, e); }
		public override void OnDutGridCellBeginEdit(){}
		public override void OnDutGridCellEndEdit(DataGridViewCellEventArgs e){}
		public override void OnDutGridRowValidating(DataGridViewCellCancelEventArgs e){}
		public override void OnDUTGrid_EditingControlShowing(DataGridViewEditingControlShowingEventArgs e){}


        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool alsoManaged)
        {
            if (alsoManaged){
                try{
                }
                finally{
                    base.Dispose(true);
                }
            }
            else{
                base.Dispose(false);
            }
        }

	}
}
