// Closes the message boxes that the settings page shows, from a helper thread, and keeps their texts.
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
        private readonly Thread thread;
        private volatile bool stop;

        public List<string> Messages { get; } = new List<string>();

        public DialogCloser()
        {
            this.thread = new Thread(this.run) { IsBackground = true };
            this.thread.Start();
        }

        private void run()
        {
            while (!this.stop)
            {
                Form box = null;
                try
                {
                    box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                }
                catch (InvalidOperationException)
                {
                }
                if (box != null)
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (this.Messages)
                    {
                        this.Messages.Add(text == null ? box.Text : (string)text.GetValue(box));
                    }
                    box.BeginInvoke(new MethodInvoker(box.Close));
                    Thread.Sleep(300);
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
