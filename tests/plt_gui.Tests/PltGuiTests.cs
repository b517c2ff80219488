/*
 * Shared fixture and window tests for the production line window. Each test gets a fresh temporary
 * folder, made the current directory, holding copies of the sample parameter XML, an icon and
 * cfg_gui.exe. A stubs folder is put first on PATH, and PLT_VIEWER_LOG points at a log in that
 * folder; tests find which files the window opened in a viewer by reading this log. The window is
 * created only on first use of form, so a test may rewrite or delete plt_gui_params.xml beforehand
 * and see the window load the changed file. Dispose closes the window, returns to the build folder
 * and deletes the temporary one.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using plt_gui;
using Xunit;
using static TestUtil;

/// <summary>
/// The main window as Main creates it, started in a working folder of its own that holds a copy
/// of the sample parameter XML and the icons.
/// </summary>
public class PltGuiFixture : IDisposable
{
    /// <summary>
    /// One unique folder per fixture, so tests never share files; the "N" GUID format has no
    /// dashes.
    /// </summary>
    protected readonly string dir = Path.Combine(Path.GetTempPath(), "plt_gui_tests_" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Captured before the constructor changes the current directory. It is the source of the
    /// copied files and the folder restored on Dispose.
    /// </summary>
    protected readonly string bin = Directory.GetCurrentDirectory();
    protected readonly string viewer_log;
    plt_gui_MainForm started;

    public PltGuiFixture()
    {
        Directory.CreateDirectory(Path.Combine(dir, "icons"));
        File.Copy(Path.Combine(bin, "plt_gui_params.xml"), Xml);
        File.Copy(Path.Combine(bin, "icons", "settings.ico"), Path.Combine(dir, "icons", "settings.ico"));
        File.Copy(Path.Combine(bin, "cfg_gui.exe"), Path.Combine(dir, "cfg_gui.exe"));
        viewer_log = Path.Combine(dir, "viewer.log");
        Environment.SetEnvironmentVariable("PLT_VIEWER_LOG", viewer_log);
        // The stubs folder is three levels above the test output folder, and its path is joined
        // with ':'. The StartsWith check keeps later fixtures from prefixing PATH again.
        string stubs = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "stubs"));
        if (!Environment.GetEnvironmentVariable("PATH").StartsWith(stubs))
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        // From here on, relative paths, including those the window uses, resolve inside dir.
        Directory.SetCurrentDirectory(dir);
    }

    protected string Xml { get { return Path.Combine(dir, "plt_gui_params.xml"); } }

    /// <summary>Started on the test's own thread, on first use: its dialogs need that thread.</summary>
    protected plt_gui_MainForm form
    {
        get
        {
            if (started == null)
            {
                started = new plt_gui_MainForm();
                started.Show();
            }
            return started;
        }
    }

    public virtual void Dispose()
    {
        // A test may already have disposed the window, as the Exit test does.
        if (started != null && !started.IsDisposed) started.Dispose();
        // Moves out of dir before it is deleted recursively.
        Directory.SetCurrentDirectory(bin);
        Directory.Delete(dir, true);
    }

    protected string Write(string name, string xml)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllText(path, xml);
        return path;
    }

    protected static string SampleWith(string original, string replacement)
    {
        // During a test the current folder is dir, so this reads the working copy. Assert.Contains
        // fails the test when original is absent, so a replacement can never silently do nothing.
        string sample = File.ReadAllText(Path.Combine(Directory.GetCurrentDirectory(), "plt_gui_params.xml"));
        Assert.Contains(original, sample);
        return sample.Replace(original, replacement);
    }

    protected string Viewed()
    {
        // Waits up to about 5 s (100 × 50 ms) for the viewer to create its log, then 100 ms more
        // for it to finish writing. Returns empty text if no log appears.
        for (int i = 0; i < 100 && !File.Exists(viewer_log); i++) Thread.Sleep(50);
        Thread.Sleep(100);
        return File.Exists(viewer_log) ? File.ReadAllText(viewer_log) : "";
    }

    protected string[] Row(DataGridView grid, int row)
    {
        // Returns every cell as text; Convert.ToString turns a null value into an empty string.
        return grid.Rows[row].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
    }
}

public class PltGuiWindowTests : PltGuiFixture
{
    [Fact]
    public void The_window_shows_the_sample_parameters()
    {
        Assert.Equal("CalveZa Production Line Tool", form.Text);
        Assert.IsType<GUI_plt_state_idle>(form.states);
        Assert.Equal("DA14705", form.IcLabel.Text);
        Assert.Equal("80:EA:CA:00:00:00", form.BdANextLabel.Text);
        Assert.Equal("80:EA:CA:00:00:FF", form.BdAEndLabel.Text);
        // The range from next 00:00:00 to end 00:00:FF, counted inclusively, gives 256 addresses
        // left.
        Assert.Equal("256", form.StatsLeftDataLabel.Text);
        Assert.Equal(new[] { "1", "2", "3", "4" }, form.dutGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
        Assert.Equal("COM4", Row(form.guGrid, 0)[1]);
        Assert.Equal(Xml, form.XmlFileTextbox.Text);
        Assert.Equal("Retest failed: Disabled", form.StatusStripRetry.Text);
        Assert.True(form.GuCheckbox.Checked && !form.ComEnumCheckbox.Checked);
    }

    [Fact]
    public void Without_the_XML_the_window_opens_empty()
    {
        // Deleted before form is first read, so the window is built with no file to load.
        File.Delete(Xml);
        Assert.Empty(form.dutGrid.Rows.Cast<DataGridViewRow>());
        Assert.Empty(form.guGrid.Rows.Cast<DataGridViewRow>());
        Assert.Equal(string.Empty, form.conf.xml_path);
    }

    [Fact]
    public void Statistics_total_and_left_follow_the_XML()
    {
        File.WriteAllText(Xml, SampleWith("<statistics pass=\"0\" fail=\"0\" runs=\"0\" />", "<statistics pass=\"7\" fail=\"2\" runs=\"3\" />")
            .Replace("next=\"80:EA:CA:00:00:00\"", "next=\"80:EA:CA:00:00:FE\""));
        // Total is pass plus fail, 7 + 2 = 9. Left runs from next 00:00:FE to end 00:00:FF
        // inclusive, giving 2.
        Assert.Equal("9", form.StatsTotalDataLabel.Text);
        Assert.Equal("2", form.StatsLeftDataLabel.Text);
        Assert.Equal("3", form.StatsRunsDataLabel.Text);
    }

    [Fact]
    public void Open_XML_loads_the_chosen_file_and_Refresh_loads_it_again()
    {
        string other = Write("other.xml", SampleWith("<active_duts>0x000F</active_duts>", "<active_duts>0x0005</active_duts>").Replace("DA14705", "DA14706"));
        Answering(() => form.OpenXmlFileMenuItem.PerformClick(), d => Choose(d, other));
        Assert.Equal("DA14706", form.IcLabel.Text);
        // The mask 0x0005 has bits 0 and 2 set, giving rows for DUTs 1 and 3.
        Assert.Equal(new[] { "1", "3" }, form.dutGrid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value));
        Assert.Equal(other, form.XmlFileTextbox.Text);

        // Refresh must re-read the same path from disk, and com_port 6 then shows as COM6.
        File.WriteAllText(other, File.ReadAllText(other).Replace("com_port=\"4\"", "com_port=\"6\""));
        form.RefreshXmlFileMenuItem.PerformClick();
        Assert.Equal("COM6", Row(form.guGrid, 0)[1]);
    }

    [Fact]
    public void A_file_that_does_not_parse_leaves_the_window_and_says_so()
    {
        string bad = Write("bad.xml", SampleWith("<active_duts>0x000F</active_duts>", "<active_duts>zz</active_duts>"));
        // Two dialogs arrive. The file dialog is answered with the bad file; the error box,
        // recognised by the window's caption, is closed with OK and is the last entry in shown.
        var shown = Answering(() => form.OpenXmlFileMenuItem.PerformClick(), d => d.Text == "CalveZa Production Line Tool" ? Press(d, "OK") : Choose(d, bad));
        Assert.Contains("Failed to load the XML parameter file.", shown.Last());
        // The failed load keeps the previous file and its four DUT rows.
        Assert.Equal(Xml, form.XmlFileTextbox.Text);
        Assert.Equal(4, form.dutGrid.Rows.Count);
    }

    [Fact]
    public void View_XML_and_Open_CSV_open_the_files_in_the_viewer()
    {
        form.ViewXmlFileMenuItem.PerformClick();
        // The viewer log records the path it was asked to open.
        Assert.Contains(Xml, Viewed());

        string csv = Write("results.csv", "DUT,Result\n1,PASS\n");
        Answering(() => form.OpenCsvFileMenuItem.PerformSelect(), d => Choose(d, csv));
        Assert.Contains(csv, Viewed());
    }

    [Fact]
    public void Run_Configuration_PLT_starts_cfg_gui_from_the_same_folder()
    {
        form.RunCfgGuiMenuItem.PerformClick();
        try
        {
            Assert.NotNull(form.cfg_gui_process);
            Assert.Contains("cfg_gui.exe", form.cfg_gui_process.StartInfo.FileName);
            // Waits a second, so a process that failed at start would already have exited. The
            // Kill in finally stops it from outliving the test.
            Thread.Sleep(1000);
            Assert.False(form.cfg_gui_process.HasExited);
        }
        finally
        {
            form.cfg_gui_process.Kill();
        }
    }

    [Fact]
    public void Exit_ends_the_program_and_closes_the_debug_session_and_the_CFG_DLL()
    {
        // Enables debug and moves its log into dir before the window is created, so the session's
        // closing line can be read after Exit.
        File.WriteAllText(Xml, SampleWith("<debug enable=\"0\"", "<debug enable=\"1\"").Replace("plt_gui_debug.log", Path.Combine(dir, "dbg.log")));
        var window = form;
        ((MenuItem)window.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == "Exit")).PerformClick();
        // Exit must dispose the window and clear its state object.
        Assert.True(window.IsDisposed);
        Assert.Null(window.states);
        Assert.Contains("debug session closed", File.ReadAllText(Path.Combine(dir, "dbg.log")));
    }

    [Fact]
    public void While_a_run_is_busy_Exit_is_ignored_and_closing_is_cancelled()
    {
        var idle = form.states;
        // Replacing the idle state with a GU check state makes the window count as busy, and both
        // Exit and Close must then leave it open. The busy state is disposed and idle is restored,
        // so cleanup finds an idle window.
        form.states = new GUI_plt_state_gu_check(form);
        ((MenuItem)form.Menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(m => m.Text == "Exit")).PerformClick();
        form.Close();
        Assert.False(form.IsDisposed);
        form.states.Dispose();
        form.states = idle;
    }
}
