/*
 * Supplies the OLE DB connection string for the reporter database to derived data classes,
 * choosing a local Access file or a SQL Server string by a global flag.
 */
using System;

using System.Windows.Forms;


namespace NetStorm.DataAccessLayer
{
    public class DataAccess
    {
        protected internal string DB_SWMMReporter //Property for the Connection string configuration    
        {
            get
            {
                // The ACE string always starts with a non-empty literal, so the empty check below
                // can only fire when the SQL Server string replaces it.
                string ConStr = @" provider=Microsoft.ACE.OLEDB.12.0; data source = " + Global.DB_SWMMReport;

                if (Global.UsingSQLServer)
                {
                    ConStr = Global.SQLServerOLEDBConnString;
                }

                if (String.IsNullOrEmpty(ConStr))
                {
                    throw new NullReferenceException("SWMM Reporter ConnectionString configuration error. Check AppData folder");
                }
                else
                {
                    return ConStr;
                }
            }
        }
    }
}
