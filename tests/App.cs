/*
 * Drives the real program on one shared STA thread and feeds it scans through standard input. The
 * static constructor swaps Console.In for ScanInput, so each string passed to Scan becomes one
 * line for the Barcode class's reader thread. It also starts the thread that runs queued actions
 * in order. Each App serves the data file on a free loopback port and queues Form1.Main, and Ended
 * is set when Main returns. Do, Get and Raise reach controls through their Invoke methods, and
 * Until polls for up to 30 seconds.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using CS_Scale_Check_MC3100_WCF;
using WCFService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScaleCheck.Tests
{
    // Runs the program as Main runs it against a fresh replacement service on a loopback port, and
    // plays the person: fills in forms, clicks, scans, answers messages. Every run uses the same UI
    // thread, as Windows Forms' synchronization context under Mono stays on the first one.
    public sealed class App : IDisposable
    {
        /// <summary>
        /// Shared by every App; a line reaches only the scanners that are enabled when it is read,
        /// so a scan queued before the program's scanner is on is dropped.
        /// </summary>
        private static readonly BlockingCollection<string> Scans = new BlockingCollection<string>();
        /// <summary>
        /// One queue for all runs, so a new App's Main starts only after the previous Main has
        /// returned.
        /// </summary>
        private static readonly BlockingCollection<Action> Runs = new BlockingCollection<Action>();
        public readonly string Server;
        public readonly ServiceHost Host;
        private readonly ManualResetEventSlim Ended = new ManualResetEventSlim();

        static App()
        {
            Console.SetIn(new ScanInput());
            var UiThread = new Thread(() => { foreach (Action Run in Runs.GetConsumingEnumerable()) Run(); }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment on its UI thread.
            UiThread.SetApartmentState(ApartmentState.STA);
            UiThread.Start();
        }

        public App()
        {
            // Port 0 lets the system pick a free port; the listener stops at once so the service
            // can bind that number.
            var Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            int Port = ((IPEndPoint)Listener.LocalEndpoint).Port;
            Listener.Stop();
            Host = CS_WCF_Service.Start(Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml"));
            Server = "localhost:" + Port;
            // Ended is set only when Main returns, and Closed and Dispose wait on it.
            Runs.Add(() => { Form1.Main(); Ended.Set(); });
        }

        public bool Closed()
        {
            // Gives false, not an exception, when the program is still running after 30 seconds.
            return Ended.Wait(30000);
        }

        public CS_WCF_Service Service { get { return (CS_WCF_Service)Host.SingletonInstance; } }

        // Server and user given, the main screen is up and ready to scan.
        public Form1 Start(string UserID = "U001")
        {
            var Select = Wait<SelectServerForm>();
            Do(Select, () => { Select.TbxServer.Text = Server; Select.BtnOK.PerformClick(); });
            var Input = Wait<InputUserForm>();
            Do(Input, () => { Input.TbxUserID.Text = UserID; Input.BtnOK.PerformClick(); });
            var Main = Wait<Form1>();
            // Scans go only to an enabled scanner, so Start returns only once Barcode1 is on.
            Until(() => Get(Main, () => Main.Barcode1.EnableScanner));
            return Main;
        }

        public static void List(Form1 Main, string Branch, string DoNo)
        {
            Do(Main, () => { Main.CboBranch.Text = Branch; Main.TbxDO.Text = DoNo; Main.BtnList.PerformClick(); });
        }

        public static void StartCheck(Form1 Main, string DoNo)
        {
            List(Main, "A", DoNo);
            Do(Main, () => Main.BtnStartCheck.PerformClick());
            // The disabled D/O box is the sign that checking has begun.
            Until(() => Get(Main, () => !Main.TbxDO.Enabled));
        }

        public static string Text(Control Label)
        {
            return Get(Label, () => Label.Text);
        }

        public static T Wait<T>() where T : Form
        {
            T Found = null;
            // Only visible forms count, so a form that is open but hidden is not returned.
            Until(() => (Found = Application.OpenForms.OfType<T>().FirstOrDefault(F => F.Visible)) != null);
            return Found;
        }

        // Waits for a message box, answers it and returns its text.
        public static string Message(DialogResult Answer = DialogResult.OK)
        {
            Form Box = null;
            // Neither the message box form's type nor its text is public, so the form is found by
            // type name and its text is read from a private field by reflection.
            Until(() => (Box = Application.OpenForms.Cast<Form>().FirstOrDefault(F => F.GetType().Name == "MessageBoxForm")) != null);
            string Text = (string)Box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Box);
            Do(Box, () => Box.DialogResult = Answer);
            // Waiting until the box is gone keeps the next Message call from finding the same one.
            Until(() => !Application.OpenForms.Cast<Form>().Contains(Box));
            return Text;
        }

        public static void Do(Control On, Action Action)
        {
            // BeginInvoke returns at once, so an action that opens a modal box doesn't block the
            // caller.
            On.BeginInvoke(Action);
        }

        public static T Get<T>(Control On, Func<T> Value)
        {
            return (T)On.Invoke(Value);
        }

        // Raises the control's own event, as the person's key press or click does.
        public static void Raise(Control On, string Method, System.EventArgs Args)
        {
            // Calls Control's protected handler, such as OnClick, by reflection; this also reaches
            // a hidden button, whereas PerformClick needs a control that can be selected.
            Do(On, () => typeof(Control).GetMethod(Method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(On, new object[] { Args }));
        }

        public static void Scan(string Barcode)
        {
            Scans.Add(Barcode);
        }

        public static void Until(Func<bool> Condition)
        {
            var Deadline = DateTime.Now.AddSeconds(30);
            while (true)
            {
                try
                {
                    // Exceptions are swallowed until the deadline. After it, the filter fails and
                    // the condition's own exception propagates instead of a TimeoutException.
                    if (Condition())
                        return;
                }
                catch (Exception) when (DateTime.Now < Deadline)
                {
                }
                if (DateTime.Now > Deadline)
                    throw new TimeoutException();
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            var Deadline = DateTime.Now.AddSeconds(30);
            // Every 200 ms, all visible forms are closed until Main returns, which also ends any
            // message box a test left open. After 30 seconds it throws.
            while (!Ended.Wait(200))
            {
                if (DateTime.Now > Deadline)
                    throw new TimeoutException("The program did not close.");
                foreach (Form F in Application.OpenForms.Cast<Form>().Where(F => F.Visible).ToList())
                    Do(F, F.Close);
            }
            // The host is closed only after the program has ended, which frees the port.
            Host.Close();
        }

        private class ScanInput : TextReader
        {
            public override string ReadLine()
            {
                // Take blocks until a scan is queued and never returns null, so the reader thread
                // never sees the end of input.
                return Scans.Take();
            }
        }
    }
}
