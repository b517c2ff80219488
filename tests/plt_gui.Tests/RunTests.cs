/*
 * Tests complete runs started with START and reads the results back from the grids, the status
 * labels and the saved XML. Environment variables set per test choose the board outcomes:
 * PLT_FAIL_DUTS lists the DUT numbers that fail, and PLT_GU_PORT names the port the GU answers on,
 * with NONE meaning no port is found. PLT_LOG_DIR collects logs under dir. The constructor and
 * Dispose clear the first two, so no test inherits another test's values. Start records the state
 * name at each background step and pumps messages until the run ends, answering dialogs with OK by
 * default. Tick chooses which checks run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using plt_gui;
using Xunit;
using static TestUtil;

/// <summary>START runs the ticked checks and the production tests on the stand-in board.</summary>
public class RunTests : PltGuiFixture
{
    public RunTests()
    {
        Environment.SetEnvironmentVariable("PLT_LOG_DIR", Path.Combine(dir, "logs"));
        Environment.SetEnvironmentVariable("PLT_FAIL_DUTS", null);
        Environment.SetEnvironmentVariable("PLT_GU_PORT", null);
    }

    public override void Dispose()
    {
        Environment.SetEnvironmentVariable("PLT_FAIL_DUTS", null);
        Environment.SetEnvironmentVariable("PLT_GU_PORT", null);
        base.Dispose();
    }

    /// <summary>Presses START and pumps the window until the run is over and the idle state is back.</summary>
    List<string> Start(Func<Form, bool> answer = null)
    {
        var steps = new List<string>();
        // The handler runs on the worker thread, hence the lock, and records the state that each
        // background step starts in. Handlers from earlier Start calls stay subscribed but add
        // only to their own lists, so each returned list holds just its own run.
        form.worker.DoWork += (s, e) => { lock (steps) steps.Add(form.states.name); };
        Answering(() =>
        {
            // Calls the START button's handler directly with a left click.
            form.TestStartBtnClick(form.StartButton, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            var end = DateTime.Now.AddSeconds(20);
            // Pumps in 20 ms slices until the worker is no longer busy and the state is idle
            // again, giving up after 20 s.
            do Pump(20); while ((form.worker.IsBusy || !(form.states is GUI_plt_state_idle)) && DateTime.Now < end);
        }, answer ?? (d => Press(d, "OK")));
        return steps;
    }

    string[] Results(DataGridView grid)
    {
        // Column 4 holds PASS or FAIL; the tests read column 3 as the message and column 1 as the
        // BD address.
        return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[4].Value).ToArray();
    }

    void Tick(bool gu, bool vbat, bool uart, bool prod)
    {
        form.GuCheckbox.Checked = gu;
        form.VbatUartCheckbox.Checked = vbat;
        form.UartCheckCheckbox.Checked = uart;
        // Production tests and memory programming are switched together through the configuration
        // rather than a checkbox.
        form.conf.prod_tests = form.conf.mem_prog = prod;
    }

    [Fact]
    public void START_tests_the_active_DUTs_and_counts_the_run()
    {
        var steps = Start();
        // With the sample's default settings, a run is one GU check step followed by one
        // production test step.
        Assert.Equal(new[] { "GU check", "PROD_TEST" }, steps);
        Assert.Equal(new[] { "PASS", "PASS", "PASS", "PASS" }, Results(form.dutGrid));
        Assert.Equal(new[] { "80:EA:CA:00:00:00", "80:EA:CA:00:00:01", "80:EA:CA:00:00:02", "80:EA:CA:00:00:03" },
                     form.dutGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value));
        Assert.Equal("PASS", Results(form.guGrid)[0]);
        Assert.Equal("4", form.StatsPassDataLabel.Text);
        Assert.Equal("4", form.StatsTotalDataLabel.Text);
        // Four addresses used: 256 − 4 = 252 left, and next moves from 00:00:00 to 00:00:04.
        Assert.Equal("252", form.StatsLeftDataLabel.Text);
        Assert.Equal("1", form.StatsRunsDataLabel.Text);
        Assert.Equal("80:EA:CA:00:00:04", form.BdANextLabel.Text);
        // The run is saved back to the XML, keeping untouched values such as the IC and the debug
        // file name.
        Assert.Contains("next=\"80:EA:CA:00:00:04\"", File.ReadAllText(Xml));
        Assert.Contains("<statistics pass=\"4\" fail=\"0\" runs=\"1\" />", File.ReadAllText(Xml));
        Assert.Contains("<ic>DA14705</ic>", File.ReadAllText(Xml));
        Assert.Contains("file=\"plt_gui_debug.log\"", File.ReadAllText(Xml));
        Assert.Equal(form.ProgressBar.Maximum, form.ProgressBar.Value);
        Assert.True(form.StartButton.Visible);
        Assert.False(form.stopwatch_t.IsRunning);
        Assert.NotEqual("Test Time: 00:00:000", form.StatusStripTestTimer.Text);
    }

    [Fact]
    public void START_without_parameters_says_so()
    {
        File.Delete(Xml);
        var shown = Answering(() => form.TestStartBtnClick(form.StartButton, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0)), d => Press(d, "OK"));
        Assert.Contains("No XML parameter file is loaded.", shown.Single());
        Assert.IsType<GUI_plt_state_idle>(form.states);
    }

    [Fact]
    public void Enter_on_the_window_and_Space_on_START_start_a_run_other_keys_do_not()
    {
        // A key other than Enter on the window, or a character other than space on the button,
        // must leave the state idle.
        form.MainFormKeyPress(form, new KeyEventArgs(Keys.A));
        form.TestStartBtnPress(form.StartButton, new KeyPressEventArgs('a'));
        Assert.IsType<GUI_plt_state_idle>(form.states);
        // Enter starts a run at once: the state has left idle before any pumping.
        form.MainFormKeyPress(form, new KeyEventArgs(Keys.Enter));
        Assert.IsNotType<GUI_plt_state_idle>(form.states);
        var end = DateTime.Now.AddSeconds(20);
        do Pump(20); while (!(form.states is GUI_plt_state_idle) && DateTime.Now < end);
        form.TestStartBtnPress(form.StartButton, new KeyPressEventArgs(' '));
        do Pump(20); while (!(form.states is GUI_plt_state_idle) && DateTime.Now < end);
        // Both waits share one deadline, and the runs from Enter and Space count as two.
        Assert.Equal(2u, form.conf.stats_runs);
    }

    [Fact]
    public void A_failing_DUT_fails_in_its_row_and_the_statistics()
    {
        // DUT 2 is the second row and bit 1 of the mask, hence fail_dut 0x0002.
        Environment.SetEnvironmentVariable("PLT_FAIL_DUTS", "2");
        Start();
        Assert.Equal(new[] { "PASS", "FAIL", "PASS", "PASS" }, Results(form.dutGrid));
        Assert.Equal("Production tests failed", form.dutGrid.Rows[1].Cells[3].Value);
        Assert.Equal(0x0002, plt_gui_MainForm.fail_dut);
        Assert.False(plt_gui_MainForm.fail_gu);
        Assert.Equal("3", form.StatsPassDataLabel.Text);
        // Three passes plus one fail make up the four DUTs.
        Assert.Equal("1", form.StatsFailDataLabel.Text);
    }

    [Fact]
    public void The_checks_run_in_the_panel_order_before_the_production_tests()
    {
        Tick(true, true, true, true);
        Assert.Equal(new[] { "GU check", "VBAT_UART", "UART_CHECK", "PROD_TEST" }, Start());
        // Unticked checks drop out of the sequence, and the remaining steps keep their relative
        // order.
        Assert.Equal(new[] { "VBAT_UART", "PROD_TEST" }, Tick2(false, true, false, true));
    }

    List<string> Tick2(bool gu, bool vbat, bool uart, bool prod)
    {
        Tick(gu, vbat, uart, prod);
        return Start();
    }

    [Fact]
    public void Each_check_alone_shows_its_outcome()
    {
        // Mask 0x0005 selects DUTs 1 and 3 to have VBAT and UART switched on; the other rows
        // report them off.
        form.conf.vbat_uart.duts = 0x0005;
        form.conf.vbat_uart.init = true;
        Assert.Equal(new[] { "VBAT_UART" }, Tick2(false, true, false, false));
        Assert.Equal(new[] { "VBAT on, UART on", "VBAT off, UART off", "VBAT on, UART on", "VBAT off, UART off" },
                     form.dutGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[3].Value));
        // Each row's Tag holds the path of its last log.
        Assert.Contains("CPLD initialised", File.ReadAllText((string)form.dutGrid.Rows[0].Tag));

        Environment.SetEnvironmentVariable("PLT_FAIL_DUTS", "4");
        form.conf.uart_check_baud_rate = 4;
        Assert.Equal(new[] { "UART_CHECK" }, Tick2(false, false, true, false));
        Assert.Equal("UART answers at 1000000 baud", form.dutGrid.Rows[0].Cells[3].Value);
        Assert.Equal(new[] { "PASS", "PASS", "PASS", "FAIL" }, Results(form.dutGrid));
        // A run with only the UART check assigns no BD address, so column 1 is empty.
        Assert.Equal("", form.dutGrid.Rows[0].Cells[1].Value);

        // a failed GU check ends the run: no DUT step runs or is counted, the run is saved
        Environment.SetEnvironmentVariable("PLT_GU_PORT", "COM5");
        Assert.Equal(new[] { "GU check" }, Tick2(true, false, false, true));
        Assert.Equal("FAIL", Results(form.guGrid)[0]);
        Assert.True(plt_gui_MainForm.fail_gu);
        Assert.Equal(new[] { "", "", "", "" }, Results(form.dutGrid));
        Assert.Equal("80:EA:CA:00:00:00", form.BdANextLabel.Text);
        // Statistics add up over the three runs: 4 passes from the VBAT run, 3 passes and 1 fail
        // from the UART run, and nothing from the failed GU run.
        Assert.Contains("<statistics pass=\"7\" fail=\"1\" runs=\"3\" />", File.ReadAllText(Xml));
    }

    [Fact]
    public void COM_Enum_finds_the_GU_port_before_the_checks_else_the_XML_port_is_used()
    {
        Environment.SetEnvironmentVariable("PLT_GU_PORT", "COM5");
        Tick(true, false, false, false);
        Start();
        // Without COM Enum the XML port COM4 is tested, and the check fails because the GU answers
        // only on COM5.
        Assert.Equal("COM4", form.guGrid.Rows[0].Cells[1].Value);
        Assert.Equal("FAIL", Results(form.guGrid)[0]);

        form.ComEnumCheckbox.Checked = true;
        Start();
        Assert.Equal("COM5", form.guGrid.Rows[0].Cells[1].Value);
        Assert.Equal("PASS", Results(form.guGrid)[0]);

        // When no port is found, the run ends before any step: it counts as a run but adds no pass
        // or fail.
        Environment.SetEnvironmentVariable("PLT_GU_PORT", "NONE");
        var steps = Start();
        Assert.Empty(steps);
        Assert.Equal(2u, form.conf.stats_runs);
        Assert.Equal(0u, form.conf.stats_pass + form.conf.stats_fail);
    }

    [Fact]
    public void The_BD_addresses_run_out_at_the_end_of_the_range()
    {
        File.WriteAllText(Xml, SampleWith("end=\"80:EA:CA:00:00:FF\"", "end=\"80:EA:CA:00:00:01\""));
        Start();
        Assert.Equal(new[] { "PASS", "PASS", "FAIL", "FAIL" }, Results(form.dutGrid));
        Assert.Equal("No BD address left", form.dutGrid.Rows[3].Cells[3].Value);
        Assert.Equal("0", form.StatsLeftDataLabel.Text);
        Assert.Equal("80:EA:CA:00:00:02", form.BdANextLabel.Text);
    }

    [Fact]
    public void Multiple_runs_repeat_up_to_the_total()
    {
        form.conf.mult_runs.enable = true;
        form.conf.mult_runs.total_runs = 3;
        var steps = Start();
        // Three runs of two steps each give six steps. Three runs of four DUTs use 12 addresses,
        // so next becomes 00:00:0C.
        Assert.Equal(6, steps.Count);
        Assert.Equal("3", form.MultRunsCurrDataLabel.Text);
        Assert.Equal(3u, form.conf.stats_runs);
        Assert.Equal("80:EA:CA:00:00:0C", form.BdANextLabel.Text);

        // COM Enum is off, so the GU check tests COM4 and fails. That ends the sequence after one
        // step, with the counter at 1 and one more run counted.
        Environment.SetEnvironmentVariable("PLT_GU_PORT", "NONE");
        Assert.Single(Start());
        Assert.Equal("1", form.MultRunsCurrDataLabel.Text);
        Assert.Equal(4u, form.conf.stats_runs);
    }

    [Fact]
    public void Retest_tests_the_failed_DUTs_alone_once()
    {
        Environment.SetEnvironmentVariable("PLT_FAIL_DUTS", "2,3");
        form.conf.retest_failed = true;
        var seen = new List<ushort>();
        form.worker.DoWork += (s, e) => seen.Add(PltGuiStates.active_duts);
        Start();
        // The first run's two steps see the full mask 0x000F. The retest's two steps see 0x0006,
        // the failed DUTs 2 and 3, and the retest counts as a second run.
        Assert.Equal(new ushort[] { 0x000F, 0x000F, 0x0006, 0x0006 }, seen);
        Assert.Equal(2u, form.conf.stats_runs);
        // The first run used 00 to 03. In the retest DUT 2 gets 04 and DUT 3 gets 05, while DUT 1
        // keeps 00.
        Assert.Equal("80:EA:CA:00:00:05", form.dutGrid.Rows[2].Cells[1].Value);
        Assert.Equal("80:EA:CA:00:00:00", form.dutGrid.Rows[0].Cells[1].Value);
    }

    [Fact]
    public void Retest_asks_first_when_Ask_to_retry_is_ticked()
    {
        Environment.SetEnvironmentVariable("PLT_FAIL_DUTS", "1");
        form.conf.retest_failed = form.conf.retest_failed_ask = true;
        var asked = new List<string>();
        // Answering No means one question and no retest, so one run is counted. Answering Yes on
        // the next START gives that run plus its retest, three runs in all.
        Start(d => { asked.Add(d.Text); return Press(d, "No"); });
        Assert.Single(asked);
        Assert.Equal(1u, form.conf.stats_runs);
        Start(d => Press(d, "Yes"));
        Assert.Equal(3u, form.conf.stats_runs);
    }

    [Fact]
    public void A_click_on_the_button_cell_opens_the_last_log()
    {
        // Before any run, row 1 (DUT 2) has no log, and a message box says so.
        var none = Answering(() => form.DUTLogOpenClick(form.dutGrid, new DataGridViewCellEventArgs(0, 1)), d => Press(d, "OK"));
        Assert.Contains("There is no log file for DUT 2 yet.", none.Single());
        Start();
        form.DUTLogOpenClick(form.dutGrid, new DataGridViewCellEventArgs(0, 1));
        string log = (string)form.dutGrid.Rows[1].Tag;
        Assert.Contains(log, Viewed());
        Assert.Contains("BD address 80EACA000001", File.ReadAllText(log));
        // The GU grid's button cell opens the GU log in the same way.
        form.DUTLogOpenClick(form.guGrid, new DataGridViewCellEventArgs(0, 0));
        Assert.Contains((string)form.guGrid.Rows[0].Tag, Viewed());
    }

    [Fact]
    public void While_a_run_is_busy_START_and_the_menus_are_ignored()
    {
        form.MainFormKeyPress(form, new KeyEventArgs(Keys.Enter));
        var busy = form.states;
        // While the run is busy, a second START and the menu item are both ignored: no process
        // starts, and only one run is counted.
        form.TestStartBtnClick(form.StartButton, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
        form.RunCfgGuiMenuItem.PerformClick();
        Assert.Null(form.cfg_gui_process);
        var end = DateTime.Now.AddSeconds(20);
        do Pump(20); while (!(form.states is GUI_plt_state_idle) && DateTime.Now < end);
        Assert.Equal(1u, form.conf.stats_runs);
    }
}
