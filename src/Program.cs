using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // A first argument FormGatherXS or Form2 starts that form; no argument, or any other,
            // starts the fund panel. Closing the form ends the message loop and the program.
            string name = args.Length > 0 ? args[0] : string.Empty;
            Form form = name == "FormGatherXS" ? new FormGatherXS() : name == "Form2" ? (Form)new Form2() : new FormGatherJJ();
            // A form that closed itself while opening is disposed already: the program ends.
            if (!form.IsDisposed)
            {
                Application.Run(form);
            }
        }
    }
}
