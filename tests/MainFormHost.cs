using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Valmelin.Tests
{
    /// <summary>
    /// SybeVia's main window as Program.Main starts it (a new MainForm, shown, its messages
    /// pumped), with access to its private members for the tests.
    /// </summary>
    public sealed class MainFormHost : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public readonly SybeVia.MainForm Form;

        /// <param name="cameras">virtual cameras plugged in (VALMELIN_CAMERAS)</param>
        public MainFormHost(int cameras = 1)
        {
            Environment.SetEnvironmentVariable("VALMELIN_CAMERAS", cameras.ToString());
            Form = new SybeVia.MainForm();
            Form.Show();
            Pump(500);
        }

        /// <summary>
        /// Runs the window's message loop for the given time.
        /// </summary>
        public void Pump(int milliseconds)
        {
            MessageLoop.Run(milliseconds);
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up; returns the condition.
        /// </summary>
        public bool PumpUntil(Func<bool> condition, int timeoutMilliseconds = 10000)
        {
            return MessageLoop.Until(condition, timeoutMilliseconds);
        }

        public T Get<T>(string name)
        {
            return (T)Form.GetType().GetField(name, Members).GetValue(Form);
        }

        public void Set(string name, object value)
        {
            Form.GetType().GetField(name, Members).SetValue(Form, value);
        }

        public object Call(string name, params object[] args)
        {
            foreach (MethodInfo m in Form.GetType().GetMethods(Members))
            {
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    return m.Invoke(Form, args);
                }
            }
            throw new MissingMethodException(name);
        }

        /// <summary>
        /// Delivers a window message to the form, as Windows would (messages from other processes
        /// or the system do not reach Mono's windows).
        /// </summary>
        public void Send(int msg, int wParam, int lParam)
        {
            Message m = Message.Create(Form.Handle, msg, (IntPtr)wParam, (IntPtr)lParam);
            Form.GetType().GetMethod("WndProc", Members).Invoke(Form, new object[] { m });
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            Pump(200);
        }
    }
}
