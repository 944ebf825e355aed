// Closes the message boxes that the code under test opens (MessageBox.Show blocks its thread)
// and keeps what each one said.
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

        /// <summary>
        /// Runs the action, closing the message boxes it shows, and returns their texts.
        /// </summary>
        public static List<string> Close(Action action)
        {
            using (DialogCloser closer = new DialogCloser())
            {
                action();
                return closer.Messages;
            }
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
                foreach (Form form in forms.Where(f => f.GetType().Name == "MessageBoxForm" && closed.Add(f)))
                {
                    // Mono's message box keeps its text in this field.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (this.Messages)
                    {
                        this.Messages.Add(text == null ? form.Text : (string)text.GetValue(form));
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
