/*
 * Wraps OLE DB access for the reporter database. DataAccess builds the connection string, choosing
 * the SQL Server string when Global.UsingSQLServer is set and an ACE file string otherwise.
 * OleDBAccess adds helpers that each open and close their own connection, attaching it to the
 * caller's command where one is passed. Callers prepare a command with SetCommandType and
 * AddParameters, then pass it with a connection string to a table, dataset, non-query or scalar
 * method. Error handling differs per method: a message box, a null, -1 or partial result, or a
 * propagated exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace NetStorm.DataAccessLayer
{
    public class DataAccess
    {
        /// <summary>
        /// Rebuilt from Global values on every get, so a change to those values takes effect on the
        /// next read.
        /// </summary>
        protected internal string DB_SWMMReporter
        {
            get
            {
                string oleConnectionString = " provider=Microsoft.ACE.OLEDB.12.0; data source = " + Global.DB_SWMMReport;

                // The ACE string always carries its provider prefix and is never empty, so only a
                // null or empty SQL Server string from this line can reach the throw below.
                if (Global.UsingSQLServer) oleConnectionString = Global.SQLServerOLEDBConnString;

                if (String.IsNullOrEmpty(oleConnectionString))
                {
                    throw new NullReferenceException("SWMM Reporter ConnectionString configuration error. Check AppData folder");
                }
                return oleConnectionString;
            }
        }
    }

    public class OleDBAccess : DataAccess
    {
        #region Constructors
        /// <summary>
        /// Command timeout in seconds, applied by SetCommandType; the constructor's 7200 is two
        /// hours. It is public, so callers may change it before preparing commands.
        /// </summary>
        public int intCommandTimeOut;
        public OleDBAccess()
        {
            intCommandTimeOut = 7200;
        }
        #endregion


        #region OLDE DB Methode
        /// <summary>
        /// Builds an ACE connection string from the registry path and delegates to the two-argument
        /// overload, so it targets the file database even when SQL Server is in use.
        /// </summary>
        public static List<string> GetFieldnames(string sTablename)
        {
            List<string> ResultFields = new List<string>();
            string ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0; Data Source=" + RegistryHelper.GetSetting("CS Reporter", "SWMMDB")
                            + ";";
            return GetFieldnames(sTablename, ConnectionString);
        }
        /// <summary>
        /// Returns a table's column names in result order by running SELECT * and reading the
        /// reader's schema. The name is inserted verbatim, so a name with spaces must arrive
        /// bracketed, e.g. "[Junction Hydrographs]". Any failure while opening or reading is
        /// swallowed, giving an empty or partial list.
        /// </summary>
        public static List<string> GetFieldnames(string sTablename, string sConn)
        {
            List<string> ResultFields = new List<string>();

            OleDbConnection myConnectionObj = new OleDbConnection(sConn);

            try
            {
                myConnectionObj.Open();
                String SqlString = "Select * from " + sTablename;
                OleDbCommand myCommand;
                myCommand = new OleDbCommand(SqlString, myConnectionObj);
                try
                {
                    OleDbDataReader myReader = myCommand.ExecuteReader();
                    // FieldCount and GetName come from the result schema, so the names are read
                    // even when the table has no rows and Read returns false.
                    myReader.Read();
                    for (int i = 0; i < myReader.FieldCount; i++)
                    {
                        string Fieldname = myReader.GetName(i);
                        ResultFields.Add(Fieldname);
                    }
                }
                catch
                {
                }
                finally
                {
                    myCommand = null;
                }
            }
            catch
            {
            }

            finally
            {
                // Closes only if Open succeeded; a failed Open leaves the connection closed.
                if (myConnectionObj.State == ConnectionState.Open)
                    myConnectionObj.Close();
                myConnectionObj = null;
            }

            return ResultFields;


        }

        /// <summary>
        /// Collects the first column of each row as a string, in row order. GetString throws on a
        /// non-string value, DBNull included, and that exception is swallowed, so the list holds
        /// only the rows read before it; a failed open or query returns an empty list.
        /// </summary>
        public static List<string> GetList(string sSQL, string sConn)
        {
            List<string> ResultList = new List<string>();

            OleDbConnection myConnection = new OleDbConnection(sConn);

            try
            {
                myConnection.Open();
                OleDbCommand myCommand = new OleDbCommand(sSQL, myConnection);
                try
                {
                    OleDbDataReader myReader = myCommand.ExecuteReader();
                    while (myReader.Read())
                    {
                        string s = myReader.GetString(0);
                        ResultList.Add(s);
                    }
                }
                catch
                {
                }
                finally
                {
                    myCommand = null;
                }
            }
            catch
            {
            }
            finally
            {
                if (myConnection.State == ConnectionState.Open)
                    myConnection.Close();
                myConnection = null;
            }

            return ResultList;

        }

        /// <summary>
        ///     Excecute Command from database, Handles Locking (raising locking exception!!!) and connection opening and closing
        ///     No locking exception 
        /// </summary>
        /// <param name="oleCmd"></param>
        /// <param name="ConnectionString"></param>
        /// <returns></returns>
        public DataTable ExcecuteDataCmd(OleDbCommand oleCmd, String ConnectionString)
        {
            // Fills a new DataTable from the command on a connection it owns; any exception from
            // opening or filling is shown in a message box and null is returned, so callers must
            // test for null. The argument checks run before the try and throw to the caller; only
            // an exactly empty string is rejected here.
            if (ConnectionString == string.Empty)
                throw new ArgumentOutOfRangeException("ConnectionString");

            if (oleCmd == null)
                throw new ArgumentNullException("oleCmd");


            try
            {
                using (OleDbConnection con = new OleDbConnection(ConnectionString))
                {
                    // The command's Connection is replaced on every call, so one command can be
                    // reused with different connection strings.
                    oleCmd.Connection = con;
                    con.Open();
                    DataTable oDt = new DataTable();
                    try
                    {
                        OleDbDataAdapter oDa = new OleDbDataAdapter();
                        oDa.SelectCommand = oleCmd;
                        oDa.Fill(oDt);
                        return oDt;
                    }
                    finally
                    {
                        if (con.State == ConnectionState.Open)
                            con.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error in database command.");
                return null;
            }
        }

        /// <summary>
        /// Created CreateCustomerAdapter( ) to create the appropriate OleDbDataAdapter object for any given table.
        /// This page: Core ADO.NET (syntax in C#) (4 of 29) ''Updating a Database through an Adapter''
        ///  https://www.developerfusion.com/article/3720/core-adonet-syntax-in-c/4
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="srcTable"></param>
        /// <returns></returns>
        public static OleDbDataAdapter CreateCustomerAdapter(OleDbConnection connection, string srcTable)
        {
            //code for adding new records in a database table
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            // Builds an adapter for one of three hydrograph tables on the caller's connection;
            // each SELECT lists the same columns its INSERT writes.
            OleDbCommand command;
            // Matches the exact bracketed label; any other label, including one without brackets,
            // returns an adapter with no SelectCommand or InsertCommand. The labels name the
            // DataSet tables, while the SQL uses the Global table names.
            switch (srcTable)
            {
                case "[Junction Hydrographs]":
                    //*******************************************************
                    command = new OleDbCommand("SELECT [Junction],[DayTime],[Inflow],[Flooding],[Depth],[FileName] FROM " + Global.SWMMTableJunctionHydrographs, connection);
                    adapter.SelectCommand = command;
                    //*******************************************************
                    //*******************************************************
                    command = new OleDbCommand("INSERT INTO " + Global.SWMMTableJunctionHydrographs + " ([Junction],[DayTime],[Inflow],[Flooding],[Depth],[FileName]) VALUES (?, ?, ?, ?, ?, ?)", connection);
                    // Parameters bind by position to the ? placeholders, so their order must match
                    // the column list; the last argument names the DataRow column each value is
                    // read from during Update.
                    command.Parameters.Add("Junction", OleDbType.VarChar, 20, "Junction");
                    command.Parameters.Add("DayTime", OleDbType.DBTimeStamp, 16, "DayTime");
                    command.Parameters.Add("Inflow", OleDbType.Single, 4, "Inflow");
                    command.Parameters.Add("Flooding", OleDbType.Single, 4, "Flooding");
                    command.Parameters.Add("Depth", OleDbType.Single, 4, "Depth");
                    command.Parameters.Add("FileName", OleDbType.VarChar, 255, "FileName");
                    adapter.InsertCommand = command;
                    //*******************************************************
                    break;
                case "[Conduit Hydrographs]":
                    //*******************************************************
                    command = new OleDbCommand("SELECT [Conduit],[DayTime],[Flowrate],[Velocity],[Depth],[Event],[FileName] FROM " + Global.SWMMTableConduitHydrographs, connection);
                    adapter.SelectCommand = command;
                    //*******************************************************
                    command = new OleDbCommand("INSERT INTO " + Global.SWMMTableConduitHydrographs + " ([Conduit],[DayTime],[Flowrate],[Velocity],[Depth],[Event],[FileName]) VALUES (?, ?, ?, ?, ?, ?, ?)", connection);
                    command.Parameters.Add("Conduit", OleDbType.VarChar, 20, "Conduit");
                    command.Parameters.Add("DayTime", OleDbType.DBTimeStamp, 16, "DayTime");
                    command.Parameters.Add("Flowrate", OleDbType.Single, 4, "Flowrate");
                    command.Parameters.Add("Velocity", OleDbType.Single, 4, "Velocity");
                    command.Parameters.Add("Depth", OleDbType.Single, 4, "Depth");
                    command.Parameters.Add("Event", OleDbType.Single, 4, "Event");
                    command.Parameters.Add("FileName", OleDbType.VarChar, 255, "FileName");
                    adapter.InsertCommand = command;
                    //*******************************************************
                    break;
                case "[Subcatchment Hydrographs]":
                    //*******************************************************
                    command = new OleDbCommand("SELECT [Subcatchment],[DayTime],[Rainfall],[Losses],[Runoff],[GwElevation],[FileName] FROM " + Global.SWMMTableSubCatchmentHydrographs, connection);
                    adapter.SelectCommand = command;
                    //*******************************************************
                    command = new OleDbCommand("INSERT INTO " + Global.SWMMTableSubCatchmentHydrographs + " ([Subcatchment],[DayTime],[Rainfall],[Losses],[Runoff],[GwElevation],[FileName]) VALUES (?, ?, ?, ?, ?, ?, ?)", connection);
                    command.Parameters.Add("Subcatchment", OleDbType.VarChar, 20, "Subcatchment");
                    command.Parameters.Add("DayTime", OleDbType.DBTimeStamp, 16, "DayTime");
                    command.Parameters.Add("Rainfall", OleDbType.Single, 4, "Rainfall");
                    command.Parameters.Add("Losses", OleDbType.Single, 4, "Losses");
                    command.Parameters.Add("Runoff", OleDbType.Single, 4, "Runoff");
                    command.Parameters.Add("GwElevation", OleDbType.Single, 4, "GwElevation");
                    command.Parameters.Add("FileName", OleDbType.VarChar, 255, "FileName");
                    adapter.InsertCommand = command;
                    //*******************************************************
                    break;
            }
            return adapter;
        }
        /// <summary>
        /// For each listed table present in the DataSet, loads its database rows and then inserts
        /// its added rows, committing one transaction per table. Absent names are skipped; present
        /// names must be labels CreateCustomerAdapter handles, and the DataSet tables must carry
        /// those same labels. Exceptions propagate, and one thrown by Update leaves that table
        /// uncommitted while earlier tables stay committed.
        /// </summary>
        public void UpdateDataCmdDS(OleDbCommand oleCmd, String ConnectionString, DataSet ds, string[] srcTables)
        {
            if (ConnectionString == string.Empty)
                throw new ArgumentOutOfRangeException("ConnectionString");

            if (oleCmd == null)
                throw new ArgumentNullException("oleCmd");

            using (OleDbConnection con = new OleDbConnection(ConnectionString))
            {
                // The passed command only receives the connection; the adapters run their own
                // commands.
                oleCmd.Connection = con;
                con.Open();
                for (int i = 0; i < srcTables.Length; i++)
                {
                    if (ds.Tables.IndexOf(srcTables[i]) == -1)
                    {
                        continue;
                    }
                    OleDbDataAdapter oDa = new OleDbDataAdapter();
                    oDa = CreateCustomerAdapter(con, srcTables[i]);
                    // Fill appends database rows as unchanged rows, so Update sends only the rows
                    // the caller added beforehand, which keep their Added state.
                    oDa.Fill(ds, srcTables[i]);

                    //starts a transaction
                    OleDbTransaction trans = con.BeginTransaction(IsolationLevel.ReadUncommitted);
                    // OLE DB rejects a command on a connection with a pending transaction unless
                    // it is enlisted, and InsertCommand is the only modifying command this adapter
                    // has.
                    oDa.InsertCommand.Transaction = trans;
                    oDa.Update(ds, srcTables[i]);
                    trans.Commit();
                }
            }
        }
        /// <summary>
        /// Fills a new DataSet on a connection it opens and disposes; result sets become tables
        /// named Table, Table1 and so on. Unlike ExcecuteDataCmd, exceptions are not caught.
        /// </summary>
        public DataSet ExecuteDataCmdDS(OleDbCommand oleCmd, String ConnectionString)
        {
            if (ConnectionString == string.Empty)
                throw new ArgumentOutOfRangeException("ConnectionString");

            if (oleCmd == null)
                throw new ArgumentNullException("oleCmd");

            using (OleDbConnection con = new OleDbConnection(ConnectionString))
            {
                oleCmd.Connection = con;
                con.Open();

                OleDbDataAdapter oDa = new OleDbDataAdapter();
                DataSet oDS = new DataSet();
                oDa.SelectCommand = oleCmd;
                oDa.Fill(oDS);
                return oDS;
            }
        }

        /// <summary>
        ///     Excecute Command from database, Handles Locking (raising locking exception!!!) and connection opening and closing
        ///     No locking exception 
        /// </summary>
        /// <param name="sSql"> string</param>
        /// <param name="ConnectionString"> string</param>
        /// <returns>Number of Rows Affected, -1 if errors occur ( -1 or maybe Locking error!)</returns>
        public int ExecuteNonQuery(OleDbCommand oleCmd, String ConnectionString)
        {
            // Returns the driver's affected-row count. An execution failure shows a message box
            // and returns 0, not -1; a failure while opening the connection is not caught and
            // propagates.
            if (ConnectionString == string.Empty)
                throw new ArgumentOutOfRangeException("ConnectionString");

            if (oleCmd == null)
                throw new ArgumentNullException("oleCmd");

            using (OleDbConnection con = new OleDbConnection(ConnectionString))
            {
                oleCmd.Connection = con;
                con.Open();
                int intRowsAffected = 0;
                try
                {
                    intRowsAffected = oleCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error in ExecuteNonQuery");
                }
                finally
                {
                    con.Close();
                }
                return intRowsAffected;
            }
        }
        /// <summary>
        /// returns -1 if error!
        /// </summary>
        /// <param name="oleCmd"></param>
        /// <param name="ConnectionString"></param>
        /// <returns></returns>
        public int ExecuteNonQuery_ReturningMinusOneOnError(OleDbCommand oleCmd, String ConnectionString)
        {
            // Behaves like ExecuteNonQuery but silently: an execution failure returns -1 with no
            // message, while a failure to open still propagates.
            if (ConnectionString == string.Empty)
                throw new ArgumentOutOfRangeException("ConnectionString");

            if (oleCmd == null)
                throw new ArgumentNullException("oleCmd");

            using (OleDbConnection con = new OleDbConnection(ConnectionString))
            {
                oleCmd.Connection = con;
                con.Open();
                int intRowsAffected = 0;
                try
                {
                    intRowsAffected = oleCmd.ExecuteNonQuery();
                }
                catch
                {
                    intRowsAffected = -1;
                }
                finally
                {
                    con.Close();
                }
                return intRowsAffected;
            }
        }
        /// <summary>
        /// Excecute Command from database and null if error.
        /// </summary>
        /// <param name="oleCmd"></param>
        /// <param name="ConnectionString"></param>
        /// <returns></returns>
        public object ExecuteAggCmd(OleDbCommand oleCmd, String ConnectionString)
        {
            // Returns the first column of the first row, null when there are no rows and DBNull
            // for a database NULL. Exceptions from opening or executing propagate to the caller.
            if (ConnectionString == string.Empty)
                throw new ArgumentOutOfRangeException("ConnectionString");

            if (oleCmd == null)
                throw new ArgumentNullException("oleCmd");

            using (OleDbConnection con = new OleDbConnection(ConnectionString))
            {
                oleCmd.Connection = con;
                con.Open();

                return oleCmd.ExecuteScalar();

            }
        }

        /// <summary>
        /// Returns the scalar as an Int32, or -1 when the connection, query or cast fails, so a
        /// genuine result of -1 cannot be told apart from a failure.
        /// </summary>
        public static Int32 ExecuteIntScalar(String sSQL, String ConnectionString)
        {
            Int32 Result = 0;

            if (ConnectionString == string.Empty)
                throw new ArgumentOutOfRangeException("ConnectionString");

            if (sSQL == string.Empty)
                throw new ArgumentOutOfRangeException("sSQL");

            try
            {
                using (OleDbConnection myConnection = new OleDbConnection(ConnectionString))
                {
                    OleDbCommand Cmd = new OleDbCommand(sSQL, myConnection);
                    myConnection.Open();
                    Object OResult = Cmd.ExecuteScalar();
                    try
                    {
                        // An unboxing cast: a boxed Int32 such as 42 gives 42, but null, DBNull or
                        // a boxed Int16, Int64 or Double throws and yields -1, even when the
                        // number would fit.
                        Result = (Int32)OResult;
                    }
                    catch
                    {
                        Result = -1;
                    }
                }
            }
            catch
            {
                Result = -1;
            }

            return Result;
        }

        /// <summary>
        /// Call before the execute methods, which only set the connection; the timeout is read from
        /// the instance field at this moment.
        /// </summary>
        public void SetCommandType(OleDbCommand oleCmd, CommandType cmdType, String cmdText)
        {
            oleCmd.CommandType = cmdType;
            oleCmd.CommandText = cmdText;
            oleCmd.CommandTimeout = intCommandTimeOut;  // Data base Time out
        }

        /// <summary>
        /// Adds each entry as a string value under an "@"-prefixed name; a null dictionary adds
        /// nothing. OLE DB binds parameters by position, so entries bind in the order the
        /// dictionary enumerates them, which must match the markers in the command text.
        /// </summary>
        public void AddParameters(OleDbCommand oleCmd, Dictionary<string, string> dicParams)
        {
            if (dicParams != null)
                foreach (KeyValuePair<string, string> item in dicParams)
                {
                    oleCmd.Parameters.AddWithValue("@" + item.Key, item.Value);
                }

        }

        #endregion
    }
}
