/*
 * Builds the wizard as Main does for each test, points the board model at a per-test flash file,
 * and walks the pages through the form's own buttons. WizardFixture creates the form lazily on the
 * test's thread, and GoTo clicks Next until the wished state, choosing COM4 where a port is
 * needed. The WizardTests check the page order, the rebuilding of pages on Back, the hardware
 * version and reset choices, and port refresh, auto find and check. They also check how the status
 * strip and buttons reflect each choice, and that exiting needs the operator's yes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LandaVex;
using MelvaBex;
using Xunit;
using static TestUtil;

/// <summary>The wizard as Main creates it, on the stand-in board (GU on COM4 unless a test says).</summary>
public abstract class WizardFixture : IDisposable
{
    /// <summary>
    /// Set on the first read of form and disposed in Dispose. It stays null for a test that never
    /// touches the form.
    /// </summary>
    MelvaBexForm started;
    /// <summary>
    /// A fresh GUID per fixture keeps each test's files apart, so tests that run one after another
    /// cannot see each other's flash or images.
    /// </summary>
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "melvabex_tests_" + Guid.NewGuid().ToString("N"));

    protected WizardFixture()
    {
        Directory.CreateDirectory(dir);
        // Gives this test its own GU flash file. Setting PLT_GU_PORT to null leaves the GU on its
        // default port, COM4.
        Environment.SetEnvironmentVariable("PLT_GU_FLASH", Path.Combine(dir, "flash.bin"));
        Environment.SetEnvironmentVariable("PLT_GU_PORT", null);
        // Resets the GU so nothing loaded by an earlier test stays in its RAM.
        PltBoard.gu_reset();
    }

    /// <summary>Started on the test's own thread, on first use: its dialogs need that thread.</summary>
    protected MelvaBexForm form
    {
        get
        {
            if (started == null)
            {
                // Creating and showing the form here, on the calling thread, lets the dialogs it
                // raises be answered on the same thread.
                started = new MelvaBexForm();
                started.Show();
            }
            return started;
        }
    }

    public void Dispose()
    {
        // Disposes the form only if it was created, then clears the port override and deletes the
        // whole temporary directory with its files.
        if (started != null) started.Dispose();
        Environment.SetEnvironmentVariable("PLT_GU_PORT", null);
        Directory.Delete(dir, true);
    }

    protected Button Next { get { return Find<Button>(form, "NextButton"); } }
    protected Button Back { get { return Find<Button>(form, "PreviousButton"); } }

    /// <summary>
    /// Relies on the state enum being ordered like the pages, since it compares states with &lt;.
    /// It stops as soon as the current state reaches or passes the target.
    /// </summary>
    protected void GoTo(MelvaBexForm._fw_upgrade_state state)
    {
        while (form.current_state < state)
        {
            // Next stays disabled on the connection page until a port is chosen, so COM4 is picked
            // there, or the loop would never leave that page.
            if (form.current_state == MelvaBexForm._fw_upgrade_state.STATE_CONN_SETUP) Ports.SelectedItem = "COM4";
            Next.PerformClick();
        }
    }

    protected ComboBox Ports { get { return Find<ComboBox>(form, "GUComSetCombobox"); } }
}

public class WizardTests : WizardFixture
{
    [Fact]
    public void Opens_on_the_first_page_with_Back_off_and_Next_on()
    {
        // A fresh wizard starts on the init page with no hardware version chosen, so the strip
        // shows "-".
        Assert.Equal("Golden Unit - Firmware Upgrade", form.Text);
        Assert.Equal(MelvaBexForm._fw_upgrade_state.STATE_INIT, form.current_state);
        Assert.Same(form.StateInitUserControl_t, form.prev_UC);
        Assert.False(Back.Enabled);
        Assert.True(Next.Enabled);
        Assert.Equal("-", form.HWVerValStripLabel.Text);
    }

    [Fact]
    public void Next_and_Back_walk_the_pages_before_STATE_MAX_VAL_building_each_anew()
    {
        UserControl first_conn = null;
        // The index of each name is its state's enum value, 0 to 5; the loop checks both together.
        string[] pages = { "StateInitUserControl_t", "StateHwVerUserControl_t", "StateHwPrepUserControl_t",
                           "StateGUResetUserControl_t", "StateConnSetupUserControl_t", "StateBurnSPIUserControl_t" };
        for (int i = 0; i < pages.Length; i++)
        {
            Assert.Equal((MelvaBexForm._fw_upgrade_state)i, form.current_state);
            Assert.Equal(pages[i], form.prev_UC.Name);
            // Only one page may be on the form at a time, so each move must remove the page before
            // it.
            Assert.Single(form.Controls.OfType<UserControl>());
            // Index 4 is the connection page. Next is off until a port is chosen, and the page is
            // kept to check it is rebuilt on Back.
            if (i == 4)
            {
                first_conn = form.prev_UC;
                Assert.False(Next.Enabled);
                Ports.SelectedItem = "COM4";
            }
            if (i < pages.Length - 1) Next.PerformClick();
        }
        // On the last page Next becomes Finish. Going Back rebuilds the connection page, disposes
        // the old one and turns the button back into Next.
        Assert.Equal("Finish", Next.Text);
        Back.PerformClick();
        Assert.Equal(MelvaBexForm._fw_upgrade_state.STATE_CONN_SETUP, form.current_state);
        Assert.NotSame(first_conn, form.prev_UC);
        Assert.True(first_conn.IsDisposed);
        Assert.Equal("Next", Next.Text);
    }

    [Fact]
    public void Finish_and_Cancel_close_only_when_the_operator_says_yes()
    {
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_BURN_TO_SPI);
        // The burn page's Next may still be disabled before any burn, so it is forced on to reach
        // the Finish path.
        Next.Enabled = true;
        // Answering No must leave the form open on the same page.
        var asked = Answering(() => Next.PerformClick(), d => Press(d, "No"));
        Assert.Contains("Are you sure you want to exit?", asked.Single());
        Assert.False(form.IsDisposed);
        Assert.Equal(MelvaBexForm._fw_upgrade_state.STATE_BURN_TO_SPI, form.current_state);

        // Cancel followed by Yes must dispose the form.
        Answering(() => Find<Button>(form, "CancelButton").PerformClick(), d => Press(d, "Yes"));
        Assert.True(form.IsDisposed);
    }

    [Fact]
    public void The_hardware_version_is_shown_in_the_strip_and_D_adds_the_J47_line()
    {
        Next.PerformClick();
        // Index 0 is version A. Going forward shows it in the strip, enables both strip labels,
        // and gives instructions without the J47 line.
        Find<ComboBox>(form, "HWVerSetCombobox").SelectedIndex = 0;
        Next.PerformClick();
        Assert.Equal("A", form.HWVerValStripLabel.Text);
        Assert.True(form.HWVerValStripLabel.Enabled && form.HWVerStripLabel.Enabled);
        Assert.DoesNotContain("J47", Find<Label>(form, "MainLabel").Text);

        Back.PerformClick();
        Assert.Equal("A", Find<ComboBox>(form, "HWVerSetCombobox").Text);
        // Index 3 is version D. It adds the jumper J47 step at the end of the instructions and
        // shows the version D supply picture.
        Find<ComboBox>(form, "HWVerSetCombobox").SelectedIndex = 3;
        Next.PerformClick();
        Assert.Equal("D", form.HWVerValStripLabel.Text);
        Assert.EndsWith("4. Jumper J47 is placed.", Find<Label>(form, "MainLabel").Text);
        Assert.Same(form._resx._PLTVerD, Find<PictureBox>(form, "PLTSupplyPicturebox").Image);
    }

    [Fact]
    public void The_reset_mode_is_kept_when_the_page_is_built_again()
    {
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_GU_RESET_SETUP);
        Assert.True(Find<RadioButton>(form, "GUAutoRstRadiobutton").Checked);
        // The manual choice is stored in _resx._AutoRst, so it survives the page being rebuilt
        // after Next and Back.
        Find<RadioButton>(form, "GUManualRstRadiobutton").Checked = true;
        Next.PerformClick();
        Back.PerformClick();
        Assert.True(Find<RadioButton>(form, "GUManualRstRadiobutton").Checked);
        Assert.False(form._resx._AutoRst);
    }

    [Fact]
    public void Refresh_lists_the_ports_and_a_choice_sets_the_GU_port()
    {
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_CONN_SETUP);
        // No port is chosen on arrival, so GUCOM is 0 and Next is off.
        Assert.Equal(0, form.conf.GUCOM);
        Assert.False(Next.Enabled);
        Find<Button>(form, "GUComRefreshButton").PerformClick();
        // Refresh fills the list with exactly the ports the board model reports, in the same
        // order.
        Assert.Equal(PltBoard.ports, Ports.Items.Cast<string>());

        // Choosing COM5 sets GUCOM to 5 and shows it in the strip. It is kept when the page is
        // built again.
        Ports.SelectedItem = "COM5";
        Assert.Equal(5, form.conf.GUCOM);
        Assert.Equal("COM5", form.GUCOMValStripLabel.Text);
        Assert.True(Next.Enabled);

        Back.PerformClick();
        Next.PerformClick();
        Assert.Equal("COM5", Ports.SelectedItem);
    }

    [Fact]
    public void Auto_finds_and_selects_the_GU_port()
    {
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_CONN_SETUP);
        // Auto find selects the port where the GU answers, here COM4, and turns the button green.
        Find<Button>(form, "GUComAutoFindButton").PerformClick();
        Assert.Equal("COM4", Ports.SelectedItem);
        Assert.Equal(4, form.conf.GUCOM);
        Assert.Equal(System.Drawing.Color.Green, Find<Button>(form, "GUComAutoFindButton").ForeColor);
    }

    [Fact]
    public void Auto_without_a_GU_on_the_board_shows_the_failure()
    {
        // "NONE" places the GU on no port, so auto find fails with one dialog, leaves GUCOM at 0
        // and turns the button red.
        Environment.SetEnvironmentVariable("PLT_GU_PORT", "NONE");
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_CONN_SETUP);
        var shown = Answering(() => Find<Button>(form, "GUComAutoFindButton").PerformClick(), d => Press(d, "OK"));
        Assert.Contains("Could not find the Golden Unit COM port.", shown.Single());
        Assert.Equal(0, form.conf.GUCOM);
        Assert.Equal(System.Drawing.Color.Red, Find<Button>(form, "GUComAutoFindButton").ForeColor);

        // Refresh puts the button's colour back to the normal text colour.
        Find<Button>(form, "GUComRefreshButton").PerformClick();
        Assert.Equal(System.Drawing.SystemColors.ControlText, Find<Button>(form, "GUComAutoFindButton").ForeColor);
    }

    [Fact]
    public void Check_shows_success_on_the_GU_port_and_a_warning_elsewhere()
    {
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_CONN_SETUP);
        PictureBox avail = Find<PictureBox>(form, "PortAvailPicturebox");
        // COM4 holds the GU, so Check shows the success picture.
        Ports.SelectedItem = "COM4";
        Find<Button>(form, "PortVerifyButton").PerformClick();
        Assert.Same(form._resx._success, avail.Image);

        // COM5 has no GU, so Check warns, yet the strip still shows the chosen COM5.
        Ports.SelectedItem = "COM5";
        Find<Button>(form, "PortVerifyButton").PerformClick();
        Assert.Same(form._resx._warning, avail.Image);
        Assert.Equal("COM5", form.GUCOMValStripLabel.Text);
    }

    [Fact]
    public void Check_warns_when_the_port_is_taken_and_the_strip_drops_it()
    {
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_CONN_SETUP);
        Ports.SelectedItem = "COM4";
        // Holds COM4 open during the check so the form finds it taken. The finally block closes it
        // again, even if a click throws, so later tests find the port free.
        PltBoard.open_port("COM4");
        try { Find<Button>(form, "PortVerifyButton").PerformClick(); }
        finally { PltBoard.close_port("COM4"); }
        Assert.Same(form._resx._warning, Find<PictureBox>(form, "PortAvailPicturebox").Image);
        // A taken port gets the warning, and the strip drops the port back to "-".
        Assert.Equal("-", form.GUCOMValStripLabel.Text);
    }

    [Fact]
    public void Left_clicks_are_blocked_while_Check_runs()
    {
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_CONN_SETUP);
        bool panel_enabled = true, page_enabled = true;
        // Keeps the real check so the wrapper can record whether the panel and the page are
        // enabled while it runs, then still call the real check.
        _CheckCOMAvail_Callback check = form.methods_t._CheckCOMAvail;
        form.methods_t._CheckCOMAvail = port =>
        {
            panel_enabled = Find<Panel>(form, "LowerMainPanel").Enabled;
            page_enabled = form.prev_UC.Enabled;
            return check(port);
        };
        Find<Button>(form, "PortVerifyButton").PerformClick();
        Assert.False(panel_enabled);
        Assert.False(page_enabled);
        // Once the check returns, the lower panel is enabled again and the cursor is back to the
        // default.
        Assert.True(Find<Panel>(form, "LowerMainPanel").Enabled);
        Assert.Equal(Cursors.Default, form.Cursor);
    }
}
