using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace NetStorm.DataAccessLayer
{
    /// <summary>
    /// Carries the state at the moment a buffer of records is written out. NumRecs counts time
    /// steps per element, not total rows.
    /// </summary>
    public class BufferFlushedEventArgs : EventArgs
    {
        /// <summary>
        /// the number of records in the buffer (the number of time-steps for each Element in the model)
        /// </summary>
        /// <remarks>the number of time-steps for each Element in the model.</remarks>
        public int NumRecs { get; set; }
        /// <summary>
        /// Text field holding additional information
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// The simulated date/time of the lastest simulated timestep.
        /// </summary>
        public DateTime DayTime { get; set; }
    }

    /// <summary>
    /// raised every time some progress is made.
    /// </summary>
    public class ProgressMadeEventArgs : EventArgs
    {
        /// <summary>
        /// the total number of records (time-steps) in the previously loaded calculations
        /// </summary>
        public int TotalRecs { get; set; }
        /// <summary>
        /// The current total number of timesteps imported so far.
        /// </summary>
        public int CurrentRecno { get; set; }
        /// <summary>
        /// Text field holding additional information
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// The simulated date/time of the lastest simulated timestep.
        /// </summary>
        public DateTime DayTime { get; set; }
    }

    /// <summary>
    /// Sent once at the end of an import. TotalRecs uses the same time-step count as
    /// ProgressMadeEventArgs, so the last progress value can be compared with it.
    /// </summary>
    public class DoneEventArgs : EventArgs
    {
        /// <summary>
        /// the total number of records (time-steps) in the previously loaded calculations
        /// </summary>
        public int TotalRecs { get; set; }
        /// <summary>
        /// Text field holding additional information
        /// </summary>
        public string Text { get; set; }
        /// <summary>
        /// The simulated date/time of the lastest simulated timestep.
        /// </summary>
        public DateTime DayTime { get; set; }
    }
}
