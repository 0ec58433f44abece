/*
 * Shared test plumbing. StubServer runs a Python HTTP script on a free loopback port, and xUnit
 * builds one instance for the "app" collection and disposes it after the last test. AppTest, the
 * base of every test class here, receives that server, points the program's environment variables
 * at it and moves each test into a fresh temporary folder. Its static helpers use reflection to
 * call private handlers, read private fields and run Program.Main. They also capture message box
 * texts by closing the boxes from a timer, and serve a fixed number of requests from a short-lived
 * HttpListener.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

// Forms, the current folder and environment variables are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApplication1.Tests
{
    /// <summary>
    /// Runs stubs/server.py on a free port of 127.0.0.1 until disposed.
    /// </summary>
    public sealed class StubServer : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Base address with a trailing slash; tests append their paths to it.
        /// </summary>
        public readonly string Root;

        public StubServer()
        {
            // The port is chosen before the script starts and handed to it on the command line.
            int port = FreePort();
            Root = "http://127.0.0.1:" + port + "/";
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until one holds stubs/server.py. If none
            // does, GetDirectoryName reaches null at the root and Path.Combine throws, so the loop
            // ends in an exception rather than spinning.
            while (!File.Exists(Path.Combine(dir, "stubs", "server.py")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            // python3 must be on PATH; the script path is quoted so that spaces survive.
            var start = new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "server.py") + "\" " + port)
            {
                UseShellExecute = false,
                RedirectStandardError = true
            };
            process = Process.Start(start);
            // Reading standard error asynchronously keeps the pipe drained, so the script cannot
            // block on a full buffer.
            process.BeginErrorReadLine();
            // Waits until the port accepts a connection. Failures with i from 0 to 99 each sleep
            // 100 ms, so after about ten seconds the 101st failure escapes the constructor.
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) break;
                }
                catch (SocketException) when (i < 100)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped so that the caller
            // can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Points the program's address settings at this server.
        /// </summary>
        public void Point()
        {
            // Overwrites process-wide variables. AppTest's constructor calls this on the shared
            // server, which undoes any earlier test that pointed them at a server it then stopped.
            Environment.SetEnvironmentVariable("FUND_URL", Root + "v1/fund?code=");
            Environment.SetEnvironmentVariable("NOVEL_URL", Root);
        }

        public void Dispose()
        {
            // Waiting for exit makes sure the script has ended before the disposal returns.
            process.Kill();
            process.WaitForExit();
        }
    }

    /// <summary>
    /// xUnit creates one StubServer for every class in this collection and disposes it after the
    /// last of them.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<StubServer> { }

    /// <summary>
    /// Each test starts in a new empty current folder, with the settings pointed at the stand-in.
    /// </summary>
    [Collection("app")]
    public abstract class AppTest
    {
        /// <summary>
        /// A loopback address on port 1, used where a request has to fail; DownloadData on it is
        /// expected to throw WebException.
        /// </summary>
        protected const string Dead = "http://127.0.0.1:1/";
        protected readonly StubServer Stub;

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test, and relative
        /// paths the program writes land in the new folder.
        /// </summary>
        protected AppTest(StubServer stub)
        {
            Stub = stub;
            stub.Point();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }

        /// <summary>
        /// Runs the action while a timer closes each message box it shows; returns their texts.
        /// </summary>
        protected static List<string> Messages(Action action)
        {
            var texts = new List<string>();
            // The box's private form type and its text field are read by reflection, because
            // MessageBox.Show gives no access to either.
            Type boxType = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
            FieldInfo text = boxType.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var timer = new Timer { Interval = 100 })
            {
                // MessageBox.Show runs a modal loop that keeps pumping messages, so this Windows
                // Forms timer ticks on the same thread while the box is open.
                timer.Tick += delegate
                {
                    // ToList takes a snapshot, because closing a box changes Application.OpenForms
                    // during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType() == boxType).ToList())
                    {
                        texts.Add((string)text.GetValue(form));
                        form.Close();
                    }
                };
                timer.Start();
                // Texts are recorded in the order the boxes are closed; once the timer is
                // disposed, any later box stays open.
                action();
            }
            return texts;
        }

        /// <summary>
        /// Calls a private method as the form's own events would.
        /// </summary>
        protected static object Call(object target, string name, params object[] args)
        {
            // A Type target means a static method invoked with no instance; otherwise the method
            // is looked up on the object's runtime type. Lookup is by name only, so an overloaded
            // name throws AmbiguousMatchException and an unknown name throws
            // NullReferenceException.
            Type type = target as Type ?? target.GetType();
            try
            {
                return type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
                    .Invoke(target is Type ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the handler's own exception with its stack, so Assert.Throws sees, for
                // example, FormatException rather than TargetInvocationException; the throw after
                // it only ends the catch, since Throw is not known to leave the method.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Starts the program as its command line would.
        /// </summary>
        protected static void RunMain(params string[] args)
        {
            // The args array is wrapped so that it reaches Main as its single parameter:
            // RunMain("FormGatherXS") invokes Main(new[] { "FormGatherXS" }).
            Call(typeof(FormGatherJJ).Assembly.GetType("WindowsFormsApplication1.Program"), "Main", new object[] { args });
        }

        /// <summary>
        /// Answers count requests on a free port of 127.0.0.1 with answer's text while use runs
        /// with the port's address.
        /// </summary>
        protected static void Serve(int count, Func<HttpListenerRequest, string> answer, Action<string> use)
        {
            using (var listener = new HttpListener())
            {
                string url = "http://127.0.0.1:" + StubServer.FreePort() + "/";
                listener.Prefixes.Add(url);
                listener.Start();
                // The worker answers exactly count requests, each with UTF-8 text, while use runs
                // on the calling thread; if use makes fewer requests, Join waits forever.
                var thread = new System.Threading.Thread(() =>
                {
                    for (int i = 0; i < count; i++)
                    {
                        var context = listener.GetContext();
                        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(answer(context.Request));
                        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                });
                thread.Start();
                use(url);
                thread.Join();
            }
        }

        protected static T Field<T>(object target, string name)
        {
            // Reads a private instance field declared on the runtime type, such as a designer
            // control; an unknown name throws NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }
    }
}
