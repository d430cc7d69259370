/*
 * Wraps OLE DB access to the reporter database. Static helpers read a table's column names, a
 * one-column list of strings and an integer scalar. Instance methods run caller-built OleDbCommand
 * objects into a DataTable, a DataSet, a row count or a scalar, and UpdateDataCmdDS with
 * CreateCustomerAdapter appends DataSet rows to three hydrograph tables. Each method opens its own
 * connection from the given string, binds it to the command and closes it before returning, so no
 * connection outlives a call. Error handling differs: some methods swallow failures and return
 * empty or -1, some show a message box, others let exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;


using System.Windows.Forms;
using System.Threading.Tasks;

namespace NetStorm.DataAccessLayer
{
    public class OleDBAccess : NetStorm.DataAccessLayer.DataAccess
    {
        /// <summary>
        /// Timeout in seconds, 7200 by default, i.e. two hours; it is copied onto a command only by
        /// SetCommandType, so commands prepared elsewhere keep their own timeout.
        /// </summary>
        public int intCommandTimeOut;

        public OleDBAccess()
        {
            intCommandTimeOut = 7200;
        }

        /// <summary>
        /// Finds the fieldnames of the given table in the Reporter database.
        /// </summary>
        /// 
        /// <param name="sTablename">This is the table whose fields you want retrieved from the reporter database.
        /// It must be Spelled exactly like the table name or no fields are returned</param>
        /// <returns>List of fieldnames</returns>
        public static System.Collections.Generic.List<string> GetFieldnames(string sTablename)
        {
            System.Collections.Generic.List<string> sListFields = new List<string>();
            // The path comes from the registry setting and goes into an ACE provider string, so
            // this overload always reads the local Access file and ignores the global SQL Server
            // flag.
            string connectionString = "Provider=Microsoft.ACE.OLEDB.12.0; Data Source="
                + RegistryHelper.GetSetting("CS Reporter", "SWMMDB") + ";";

            sListFields = GetFieldnames(sTablename, connectionString);
            return sListFields;
        }

        /// <summary>
        /// Finds the fieldnames of the given table in the database of the given connection.
        /// </summary>
        /// <param name="sTablename">This is the table whose fields you want retrieved.
        /// It must be Spelled exactly like the table name or no fields are returned</param>
        /// <param name="sConn">Connection string of the database</param>
        /// <returns>List of fieldnames</returns>
        public static System.Collections.Generic.List<string> GetFieldnames(string sTablename, string sConn)
        {
            System.Collections.Generic.List<string> sListFields = new System.Collections.Generic.List<string>();
            string connectionString = sConn;

            OleDbConnection conn = new OleDbConnection(connectionString);
            // Failures to open, query or read are all swallowed by the catches below, so a
            // misspelled table or an unreachable database yields an empty list instead of an
            // exception.
            try
            {

                conn.Open();

                // The table name goes into the SQL as it stands, so a name containing spaces must
                // carry its own brackets, as in [Junction Hydrographs].
                OleDbCommand command = new OleDbCommand("Select * from " + sTablename, conn);
                try
                {
                    OleDbDataReader oleRead = command.ExecuteReader();

                    {

                        // The result of Read is not checked: FieldCount and GetName come from the
                        // result schema, so column names are returned even when the table has no
                        // rows.
                        oleRead.Read();
                        for (int i = 0; i < oleRead.FieldCount; i++)
                        {
                            string sFieldName = oleRead.GetName(i);
                            sListFields.Add(sFieldName);
                        }

                    }

                }
                catch { }  //if It ain't there, then just move on
                finally
                {
                    command = null;
                }
            }
            catch
            {
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                { conn.Close(); }
                conn = null;
            }

            return sListFields;
        }

        /// <summary>
        /// Returns the first column of every row as a string. As in GetFieldnames, every error is
        /// swallowed, so the caller gets an empty or partial list rather than an exception.
        /// </summary>
        public static System.Collections.Generic.List<string> GetList(string sSQL, string sConn)
        {
            System.Collections.Generic.List<string> sList = new List<string>();
            string connectionString = sConn;

            OleDbConnection conn = new OleDbConnection(connectionString);
            try
            {

                conn.Open();

                OleDbCommand command = new OleDbCommand(sSQL, conn);
                try
                {
                    OleDbDataReader oleRead = command.ExecuteReader();

                    {

                        while (oleRead.Read())
                        {
                            // GetString needs a non-null text value. A null or non-text value
                            // throws, the catch below ends the loop, and the rows gathered so far
                            // are returned; for example, a null in the third row leaves two
                            // entries.
                            string sValue = oleRead.GetString(0);
                            sList.Add(sValue);
                        }

                    }

                }
                catch { }  //if It ain't there, then just move on
                finally
                {
                    command = null;
                }
            }
            catch
            {
            }
            finally
            {
                // The connection is closed here whether reading finished or failed part way.
                if (conn.State == ConnectionState.Open)
                { conn.Close(); }
                conn = null;
            }

            return sList;
        }


        /// <summary>
        /// This function excecutes select commands against the database and returns a Datatable
        /// </summary>
        /// <param name="oleCmd">OleDB command object for the select command</param>
        /// <param name="ConnectionString">Connection string of the database</param>
        /// <returns>Data Table with the requested information.</returns>
        public DataTable ExcecuteDataCmd(OleDbCommand oleCmd, string ConnectionString)
        {
            // These argument checks sit outside the try, so their exceptions reach the caller,
            // while every later failure is shown in a message box and gives a null result that
            // callers must check.
            if (ConnectionString == String.Empty)
            {
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            }

            if (oleCmd == null)
            {
                throw new System.ArgumentNullException("oleCmd");
            }

            try
            {
                using (OleDbConnection cn = new OleDbConnection(ConnectionString))
                {
                    // Each method here overwrites the command's Connection with its own, so one
                    // command can be passed to several of them in turn.
                    oleCmd.Connection = cn;
                    cn.Open();

                    DataTable dt = new DataTable();
                    try
                    {

                        OleDbDataAdapter adap = new OleDbDataAdapter();
                        adap.SelectCommand = oleCmd;
                        // Fill uses the connection already opened above and leaves it open; the
                        // finally closes it even when Fill throws, before the exception reaches
                        // the outer catch.
                        adap.Fill(dt);
                    }
                    finally
                    {
                        if (cn.State == ConnectionState.Open)
                        {
                            cn.Close();
                        }
                    }

                    return dt;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error in database command.");
                return null;
            }
        }

        /// <summary>
        /// Builds an adapter for one of three hydrograph tables. The key must match one of the
        /// bracketed names exactly, and each maps to a table name held in Global. Any other key
        /// returns an adapter with no select and no insert command.
        /// </summary>
        public static OleDbDataAdapter CreateCustomerAdapter(OleDbConnection connection, string srcTable)
        {
            OleDbDataAdapter adapter = new OleDbDataAdapter();

            //SELECT Query
            OleDbCommand cmd;

            switch (srcTable)
            {
                case "[Junction Hydrographs]":
                    cmd = new OleDbCommand("SELECT [Junction],[DayTime],[Inflow],[Flooding],[Depth],[FileName] FROM " + Global.SWMMTableJunctionHydrographs + "", connection);
                    adapter.SelectCommand = cmd;

                    //Insert Command 
                    cmd = new OleDbCommand("INSERT INTO " + Global.SWMMTableJunctionHydrographs + " ([Junction],[DayTime],[Inflow],[Flooding],[Depth],[FileName])" +
                                                                                    " VALUES (?, ?, ?, ?, ?, ?)", connection);
                    // The insert uses positional ? markers, so parameters must be added in the
                    // same order as the column list; the last argument maps each one to the
                    // DataTable column of that name.
                    cmd.Parameters.Add("Junction", OleDbType.VarChar, 20, "Junction");
                    cmd.Parameters.Add("DayTime", OleDbType.DBTimeStamp, 16, "DayTime");
                    cmd.Parameters.Add("Inflow", OleDbType.Single, 4, "Inflow");
                    cmd.Parameters.Add("Flooding", OleDbType.Single, 4, "Flooding");
                    cmd.Parameters.Add("Depth", OleDbType.Single, 4, "Depth");
                    cmd.Parameters.Add("FileName", OleDbType.VarChar, 255, "FileName");


                    adapter.InsertCommand = cmd;

                    break;
                case "[Conduit Hydrographs]":
                    {
                        cmd = new OleDbCommand("SELECT [Conduit],[DayTime],[Flowrate],[Velocity],[Depth],[Event],[FileName] FROM " + Global.SWMMTableConduitHydrographs + "", connection);
                        adapter.SelectCommand = cmd;

                        //Insert Command 
                        cmd = new OleDbCommand("INSERT INTO " + Global.SWMMTableConduitHydrographs + " ([Conduit],[DayTime],[Flowrate],[Velocity],[Depth],[Event],[FileName])" +
                                                                                    " VALUES (?, ?, ?, ?, ?, ?, ?)", connection);
                        // Same pattern as the junction case but with seven columns, so the seven
                        // Add calls follow the column order of this INSERT.
                        cmd.Parameters.Add("Conduit", OleDbType.VarChar, 20, "Conduit");
                        cmd.Parameters.Add("DayTime", OleDbType.DBTimeStamp, 16, "DayTime");
                        cmd.Parameters.Add("Flowrate", OleDbType.Single, 4, "Flowrate");
                        cmd.Parameters.Add("Velocity", OleDbType.Single, 4, "Velocity");
                        cmd.Parameters.Add("Depth", OleDbType.Single, 4, "Depth");
                        cmd.Parameters.Add("Event", OleDbType.Single, 4, "Event");
                        cmd.Parameters.Add("FileName", OleDbType.VarChar, 255, "FileName");

                        adapter.InsertCommand = cmd;
                    }
                    break;
                case "[Subcatchment Hydrographs]":
                    {
                        cmd = new OleDbCommand("SELECT [Subcatchment],[DayTime],[Rainfall],[Losses],[Runoff],[GwElevation],[FileName] FROM " + Global.SWMMTableSubCatchmentHydrographs + "", connection);
                        adapter.SelectCommand = cmd;

                        //Insert Command 
                        cmd = new OleDbCommand("INSERT INTO " + Global.SWMMTableSubCatchmentHydrographs + " ([Subcatchment],[DayTime],[Rainfall],[Losses],[Runoff],[GwElevation],[FileName])" +
                                                                                    " VALUES (?, ?, ?, ?, ?, ?, ?)", connection);
                        // Seven columns again, and the Add calls must follow the INSERT column
                        // order.
                        cmd.Parameters.Add("Subcatchment", OleDbType.VarChar, 20, "Subcatchment");
                        cmd.Parameters.Add("DayTime", OleDbType.DBTimeStamp, 16, "DayTime");
                        cmd.Parameters.Add("Rainfall", OleDbType.Single, 4, "Rainfall");
                        cmd.Parameters.Add("Losses", OleDbType.Single, 4, "Losses");
                        cmd.Parameters.Add("Runoff", OleDbType.Single, 4, "Runoff");
                        cmd.Parameters.Add("GwElevation", OleDbType.Single, 4, "GwElevation");
                        cmd.Parameters.Add("FileName", OleDbType.VarChar, 255, "FileName");

                        adapter.InsertCommand = cmd;
                    }
                    break;
                default:
                    break;

            }


            return adapter;
        }

        //Update from a table within a dataset
        //In this version tables are READ and INSERTED only not MODIFIED or UPDATED
        public void UpdateDataCmdDS(OleDbCommand oleCmd, string ConnectionString, System.Data.DataSet ds, string[] srcTables)
        {
            if (ConnectionString == String.Empty)
            {
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            }

            if (oleCmd == null)
            {
                throw new System.ArgumentNullException("oleCmd");
            }

            using (OleDbConnection cn = new OleDbConnection(ConnectionString))
            {
                oleCmd.Connection = cn;
                // Opened before Fill so that Fill leaves the connection open; BeginTransaction
                // below needs an open connection.
                cn.Open();

                // Tables named in srcTables but absent from the DataSet are skipped without error,
                // and one connection serves every table that is present.
                for (int i = 0; i < srcTables.Length; i++)
                {
                    //Verify that the table name exists on the DataSet
                    if (ds.Tables.IndexOf(srcTables[i]) != -1)
                    {
                        //Initialize a DataAdapter 
                        OleDbDataAdapter adapter = new OleDbDataAdapter();
                        // CreateCustomerAdapter binds its select and insert commands to this open
                        // connection, so each table name must be one of its three keys.
                        adapter = CreateCustomerAdapter(cn, srcTables[i]);
                        // Fill loads the stored rows into the same DataSet table as unchanged
                        // rows, so the Update below sends only rows whose state is Added, each
                        // through the insert command.
                        adapter.Fill(ds, srcTables[i]);

                        // The transaction begins after Fill because the select command is not
                        // enlisted, and OLE DB will not run a command without the connection's
                        // pending transaction; for the same reason the insert command is enlisted
                        // here.
                        OleDbTransaction ot = cn.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted);
                        adapter.InsertCommand.Transaction = ot;
                        adapter.Update(ds, srcTables[i]);
                        // If Update throws, Commit is not reached and the exception leaves the
                        // method.
                        ot.Commit();
                    }

                }
            }
        }


        /// <summary>
        /// Runs the select into a new DataSet, where Fill names the first result table "Table".
        /// Unlike ExcecuteDataCmd, no error is caught here, so every failure reaches the caller.
        /// </summary>
        public DataSet ExecuteDataCmdDS(OleDbCommand oleCmd, string ConnectionString)
        {
            if (ConnectionString == String.Empty)
            {
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            }

            if (oleCmd == null)
            {
                throw new System.ArgumentNullException("oleCmd");
            }
            using (OleDbConnection cn = new OleDbConnection(ConnectionString))
            {
                oleCmd.Connection = cn;
                cn.Open();

                OleDbDataAdapter MyOleDBAdapter = new OleDbDataAdapter();
                DataSet dataSet = new DataSet();

                MyOleDBAdapter.SelectCommand = oleCmd;
                MyOleDBAdapter.Fill(dataSet);
                return dataSet;
            }
        }

        /// <summary>
        /// This function inserts into and deletes from tables in a database
        /// </summary>
        /// <param name="oleCmd">Insert or Delete command to use</param>
        /// <param name="ConnectionString">Connection string of the database</param>
        /// <returns> an int with the number of rows deleted or created.</returns>
        public int ExecuteNonQuery(OleDbCommand oleCmd, string ConnectionString)
        {

            if (ConnectionString == String.Empty)
            {
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            }

            if (oleCmd == null)
            {
                throw new System.ArgumentNullException("oleCmd");
            }

            using (OleDbConnection cn = new OleDbConnection(ConnectionString))
            {
                oleCmd.Connection = cn;
                cn.Open();

                int iResult = 0;

                // Only execution errors are caught. They are shown in a message box and the method
                // returns 0, the same value as a command that affects no rows; a failure to open
                // the connection above still throws.
                try
                {
                    iResult = oleCmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error in ExecuteNonQuery");
                }
                finally
                {
                    cn.Close();
                }

                return iResult;

            }
        }


        /// <summary>
        /// This function inserts into and deletes from tables in a database
        /// Unlike its sister sub, this function allows for the detection of "Command Errors".
        /// </summary>
        /// <param name="oleCmd">Insert or Delete command to use</param>
        /// <param name="ConnectionString">Connection string of the database</param>
        /// <returns> an int with the number of rows deleted or created, or returns
        /// -1 if there was a problem executing the command.</returns>
        public int ExecuteNonQuery_ReturningMinusOneOnError(OleDbCommand oleCmd,
                                                                                string ConnectionString)
        {

            if (ConnectionString == String.Empty)
            {
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            }

            if (oleCmd == null)
            {
                throw new System.ArgumentNullException("oleCmd");
            }

            using (OleDbConnection cn = new OleDbConnection(ConnectionString))
            {
                oleCmd.Connection = cn;
                cn.Open();

                int iResult = 0;

                try
                {
                    iResult = oleCmd.ExecuteNonQuery();
                }
                catch
                {
                    // No message is shown, and -1 lets callers tell a failed command from one that
                    // affected zero rows; open failures above still throw.
                    iResult = -1;
                }
                finally
                {
                    cn.Close();
                }

                return iResult;

            }
        }

        /// <summary>
        /// This function inserts into and deletes from tables in a database asyncronously
        /// </summary>
        /// <param name="oleCmd">Insert or Delete command to use</param>
        /// <param name="ConnectionString">valid connection string</param>
        /// <returns>an int with the number of rows deleted or created.</returns>
        public async Task<int> ExecuteNonQueryAsync(OleDbCommand oleCmd, string ConnectionString)
        {
            // Unlike the synchronous methods, a null connection string is rejected here as well.
            if (string.IsNullOrEmpty(ConnectionString))
                throw new ArgumentOutOfRangeException(nameof(ConnectionString));

            if (oleCmd == null)
                throw new ArgumentNullException(nameof(oleCmd));
            
            using (OleDbConnection cn = new OleDbConnection(ConnectionString))
            {
                oleCmd.Connection = cn;
                // ConfigureAwait(false) lets the rest run on a thread-pool thread, so the message
                // box in the catch below may be shown off the UI thread.
                await cn.OpenAsync().ConfigureAwait(false);
                
                int iResult = 0;

                try
                {
                    iResult = await oleCmd.ExecuteNonQueryAsync().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error in ExecuteNonQuery");
                }
                finally
                {
                    cn.Close();
                }

                return iResult;

            }
        }
        public Object ExecuteAggCmd(OleDbCommand oleCmd, string ConnectionString)
        {

            if (ConnectionString == String.Empty)
            {
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            }

            if (oleCmd == null)
            {
                throw new System.ArgumentNullException("oleCmd");
            }

            using (OleDbConnection cn = new OleDbConnection(ConnectionString))
            {

                oleCmd.Connection = cn;
                cn.Open();

                // ExecuteScalar returns the first column of the first row: null when no row comes
                // back and DBNull.Value when that value is null. Errors are not caught here.
                Object oResult = oleCmd.ExecuteScalar();

                return oResult;

            }
        }

        /// <summary>
        /// Monotonic function execute a SQL query the result from which should only return an int
        /// </summary>
        /// <param name="sSQL">static string with requested parameters</param>
        /// <param name="ConnectionString">Connection string of the database</param>
        /// <returns> an int with the result of the parameters, or -1 on error.</returns>
        public static int ExecuteIntScalar(string sSQL, string ConnectionString)
        {

            int iResult = 0;

            if (ConnectionString == String.Empty)
            {
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            }

            // These checks catch empty strings only; a null SQL text or connection string passes
            // them, fails inside the try below and ends as -1.
            if (sSQL == String.Empty)
            {
                throw new System.ArgumentOutOfRangeException("sSQL");
            }

            try
            {
                using (OleDbConnection cn = new OleDbConnection(ConnectionString))
                {

                    OleDbCommand oleCmd = new OleDbCommand(sSQL, cn);

                    cn.Open();

                    object oResult = oleCmd.ExecuteScalar();

                    try
                    {
                        // Unboxing needs exactly a boxed Int32. A count returned as an Int16 of 5,
                        // a decimal, DBNull or a null result all fail the cast and give -1, the
                        // same value as a query error.
                        iResult = (int)oResult;
                    }
                    catch
                    {
                        iResult = -1;
                    }
                }
            }
            catch
            {
                iResult = -1;
            }

            return iResult;
        }

        /// <summary>
        /// Prepares a command for the other methods here; it is the only place intCommandTimeOut is
        /// applied.
        /// </summary>
        public void SetCommandType(OleDbCommand oleCmd, System.Data.CommandType cmdType, string cmdText)
        {
            oleCmd.CommandType = cmdType;

            oleCmd.CommandText = cmdText;

            oleCmd.CommandTimeout = intCommandTimeOut;
        }

        /// <summary>
        /// OLE DB binds parameters by position, not name, so entries fill the ? markers in the
        /// order the dictionary yields them, and the @ prefix only names them. Every value is
        /// passed as a string, and a null dictionary adds nothing.
        /// </summary>
        public void AddParameters(OleDbCommand oleCmd, Dictionary<string, string> dicParams)
        {

            if (dicParams != null)
            {
                foreach (KeyValuePair<string, string> entry in dicParams)
                {
                    oleCmd.Parameters.AddWithValue("@" + entry.Key, entry.Value);
                }
            }
        }
    }
}
