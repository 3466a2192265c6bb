/*
 * Starts the application as a single instance: a named mutex keyed by the product name lets only
 * the first process show the login dialog and, when it returns OK, run the main form. A later
 * process shows a message and exits instead.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace TouchCY
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool isOnly;
            // isOnly is true only when this call created the mutex, which is how a second running
            // copy is detected.
            Mutex currentMutex = new Mutex(true, Application.ProductName, out isOnly);
            try
            {
                if (isOnly)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    FrmLogin frmLogin = new FrmLogin();
                    if (frmLogin.ShowDialog() == DialogResult.OK)
                    {
                        Application.Run(new frmMain());
                    }
                    else
                    {
                        Application.Exit();
                        Application.ExitThread();
                    }
                }
                else
                {
                    MessageBox.Show("应用程序已启动");
                    Application.Exit();
                }
            }
            finally
            {
                // Closing in finally releases the mutex handle on every path, including login
                // cancel and exceptions.
                currentMutex.Close();

            }
        }
    }
}
