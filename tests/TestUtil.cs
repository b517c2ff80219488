/*
 * Reflection and WinForms helpers for the GUI tests. Find, Call and Get reach controls, private
 * methods and fields by name. Answering polls the open forms on a timer, so modal dialogs raised
 * inside an action can be read and then answered by Press or Choose. This works only because the
 * timer ticks on the thread that runs the dialog's modal message loop, so the action must run on
 * the UI thread. The assembly attribute runs tests one at a time, since they change the shared
 * current folder and environment variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Helpers shared by the three programs' tests.</summary>
static class TestUtil
{
    /// <summary>
    /// Searches the whole control tree by name. Single throws if no control, or more than one
    /// control, has that name, and the cast throws if the match is not a T.
    /// </summary>
    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    /// <summary>
    /// Looks up one method by name across public, private, instance and static members; GetMethod
    /// throws AmbiguousMatchException if overloads share the name. An exception thrown inside the
    /// method is unwrapped, so tests see its own type rather than TargetInvocationException.
    /// </summary>
    public static object Call(object target, string method, params object[] args)
    {
        MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        try { return m.Invoke(target, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    public static object Get(object target, string field)
    {
        // Passing a Type reads a static field of that type. Passing an instance reads the field on
        // that object, and static fields are read with a null target.
        Type t = target as Type ?? target.GetType();
        return t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .GetValue(target is Type ? null : target);
    }

    /// <summary>
    /// Runs action while a WinForms timer answers each modal dialog (MessageBox, file dialog) that
    /// opens, by handing it to answer; returns the dialogs' texts in order.
    /// </summary>
    public static List<string> Answering(Action action, Func<Form, bool> answer)
    {
        var seen = new List<string>();
        // Forms open before the action starts, such as the main window, are never answered.
        var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // Non-modal forms are skipped. Each handled form is added to before, so a dialog
                // still open on a later tick is not recorded or answered twice.
                if (before.Contains(f) || !f.Modal) continue;
                before.Add(f);
                // Mono's MessageBox draws its message: it is in a string field of the form's type
                var drawn = f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                             .Where(x => x.FieldType == typeof(string)).Select(x => (string)x.GetValue(f));
                // Each entry is the caption, then the form's own string fields, then every
                // non-empty child text, all joined with '|'. Tests search the entry with Contains.
                seen.Add(f.Text + "|" + string.Join("|", drawn.Concat(AllTexts(f))));
                answer(f);
            }
        };
        timer.Start();
        // Modal dialogs block the action while their message loops let the timer tick. The timer
        // is stopped and disposed even if the action throws.
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); }
        return seen;
    }

    /// <summary>
    /// Depth-first: a parent's text comes before the texts of its children.
    /// </summary>
    static IEnumerable<string> AllTexts(Control c)
    {
        foreach (Control child in c.Controls)
        {
            if (!string.IsNullOrEmpty(child.Text)) yield return child.Text;
            foreach (string s in AllTexts(child)) yield return s;
        }
    }

    /// <summary>Presses the dialog's button whose text is one of texts.</summary>
    public static bool Press(Form dialog, params string[] texts)
    {
        foreach (Button b in Flatten(dialog).OfType<Button>())
        {
            // Mnemonic ampersands are stripped, so "&Yes" matches "Yes". The first matching button
            // in depth-first order is clicked.
            if (texts.Contains(b.Text.Replace("&", "")))
            {
                b.PerformClick();
                return true;
            }
        }
        return false;
    }

    /// <summary>Types path into a file dialog and presses Open.</summary>
    public static bool Choose(Form dialog, string path)
    {
        // The file-name box is the first editable ComboBox of exactly that type, not a subclass.
        // First throws if the dialog has none.
        Flatten(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
        return Press(dialog, "Open");
    }

    public static IEnumerable<Control> Flatten(Control c)
    {
        foreach (Control child in c.Controls)
        {
            yield return child;
            foreach (Control d in Flatten(child)) yield return d;
        }
    }

    /// <summary>
    /// Processes pending window messages for about ms milliseconds, sleeping 5 ms between passes,
    /// so timers and callbacks queued to the test thread can run.
    /// </summary>
    public static void Pump(int ms = 50)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
    }
}
