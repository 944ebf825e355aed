// Closes the message boxes that a test's code opens (MessageBox.Show blocks its thread) and keeps
// what each one said.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace BRIVOLIA.Tests
{
    public sealed class DialogCloser : IDisposable
    {
        private volatile bool stop;
        private readonly Thread thread;

        public List<string> Messages { get; } = new List<string>();

        public DialogCloser()
        {
            this.thread = new Thread(this.run) { IsBackground = true };
            this.thread.Start();
        }

        private void run()
        {
            HashSet<Form> closed = new HashSet<Form>();
            while (!this.stop)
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
                foreach (Form form in forms.Where(f => f.Modal && f.GetType().Name.Contains("MessageBox") && closed.Add(f)))
                {
                    // The box's text is a field of Mono's message box form.
                    string text = string.Join(" ", form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                        .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(form)));
                    lock (this.Messages)
                    {
                        this.Messages.Add(text);
                    }
                    form.BeginInvoke(new Action(form.Close));
                }
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            this.stop = true;
            this.thread.Join();
        }
    }
}
