// Closes the message boxes that the add-in shows while an action runs, and returns their texts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BRIVOLIA.Tests
{
    public static class Dialogs
    {
        public static List<string> Close(Action action)
        {
            List<string> texts = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            bool done = false;
            Thread closer = new Thread(() =>
            {
                while (!Volatile.Read(ref done))
                {
                    Form[] forms;
                    try
                    {
                        forms = Application.OpenForms.Cast<Form>().ToArray();
                    }
                    catch (InvalidOperationException)
                    {
                        continue;
                    }
                    foreach (Form form in forms.Where(f => f.GetType().Name == "MessageBoxForm" && seen.Add(f)))
                    {
                        // Mono's message box keeps its text in this field.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        lock (texts)
                        {
                            texts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                        }
                        form.BeginInvoke(new Action(form.Close));
                    }
                    Thread.Sleep(50);
                }
            });
            closer.IsBackground = true;
            closer.Start();
            try
            {
                action();
            }
            finally
            {
                Volatile.Write(ref done, true);
                closer.Join();
            }
            return texts;
        }
    }
}
