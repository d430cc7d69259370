/*
 * Starts the application in one of two ways. With no arguments it shows a splash screen until a
 * timer sets a shared flag, then runs the main window. With an argument it runs the main window at
 * once and hands it the first argument.
 */
using System;
using System.Windows.Forms;

namespace NetStorm
{
    static class clsMain
    {
        static Timer objTimer = new Timer();
        static int intCounter = 0;
        static bool blnSplashDisposed = false;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Mono ends the program when an exception reaches the message loop; .NET reports it and goes on.
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message, Global.errorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (args is null || args.Length < 1) //Normal Modus
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                frmSplash objSpash = new frmSplash();
                objTimer.Tick += objTimer_Tick;
                objTimer.Interval = 1000;
                objTimer.Start();

                // Show and DoEvents pump messages in a busy loop so the timer's Tick can run on
                // this thread and set the flag before the main window starts. Without DoEvents the
                // flag would never change.
                while (blnSplashDisposed == false)
                {
                    objSpash.Show();
                    Application.DoEvents();
                    if (blnSplashDisposed)
                    {
                        objSpash.Dispose();
                        break;
                    }
                }
                Application.Run(new MDINetSTORM());
            }
            else                   // with Arg (Script-File)
            {
                // Any arguments after the first are ignored.
                Application.Run(new MDINetSTORM(args[0]));
            }

        }

        /// <summary>
        /// On the first tick (about 1 s) the counter goes from 0 to 1 and the timer is restarted,
        /// and the same tick sets the flag. A second tick stops the timer for good, because the
        /// counter is no longer below 1.
        /// </summary>
        private static void objTimer_Tick(object sender, System.EventArgs e)
        {
            objTimer.Stop();
            if (intCounter < 1)
            {
                objTimer.Enabled = true;
                intCounter++;
            }
            if (intCounter == 1)
            {
                blnSplashDisposed = true;
            }
        }

    }
}
