using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace NetStorm
{
    /// <summary>
    /// The engine's progress callback (PRECIPDAT), called with a line of text.
    /// </summary>
    public delegate void DUpdateProgress(string arg);

    /// <summary>
    /// Relays progress text from a background job through a BackgroundWorker; only the constructor
    /// taking a worker sets one up for reporting.
    /// </summary>
    public class UpdateProgressOnUI
    {
        #region "Public Variables"
        /// <summary>
        /// Holds the last text passed to updateProgress.
        /// </summary>
        public string localCounter;
        public delegate void UpdateProgressDelegate(string arg);
        #endregion

        #region "Private Variables"
        private UpdateProgressDelegate updateProgressDelegate;
        #endregion

        #region "Public Properties"
        /// <summary>
        /// Method to get the Update progress delegate 
        /// </summary>
        public UpdateProgressDelegate UpdateProgDelegate
        {
            // Callers pass this delegate to a job so it can report text without referencing this
            // class.
            get { return updateProgressDelegate; }
        }
        #endregion


        #region "public Variable"
        /// <summary>
        /// Variabl of type Progress Bar, on which own the Progress will be shown
        /// </summary>
        public ProgressBar pBar = null;
        /// <summary>
        /// Variabl of type ToolStripLabel, on which own the Progress will be shown
        /// </summary>
        public ToolStripLabel toolStripLabel = null;
        /// <summary>
        /// Variable of Type Background Worker, which uses the UpdateProgressOnUI as Progress Utility
        /// </summary>
        public BackgroundWorker workerProcess = null;
        #endregion

        #region "Contructor"
        /// <summary>
        /// THis is defualt construct which takes the ToolstripLabel on which the progress will be visible
        /// </summary>
        /// <param name="toolStripLbl">Object instance of ToolStripLabel on which progress will be visible</param>
        public UpdateProgressOnUI(ToolStripLabel toolStripLbl)
        {
            //Assign the UpdateProgressDelegate as a deley call mechanism
            updateProgressDelegate = new UpdateProgressDelegate(updateProgress);
            // Without a worker, updateProgress writes the text straight to the label.
            toolStripLabel = toolStripLbl; //Assign the toolStripLabel on which Progress Value will be updated, displayed.   
        } // end of UpdateProgressOnUI constructor

        /// <summary>
        /// Instance of Overload Constructor which allows to pass the ToolStripLabel and ProgressBar to be updated
        /// </summary>
        /// <param name="toolStripLbl">Object instance of ToolStripLabel on which progress will be visible</param>
        /// <param name="progresssBar">Object instance of ProgressBar which is updated parrallelly</param>
        public UpdateProgressOnUI(ToolStripLabel toolStripLbl, ProgressBar progresssBar)
        {
            //Assign the UpdateProgressDelegate as a deley call mechanism
            updateProgressDelegate = new UpdateProgressDelegate(updateProgress);
            toolStripLabel = toolStripLbl; //Assign the toolStripLabel on which Progress Value will be updated
            // No worker is set here either, so reporting writes straight to the label.
            pBar = progresssBar; //Assign the pBar to the passed instance
        } // end of UpdateProgressOnUI overload constructor with 2 parameters

        /// <summary>
        /// Overload constructor accepting Background Worker as another parameter.
        /// </summary>
        /// <param name="toolStripLbl">Object instance of ToolStripLabel on which progress will be visible</param>
        /// <param name="worker">Object instance of Background Worker</param>
        public UpdateProgressOnUI(ToolStripLabel toolStripLbl, BackgroundWorker worker)
        {
            //Assign the UpdateProgressDelegate as a deley call mechanism
            updateProgressDelegate = new UpdateProgressDelegate(updateProgress);
            toolStripLabel = toolStripLbl; //Assign the toolStripLabel on which Progress Value will be updated
            // A null worker throws on the next line.
            workerProcess = worker;
            //Enable the background worker to report progress to the UI thread
            workerProcess.WorkerReportsProgress = true;
        }
        #endregion

        #region "Methos"
        /// <summary>
        /// This method allows to upate the Update Progress on User interface
        /// </summary>
        /// <param name="progCount">Counter to be updated on the user Interface</param>
        public void updateProgress(String progCount)
        {
            localCounter = progCount;
            if (workerProcess == null)
            {
                if (toolStripLabel != null)
                {
                    ToolStrip owner = toolStripLabel.Owner;
                    if (owner != null && owner.InvokeRequired)
                        owner.BeginInvoke(updateProgressDelegate, progCount);
                    else
                        toolStripLabel.Text = progCount;
                }
                return;
            }
            // The percentage is always 1; the text travels in UserState, so the ProgressChanged
            // handler must read UserState to display it. ReportProgress throws if
            // WorkerReportsProgress is false, which is why the worker constructor turns it on.
            workerProcess.ReportProgress(1, progCount);
        }

        #endregion

    }
}
