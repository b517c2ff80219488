/*
 * Tests firmware burning, RAM loading and version reading through the wizard's pages and directly
 * through the U_DLL and P_DLL wrappers, on the PltBoard model where the GU answers on COM4 and its
 * SPI flash is the file named by PLT_GU_FLASH. Page tests reach a page with GoTo or Page and pick
 * files through Answering, which answers each dialog an action raises and yields the dialogs'
 * texts. They then check the form's conf fields, labels and status pictures. Wrapper tests set the
 * static curr_dut_res, or register a callback that never reports, to see how each stage's result
 * becomes a system return code.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ftdi_ops;
using LandaVex;
using MelvaBex;
using p_dll_ops;
using u_dll_ops;
using Xunit;
using static TestUtil;

/// <summary>Burn, RAM test and versions of the GU's firmware (U and P DLLs), and the debug session.</summary>
public class FirmwareTests : WizardFixture
{
    /// <summary>
    /// Writes a firmware file into the test's own temporary directory, so each test starts from
    /// files no other test has touched.
    /// </summary>
    string Image(string name, string content)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllText(path, content);
        return path;
    }

    /// <summary>
    /// Walks the wizard to the burn page and picks the file in the browse dialog. The file is only
    /// valid if the Burn button then turns on.
    /// </summary>
    StateBurnSPIUserControl BurnPage(string file)
    {
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_BURN_TO_SPI);
        var shown = Answering(() => Find<Button>(form, "NewFwBrowseButton").PerformClick(), d => Choose(d, file));
        Assert.True(Find<Button>(form, "NewFwBurnButton").Enabled);
        return form.StateBurnSPIUserControl_t;
    }

    /// <summary>
    /// Clicks Burn, answers every dialog with OK and returns their texts joined by newlines. An
    /// empty result means the burn raised no dialog at all.
    /// </summary>
    string Burn()
    {
        return string.Join("\n", Answering(() => Find<Button>(form, "NewFwBurnButton").PerformClick(), d => Press(d, "OK")));
    }

    /// <summary>
    /// Gives the app and BLE versions that PltBoard reads from an image, in the same order as the
    /// conf fields they are compared with.
    /// </summary>
    static string[] Versions(byte[] image)
    {
        string app, ble;
        PltBoard.image_versions(image, out app, out ble);
        return new[] { app, ble };
    }

    [Fact]
    public void Burn_programs_the_flash_and_shows_the_booted_versions()
    {
        // The content only has to be non-empty: the DLL's run reports a file error on an empty
        // image and stops before the flash is touched.
        string first = Image("first.hex", ":10000000AA");
        var page = BurnPage(first);
        Assert.Equal(first, Find<TextBox>(form, "NewFwFilePathTextbox").Text);
        // After a successful burn, the expected versions are the ones PltBoard reads back from the
        // first file's bytes. The flash file must then hold exactly those bytes.
        Assert.Empty(Burn());
        Assert.Equal(Versions(File.ReadAllBytes(first)), new[] { form.conf.VerLoadNewAppFW, form.conf.VerLoadNewBleFW });
        Assert.Equal(form.conf.VerLoadNewAppFW, Find<Label>(form, "NewFwAppVerValLabel").Text);
        Assert.Same(form._resx._success, Find<PictureBox>(form, "FwBurnStatusPicturebox").Image);
        Assert.Equal(_sys_ret_code.SYS_CONFIG_SUCCESS, form.conf.FwBurn);
        Assert.True((bool)Get(page, "FwMemEr") && (bool)Get(page, "FwVerMatch"));
        Assert.True(Next.Enabled);
        Assert.Equal(File.ReadAllBytes(first), File.ReadAllBytes(Environment.GetEnvironmentVariable("PLT_GU_FLASH")));

        // A second burn of different content must replace the shown versions, so they cannot be
        // left over from the first run.
        Answering(() => Find<Button>(form, "NewFwBrowseButton").PerformClick(), d => Choose(d, Image("second.hex", ":10000000BB")));
        Burn();
        Assert.NotEqual(Versions(File.ReadAllBytes(first))[0], form.conf.VerLoadNewAppFW);
    }

    [Fact]
    public void Burn_on_a_port_without_the_GU_or_of_an_empty_file_ends_in_the_warning()
    {
        string good = Image("good.hex", ":10000000AA");
        BurnPage(good);
        Burn();
        // Keeps the flash bytes of the good burn. The failing burns below must leave the flash
        // exactly as they found it.
        byte[] burnt = File.ReadAllBytes(Environment.GetEnvironmentVariable("PLT_GU_FLASH"));

        // COM5 is not the GU's port, so the DLL's run reports UDLL_RET_DUT_NOT_CONNECTED before it
        // erases anything. The test expects the warning, a config error and FwMemEr false.
        form.conf.GUCOM = 5;
        Assert.Contains("Could not burn the firmware", Burn());
        Assert.Same(form._resx._warning, Find<PictureBox>(form, "FwBurnStatusPicturebox").Image);
        Assert.Equal(_sys_ret_code.SYS_CONFIG_ERROR, form.conf.FwBurn);
        Assert.False((bool)Get(form.StateBurnSPIUserControl_t, "FwMemEr"));

        form.conf.GUCOM = 4;
        // An empty file makes the DLL's run report UDLL_RET_FILE_ERROR before it erases, which is
        // why the flash still equals the earlier burn. Next stays enabled even after a failed
        // burn.
        Answering(() => Find<Button>(form, "NewFwBrowseButton").PerformClick(), d => Choose(d, Image("empty.hex", "")));
        Assert.Contains("Could not burn the firmware", Burn());
        Assert.Equal(string.Empty, form.conf.VerLoadNewAppFW);
        Assert.Equal(burnt, File.ReadAllBytes(Environment.GetEnvironmentVariable("PLT_GU_FLASH")));
        Assert.True(Next.Enabled);
    }

    [Fact]
    public void Browse_refuses_another_file_type_as_the_New_FW_page_does()
    {
        GoTo(MelvaBexForm._fw_upgrade_state.STATE_BURN_TO_SPI);
        string bin = Image("fw.bin", "x");
        // Any dialog titled Error is answered with OK; any other dialog is the file chooser and
        // gets the .bin file. The last text shown must be the file-type error, and no path may be
        // stored.
        var shown = Answering(() => Find<Button>(form, "NewFwBrowseButton").PerformClick(), d => d.Text == "Error" ? Press(d, "OK") : Choose(d, bin));
        Assert.Contains("wrong filetype", shown.Last());
        Assert.False(Find<Button>(form, "NewFwBurnButton").Enabled);
        Assert.Equal(string.Empty, form.conf.NewFwPath);

        string hex = Image("fw.hex", "x");
        BurnPage(hex);
        // Cancelling the chooser must not raise an error and must keep the .hex path picked
        // earlier, with Burn still enabled.
        var cancelled = Answering(() => Find<Button>(form, "NewFwBrowseButton").PerformClick(), d => d.Text == "Error" ? Press(d, "OK") : Press(d, "Cancel"));
        Assert.DoesNotContain(cancelled, t => t.StartsWith("Error"));
        Assert.Equal(hex, form.conf.NewFwPath);
        Assert.True(Find<Button>(form, "NewFwBurnButton").Enabled);
    }

    [Fact]
    public void Manual_reset_asks_the_operator_before_the_burn()
    {
        // With auto reset off, the burn shows a prompt to press the reset button. Burn's OK answer
        // lets it go on to success.
        form._resx._AutoRst = false;
        BurnPage(Image("fw.s19", "S0030000FC"));
        Assert.Contains("Press the reset button", Burn());
        Assert.Same(form._resx._success, Find<PictureBox>(form, "FwBurnStatusPicturebox").Image);
    }

    /// <summary>
    /// Builds a page directly from the form's conf, methods and resources and makes it the current
    /// page, without walking the wizard to it.
    /// </summary>
    T Page<T>(Func<_fw_upgrade_config, _methods, _fw_upgrade_resources, T> build) where T : UserControl
    {
        T page = build(form.conf, form.methods_t, form._resx);
        form.Controls.Add(page);
        page.BringToFront();
        form.prev_UC = page;
        return page;
    }

    [Fact]
    public void Update_fills_the_seven_versions()
    {
        form.conf.GUCOM = 4;
        // Seeds the flash with content, so the current firmware versions are read from a known
        // image.
        File.WriteAllText(Environment.GetEnvironmentVariable("PLT_GU_FLASH"), "burnt image");
        Page((c, m, r) => new StateCurrSWVerUserControl(c, m, r));
        Assert.Equal("Skip", Next.Text);
        Find<Button>(form, "ProgVerUpButton").PerformClick();
        // The test only checks that these tool and DLL version boxes are filled, not what they
        // hold.
        string[] fields = { "VerFWUpGUIValTextbox", "VerLorvofenDllValTextbox", "VerPDllValTextbox", "VerUDllValTextbox", "VerFlashProgValTextbox" };
        Assert.All(fields, f => Assert.NotEqual(string.Empty, Find<TextBox>(form, f).Text));
        Assert.Equal(Versions(File.ReadAllBytes(Environment.GetEnvironmentVariable("PLT_GU_FLASH"))),
                     new[] { Find<TextBox>(form, "CurrFwAppVerValTextbox").Text, Find<TextBox>(form, "CurrFwBleVerValTextbox").Text });
        // Before the update the button reads Skip; once versions are filled it reads Next.
        Assert.Equal("Next", Next.Text);
    }

    [Fact]
    public void Test_loads_the_file_into_RAM_and_shows_its_versions()
    {
        form.conf.GUCOM = 4;
        // Seeds the flash so the test can prove that the RAM load below leaves it untouched.
        File.WriteAllText(Environment.GetEnvironmentVariable("PLT_GU_FLASH"), "burnt image");
        string fw = Image("new.txt", "new image");
        Page((c, m, r) => new StateNewSWVerUserControl(c, m, r));
        Answering(() => Find<Button>(form, "NewFwFilePathButton").PerformClick(), d => Choose(d, fw));
        // Picking a file alone does not enable Next; only a successful load does.
        Assert.False(Next.Enabled);
        Find<Button>(form, "NewFwLoadButton").PerformClick();
        // The checked versions come from the loaded file. The flash must still hold "burnt image"
        // afterwards.
        Assert.Equal(Versions(File.ReadAllBytes(fw)), new[] { form.conf.VerCheckNewAppFW, form.conf.VerCheckNewBleFW });
        Assert.Equal(form.conf.VerCheckNewAppFW, Find<TextBox>(form, "NewFwAppVerValTextbox").Text);
        Assert.True(Next.Enabled);
        Assert.Equal("burnt image", File.ReadAllText(Environment.GetEnvironmentVariable("PLT_GU_FLASH")));

        var cancelled = Answering(() => Find<Button>(form, "NewFwFilePathButton").PerformClick(), d => d.Text == "Error" ? Press(d, "OK") : Press(d, "Cancel"));
        Assert.DoesNotContain(cancelled, t => t.StartsWith("Error"));
        Assert.Equal(fw, Find<TextBox>(form, "NewFwFilePathTextbox").Text);

        // COM3 is not the GU's port, so the load fails with a single dialog and Next goes back to
        // disabled.
        form.conf.GUCOM = 3;
        var shown = Answering(() => Find<Button>(form, "NewFwLoadButton").PerformClick(), d => Press(d, "OK"));
        Assert.Contains("Could not load the firmware", shown.Single());
        Assert.False(Next.Enabled);
    }

    [Fact]
    public unsafe void P_DLL_runStates_stops_at_the_first_failing_stage_with_its_substitute_code()
    {
        var versions = new __pdll_fw_versions();
        using (var p = new P_DLL(&versions))
        {
            // COM5 has no GU, so the first stage fails and curr_dut_res holds the start stage's
            // error.
            Assert.Equal(_sys_ret_code.SYS_RET_ERROR, p._pdll_read_fw_versions(5));
            Assert.Equal(__PDLL_RETURN_CODES.PDLL_RET_START_ERROR, Get(typeof(P_DLL), "curr_dut_res"));

            // On the right port but with an empty flash, no version can be read. The test expects
            // PDLL_RET_UNCORRECTABLE_ERROR.
            Assert.Equal(_sys_ret_code.SYS_RET_ERROR, p._pdll_read_fw_versions(4));   // flash empty: no version
            Assert.Equal(__PDLL_RETURN_CODES.PDLL_RET_UNCORRECTABLE_ERROR, Get(typeof(P_DLL), "curr_dut_res"));

            File.WriteAllText(Environment.GetEnvironmentVariable("PLT_GU_FLASH"), "image");
            Assert.Equal(_sys_ret_code.SYS_RET_OK, p._pdll_read_fw_versions(4));
            // The BLE version copied into the versions struct must match what PltBoard reads from
            // the flash image.
            Assert.Equal(Versions(File.ReadAllBytes(Environment.GetEnvironmentVariable("PLT_GU_FLASH")))[1], new string(versions.ble_ver));

            // the GU goes silent: its stage fails when the wait ends, not on the last run's result
            P_DLL._PDLLCallBackDelegate silent = (port, status, stats) => { };
            // The callback ignores every status. The DLL therefore never answers, and the stage
            // can only end through its op_timeout of 200 ms.
            var device = new __pdll_device { com_port = 4, callback = Marshal.GetFunctionPointerForDelegate(silent) };
            _pdll_proc_opts* stages = stackalloc _pdll_proc_opts[4];
            stages[0] = new _pdll_proc_opts { state = __pdll_test_id.PDLL_TEST_FW_VERSION, op_timeout = 200, test_result_ok = __PDLL_RETURN_CODES.PDLL_RET_FW_VER_OK };
            Assert.Equal(_sys_ret_code.SYS_RET_ERROR, p.runStates(stages, &device));
            // Only the delegate's function pointer is handed on, and that pointer does not keep
            // the delegate alive. KeepAlive stops the collector from freeing it while runStates
            // may still call it.
            GC.KeepAlive(silent);
        }
    }

    [Fact]
    public unsafe void P_DLL_check_passes_only_the_ok_code()
    {
        var versions = new __pdll_fw_versions();
        var p = new P_DLL(&versions);
        // curr_dut_res is private and static, so it is read and set through reflection.
        var field = typeof(P_DLL).GetField("curr_dut_res", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
        field.SetValue(null, __PDLL_RETURN_CODES.PDLL_RET_COM_INIT_OK);
        // A result equal to the expected OK code passes.
        Assert.Equal(_sys_ret_code.SYS_RET_OK, p._pdll_check_dut_res(__PDLL_RETURN_CODES.PDLL_RET_COM_INIT_OK, __PDLL_RETURN_CODES.PDLL_RET_COM_INIT_ERROR));
        // COM_INIT_OK against the FW_VER stage fails, and curr_dut_res becomes
        // PDLL_RET_UNCORRECTABLE_ERROR rather than the stage's error.
        Assert.Equal(_sys_ret_code.SYS_RET_ERROR, p._pdll_check_dut_res(__PDLL_RETURN_CODES.PDLL_RET_FW_VER_OK, __PDLL_RETURN_CODES.PDLL_RET_FW_VER_ERROR));
        Assert.Equal(__PDLL_RETURN_CODES.PDLL_RET_UNCORRECTABLE_ERROR, field.GetValue(null));
        field.SetValue(null, __PDLL_RETURN_CODES.PDLL_RET_DUT_NOT_CONNECTED);
        // PDLL_RET_DUT_NOT_CONNECTED is replaced by the stage's own error code, here
        // PDLL_RET_START_ERROR.
        p._pdll_check_dut_res(__PDLL_RETURN_CODES.PDLL_RET_START_OK, __PDLL_RETURN_CODES.PDLL_RET_START_ERROR);
        Assert.Equal(__PDLL_RETURN_CODES.PDLL_RET_START_ERROR, field.GetValue(null));
    }

    [Fact]
    public unsafe void U_DLL_runStates_stops_at_the_first_failing_stage_and_leaves_the_flash()
    {
        string flash = Environment.GetEnvironmentVariable("PLT_GU_FLASH");
        File.WriteAllText(flash, "old");
        var versions = new __udll_fw_versions();
        using (var u = new U_DLL(&versions) { baudRate = 115200 })
        {
            // Port 6 has no GU, so the run reports UDLL_RET_DUT_NOT_CONNECTED and the test expects
            // that code to stay as it is.
            Assert.Equal(_sys_ret_code.SYS_RET_ERROR, u._udll_load_fw(Image("a.hex", "new"), 6, true, true));
            Assert.Equal(__UDLL_RETURN_CODES.UDLL_RET_DUT_NOT_CONNECTED, U_DLL.curr_dut_res);
            // A missing file is reported as UDLL_RET_FILE_ERROR before any erase. The check turns
            // it into the erase stage's error, so the flash still reads "old".
            Assert.Equal(_sys_ret_code.SYS_RET_ERROR, u._udll_load_fw(Path.Combine(dir, "missing.hex"), 4, true, true));
            Assert.Equal(__UDLL_RETURN_CODES.UDLL_RET_ERASE_ERROR, U_DLL.curr_dut_res);
            Assert.Equal("old", File.ReadAllText(flash));

            // With the third argument false, the load succeeds but the flash keeps "old", as a RAM
            // load leaves it.
            Assert.Equal(_sys_ret_code.SYS_RET_OK, u._udll_load_fw(Image("b.hex", "new"), 4, false, true));
            Assert.Equal("old", File.ReadAllText(flash));
            // 10000 bytes are written in chunks. The flash file must end up with all 10000 bytes,
            // so no chunk may be lost at the end.
            Assert.Equal(_sys_ret_code.SYS_RET_OK, u._udll_load_fw(Image("c.hex", new string('x', 10000)), 4, true, true));
            Assert.Equal(10000, new FileInfo(flash).Length);

            // the GU goes silent: its stage fails when the wait ends, not on the last run's result
            U_DLL._UDLLCallBackDelegate silent = (port, status, data, length) => { };
            var prog = new __udll_params { com_port = 4, callback = Marshal.GetFunctionPointerForDelegate(silent) };
            _udll_proc_opts* stages = stackalloc _udll_proc_opts[2];
            // Only the second stage is marked to run. It expects UDLL_RET_PROG_OK within 200 ms,
            // which the silent callback never sends.
            stages[1] = new _udll_proc_opts { execute = 1, op_timeout = 200, dut_res_ok = __UDLL_RETURN_CODES.UDLL_RET_PROG_OK };
            u._udll_init();
            Assert.Equal(_sys_ret_code.SYS_RET_ERROR, u.runStates(stages, &prog, null));
            // Keeps the delegate alive until runStates is done with its function pointer.
            GC.KeepAlive(silent);
        }
    }

    [Fact]
    public unsafe void U_DLL_check_substitutes_the_stage_error_or_not_connected()
    {
        var versions = new __udll_fw_versions();
        var u = new U_DLL(&versions);
        var ok = __UDLL_RETURN_CODES.UDLL_RET_PROG_OK;
        var err = __UDLL_RETURN_CODES.UDLL_RET_PROG_ERROR;
        // Each of these failure codes must become the stage's own error code (UDLL_RET_PROG_ERROR
        // here), and the check returns SYS_RET_ERROR.
        foreach (var c in new[] { __UDLL_RETURN_CODES.UDLL_RET_FILE_ERROR, __UDLL_RETURN_CODES.UDLL_RET_BAUD_CHANGE_FAIL, __UDLL_RETURN_CODES.UDLL_RET_NO_ACK_FROM_HOST })
        {
            U_DLL.curr_dut_res = c;
            Assert.Equal(_sys_ret_code.SYS_RET_ERROR, u._udll_check_dut_res(ok, err));
            Assert.Equal(err, U_DLL.curr_dut_res);
        }
        // Codes that are neither the expected OK nor a failure of their own, including
        // UDLL_RET_DUT_NOT_CONNECTED itself, end as UDLL_RET_DUT_NOT_CONNECTED.
        foreach (var c in new[] { __UDLL_RETURN_CODES.UDLL_RET_ERASE_OK, __UDLL_RETURN_CODES.UDLL_RET_OK, __UDLL_RETURN_CODES.UDLL_RET_DUT_NOT_CONNECTED })
        {
            U_DLL.curr_dut_res = c;
            u._udll_check_dut_res(ok, err);
            Assert.Equal(__UDLL_RETURN_CODES.UDLL_RET_DUT_NOT_CONNECTED, U_DLL.curr_dut_res);
        }
        U_DLL.curr_dut_res = ok;
        Assert.Equal(_sys_ret_code.SYS_RET_OK, u._udll_check_dut_res(ok, err));
    }

    [Fact]
    public unsafe void U_DLL_timeout_grows_with_size_baud_rate_and_blocks()
    {
        var versions = new __udll_fw_versions();
        var u = new U_DLL(&versions);
        // For 10000 bytes at 115200 baud, 100 blocks give 2400 and no blocks give 1000. For 4096
        // bytes with 100 blocks the result is 1100.
        Assert.Equal(2400u, u.timeout_calc_size(10000, 115200, 100));
        Assert.Equal(1100u, u.timeout_calc_size(4096, 115200, 100));
        Assert.Equal(1000u, u.timeout_calc_size(10000, 115200, 0));
        // Halving the baud rate to 57600 doubles the block-free timeout for the same size, from
        // 1000 to 2000.
        Assert.Equal(2000u, u.timeout_calc_size(10000, 57600, 0));
    }

    [Fact]
    public unsafe void The_callback_waits_for_its_stage_check_and_a_reset_releases_it()
    {
        var versions = new __pdll_fw_versions();
        var p = new P_DLL(&versions);
        // COM5 fails, but the call still registers the callback, so pdll_ch holds a delegate the
        // test can call as the DLL would.
        p._pdll_read_fw_versions(5);   // registers the callback
        var callback = (P_DLL._PDLLCallBackDelegate)P_DLL.pdll_ch.Target;
        Assert.Equal(_sys_ret_code.SYS_RET_OK, p._reset_event_handlers());
        // Calls the callback on another thread, as the DLL's own thread would.
        var dll = new Thread(() => callback(4, (int)__PDLL_RETURN_CODES.PDLL_RET_START_OK, null));
        dll.Start();
        var started = DateTime.Now;
        // The wait must end well before its 5000 ms timeout, which shows that the callback
        // signalled the state change.
        p._wait_single_DUT_state_change(5000);
        Assert.True((DateTime.Now - started).TotalMilliseconds < 4000);
        // The callback thread is still blocked 300 ms later: it waits for its stage check before
        // it returns.
        Assert.False(dll.Join(300));
        // Resetting the event handlers releases the blocked callback, so its thread can finish.
        Assert.Equal(_sys_ret_code.SYS_RET_OK, p._reset_event_handlers());
        Assert.True(dll.Join(1000));
    }

    [Fact]
    public unsafe void M12_the_debug_session_opens_its_log_and_Dispose_closes_it()
    {
        var cfg = new __cfg_params { dbg_en = 1 };
        string log = Path.Combine(dir, "dbg.log");
        // Writes the log path into the fixed char buffer that the debug session reads its file
        // name from.
        Module1.string_to_char(log, cfg.dbg_file);
        var dbg = new DBG(&cfg);
        // The log is read while the session is still open, so it has to be opened with shared
        // read-write access.
        Assert.Contains("debug session opened", ReadShared(log));
        Assert.True((bool)Get(dbg, "dbg_en"));
        dbg.Dispose();
        Assert.Contains("debug session closed", File.ReadAllText(log));
    }

    static string ReadShared(string path)
    {
        // File.ReadAllText allows other readers only, so it cannot open a file that another stream
        // is still writing. FileShare.ReadWrite lets the read work while the session holds the
        // log.
        using (var s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (var r = new StreamReader(s)) return r.ReadToEnd();
    }

    [Fact]
    public unsafe void M13_Dispose_closes_the_FTDI_handle_and_zeroes_it()
    {
        // The handle points at a local int, so the test can watch the pointer itself go to null
        // after Dispose.
        int device = 1;
        var ftdi = new FTDI_OPS { ftHandle_p = &device };
        ftdi.Dispose();
        Assert.True(ftdi.ftHandle_p == null);
    }
}
