using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelbeNix.Tests {
  /// <summary>
  /// Starts the add-in from its manifest as the stand-in's host does, and clicks its buttons.
  /// </summary>
  static class Revit {
    public static String folder() {
      return Path.GetDirectoryName(typeof(PlugIn).Assembly.Location);
    }

    public static Host start() {
      Host host = new Host(Path.Combine(folder(), "TelbeNix.addin"));
      Assert.Equal(Result.Succeeded, host.start());
      return host;
    }

    public static PushButton button(Host host, String text) {
      foreach(RibbonPanel panel in host.m_controlledApplication.m_panels) {
        PushButton button = panel.m_items.Find(item => (item != null) && (item.m_data.m_text == text));
        if(button != null) {
          return button;
        }
      }
      return null;
    }

    /// <summary>
    /// Clicks the button; each answer gets, in turn, the next dialog that opens.
    /// </summary>
    public static Result click(Host host, String text, out String message, params Action<Form>[] answers) {
      using(Dialogs dialogs = new Dialogs(answers)) {
        return host.run(button(host, text), out message);
      }
    }
  }

  /// <summary>
  /// Answers the modal dialogs that open while it lives. A dialog that no answer is left for is
  /// closed and fails the test.
  /// </summary>
  class Dialogs : IDisposable {
    private Queue<Action<Form>> m_answers;
    private List<String> m_unexpected = new List<String>();
    private Form m_answered;
    private Timer m_timer = new Timer { Interval = 100 };

    public Dialogs(Action<Form>[] answers) {
      m_answers = new Queue<Action<Form>>(answers);
      m_timer.Tick += tick;
      m_timer.Start();
    }

    public static T control<T>(Form form, String name) where T : Control {
      return (T)form.Controls.Find(name, true)[0];
    }

    public static void click(Form form, String text) {
      foreach(Button button in buttons(form)) {
        if(button.Text == text) {
          button.PerformClick();
          return;
        }
      }
      form.Close();
    }

    private static List<Button> buttons(Control parent) {
      List<Button> found = new List<Button>();
      foreach(Control control in parent.Controls) {
        if(control is Button) {
          found.Add((Button)control);
        }
        found.AddRange(buttons(control));
      }
      return found;
    }

    private void tick(Object sender, EventArgs e) {
      Form top = null;
      foreach(Form form in Application.OpenForms) {
        if(form.Visible && form.Modal) {
          top = form;
        }
      }
      if((top == null) || (top == m_answered)) {
        return;
      }
      m_answered = top;
      if(m_answers.Count > 0) {
        // Answered after this tick: an answer that opens another dialog waits in it.
        top.BeginInvoke(m_answers.Dequeue(), top);
      } else {
        m_unexpected.Add(top.Text);
        top.Close();
      }
    }

    public void Dispose() {
      m_timer.Dispose();
      Assert.Empty(m_unexpected);
      Assert.Empty(m_answers);
    }
  }
}
