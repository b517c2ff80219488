/*
 * Drives the main window. At start-up it builds the configuration, the debug session, the
 * background worker and the idle state, and it forwards every window event to the current state
 * object. A run is a chain of states: plt_gui_run_start prepares the run and calls
 * plt_gui_run_step, which replaces the state with the next ticked step and starts the worker. The
 * worker's completion calls back into plt_gui_run_step, and after the last step plt_gui_run_end
 * saves the statistics and may start a retest or the next of multiple runs. WorkerProgress writes
 * each result reported during a step into the grids and the failure masks.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace plt_gui
{
    public partial class plt_gui_MainForm
    {
        /// <summary>The parameter XML loaded at start from the working folder, when present.</summary>
        public const string default_xml = "plt_gui_params.xml";

        public unsafe plt_gui_MainForm()
        {
            // Stays as created when no XML is found or the load fails, and DBG is still opened
            // from it.
            __cfg_params cfg_params_t = new __cfg_params();
            string xml_file = Path.Combine(Directory.GetCurrentDirectory(), default_xml);
            bool loaded = false;

            InitializeComponent();
            Text = "CalveZa Production Line Tool";
            conf = new GUI_plt_config();
            if (File.Exists(xml_file))
            {
                // A short-lived CFG instance, used only for this load and disposed right after it.
                using (CFG cfg = new CFG(null))
                {
                    loaded = cfg.plt_gui_cfg_load(xml_file, &cfg_params_t);
                }
            }
            // cfg_params_t must be filled first, since DBG reads the debug flag and file from it.
            dbg = new DBG(&cfg_params_t);
            stopwatch_t = new Stopwatch();
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(WorkerStart);
            worker.ProgressChanged += new ProgressChangedEventHandler(WorkerProgress);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerFinished);
            // The state takes conf, dbg and worker from the window, so all three must exist before
            // it.
            states = new GUI_plt_state_idle(this);
            if (loaded)
            {
                // Comes after the state exists, because setting the check boxes in
                // plt_gui_show_config reaches states.OnQuickOptsChange.
                conf.from_params(&cfg_params_t, xml_file);
                plt_gui_show_config();
            }
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new plt_gui_MainForm());
        }

        /// <summary>Disposes the state and closes the CFG DLL.</summary>
        private void plt_gui_cleanup()
        {
            if (_states != null)
            {
                // The CFG DLL is closed through the state's cf before the state itself is
                // disposed.
                _states.cf.plt_gui_cfg_close();
                _states.Dispose();
                _states = null;
            }
        }

        /// <summary>Shows the parameters: IC, BD addresses, statistics, the DUT and GU rows.</summary>
        public void plt_gui_show_config()
        {
            IcLabel.Text = conf.ic_name;
            BdAStartLabel.Text = GUI_plt_config.bd_addr_text(conf.bd_addr_start);
            BdAEndLabel.Text = GUI_plt_config.bd_addr_text(conf.bd_addr_end);
            plt_gui_show_stats();
            XmlFileTextbox.Text = conf.xml_path;
            StatusStripRetry.Text = "Retest failed: " + (conf.retest_failed ? "Enabled" : "Disabled");
            // ticking a box writes all four boxes back into conf: keep the loaded values first
            bool[] quick_opts = { conf.com_enum, conf.gu_check, conf.vbat_uart_check, conf.uart_check };
            ComEnumCheckbox.Checked = quick_opts[0];
            GuCheckbox.Checked = quick_opts[1];
            VbatUartCheckbox.Checked = quick_opts[2];
            UartCheckCheckbox.Checked = quick_opts[3];
            dutGrid.Rows.Clear();
            // Bit n of active_duts stands for DUT n+1, so 0x0005 adds rows 1 and 3.
            for (int dut = 0; dut < 16; dut++)
            {
                if ((conf.active_duts & (1 << dut)) != 0)
                    dutGrid.Rows.Add((dut + 1).ToString(), "", "", "", "");
            }
            guGrid.Rows.Clear();
            // Port 0 leaves the cell blank.
            guGrid.Rows.Add("GU", conf.gu_com_port == 0 ? "" : "COM" + conf.gu_com_port, "", "", "");
            // Each grid's height fits its header and rows exactly, plus 2.
            dutGrid.Height = dutGrid.ColumnHeadersHeight + dutGrid.Rows.Count * dutGrid.RowTemplate.Height + 2;
            guGrid.Height = guGrid.ColumnHeadersHeight + guGrid.Rows.Count * guGrid.RowTemplate.Height + 2;
        }

        /// <summary>
        /// Opens the file in the system's viewer. Mono on Linux does not hand a document to the
        /// desktop's viewer (xdg-open) through Process.Start, so it is asked directly there.
        /// </summary>
        public static void plt_gui_view_file(string file)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "\"" + file + "\"");
            else
                Process.Start(file);
        }

        /// <summary>The statistics and the next BD address: Total is pass + fail, Left the addresses left.</summary>
        public void plt_gui_show_stats()
        {
            BdANextLabel.Text = GUI_plt_config.bd_addr_text(conf.bd_addr_next);
            StatsPassDataLabel.Text = conf.stats_pass.ToString();
            StatsFailDataLabel.Text = conf.stats_fail.ToString();
            // Total is computed here, not stored.
            StatsTotalDataLabel.Text = (conf.stats_pass + conf.stats_fail).ToString();
            StatsLeftDataLabel.Text = conf.bd_addr_left.ToString();
            StatsRunsDataLabel.Text = conf.stats_runs.ToString();
        }

        public void plt_gui_clear_grid_selection()
        {
            dutGrid.ClearSelection();
            guGrid.ClearSelection();
            instrumentGrid.ClearSelection();
        }

        private static void plt_gui_fit_grid_width(DataGridView grid)
        {
            int width = 0;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible)
                    width += column.Width;
            }
            // The sum of the visible columns' widths, plus 2.
            grid.Width = width + 2;
        }

        public void Timer_Tick(object sender, EventArgs e)
        {
            // mm holds only the minutes within the hour, so 75 seconds show as 01:15:000.
            StatusStripTestTimer.Text = "Test Time: " + stopwatch_t.Elapsed.ToString(@"mm\:ss\:fff");
        }

        public void GridStateChange(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            plt_gui_fit_grid_width(dutGrid);
            plt_gui_fit_grid_width(guGrid);
        }

        public void InstrGridStateChange(object sender, DataGridViewColumnStateChangedEventArgs e)
        {
            plt_gui_fit_grid_width(instrumentGrid);
        }

        /// <summary>
        /// Each handler passes the event to the current state, so what it does depends on that
        /// state.
        /// </summary>
        public void QuickOptsChange(object sender, EventArgs e) { states.OnQuickOptsChange(sender); }
        public void DUTGridCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e) { states.OnDutGridCellBeginEdit(); }
        public void DUTLogOpenClick(object sender, DataGridViewCellEventArgs e) { states.OnDutLogOpenClick(sender, e); }
        public void DUTGridCellEndEdit(object sender, DataGridViewCellEventArgs e) { states.OnDutGridCellEndEdit(e); }
        public void DUTGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) { states.OnDUTGrid_EditingControlShowing(e); }
        public void DUTGridRowValidating(object sender, DataGridViewCellCancelEventArgs e) { states.OnDutGridRowValidating(e); }
        public void GridSelChange(object sender, EventArgs e) { states.OnGridSelChange(); }
        public void TestStartBtnPress(object sender, KeyPressEventArgs e) { states.OnTestStartBtnPress(e); }
        public void TestStartBtnClick(object sender, MouseEventArgs e) { states.OnTestStartBtnClick(e); }
        public void LoadXMLClick(object sender, EventArgs e) { states.OnLoadXMLClick(sender); }
        public void ViewXMLFileMenuItem_Click(object sender, EventArgs e) { states.OnViewXMLClick(); }
        public void OpenCSVSelect(object sender, EventArgs e) { states.OnOpenCSVClick(sender); }
        public void AppExitClick(object sender, EventArgs e) { states.OnAppExitClick(); }
        public void OpenSettings(object sender, EventArgs e) { states.OnOpenSettings(); }
        public void RunCfgGUI(object sender, EventArgs e) { states.OnRunCfgGUI(); }
        public void AppClosing(object sender, FormClosingEventArgs e) { states.OnAppClosing(e); }
        public void MainFormKeyPress(object sender, KeyEventArgs e) { states.OnMainFormKeyPress(e); }
        public void WorkerStart(object sender, DoWorkEventArgs e) { states.OnWorkerStart(e); }
        public void WorkerFinished(object sender, RunWorkerCompletedEventArgs e) { states.OnWorkerFinished(e); }

        /// <summary>A device's results, from the DLL's callback: into its grid row.</summary>
        public void WorkerProgress(object sender, ProgressChangedEventArgs e)
        {
            _pltd_res res = (_pltd_res)e.UserState;
            // dut 0 is the GU row; any other number is matched against the DUT number text in
            // column 0.
            DataGridViewRow row = res.dut == 0 ? guGrid.Rows[0]
                : dutGrid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (string)r.Cells[0].Value == res.dut.ToString());
            // A result for a DUT without a row is dropped.
            if (row == null)
                return;
            // The BD address cell is filled only for a DUT, and only when the result carries a
            // nonzero address.
            if (res.dut != 0 && res.bd_addr != 0)
                row.Cells[1].Value = GUI_plt_config.bd_addr_text(res.bd_addr);
            row.Cells[2].Value = res.code.ToString();
            row.Cells[3].Value = res.status;
            row.Cells[4].Value = res.pass ? "PASS" : "FAIL";
            // plt_gui_open_log reads the log path from the row's Tag.
            row.Tag = res.log_file;
            if (!res.pass && res.dut == 0)
                fail_gu = true;
            else if (!res.pass)
                fail_dut |= (ushort)(1 << (res.dut - 1));
            if (res.dut != 0)
                run_duts |= (ushort)(1 << (res.dut - 1));
            // The next free address moves past the highest one reported: a result with 0x0010
            // makes bd_addr_next 0x0011, unless it is already higher.
            if (res.bd_addr >= conf.bd_addr_next)
                conf.bd_addr_next = res.bd_addr + 1;
            // The bar is kept at or below its maximum.
            if (ProgressBar.Value < ProgressBar.Maximum)
                ProgressBar.Value++;
        }

        // whether the run retests the failed DUTs
        private bool run_retest;
        // the DUTs that a step of this run reported on
        private ushort run_duts;

        private static int plt_gui_count_duts(ushort duts)
        {
            int count = 0;
            // Each pass clears the lowest set bit. 0x000B becomes 0x000A, then 0x0008, then 0, so
            // the count is 3.
            for (; duts != 0; duts &= (ushort)(duts - 1))
                count++;
            return count;
        }

        /// <summary>
        /// START: the GU's port found first when COM Enum is ticked, then the ticked checks and
        /// the production tests on the given DUTs.
        /// </summary>
        public void plt_gui_run_start(ushort duts, bool retest)
        {
            int gu_com_port = conf.gu_com_port;
            int devices = plt_gui_count_duts(duts);

            // Shared with the states. The failure masks and flags start empty for each run.
            PltGuiStates.active_duts = duts;
            fail_dut = 0;
            fail_gu = false;
            run_duts = 0;
            run_retest = retest;
            // The PLT DLL session opens here. It closes at the end of the run, or at once when the
            // GU port is not found.
            states.p.plt_gui_pltd_init();
            if (conf.com_enum)
            {
                if (!states.p.plt_gui_pltd_gu_com_find(ref gu_com_port))
                {
                    states.p.plt_gui_pltd_close();
                    MessageBox.Show("The GU COM port was not found.", "CalveZa Production Line Tool", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Returns before the grids, bar and timer are touched, so the window stays
                    // idle.
                    return;
                }
                conf.gu_com_port = gu_com_port;
                guGrid.Rows[0].Cells[1].Value = "COM" + gu_com_port;
            }
            foreach (DataGridViewRow row in dutGrid.Rows.Cast<DataGridViewRow>().Concat(guGrid.Rows.Cast<DataGridViewRow>()))
            {
                // Only the rows of the DUTs in this run, plus the GU row, are cleared.
                if (row.DataGridView == guGrid || (duts & (1 << (int.Parse((string)row.Cells[0].Value) - 1))) != 0)
                {
                    // The GU row keeps its name and COM port, and a DUT row keeps its number.
                    for (int cell = row.DataGridView == guGrid ? 2 : 1; cell < row.Cells.Count; cell++)
                        row.Cells[cell].Value = "";
                }
            }
            ProgressBar.Value = 0;
            // One tick for the GU check, plus one per DUT for each ticked DUT step. With all four
            // ticked and 3 DUTs that is 1 + 3 × 3 = 10. Max keeps the maximum at least 1 when
            // nothing is ticked.
            ProgressBar.Maximum = Math.Max(1, (conf.gu_check ? 1 : 0) + devices * ((conf.vbat_uart_check ? 1 : 0) + (conf.uart_check ? 1 : 0) + (conf.prod_tests || conf.mem_prog ? 1 : 0)));
            ProgressBar.Visible = true;
            StartButton.Visible = false;
            stopwatch_t.Restart();
            MainTimer.Start();
            // null means start at the first ticked step.
            plt_gui_run_step(null);
        }

        /// <summary>
        /// Runs the next ticked step after the state that finished (null: the first), in the
        /// left panel's order, each in the worker; after the last, or after a failed GU check,
        /// the run ends.
        /// </summary>
        public void plt_gui_run_step(PltGuiStates done)
        {
            string[] steps = { "GU check", "VBAT_UART", "UART_CHECK", "PROD_TEST" };
            bool[] ticked = { conf.gu_check, conf.vbat_uart_check, conf.uart_check, conf.prod_tests || conf.mem_prog };
            // A failed GU check skips every further step. Otherwise the search starts after the
            // finished step's name: after VBAT_UART, it starts at index 2.
            int step = fail_gu ? steps.Length : done == null ? 0 : Array.IndexOf(steps, done.name) + 1;
            // The old state is kept so it can be disposed once the new one is in place.
            PltGuiStates finished = states;

            // Unticked steps are passed over: after VBAT_UART, with the UART check unticked, step
            // becomes 3.
            while (step < steps.Length && !ticked[step])
                step++;
            switch (step)
            {
                case 0: states = new GUI_plt_state_gu_check(this); break;
                case 1: states = new GUI_plt_state_vbat_uart(this); break;
                case 2: states = new GUI_plt_state_uart_check(this); break;
                case 3: states = new GUI_plt_state_prod_test(this); break;
                default: states = new GUI_plt_state_idle(this); break;
            }
            // Disposed only after the new state is set, so there is always a current state.
            finished.Dispose();
            // The worker calls WorkerStart, which reaches the new state's OnWorkerStart.
            if (step < steps.Length)
                worker.RunWorkerAsync();
            else
                plt_gui_run_end();
        }

        /// <summary>
        /// Counts the run and the DUTs it reported on in the statistics and saves them with the
        /// next BD address to the XML; then the failed DUTs are tested again, or, unless the GU
        /// check failed, the next of multiple runs starts.
        /// </summary>
        private unsafe void plt_gui_run_end()
        {
            __cfg_params cfg_params_t = new __cfg_params();
            int failed = plt_gui_count_duts(fail_dut);

            stopwatch_t.Stop();
            MainTimer.Stop();
            // Shows the final time once the timer has stopped.
            Timer_Tick(null, null);
            states.p.plt_gui_pltd_close();
            conf.stats_fail += (uint)failed;
            // Every reported DUT that did not fail counts as passed, so 3 reported with 1 failed
            // add 1 fail and 2 passes.
            conf.stats_pass += (uint)(plt_gui_count_duts(run_duts) - failed);
            conf.stats_runs++;
            conf.to_params(&cfg_params_t);
            // Saved after every run, with bd_addr_next as WorkerProgress last moved it.
            states.cf.plt_gui_cfg_save(conf.xml_path, &cfg_params_t);
            plt_gui_show_stats();

            // At most one retest follows a normal run, and only of the DUTs in fail_dut. With
            // retest_failed_ask set, the user must also answer Yes.
            if (conf.retest_failed && !run_retest && failed != 0
                && (!conf.retest_failed_ask || MessageBox.Show("Retest the failed DUTs?", "CalveZa Production Line Tool", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
            {
                plt_gui_run_start(fail_dut, true);
            }
            else if (!fail_gu && conf.mult_runs.enable && conf.mult_runs.curr_run < conf.mult_runs.total_runs)
            {
                // The next of multiple runs starts only when no retest was started and the GU
                // check passed.
                conf.mult_runs.curr_run++;
                MultRunsCurrDataLabel.Text = conf.mult_runs.curr_run.ToString();
                plt_gui_run_start(conf.active_duts, false);
            }
        }

        /// <summary>A click on a DUT's or the GU's button cell opens its log of the last run.</summary>
        public void plt_gui_open_log(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid = (DataGridView)sender;
            // Only column 0 opens a log; a RowIndex of -1 is the header.
            if (e.ColumnIndex != 0 || e.RowIndex < 0)
                return;
            string log = grid.Rows[e.RowIndex].Tag as string;
            // The Tag stays null until WorkerProgress has reported on the row.
            if (log == null || !File.Exists(log))
            {
                MessageBox.Show("There is no log file for " + (grid == guGrid ? "the GU" : "DUT " + grid.Rows[e.RowIndex].Cells[0].Value) + " yet.",
                                "CalveZa Production Line Tool", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            plt_gui_view_file(log);
        }
    }
}
