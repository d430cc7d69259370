/*
 * Starts the program: with no arguments it shows a splash form for about a second, then runs the
 * main MDI window; otherwise it passes the first argument to that window. The splash loop and the
 * timer handler share the static flag and counter, and the handler ends the loop.
 */
using System;
using System.Windows.Forms;

namespace NetStorm
{

    static class clsMain
    {
        private static Timer objTimer = new Timer();
        private static int intCounter = 0;
        private static bool blnSplashDisposed = false;


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        /// 
        [STAThread]
        static void Main(string[] args)
        {
            if (args == null || args.Length < 1)
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                frmSplash objSplash = new frmSplash();
                objTimer.Tick += new EventHandler(objTimer_Tick);
                objTimer.Interval = 1000;
                objTimer.Start();
                // DoEvents lets the timer's Tick run on this thread; without it the flag never
                // becomes true.
                while (!blnSplashDisposed)
                {
                    objSplash.Show();
                    Application.DoEvents();
                    if (blnSplashDisposed)
                    {
                        objSplash.Dispose();
                        break;
                    }

                }
                Application.Run(new MDINetSTORM());
            }
            else
            {
                // Further arguments are ignored.
                string sPath = args[0];
                Application.Run(new MDINetSTORM(sPath));
            }

        }


        /// <summary>
        /// The first tick (near 1000 ms) restarts the timer, raises the counter from 0 to 1 and
        /// sets the flag; a second tick leaves the timer stopped.
        /// </summary>
        private static void objTimer_Tick(object sender, EventArgs e)
        {
            objTimer.Stop();
            if (intCounter < 1)
            {
                objTimer.Enabled = true;
                intCounter++;
            }
            if (intCounter == 1) blnSplashDisposed = true;
        }

    }
}
