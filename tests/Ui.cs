using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit.Sdk;

[assembly: FMEA.Tests.FinalizeBeforeEachTest]

namespace FMEA.Tests
{
    /// <summary>
    /// Mono's finalizer thread deletes the GDI+ fonts of the forms an earlier test left to the collector while a test
    /// draws, and libgdiplus can't take both at once (seen: a crash in GdipDeleteFont): they are finalized before each
    /// test, while nothing draws (tests/run makes the collector's young space large, so it seldom runs in a test).
    /// </summary>
    public class FinalizeBeforeEachTestAttribute : BeforeAfterTestAttribute
    {
        public override void Before(MethodInfo methodUnderTest)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    /// <summary>
    /// Runs the program's own handlers the way a click would and answers the message boxes they
    /// open, keeping the text of each so a test can read what the user was told.
    /// </summary>
    static class Ui
    {
        static Ui()
        {
            // Mono's file dialog opens in the folder it showed last (at first the test folder, which holds an image) and
            // draws image thumbnails in a thread of its own, which deadlocks with an Open pressed while it draws: let
            // the dialogs open in an empty folder.
            string empty = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fmea-dialogs-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(empty);
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", empty });
        }

        public static List<string> Run(Action action)
        {
            List<string> messages = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(OpenForms()))
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null && form.Visible)
                    {
                        messages.Add((string)text.GetValue(form));
                        form.DialogResult = DialogResult.OK;
                        form.Close();
                    }
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return messages;
        }

        public static IEnumerable<Form> OpenForms()
        {
            foreach (Form f in Application.OpenForms) yield return f;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string handler)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Invoke(owner, new object[] { null, EventArgs.Empty });
        }
    }
}
