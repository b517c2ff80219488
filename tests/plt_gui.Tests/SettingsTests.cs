/*
 * Exercises the settings dialog end to end: each test opens it from the main form's menu, changes
 * controls inside a callback while the dialog is up, and then checks the fixture's form, its conf
 * values, its grids and the XML file at Xml. The Settings helper is the only way the tests reach
 * the dialog. That means every change is made before Close is pressed, and every conf or XML
 * assertion runs after the dialog has closed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using plt_gui;
using Xunit;
using static TestUtil;

public class SettingsTests : PltGuiFixture
{
    /// <summary>Opens Edit > Settings and lets act work on the dialog before Close.</summary>
    void Settings(Action<Form> act)
    {
        Answering(() => form.Menu.MenuItems[1].MenuItems[0].PerformClick(), d =>
        {
            if (!(d is GUI_plt_settings)) return Press(d, "OK");
            act(d);
            return Press(d, "Close");
        });
    }

    [Fact]
    public void Each_control_acts_on_the_window_and_Close_keeps_the_choices()
    {
        Settings(d =>
        {
            // Grid visibility is asserted while the dialog is still open. This shows each checkbox
            // acts on the window at once, not only on Close.
            Find<CheckBox>(d, "HideBdACheckbox").Checked = true;
            Assert.False(form.dutGrid.Columns[1].Visible);
            Assert.False(form.guGrid.Columns[1].Visible);
            Find<CheckBox>(d, "HideGUCheckbox").Checked = true;
            Assert.False(form.guGrid.Visible);
            Find<CheckBox>(d, "HideTempCheckbox").Checked = true;
            Assert.False(form.instrumentGrid.Columns[1].Visible);
            Assert.True(form.instrumentGrid.Columns[0].Visible);
            Find<CheckBox>(d, "MultRunsCheckbox").Checked = true;
            Assert.True(form.MultRunsGroupbox.Visible);
            Find<TextBox>(d, "MultRunsTotalTextbox").Text = "5";
            Find<Button>(d, "MultRunsSetButton").PerformClick();
            Assert.Equal("5", form.MultRunsTotalDataLabel.Text);
            // The mask is typed in lowercase. The reopened dialog below is expected to show it as
            // 00F3, so the value round-trips through conf and is reformatted in uppercase.
            Find<TextBox>(d, "VBATUartDutsTextbox").Text = "00f3";
            Find<CheckBox>(d, "VBATUartInitCheckbox").Checked = true;
            Find<Button>(d, "VBATUartDutsButton").PerformClick();
            Find<CheckBox>(d, "RetestFailDUTCheckbox").Checked = true;
            Find<CheckBox>(d, "RetestFailDUTAskCheckbox").Checked = true;
            Find<ComboBox>(d, "UartCheckBaudRateCombobox").SelectedIndex = 5;
            Find<CheckBox>(d, "ProdTestsCheckbox").Checked = false;
        });
        // These conf assertions run after Close, so they check the values the dialog kept.
        Assert.True(form.conf.mult_runs.enable);
        Assert.Equal(5, form.conf.mult_runs.total_runs);
        Assert.Equal(0x00F3, form.conf.vbat_uart.duts);
        Assert.True(form.conf.vbat_uart.init);
        Assert.True(form.conf.retest_failed && form.conf.retest_failed_ask);
        Assert.Equal("Retest failed: Enabled", form.StatusStripRetry.Text);
        Assert.Equal(5, form.conf.uart_check_baud_rate);
        Assert.False(form.conf.prod_tests);
        // Clearing ProdTestsCheckbox must be written to the XML as production="0", while
        // memory_programming stays "1".
        Assert.Contains("production=\"0\"", File.ReadAllText(Xml));
        Assert.Contains("memory_programming=\"1\"", File.ReadAllText(Xml));

        // Reopening the dialog checks that it loads its controls from the kept values rather than
        // from defaults.
        Settings(d =>
        {
            Assert.True(Find<CheckBox>(d, "HideBdACheckbox").Checked);
            Assert.False(Find<CheckBox>(d, "ProdTestsCheckbox").Checked);
            Assert.Equal("00F3", Find<TextBox>(d, "VBATUartDutsTextbox").Text);
        });
    }

    [Fact]
    public void A_bad_hex_mask_or_total_keeps_the_values_before()
    {
        Settings(d =>
        {
            Find<CheckBox>(d, "MultRunsCheckbox").Checked = true;
            Find<TextBox>(d, "MultRunsTotalTextbox").Text = "3";
            Find<Button>(d, "MultRunsSetButton").PerformClick();
            // After a valid total of 3 is set, the non-numeric x1 is rejected and the textbox
            // reverts to 3.
            Find<TextBox>(d, "MultRunsTotalTextbox").Text = "x1";
            Find<Button>(d, "MultRunsSetButton").PerformClick();
            Assert.Equal("3", Find<TextBox>(d, "MultRunsTotalTextbox").Text);
            Find<TextBox>(d, "VBATUartDutsTextbox").Text = "G1";
            Find<Button>(d, "VBATUartDutsButton").PerformClick();
            // G1 is not valid hex, so the mask keeps its earlier value, which the test expects to
            // be FFFF.
            Assert.Equal("FFFF", Find<TextBox>(d, "VBATUartDutsTextbox").Text);
        });
        Assert.Equal(3, form.conf.mult_runs.total_runs);
        Assert.Equal(0xFFFF, form.conf.vbat_uart.duts);
    }

    [Fact]
    public void Hidden_columns_narrow_the_grids_to_the_visible_ones()
    {
        // Running both handlers first establishes the baseline widths before any column is hidden.
        form.GridStateChange(form.dutGrid, null);
        form.InstrGridStateChange(form.instrumentGrid, null);
        int dut_width = form.dutGrid.Width, instr_width = form.instrumentGrid.Width;
        Settings(d =>
        {
            Find<CheckBox>(d, "HideStatusCheckbox").Checked = true;
            Find<CheckBox>(d, "HideAmmeterCheckbox").Checked = true;
            Find<CheckBox>(d, "HideBLETestCheckbox").Checked = true;
        });
        // Windows raises ColumnStateChanged when a column is hidden; Mono does not
        form.GridStateChange(form.dutGrid, null);
        form.InstrGridStateChange(form.instrumentGrid, null);
        // Hiding the status column narrows the DUT grid by exactly that column's width. The guGrid
        // follows the DUT grid's width, and the instrument grid is expected to shrink by 240.
        Assert.Equal(dut_width - form.DutStatus.Width, form.dutGrid.Width);
        Assert.Equal(form.dutGrid.Width, form.guGrid.Width);
        Assert.Equal(instr_width - 240, form.instrumentGrid.Width);
    }

    [Fact]
    public void Unchanged_test_options_are_not_written_to_the_XML()
    {
        DateTime written = File.GetLastWriteTimeUtc(Xml);
        // The wait of over a second ensures that any rewrite would leave a later timestamp, even
        // on file systems with whole-second resolution.
        System.Threading.Thread.Sleep(1100);
        Settings(d => Find<CheckBox>(d, "HideCodeCheckbox").Checked = true);
        // HideCodeCheckbox only changes the display, so the XML's write time must stay the same.
        Assert.Equal(written, File.GetLastWriteTimeUtc(Xml));
    }
}
