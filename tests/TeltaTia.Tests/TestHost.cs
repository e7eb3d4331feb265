using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms controls share one UI thread and one display: no parallel runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeltaTia.Tests
{
  /// <summary>
  /// Shows controls on a real form under the X display and drives them as the user's mouse and
  /// keyboard would.
  /// </summary>
  internal static class TestHost
  {
    /// <summary>Shows the control docked in a new form of the given client size and pumps until it is laid out.</summary>
    public static Form Show(Control control, int width = 900, int height = 400)
    {
      Form form = new Form();
      form.StartPosition = FormStartPosition.Manual;
      form.Location = new Point(0, 0);
      form.ClientSize = new Size(width, height);
      control.Dock = DockStyle.Fill;
      form.Controls.Add(control);
      form.Show();
      Pump();
      return form;
    }

    /// <summary>Processes pending window messages (paints, BeginInvoke calls) for a while.</summary>
    public static void Pump(int milliseconds = 100)
    {
      DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
      do
      {
        Application.DoEvents();
        Thread.Sleep(5);
      }
      while (DateTime.Now < until);
    }

    /// <summary>Reads a private instance field of the owner's own class.</summary>
    public static T Field<T>(object owner, string name)
    {
      return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    /// <summary>Calls a protected or private instance method, as the window messages would.</summary>
    public static object Call(object target, string method, params object[] args)
    {
      for (Type t = target.GetType(); t != null; t = t.BaseType)
      {
        foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          if (m.Name == method && m.GetParameters().Length == args.Length)
          {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
          }
        }
      }
      throw new MissingMethodException(target.GetType().Name, method);
    }

    public static void MouseDown(Control c, int x, int y, MouseButtons button = MouseButtons.Left, int clicks = 1)
    {
      Call(c, "OnMouseDown", new MouseEventArgs(button, clicks, x, y, 0));
    }

    public static void MouseMove(Control c, int x, int y, MouseButtons button = MouseButtons.None)
    {
      Call(c, "OnMouseMove", new MouseEventArgs(button, 0, x, y, 0));
    }

    public static void MouseUp(Control c, int x, int y, MouseButtons button = MouseButtons.Left)
    {
      Call(c, "OnMouseUp", new MouseEventArgs(button, 1, x, y, 0));
    }

    /// <summary>
    /// Holds Shift, Control or Alt down for Control.ModifierKeys until disposed. Mono's X11 driver
    /// reads them from its key state table, which the X key events fill.
    /// </summary>
    public static IDisposable Hold(Keys modifiers)
    {
      Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
      object keyboard = x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
      byte[] table = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
      int[] keys = { (modifiers & Keys.Shift) != 0 ? 16 : 0, (modifiers & Keys.Control) != 0 ? 17 : 0, (modifiers & Keys.Alt) != 0 ? 18 : 0 };
      foreach (int k in keys)
        if (k != 0) table[k] = 0x80;
      return new Release(() => { foreach (int k in keys) if (k != 0) table[k] = 0; });
    }

    private sealed class Release : IDisposable
    {
      private readonly Action _action;
      public Release(Action action) { _action = action; }
      public void Dispose() { _action(); }
    }
  }
}
