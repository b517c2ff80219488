using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace plt_gui
{
    public partial class plt_gui_MainForm
    {
        /// <summary>The parameter XML loaded at start from the working folder, when present.</summary>
        public const string default_xml = "plt_gui_params.xml";

        public unsafe plt_gui_MainForm()
        {
            __cfg_params cfg_params_t = new __cfg_params();
            string xml_file = Path.Combine(Directory.GetCurrentDirectory(), default_xml);
            bool loaded = false;

            InitializeComponent();
            Text = "CalveZa Production Line Tool";
            conf = new GUI_plt_config();
            if (File.Exists(xml_file))
            {
                using (CFG cfg = new CFG(null))
                {
                    loaded = cfg.plt_gui_cfg_load(xml_file, &cfg_params_t);
                }
            }
            dbg = new DBG(&cfg_params_t);
            stopwatch_t = new Stopwatch();
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.DoWork += new DoWorkEventHandler(WorkerStart);
            worker.ProgressChanged += new ProgressChangedEventHandler(WorkerProgress);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerFinished);
            states = new GUI_plt_state_idle(this);
            if (loaded)
            {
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
            BdANextLabel.Text = GUI_plt_config.bd_addr_text(conf.bd_addr_next);
            BdAEndLabel.Text = GUI_plt_config.bd_addr_text(conf.bd_addr_end);
            StatsPassDataLabel.Text = conf.stats_pass.ToString();
            StatsFailDataLabel.Text = conf.stats_fail.ToString();
            StatsTotalDataLabel.Text = (conf.stats_pass + conf.stats_fail).ToString();
            StatsLeftDataLabel.Text = conf.bd_addr_left.ToString();
            StatsRunsDataLabel.Text = conf.stats_runs.ToString();
            XmlFileTextbox.Text = conf.xml_path;
            StatusStripRetry.Text = "Retest failed: " + (conf.retest_failed ? "Enabled" : "Disabled");
            bool[] quick_opts = { conf.com_enum, conf.gu_check, conf.vbat_uart_check, conf.uart_check };
            ComEnumCheckbox.Checked = quick_opts[0];
            GuCheckbox.Checked = quick_opts[1];
            VbatUartCheckbox.Checked = quick_opts[2];
            UartCheckCheckbox.Checked = quick_opts[3];
            PltGuiStates.active_duts = conf.active_duts;
            dutGrid.Rows.Clear();
            for (int dut = 0; dut < 16; dut++)
            {
                if ((conf.active_duts & (1 << dut)) != 0)
                    dutGrid.Rows.Add((dut + 1).ToString(), "", "", "", "");
            }
            guGrid.Rows.Clear();
            guGrid.Rows.Add("GU", conf.gu_com_port == 0 ? "" : "COM" + conf.gu_com_port, "", "", "");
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
            grid.Width = width + 2;
        }

        public void Timer_Tick(object sender, EventArgs e)
        {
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

        public void WorkerProgress(object sender, ProgressChangedEventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}
