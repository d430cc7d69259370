/*
 * Wraps SQL Server access for the rest of the program as static helpers. It builds
 * Windows-authenticated connection strings, reads query results into DataTables, lists, scalars
 * and name-to-ID dictionaries, runs statements in transactions, bulk-copies DataTables into
 * tables, and drops and recreates hydrograph tables from an embedded schema script. Many
 * operations come as pairs: an overload taking an open SqlConnection does the work, and another
 * overload opens a connection, calls it and closes it. That second overload takes a connection
 * string, a server and database, or nothing, in which case it uses Global.SQLServerConnString.
 * Failures are mostly caught, appended to the shared ERRORS text through LogError, and turned into
 * an empty result, null or a negative code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;
using NetStorm.Properties;

namespace NetStorm.DataAccessLayer
{
    /// <summary>
    /// All members are static and the only shared state is the ERRORS text. Connections are either
    /// created per call or passed in by the caller, who then opens and closes them.
    /// </summary>
    public static class SQLServerAccess
    {
        /// <summary>
        /// Accumulated error log. Each LogError call appends two lines, and nothing in this class
        /// resets it, so it grows with every logged error.
        /// </summary>
        public static string ERRORS = "";
        /// <summary>
        /// Appends a module line and then the message, each ending in CRLF. For example,
        /// LogError("timeout", "GetList") adds "Error in module GetList" and "timeout" as two
        /// lines. It neither throws nor shows UI, which lets catch blocks call it before returning
        /// a fallback value.
        /// </summary>
        public static void LogError(string sError, string sModule)
        {
            ERRORS = ERRORS + "Error in module " + sModule + "\r\n";
            ERRORS = ERRORS + sError + "\r\n";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal in built SQL text:
        /// it's becomes it''s. Only quotes are changed. Null is returned as null, and string
        /// concatenation then adds nothing for it.
        /// </summary>
        private static string EscapeSqlLiteral(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Runs a query on the caller's connection and returns the rows. The adapter opens a closed
        /// connection for the fill and closes it again, and leaves an already open one open. On any
        /// error the message is logged and the table comes back as filled so far, usually empty, so
        /// a failed query looks like one that matched no rows.
        /// </summary>
        public static DataTable GetDataTable(SqlConnection Conn, String sSQL)
        {
            DataTable dtReturn = new DataTable();
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(sSQL, Conn);
                // 360 seconds, twice the 180 used by the hydrograph and adapter helpers below.
                da.SelectCommand.CommandTimeout = 360;
                da.Fill(dtReturn);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "GetDataTable 1");
            }
            return dtReturn;
        }

        /// <summary>
        /// Builds a Windows-authenticated connection string. The default form forces TCP on the
        /// fixed port 1433 and enables multi-subnet failover. Example: ("db1", "Hyd") gives
        /// Server=tcp:db1,1433;Database=Hyd;Connection Timeout=120;Integrated
        /// Security=SSPI;MultiSubnetFailover=True. An empty database name leaves the database
        /// clause out, so the login's default database is used; a null one throws.
        /// </summary>
        public static string GetMeThatThereConnectionString(String sSQLServer, String sSQLDatabase)
        {
            String CS = "Server=tcp:" + sSQLServer + ",1433";
            if (sSQLDatabase.Length > 0)
                CS = CS + ";Database=" + sSQLDatabase;
            CS += ";Connection Timeout=120";
            CS += ";Integrated Security=SSPI";
            CS += @";MultiSubnetFailover=True";
            // The test is case-sensitive, so "SQLExpress" and "(localdb)" must appear exactly so.
            // When it matches, the string built above is replaced by a Data Source form without
            // port or failover. For example, ("(localdb)\dev", "") gives Data
            // Source=(localdb)\dev;Connection Timeout=120;Integrated Security=SSPI.
            if ((sSQLServer.Contains(@"SQLExpress")) || sSQLServer.Contains(@"(localdb)"))
            {
                CS = @"Data Source=" + sSQLServer + ";";
                if (sSQLDatabase.Length > 0)
                    CS = CS + "Initial Catalog=" + sSQLDatabase + ";";
                CS += "Connection Timeout=120;";
                CS += "Integrated Security=SSPI";
            }
            return CS;
        }

        /// <summary>
        /// Opens a connection for one query and closes it in finally. Query errors are logged by
        /// the inner overload and a failed open is logged here; in both cases an empty or partly
        /// filled table comes back.
        /// </summary>
        public static DataTable GetDataTable(string sSQLServer, string sSQLDatabase, String sSQL)
        {
            DataTable dtReturn = new DataTable();
            String CS = GetMeThatThereConnectionString(sSQLServer, sSQLDatabase);
            SqlConnection Conn = new SqlConnection(CS);
            try
            {
                Conn.Open();
                dtReturn = GetDataTable(Conn, sSQL);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "GetDataTable 2");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
            }
            return dtReturn;
        }

        /// <summary>
        /// Same as the overload above but uses the application-wide Global.SQLServerConnString.
        /// </summary>
        public static DataTable GetDataTable(String sSQL)
        {
            DataTable dtReturn = new DataTable();
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            try
            {
                Conn.Open();
                dtReturn = GetDataTable(Conn, sSQL);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "GetDataTable 3");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
            }
            return dtReturn;
        }
        
        /// <summary>
        /// Selects every column from the hydrograph or gage table for an element type, filtered by
        /// a WHERE condition the caller supplies as raw SQL text. Example: ("Junction", "JunctionID
        /// = 7") runs Select * from &lt;junction hydrograph table&gt; WHERE JunctionID = 7. Unlike
        /// GetDataTable, a failed query returns null rather than an empty table, so callers must
        /// check for null.
        /// </summary>
        public static DataTable dtHydrogaph(SqlConnection Conn, string ElementType, string WhereClause)
        {
            DataTable dtReturn = new DataTable();
            string sSQL = "";
            if (ElementType == "Conduit")
            {
                sSQL = "Select * from ";
                sSQL = sSQL + Global.SWMMTableConduitHydrographs + " WHERE " + WhereClause;
            }
            else if (ElementType == "Junction")
            {
                sSQL = "Select * from ";
                sSQL = sSQL + Global.SWMMTableJunctionHydrographs + " WHERE " + WhereClause;
            }
            else if (ElementType == "Gates")
            {
                sSQL = "Select * from ";
                sSQL = sSQL + Global.SWMMTableGateHydrographs + " WHERE " + WhereClause;
            }
            else if (ElementType == "Gages")
            {
                sSQL = "Select * from ";
                sSQL = sSQL + Global.SWMMTableGageData + " WHERE " + WhereClause;
            }
            else if (ElementType == "Subcatchment")
            {
                sSQL = "Select * from ";
                sSQL = sSQL + Global.SWMMTableSubCatchmentHydrographs + " WHERE " + WhereClause;
            }
            else if (ElementType == "System")
            {
                sSQL = "Select * from ";
                sSQL = sSQL + Global.SWMMTableSystemHydrographs + " WHERE " + WhereClause;
            }
            else
            {
                // An unmatched type becomes the table name, so a table name can be passed
                // directly. An empty WhereClause still leaves a bare WHERE, which fails and yields
                // null.
                sSQL = "Select * from ";
                sSQL = sSQL + ElementType + " WHERE " + WhereClause;
            }
            try
            {
                SqlDataAdapter da = new SqlDataAdapter(sSQL, Conn);
                da.SelectCommand.CommandTimeout = 180;
                da.Fill(dtReturn);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "dtHydrogaph 1");
                // Null signals a failed query; an empty table means the query ran and matched
                // nothing.
                dtReturn = null;
            }
            return dtReturn;
        }

        /// <summary>
        /// Opens its own connection for the query. A failed open is logged here and returns an
        /// empty table, while a failed query returns null from the inner overload.
        /// </summary>
        public static DataTable dtHydrogaph(String ElementType, string WhereClause)
        {
            DataTable dtReturn = new DataTable();
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            try
            {
                Conn.Open();
                dtReturn = dtHydrogaph(Conn, ElementType, WhereClause);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "dtHydrogaph 2");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
            }
            return dtReturn;
        }
        
        /// <summary>
        /// Fills a table through SqlDA's adapter, which opens and closes its own connection from
        /// Global.SQLServerConnString. No errors are caught here, so connection or SQL failures
        /// reach the caller as exceptions.
        /// </summary>
        public static DataTable SqlDT(string SqlSelect)
        {
            SqlDataAdapter objSqlDA = SqlDA(SqlSelect);
            DataTable objDT = new DataTable();
            objSqlDA.Fill(objDT);
            return objDT;
        }

        /// <summary>
        /// Returns an adapter bound to the global connection string with a 180-second select
        /// timeout. The caller owns it and may run further Fill calls with it.
        /// </summary>
        public static SqlDataAdapter SqlDA(string SqlSelect)
        {
            SqlDataAdapter objSqlDA = new SqlDataAdapter(SqlSelect, Global.SQLServerConnString);
            objSqlDA.SelectCommand.CommandTimeout = 180;
            return objSqlDA;
        }
        
        /// <summary>
        /// Converts a scalar to int. It returns -1 when the query gave null or DBNull, which
        /// includes a failed query because GetScalarSQLServer returns null on error. It returns -2
        /// when the value is not a boxed int, since unboxing needs the exact type. So COUNT(*) or
        /// MAX over an int column works, while a bigint such as COUNT_BIG or a decimal gives -2.
        /// </summary>
        public static int GetIntScalarSQLServer(String sSQL, SqlConnection Conn, bool boQuiet)
        {
            int iRet = -1;
            object o = GetScalarSQLServer(sSQL, Conn, boQuiet);
            if (o != System.DBNull.Value && o != null)
            {
                try
                {
                    iRet = (int)o;
                }
                catch (Exception Ex)
                {
                    LogError(Ex.Message, "GetIntScalarSQLServer 1");
                    iRet = -2;
                }
            }
            return iRet;
        }

        /// <summary>
        /// Same conversion over a connection string; GetScalarSQLServer opens and closes the
        /// connection.
        /// </summary>
        public static int GetIntScalarSQLServer(String sSQL, String sConn, bool boQuiet)
        {
            int iRet = -1;
            object o = GetScalarSQLServer(sSQL, sConn, boQuiet);
            if (o != System.DBNull.Value && o != null)
            {
                try
                {
                    iRet = (int)o;
                }
                catch (Exception Ex)
                {
                    LogError(Ex.Message, "GetIntScalarSQLServer 2");
                    iRet = -2;
                }
            }
            return iRet;
        }

        public static int GetIntScalarSQLServer(String sSQL, bool boQuiet)
        {
            return GetIntScalarSQLServer(sSQL, Global.SQLServerConnString, boQuiet);
        }

        /// <summary>
        /// Builds the connection string from server and database and runs quietly, so errors are
        /// logged but never shown in a message box.
        /// </summary>
        public static object GetScalarSQLServer(String sDS, String sDB, String sSQL)
        {
            string sConn = GetMeThatThereConnectionString(sDS, sDB);
            return GetScalarSQLServer(sSQL, sConn, true);
        }

        /// <summary>
        /// Returns the first column of the first row, or null when the query fails. With boQuiet
        /// false the error is also shown in a modal message box, which blocks the calling thread
        /// until dismissed.
        /// </summary>
        public static object GetScalarSQLServer(String sSQL, SqlConnection Conn, bool boQuiet)
        {
            object o = null;
            try
            {
                SqlCommand Comm = new SqlCommand(sSQL, Conn);
                try
                {
                    o = Comm.ExecuteScalar();
                }
                catch (Exception Ex)
                {
                    if (!boQuiet)
                        MessageBox.Show(Ex.Message, "Error in GetScalarSQLServer");
                    LogError(Ex.Message, "GetScalarSQLServer 1");
                }
                finally
                {
                    Comm = null;
                }
            }
            catch { }
            return o;
        }

        /// <summary>
        /// Opens a connection for one scalar query and closes it in finally. A failed open is
        /// logged, is never shown in a message box whatever boQuiet says, and returns null.
        /// </summary>
        public static object GetScalarSQLServer(String sSQL, String sConn, bool boQuiet)
        {
            object o = null;
            SqlConnection Conn = new SqlConnection(sConn);
            try
            {
                Conn.Open();
                o = GetScalarSQLServer(sSQL, Conn, boQuiet);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "GetScalarSQLServer 2");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
                Conn = null;
            }
            return o;
        }

        public static object GetScalarSQLServer(String sSQL, bool boQuiet)
        {
            return GetScalarSQLServer(sSQL, Global.SQLServerConnString, boQuiet);
        }

        /// <summary>
        /// Reads the first column of each row as text using the global connection string.
        /// </summary>
        public static List<string> GetList(String sSQL)
        {
            return GetList(sSQL, Global.SQLServerConnString);
        }

        /// <summary>
        /// Collects the first column of every row as a string; DBNull becomes an empty string
        /// through ToString. Errors while reading are logged and keep the rows read so far. A
        /// failed open is swallowed without logging and returns an empty list.
        /// </summary>
        public static List<string> GetList(String sSQL, String sConn)
        {
            List<string> rlist = new List<string>();
            SqlConnection Conn = new SqlConnection(sConn);
            try
            {
                Conn.Open();
                SqlCommand Comm = new SqlCommand(sSQL, Conn);
                try
                {
                    SqlDataReader dr = Comm.ExecuteReader();
                    while (dr.Read())
                    {
                        String sModelID = dr.GetValue(0).ToString();
                        rlist.Add(sModelID);
                    }
                }
                catch (Exception Ex)
                {
                    LogError(Ex.Message, "GetList");
                }
                finally
                {
                    Comm = null;
                }
            }
            catch { }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
                Conn = null;
            }
            return rlist;
        }

        public static void AddParameters(SqlCommand sqlCmd, Dictionary<string, string> dicParams)
        {
            if (dicParams != null)
            {
                foreach (KeyValuePair<string, string> item in dicParams)
                {
                    sqlCmd.Parameters.AddWithValue("@" + item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// Runs one parameterized statement on its own connection and transaction, committing only
        /// after the statement succeeds. Returns the affected-row count; -4 when the statement or
        /// commit fails; or -3 when opening, starting the transaction or building the command
        /// fails. The -4 path shows a message box unless boQuiet but does not write to ERRORS,
        /// while the -3 path does both.
        /// </summary>
        public static int ExecParamNonQuerySQLServer(String sSQL, Dictionary<string, string> dctParams, bool boQuiet)
        {
            int iRet = -2;
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            try
            {
                Conn.Open();
                // ReadUncommitted isolation lets the statement read rows that other sessions have
                // not committed yet.
                SqlTransaction SQLT = Conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                SqlCommand Comm = new SqlCommand(sSQL, Conn);
                Comm.Transaction = SQLT;
                AddParameters(Comm, dctParams);
                try
                {
                    iRet = Comm.ExecuteNonQuery();
                    //commit the transaction
                    SQLT.Commit();
                }
                catch (Exception Ex)
                {
                    if (!boQuiet)
                        MessageBox.Show(Ex.Message, "Error in ExecNonQuerySQLServer 1");
                    iRet = -4;
                }
                finally
                {
                    Comm = null;
                }
            }
            catch (Exception Ex)
            {
                if (!boQuiet)
                    MessageBox.Show(Ex.Message, "Error in ExecNonQuerySQLServer 2");
                LogError(Ex.Message, "ExecParamNonQuerySQLServer");
                iRet = -3;
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
                Conn = null;
            }
            return iRet;
        }

        /// <summary>
        /// Runs a command the caller has already set up with its connection and any transaction,
        /// and neither commits nor closes anything. Returns the affected-row count, or -3 after
        /// logging the error (and showing it, unless boQuiet).
        /// </summary>
        public static int ExecNonQuerySQLServer(String sSQL, SqlCommand Comm, bool boQuiet)
        {
            int iRet = -2;
            try
            {
                iRet = Comm.ExecuteNonQuery();
            }
            catch (Exception Ex)
            {
                if (!boQuiet)
                    MessageBox.Show(Ex.Message, "Error in ExecNonQuerySQLServer");
                LogError(Ex.Message, "ExecNonQuerySQLServer 1");
                iRet = -3;
            }
            return iRet;
        }

        /// <summary>
        /// Runs one statement inside a ReadUncommitted transaction on a connection that is already
        /// open. It returns the affected-row count, which is -1 for statements such as CREATE or
        /// DROP that report no rows. A failed statement or commit gives -4 after a rollback. It
        /// gives -3 when the transaction or command cannot be created, for example on a closed
        /// connection or one that already has a transaction open.
        /// </summary>
        public static int ExecNonQuerySQLServer(String sSQL, SqlConnection Conn, bool boQuiet)
        {
            int iRet = -2;
            SqlTransaction SQLT = null;
            SqlCommand Comm = null;
            try
            {
                SQLT = Conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                Comm = new SqlCommand(sSQL, Conn);
                Comm.Transaction = SQLT;
                try
                {
                    iRet = Comm.ExecuteNonQuery();
                    SQLT.Commit();
                    // Marks the transaction as finished so the rollback in the catch below runs
                    // only when the statement or the commit failed.
                    SQLT = null;
                }
                catch (Exception Ex)
                {
                    if (!boQuiet)
                        MessageBox.Show(Ex.Message, "Error in ExecNonQuerySQLServer 1");
                    LogError(Ex.Message, "ExecNonQuerySQLServer 2");
                    iRet = -4;
                    if (SQLT != null)
                    {
                        // A rollback error, for example on a broken connection, is ignored so the
                        // -4 result still comes back.
                        try { SQLT.Rollback(); } catch { }
                    }
                }
                finally
                {
                    SQLT = null;
                    Comm = null;
                }
            }
            catch (Exception Ex)
            {
                if (!boQuiet)
                    MessageBox.Show(Ex.Message, "Error in ExecNonQuerySQLServer 2");
                LogError(Ex.Message, "ExecNonQuerySQLServer 3");
                iRet = -3;
            }
            finally
            {
                SQLT = null;
                Comm = null;
            }
            return iRet;
        }

        /// <summary>
        /// Opens a connection for one statement and closes it in finally. There is no catch here,
        /// so a failure to open reaches the caller as an exception rather than a negative code,
        /// while statement failures still come back as -4 or -3.
        /// </summary>
        public static int ExecNonQuerySQLServer(String sSQL, String sConn, bool boQuiet)
        {
            int iRet = -2;
            SqlConnection Conn = new SqlConnection(sConn);
            try
            {
                Conn.Open();
                iRet = ExecNonQuerySQLServer(sSQL, Conn, boQuiet);
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
                Conn = null;
            }
            return iRet;
        }

        /// <summary>
        /// Uses the global connection string; BulkUpdate, CreateTableFromDataTable and one
        /// InsertNewElementName overload run their statements through here.
        /// </summary>
        public static int ExecNonQuerySQLServer(String sSQL, bool boQuiet)
        {
            return ExecNonQuerySQLServer(sSQL, Global.SQLServerConnString, boQuiet);
        }

        /// <summary>
        /// Builds CREATE TABLE text from a DataTable's columns and primary key by mapping each
        /// column's .NET type to a SQL Server type. Example: table T with an Int32 key column Id
        /// and a String column Name with no length limit gives CREATE TABLE [T] ( [Id] int, [Name]
        /// nvarchar(max), CONSTRAINT PK_T PRIMARY KEY (Id) );, with newlines and tabs between the
        /// parts. Table and column names are bracketed, but key columns in the constraint are not.
        /// </summary>
        public static string GetCreateTableSql(DataTable table, string sTableName)
        {
            StringBuilder sqlsc = new StringBuilder();
            sqlsc.AppendFormat("CREATE TABLE [{0}] (", sTableName);

            for (int i = 0; i < table.Columns.Count; i++)
            {
                sqlsc.AppendFormat("\n\t[{0}]", table.Columns[i].ColumnName);

                //append data type
                switch (table.Columns[i].DataType.ToString().ToUpper())
                {
                    case "SYSTEM.INT16":
                        sqlsc.Append(" smallint");
                        break;
                    case "SYSTEM.INT32":
                        sqlsc.Append(" int");
                        break;
                    case "SYSTEM.INT64":
                        sqlsc.Append(" bigint");
                        break;
                    case "SYSTEM.DATETIME":
                        sqlsc.Append(" datetime");
                        break;
                    case "SYSTEM.STRING":
                        // A DataTable string column with no set limit has MaxLength -1. In that
                        // case the text written is "nvarchar(max)".
                        sqlsc.AppendFormat(" nvarchar({0})", table.Columns[i].MaxLength < 0 ? "max" : table.Columns[i].MaxLength.ToString());
                        break;
                    case "SYSTEM.SINGLE":
                        sqlsc.Append(" real");
                        break;
                    case "SYSTEM.DOUBLE":
                        sqlsc.Append(" float");
                        break;
                    case "SYSTEM.DECIMAL":
                        // Every decimal column gets the fixed precision 18 and scale 6, whatever
                        // the data holds.
                        sqlsc.AppendFormat(" decimal(18, 6)");
                        break;
                    default:
                        sqlsc.AppendFormat(" nvarchar({0})", table.Columns[i].MaxLength);
                        break;
                }

                // Each column ends with a comma, which is then followed by the key constraint or
                // removed below.
                sqlsc.Append(",");
            }

            //set the primary key constraint
            if (table.PrimaryKey.Length > 0)
            {
                // Key columns are listed in key order, joined by commas, in a constraint named PK_
                // plus the table name. For example, keys A and B on table T give CONSTRAINT PK_T
                // PRIMARY KEY (A,B).
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("\n\tCONSTRAINT PK_{0} PRIMARY KEY (",sTableName);
                for (int i = 0; i < table.PrimaryKey.Length; i++)
                {
                    sb.AppendFormat("{0},",table.PrimaryKey[i].ColumnName);
                }
                sb.Remove(sb.Length - 1, 1); // remove the last comma
                sb.Append(")");
                sqlsc.Append(sb);
            }
            else
            {
                sqlsc.Remove(sqlsc.Length - 1, 1); // remove the last comma, if no PK
            }
            sqlsc.Append("\n);");

            return sqlsc.ToString();
        }

        /// <summary>
        /// Generates CREATE TABLE text for the DataTable and runs it quietly with the global
        /// connection string. Success is any result above -2: a CREATE returns -1 from
        /// ExecuteNonQuery, while failures give -3 or -4. So, for example, an existing table with
        /// that name gives false.
        /// </summary>
        public static bool CreateTableFromDataTable(DataTable data, string sTablename)
        {
            bool bRet = false;
            string sCreateTableSQL = GetCreateTableSql(data, sTablename);
            bRet = ExecNonQuerySQLServer(sCreateTableSQL, true) > -2;
            return bRet;
        }

        /// <summary>
        /// Copies values from a DataTable into an existing table by staging the rows in a scratch
        /// table named __dropme and running one joined UPDATE. The order matters: the old scratch
        /// table is dropped quietly, ignoring the error if it does not exist; it is recreated from
        /// the DataTable's schema, filled by bulk copy, joined, then dropped again. Because the
        /// scratch name is fixed, two calls against the same database must not run at once. Returns
        /// the UPDATE's affected-row count or a negative code.
        /// </summary>
        public static int BulkUpdate(String sDestTable, DataTable dtUpdates, String sKeyField, String sValueField, string sFKeyField)
        {
            int iRet = 0;
            String sTmpTablename = "__dropme";
            String sSQL = "Drop Table [" + sTmpTablename + "]";
            ExecNonQuerySQLServer(sSQL, true);
            CreateTableFromDataTable(dtUpdates, sTmpTablename);
            BulkLoadTableIntoSQLServer(dtUpdates, sTmpTablename, false);
            // Example: sDestTable Conduits, sValueField Depth, sKeyField ConduitID and sFKeyField
            // ID give UPDATE A SET A.Depth = B.Depth FROM [Conduits] AS A INNER JOIN [__dropme] AS
            // B ON A.ConduitID = B.ID. Destination rows with no match in the scratch table stay
            // unchanged.
            sSQL = " UPDATE A ";
            sSQL = sSQL + " SET A." + sValueField + " = B." + sValueField + " ";
            sSQL = sSQL + " FROM ";
            sSQL = sSQL + " [" + sDestTable + "] AS A ";
            sSQL = sSQL + " INNER JOIN [" + sTmpTablename + "] AS B ON ";
            sSQL = sSQL + " A." + sKeyField + " = B." + sFKeyField + "; ";
            iRet = ExecNonQuerySQLServer(sSQL, true);
            sSQL = "Drop Table [" + sTmpTablename + "]";
            ExecNonQuerySQLServer(sSQL, true);
            return iRet;
        }

        /// <summary>
        /// Bulk-copies every row of a DataTable into an existing table on the global connection,
        /// mapping each DataTable column to the destination column of the same name. With Overwrite
        /// true the table is first emptied by a DELETE in its own transaction. Errors are logged
        /// and nothing is returned, so the caller cannot tell whether rows were written.
        /// </summary>
        public static void BulkLoadTableIntoSQLServer(DataTable data, string sTablename, bool Overwrite)
        {
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            try
            {
                Conn.Open();
                if (Overwrite)
                {
                    string sDel = "DELETE FROM " + sTablename;
                    SqlCommand Comm = new SqlCommand(sDel, Conn);
                    // The delete is committed before the bulk copy starts, so a later copy failure
                    // leaves the table empty.
                    SqlTransaction SQLT = Conn.BeginTransaction();
                    Comm.Transaction = SQLT;
                    try
                    {
                        int iRet = Comm.ExecuteNonQuery();
                        SQLT.Commit();
                    }
                    catch { }
                    finally
                    {
                        Comm = null;
                    }
                }
                using (SqlBulkCopy bulkCopy =
                    new SqlBulkCopy(Conn))
                {
                    // A 300-second limit applies to the whole copy.
                    bulkCopy.BulkCopyTimeout = 300;
                    bulkCopy.DestinationTableName = sTablename;
                    foreach (DataColumn dc in data.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(dc.ToString(), dc.ToString());
                    }
                    bulkCopy.WriteToServer(data);
                }
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "BulkLoadTableIntoSQLServer");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
                Conn = null;
            }
        }
        
        /// <summary>
        /// Estimates a time step in minutes from a tab-separated text file whose second field is a
        /// date and time. It takes the gap between the first two rows whose field parses and rounds
        /// it with Math.Round's default round-half-to-even rule. Example: 00:00:00 then 00:15:00
        /// gives 900 s / 60 = 15. A 90-second gap gives 1.5, which rounds to 2, and 150 seconds
        /// gives 2.5, which also rounds to 2. Returns 0 when fewer than two rows parse.
        /// </summary>
        public static int GetTimeStepFromElementTxtFile(string sFilename)
        {
            int retVal = 0;
            int iCurrentRow = 0;
            DateTime dtStart = DateTime.MinValue;

            // The reader is created outside the try, so a missing or locked file throws to the
            // caller instead of being logged.
            StreamReader SR = new StreamReader(sFilename);
            try
            {
                while (!SR.EndOfStream)
                {
                    String sLine = SR.ReadLine();
                    String[] aLine = sLine.Split(new char[] { '\t' });
                    try
                    {
                        String sID = aLine[0];
                        DateTime dtDate = Convert.ToDateTime(aLine[1]);
                        // Lines whose fields are missing or do not parse, such as a header, throw
                        // before the counter moves. They are logged and skipped without using up
                        // one of the two rows.
                        if (iCurrentRow == 0)
                            dtStart = dtDate;
                        else if (iCurrentRow == 1)
                        {
                            retVal =
                                (int)System.Math.Round(dtDate.Subtract(dtStart).TotalSeconds / 60.0, 0);
                            // Only the first two readable rows are needed, so reading stops here.
                            break;
                        }
                        iCurrentRow++;
                    }
                    catch (Exception Ex)
                    {
                        LogError(Ex.Message, "GetTimeStepFromElementTxtFile 1");
                    }
                }
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "GetTimeStepFromElementTxtFile 2");
            }
            finally
            {
                SR.Close();
                SR = null;
            }
            return retVal;
        }

        /// <summary>
        /// Bulk-copies a DataTable into the table chosen by element type and the Smooth flag, on a
        /// connection the caller has opened, and returns a status text instead of throwing. On
        /// success this is "Inserted 1,234 records into &lt;table&gt;", with the count grouped by
        /// the current culture; on failure it is "Error ..." followed by the message. Smooth picks
        /// the smoothed table for Conduit, Junction and Gagenum only. An unmatched type is used as
        /// the table name, and columns are mapped by name.
        /// </summary>
        public static String InsertDataIntoSQLServerUsingSQLBulkCopy(SqlConnection Conn, DataTable data, string ElementType, bool Smooth)
        {
            String sRet = "InsertDataIntoSQLServerUsingSQLBulkCopy";
            string TableNameToUse = ElementType;
            if (ElementType == "Conduit")
            {
                if (Smooth)
                    TableNameToUse = Global.SWMMTable_ConduitSmooth;
                else
                    TableNameToUse = Global.SWMMTableConduitHydrographs;
            }
            else if (ElementType == "Junction")
            {
                if (Smooth)
                    TableNameToUse = Global.SWMMTable_JunctionSmooth;
                else
                    TableNameToUse = Global.SWMMTableJunctionHydrographs;
            }
            else if (ElementType == "Subcatchment")
            {
                TableNameToUse = Global.SWMMTableSubCatchmentHydrographs;
            }
            else if (ElementType == "System")
            {
                TableNameToUse = Global.SWMMTableSystemHydrographs;
            }
            else if (ElementType == "Gagenum")
            {
                if (Smooth)
                    TableNameToUse = Global.SWMMTable_GageSmooth;
                else
                    TableNameToUse = Global.SWMMTableGageData;
            }
            else if (ElementType == "Gates")
            {
                TableNameToUse = Global.SWMMTableGateHydrographs;
            }
            else if (ElementType == Global.SWMMTableGages)
            {
                TableNameToUse = Global.SWMMTableGages;
            }
            else if (ElementType == Global.SWMMTableRainData)
            {
                TableNameToUse = Global.SWMMTableRainData;
            }
            else if (ElementType == Global.SWMMTableRainGages)
            {
                TableNameToUse = Global.SWMMTableRainGages;
            }

            try
            {
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(Conn))
                {
                    bulkCopy.BulkCopyTimeout = 300;
                    bulkCopy.DestinationTableName = TableNameToUse;
                    foreach (DataColumn dc in data.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(dc.ToString(), dc.ToString());
                    }
                    bulkCopy.WriteToServer(data);
                }
                sRet = "Inserted " + data.Rows.Count.ToString("N0") + " records into " + TableNameToUse;
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "InsertDataIntoSQLServerUsingSQLBulkCopy");
                sRet = "Error InsertDataIntoSQLServerUsingSQLBulkCopy " + Ex.Message;
            }
            return sRet;
        }

        /// <summary>
        /// Opens a connection for one bulk insert. The status text from the inner overload is
        /// dropped, so failures are visible only in ERRORS.
        /// </summary>
        public static void InsertDataIntoSQLServerUsingSQLBulkCopy(DataTable data, string ElementType,bool Smooth)
        {
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            try
            {
                Conn.Open();
                InsertDataIntoSQLServerUsingSQLBulkCopy(Conn, data, ElementType, Smooth);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "InsertDataIntoSQLServerUsingSQLBulkCopy 2");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
                Conn = null;
            }
        }

        /// <summary>
        /// Lists database names from sys.databases, sorted by name, on whatever server and login
        /// the connection string gives. On failure the error is logged and the names read so far,
        /// usually none, are returned.
        /// </summary>
        public static List<String> GetDatabaseList(String sConn)
        {
            List<String> dbList = new List<String>();
            using (SqlConnection Conn = new SqlConnection(sConn))
            {
                try
                {
                    Conn.Open();
                    using (SqlCommand Comm = new SqlCommand("SELECT name from sys.databases order by name", Conn))
                    {
                        using (IDataReader rdr = Comm.ExecuteReader())
                        {
                            while (rdr.Read())
                            {
                                dbList.Add(rdr[0].ToString());
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    LogError(Ex.Message,"GetDatabaseList");
                }
                finally
                {
                    if (Conn.State == ConnectionState.Open)
                        Conn.Close();
                }
            }
            return dbList;
        }

        /// <summary>
        /// Checks outbound HTTPS by requesting a fixed public web address. It returns true when a
        /// successful response arrives and false on a WebException, which HTTP error statuses, name
        /// failures and timeouts also raise. Other exception types propagate.
        /// </summary>
        public static bool WebRequestTest()
        {
            string sDotNetInternetURL = @"https://aws.amazon.com";
            sDotNetInternetURL = "https://nwis.waterdata.usgs.gov/usa/nwis/uv/?";
            try
            {
                WebRequest objWebReq;
                WebResponse objResp;

                // Create a 'WebRequest' object with the specified url. 
                objWebReq = WebRequest.Create(sDotNetInternetURL);

                // Send the 'WebRequest' and wait for response.
                objResp = objWebReq.GetResponse();

                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks that a TCP connection to a fixed public host on port 80 can be opened, closing it
        /// at once. Any exception counts as failure.
        /// </summary>
        public static bool TcpSocketTest()
        {
            try
            {
                TcpClient client = new TcpClient("aws.amazon.com", 80);
                client.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Checks that DNS can resolve a fixed public host name; any exception, including an
        /// unknown host, returns false.
        /// </summary>
        public static bool DnsTest()
        {
            try
            {
                IPHostEntry host = Dns.GetHostEntry("aws.amazon.com");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the web, TCP and DNS checks in that order and reports each as a Passed or Failed
        /// line ending in CRLF. Each check runs even when an earlier one failed.
        /// </summary>
        public static String NewConnectivityTests()
        {
            String sRet = "";
            if (WebRequestTest())
            {
                sRet += "Passed WebRequest Test.\r\n";
            }
            else
            {
                sRet += "Failed WebRequest Test.\r\n";
            }
            if (TcpSocketTest())
            {
                sRet += "Passed TCP Socket Test.\r\n";
            }
            else
            {
                sRet += "Failed TCP Socket Test.\r\n";
            }
            if (DnsTest())
            {
                sRet += "Passed DNS Test.\r\n";
            }
            else
            {
                sRet += "Failed DNS Test.\r\n";
            }
            return sRet;

        }
        
        /// <summary>
        /// Tests whether the database holds an Observed_Gages table by counting its rows quietly.
        /// Count(*) returns a number even for an empty table, so any successful query gives true,
        /// including a count of zero. A missing table or failed connection makes GetScalarSQLServer
        /// return null and gives false.
        /// </summary>
        public static bool CheckForCSReporterTables(String sDS, String sDB)
        {
            bool bRet = false;
            String CS = GetMeThatThereConnectionString(sDS, sDB);
            String sQry = "Select Count(*) from Observed_Gages";
            object o = GetScalarSQLServer(sQry, CS, true);
            if (o == null || DBNull.Value.Equals(o))
            {
                // No Data Returned
            }
            else
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Tries to open a connection to the given server and database, returning an empty string
        /// on success or the error message on failure. After a failure it runs the connectivity
        /// checks, blocks the calling thread for five seconds, runs them again and retries the
        /// open. A successful retry clears the message. A second failure appends its message after
        /// a line break, giving "&lt;first error&gt;\r\n&lt;second error&gt;".
        /// </summary>
        public static String CheckSQLServerConnection(string sDataSource, string sDatabase)
        {
            String sRet = "";
            String CS = GetMeThatThereConnectionString(sDataSource, sDatabase);
            try
            {
                using (SqlConnection Conn = new SqlConnection(CS))
                {
                    try
                    {
                        Conn.Open();
                        // Leaving the using block disposes and so closes the connection, so this
                        // only tests that opening works.
                        sRet = "";
                    }
                    catch (Exception Ex)
                    {
                        sRet = Ex.Message;
                    }
                }
            }
            catch (Exception Ex)
            {
                sRet = Ex.Message;
            }

            if (sRet.Length > 0)
            {
                String s = NewConnectivityTests();
                System.Threading.Thread.Sleep(5000);
                s = NewConnectivityTests();
                try
                {
                    using (SqlConnection Conn = new SqlConnection(CS))
                    {
                        try
                        {
                            Conn.Open();
                            sRet = "";
                        }
                        catch (Exception Ex)
                        {
                            sRet = sRet + "\r\n" + Ex.Message;
                        }
                    }
                }
                catch (Exception Ex)
                {
                    sRet = sRet + "\r\n" + Ex.Message;
                }
            }
            return sRet;
        }

        /// <summary>
        /// Empties the tables for an element type by dropping them and recreating them from the
        /// embedded schema script, all in one ReadUncommitted transaction on the caller's open
        /// connection. Clearing conduits or junctions without Smooth also drops and recreates the
        /// smoothed table and the name table, plus Model_FileNames for conduits; with Smooth only
        /// the smoothed table is rebuilt. When the type equals Global.SWMMTableGages, the gage data
        /// or gage smooth table is truncated and nothing is recreated. Returns the last statement's
        /// result (-1 for DDL), or -2 when the first statement fails.
        /// </summary>
        public static int ClearHydrographTable(SqlConnection Conn, string ElementType, Boolean Smooth)
        {
            int iRet = -2;

            String sDeleteSQL = "";
            
            // After the main drop, the extra drops run in this order: smoothed table, file names,
            // element names (the subcatchment names table also uses this slot), then junction
            // names. The four create lists follow in order.
            String sDeleteConduitNames = "";
            String sDeleteConduitSmooths = "";
            String sDeleteJunctionNames = "";
            String sDeleteFileNames = "";

            List<string> lstCreatePostSQL = new List<string>();
            List<string> lstCreatePostSQL2 = new List<string>();
            List<string> lstCreatePostSQL3 = new List<string>();
            List<string> lstCreatePostSQL4 = new List<string>();

            if (ElementType == "Conduit")
            {
                if (Smooth)
                {
                    sDeleteSQL = "Drop Table " + Global.SWMMTable_ConduitSmooth;
                    lstCreatePostSQL = GetCreateTableSQLQueryFromSchema(Global.SWMMTable_ConduitSmooth);
                }
                else
                {
                    sDeleteSQL = "Drop Table " + Global.SWMMTableConduitHydrographs;
                    sDeleteConduitSmooths = "Drop Table "+Global.SWMMTable_ConduitSmooth;
                    lstCreatePostSQL = GetCreateTableSQLQueryFromSchema(Global.SWMMTableConduitHydrographs);
                    lstCreatePostSQL2 = GetCreateTableSQLQueryFromSchema(Global.SWMMTable_ConduitSmooth);
                    sDeleteFileNames = "Drop Table Model_FileNames";
                    sDeleteConduitNames = "Drop Table Model_ConduitNames";
                    lstCreatePostSQL3 = GetCreateTableSQLQueryFromSchema("Model_FileNames");
                    lstCreatePostSQL4 = GetCreateTableSQLQueryFromSchema("Model_ConduitNames");
                }
            }
            else if (ElementType == "Subcatchment")
            {
                sDeleteSQL = "Drop Table " + Global.SWMMTableSubCatchmentHydrographs;
                lstCreatePostSQL = GetCreateTableSQLQueryFromSchema(Global.SWMMTableSubCatchmentHydrographs);
                sDeleteConduitNames = "Drop Table Model_SubcatchmentNames";
                lstCreatePostSQL2 = GetCreateTableSQLQueryFromSchema("Model_SubcatchmentNames");
            }
            else if (ElementType == "System")
            {
                sDeleteSQL = "Drop Table " + Global.SWMMTableSystemHydrographs;
                lstCreatePostSQL = GetCreateTableSQLQueryFromSchema(Global.SWMMTableSystemHydrographs);
            }
            else if (ElementType == "Junction")
            {
                if (Smooth)
                {
                    sDeleteSQL = "Drop Table " + Global.SWMMTable_JunctionSmooth;
                    lstCreatePostSQL = GetCreateTableSQLQueryFromSchema(Global.SWMMTable_JunctionSmooth);
                }
                else
                {
                    sDeleteSQL = "Drop Table " + Global.SWMMTableJunctionHydrographs;
                    sDeleteConduitSmooths = "Drop Table " + Global.SWMMTable_JunctionSmooth;
                    lstCreatePostSQL = GetCreateTableSQLQueryFromSchema(Global.SWMMTableJunctionHydrographs);
                    lstCreatePostSQL2 = GetCreateTableSQLQueryFromSchema(Global.SWMMTable_JunctionSmooth);
                    sDeleteJunctionNames = "Drop Table Model_JunctionNames";
                    lstCreatePostSQL4 = GetCreateTableSQLQueryFromSchema("Model_JunctionNames");
                }
            }
            else if (ElementType == Global.SWMMTableGages)
            {
                if (Smooth)
                {
                    sDeleteSQL = "TRUNCATE TABLE " + Global.SWMMTable_GageSmooth;
                }
                else
                {
                    sDeleteSQL = "TRUNCATE TABLE " + Global.SWMMTableGageData;
                }
            }

            // An unmatched element type leaves the command text empty, so ExecuteNonQuery throws.
            // The error is logged, the transaction rolled back, and -2 returned.
            SqlCommand Comm = new SqlCommand(sDeleteSQL, Conn);
            // Every statement below reuses this command and so this transaction, so the drops and
            // recreates commit or roll back together. BeginTransaction runs outside the try, so a
            // closed connection throws to the caller.
            SqlTransaction SQLT = Conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            Comm.Transaction = SQLT;
            try
            {
                iRet = Comm.ExecuteNonQuery();
                if (sDeleteConduitSmooths.Length > 0)
                {
                    Comm.CommandText = sDeleteConduitSmooths;
                    iRet = Comm.ExecuteNonQuery();
                }
                if (sDeleteFileNames.Length > 0)
                {
                    Comm.CommandText = sDeleteFileNames;
                    iRet = Comm.ExecuteNonQuery();
                }
                if (sDeleteConduitNames.Length > 0)
                {
                    Comm.CommandText = sDeleteConduitNames;
                    iRet = Comm.ExecuteNonQuery();
                }
                if (sDeleteJunctionNames.Length > 0)
                {
                    Comm.CommandText = sDeleteJunctionNames;
                    iRet = Comm.ExecuteNonQuery();
                }
                // Create statements run only after all drops, since each recreated table must be
                // gone first.
                foreach (string s in lstCreatePostSQL)
                {
                    Comm.CommandText = s;
                    iRet = Comm.ExecuteNonQuery();
                }
                foreach (string s in lstCreatePostSQL2)
                {
                    Comm.CommandText = s;
                    iRet = Comm.ExecuteNonQuery();
                }
                foreach (string s in lstCreatePostSQL3)
                {
                    Comm.CommandText = s;
                    iRet = Comm.ExecuteNonQuery();
                }
                foreach (string s in lstCreatePostSQL4)
                {
                    Comm.CommandText = s;
                    iRet = Comm.ExecuteNonQuery();
                }
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "ClearHydrographTable 1");
                try { SQLT.Rollback(); } catch { }
                SQLT = null;
            }
            finally
            {
                // The transaction is committed in finally only when no statement failed. A failure
                // rolls it back in the catch above.
                if (SQLT != null)
                    SQLT.Commit();
            }
            return iRet;
        }

        /// <summary>
        /// Opens the global connection before the try, so a failed open throws to the caller.
        /// Errors the inner overload lets through, such as a failed BeginTransaction, are logged
        /// here.
        /// </summary>
        public static int ClearHydrographTable(string ElementType, bool Smooth)
        {
            int iRet = -2;
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            Conn.Open();
            try
            {
                ClearHydrographTable(Conn, ElementType, Smooth);

            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "ClearHydrographTable 2");
            }
            finally
            {
                Conn.Close();
            }
            return iRet;
        }

        /// <summary>
        /// Extracts the CREATE TABLE batch for one table from the embedded schema script, along
        /// with any batches after it up to the next CREATE TABLE or CREATE VIEW line. The match is
        /// on a line starting, ignoring case, with CREATE TABLE [dbo].[name]; for example,
        /// Model_FileNames searches for CREATE TABLE [DBO].[MODEL_FILENAMES]. Returns an empty list
        /// when the table is not found.
        /// </summary>
        private static List<string> GetCreateTableSQLQueryFromSchema(string sTablename)
        {
            string ns = Resources.NetStormSchema;
            List<string> lstRet = new List<string>();
            // Brackets the name to match the script's [dbo].[name] form; a name already starting
            // with [ is used as given.
            if (!sTablename.StartsWith("["))
                sTablename = "[" + sTablename + "]";
            string sTmpSearch = "CREATE TABLE [DBO]." + sTablename.ToUpper();
            string[] rows =
                ns.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            string sSql = "";
            int iRow = 0;
            Boolean boGetRows = false;
            while (iRow < rows.Length)
            {
                string row = rows[iRow++].Trim();
                if (row.Length > 0)
                {
                    // Comment lines are skipped both before the match and inside a batch.
                    if (row.StartsWith("--"))
                    {
                        //ignore
                    }
                    else if (row.ToUpper().StartsWith(sTmpSearch))
                    {
                        boGetRows = true;
                        sSql = row + " ";
                    }
                    else if (boGetRows)
                    {
                        // A line starting with GO closes a batch, and the text gathered since the
                        // previous GO becomes one list entry.
                        if (row.ToUpper().StartsWith("GO"))
                        {
                            lstRet.Add(sSql);
                            sSql = "";
                        }
                        else if (row.ToUpper().StartsWith("CREATE TABLE") || row.ToUpper().StartsWith("CREATE VIEW"))
                        {
                            // Moving iRow to the end stops the loop at the next table or view, so
                            // text gathered after the last GO is not returned.
                            boGetRows = false;
                            iRow = rows.Length;
                        }
                        else
                        {
                            sSql = sSql + "\r\n " + row + " ";
                        }
                    }
                }
            }
            return lstRet;
        }

        /// <summary>
        /// Inserts a name into the element-names table for the type, then returns the new row's ID
        /// read back as MAX(&lt;type&gt;ID). Example: ("C1", "Conduit") runs Insert into
        /// Model_ConduitNames (Conduit) values ('C1') and then Select Max(ConduitID) from
        /// Model_ConduitNames. A failed insert returns its -3 or -4 code, and a failed read gives
        /// -1 or -2 as in GetIntScalarSQLServer. Errors also show message boxes because boQuiet is
        /// false.
        /// </summary>
        public static int InsertNewElementName(SqlConnection Conn, string ElementName, string ElementType)
        {
            int iReturn = -1;
            String sElTableName = GetElementNamesTableByElementType(ElementType);
            string InsertElementNameSql =
                "Insert into " + sElTableName + " (" + ElementType + ") values ('" + EscapeSqlLiteral(ElementName) + "')";
            iReturn = ExecNonQuerySQLServer(InsertElementNameSql, Conn, false);
            if (iReturn > 0)
            {
                InsertElementNameSql = "Select Max(" + ElementType + "ID) from " + sElTableName;
                iReturn = GetIntScalarSQLServer(InsertElementNameSql, Conn, false);
            }
            return iReturn;
        }

        /// <summary>
        /// Same as above, but the insert and the MAX read each open and close a separate
        /// connection. A failed open for the insert throws rather than returning a code.
        /// </summary>
        public static int InsertNewElementName(string ElementName, string ElementType)
        {
            int iReturn = -1;
            String sElTableName = GetElementNamesTableByElementType(ElementType);
            string InsertElementNameSql =
                "Insert into " + sElTableName + " (" + ElementType + ") values ('" + EscapeSqlLiteral(ElementName) + "')";
            iReturn = ExecNonQuerySQLServer(InsertElementNameSql, false);
            if (iReturn > 0)
            {
                InsertElementNameSql = "Select Max(" + ElementType + "ID) from " + sElTableName;
                iReturn = GetIntScalarSQLServer(InsertElementNameSql, false);
            }
            return iReturn;
        }

        /// <summary>
        /// Registers a result file and returns its new FileNameID, read back as MAX(FileNameID). An
        /// ElementType of RPT goes into Model_RPT_Filenames with name and path only. Any other type
        /// goes into Model_FileNames with interval, units and path, plus StartDate and EndDate only
        /// when those values are given. An empty ModelName becomes the file name without extension,
        /// so C:\runs\Base.out gives Base; a null one throws.
        /// </summary>
        public static int InsertNewFileName(SqlConnection Conn, string FullFileName, string ElementType,
            int iTimeStep, String sUnits, String ModelName, DateTime? start, DateTime? end)
        {
            int iReturn = -1;
            if (ModelName.Length < 1)
            {
                ModelName = Path.GetFileNameWithoutExtension(FullFileName);
            }

            if (ElementType == "RPT")
            {
                string InsertFileSql =
                    "Insert into Model_RPT_Filenames (FileName, FullName) values ('" + EscapeSqlLiteral(ModelName)
                    + "', '" + EscapeSqlLiteral(FullFileName) + "')";
                iReturn = ExecNonQuerySQLServer(InsertFileSql, Conn, false);
                if (iReturn > 0)
                {
                    InsertFileSql = "Select Max(FileNameID) from Model_RPT_Filenames";
                    iReturn = GetIntScalarSQLServer(InsertFileSql, Conn, false);
                }
            }
            else
            {
                string InsertFileSql =
                    "Insert into Model_FileNames (FileName, Interval, Units, FullName";
                if (start.HasValue)
                {
                    InsertFileSql = InsertFileSql + ", StartDate";
                }
                if (end.HasValue)
                {
                    InsertFileSql = InsertFileSql + ",EndDate";
                }
                InsertFileSql = InsertFileSql + ") values ('" + EscapeSqlLiteral(ModelName) + "', " + iTimeStep.ToString()
                     + ", '" + EscapeSqlLiteral(sUnits) + "', '" + EscapeSqlLiteral(FullFileName) + "'";
                if (start.HasValue)
                {
                    // Dates are written as yyyy-MM-dd HH:mm:ss.fff literals. The column list and
                    // the value list grow under the same conditions, so StartDate and EndDate stay
                    // aligned with their values.
                    InsertFileSql = InsertFileSql + ",'" + start.Value.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
                }
                if (end.HasValue)
                {
                    InsertFileSql = InsertFileSql + ",'" + end.Value.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
                }
                InsertFileSql = InsertFileSql + ")";
                iReturn = ExecNonQuerySQLServer(InsertFileSql, Conn, false);
                if (iReturn > 0)
                {
                    InsertFileSql = "Select Max(FileNameID) from Model_FileNames";
                    iReturn = GetIntScalarSQLServer(InsertFileSql, Conn, false);
                }
            }
            return iReturn;
        }

        /// <summary>
        /// Connection-string version with its own table choice: RPTFile goes to
        /// [Model_RPT_Filenames], Gagenum to Observed_GageDataFileNames, and the rain data table
        /// name to Observed_RainDataFileNames. The last two store only the full path; anything else
        /// goes to Model_FileNames. If the MAX read returns null, DBNull or a non-int, the insert's
        /// row count, normally 1, is returned instead.
        /// </summary>
        public static int InsertNewFileName(String FullFileName, string ElementType, int iTimeStep,
            String sUnits, String ModelName)
        {
            int iReturn = -1;
            string sTableName = "Model_FileNames";
            if (ModelName.Length < 1)
            {
                ModelName = Path.GetFileNameWithoutExtension(FullFileName);
            }

            // The Model_FileNames insert is built as the default and replaced below for the other
            // types.
            string InsertFileSql =
                "Insert into " + sTableName + " (FileName, Interval, Units, FullName) values ('" + EscapeSqlLiteral(ModelName)
                + "', " + iTimeStep.ToString() + ", '" + EscapeSqlLiteral(sUnits) + "', '" + EscapeSqlLiteral(FullFileName) + "')";
            if (ElementType == "RPTFile")
            {
                sTableName = "[Model_RPT_Filenames]";
                InsertFileSql =
                    "Insert into " + sTableName + " (FileName, FullName) values ('" + EscapeSqlLiteral(ModelName)
                        + "', '" + EscapeSqlLiteral(FullFileName) + "')";
            }
            else if (ElementType == "Gagenum")
            {
                sTableName = "Observed_GageDataFileNames";
                InsertFileSql =
                    "Insert into " + sTableName + " (FileName) values ('"
                        + EscapeSqlLiteral(FullFileName) + "')";
            }
            else if (ElementType == Global.SWMMTableRainData)
            {
                sTableName = "Observed_RainDataFileNames";
                InsertFileSql =
                    "Insert into " + sTableName + " (FileName) values ('"
                        + EscapeSqlLiteral(FullFileName) + "')";
            }
            iReturn = ExecNonQuerySQLServer(InsertFileSql, false);
            if (iReturn > 0)
            {
                InsertFileSql = "Select Max(FileNameID) from " + sTableName;
                object o = GetScalarSQLServer(InsertFileSql, Global.SQLServerConnString, false);
                try
                {
                    if (o == null || DBNull.Value.Equals(o))
                    {
                        // No Data Returned
                    }
                    else
                    {
                        iReturn = (int)o;
                    }
                }
                catch { }
            }

            return iReturn;
        }
        
        /// <summary>
        /// Builds the connection string from server and database and rebuilds the model tables
        /// there.
        /// </summary>
        public static int ClearAllModelHydrographTables(string sServer, string sDatabase)
        {
            string sConn = GetMeThatThereConnectionString(sServer, sDatabase);
            return ClearAllModelHydrographTables(sConn);
        }

        /// <summary>
        /// Drops and recreates the conduit and junction hydrograph tables, their smoothed copies,
        /// their name tables and Model_FileNames, using definitions written inline rather than the
        /// embedded script. Each statement runs on its own connection and transaction, so a failure
        /// does not undo earlier ones. Drops run quietly because a table may not exist yet, while
        /// creates show errors in a message box. The return value is that of the final CREATE, -1
        /// on success.
        /// </summary>
        public static int ClearAllModelHydrographTables(string sConn)
        {
            int iRet = -2;
            string sDeleteConduitNames = "DROP TABLE Model_ConduitNames";
            string sDeleteConduitHyds = "DROP TABLE " + Global.SWMMTableConduitHydrographs;
            string sDeleteConduitSmooths = "DROP TABLE " + Global.SWMMTable_ConduitSmooth;
            string sDeleteJunctionNames = "DROP TABLE Model_JunctionNames";
            string sDeleteJunctionHyds = "DROP TABLE " + Global.SWMMTableJunctionHydrographs;
            string sDeleteJunctionSmooths = "DROP TABLE " + Global.SWMMTable_JunctionSmooth;
            string sDeleteFileNames = "DROP TABLE Model_FileNames";

            string sCreateConduitNames = "CREATE TABLE Model_ConduitNames";
            sCreateConduitNames = sCreateConduitNames + " ([ConduitID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sCreateConduitNames = sCreateConduitNames + "Conduit NVARCHAR(255) NULL)";

            string sCreateFileNames = "CREATE TABLE Model_FileNames";
            sCreateFileNames = sCreateFileNames + " ([FileNameID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sCreateFileNames = sCreateFileNames + "[FileName] NVARCHAR(255) NULL, ";
            sCreateFileNames = sCreateFileNames + "[Interval] INT NULL, [Units] NVARCHAR(MAX) NULL, [FullName] NVARCHAR(MAX) NULL, ";
            sCreateFileNames = sCreateFileNames + "[StartDate] DATETIME NULL, [EndDate] DATETIME NULL)";

            string sCreateConduitHyds = "CREATE TABLE " + Global.SWMMTableConduitHydrographs;
            sCreateConduitHyds = sCreateConduitHyds + " ([ID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sCreateConduitHyds = sCreateConduitHyds + "[ConduitID]  INT NOT NULL, ";
            sCreateConduitHyds = sCreateConduitHyds + "[DayTime]  DATETIME       NULL, ";
            sCreateConduitHyds = sCreateConduitHyds + "[FlowRate] FLOAT (24)     NULL, ";
            sCreateConduitHyds = sCreateConduitHyds + "[Velocity] FLOAT (24)     NULL, ";
            sCreateConduitHyds = sCreateConduitHyds + "[Depth]    FLOAT (24)     NULL, ";
            sCreateConduitHyds = sCreateConduitHyds + "[Event]    INT            NULL, ";
            sCreateConduitHyds = sCreateConduitHyds + "[FileNameID] INT NULL)";

            // The smoothed table gets the same columns: the create text is copied with the
            // hydrograph table name replaced by the smooth table name.
            string sCreateConduitSmooths = sCreateConduitHyds.Replace(Global.SWMMTableConduitHydrographs, Global.SWMMTable_ConduitSmooth);


            string sCreateJunctionNames = "CREATE TABLE Model_JunctionNames";
            sCreateJunctionNames = sCreateJunctionNames + " ([JunctionID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sCreateJunctionNames = sCreateJunctionNames + "Junction NVARCHAR(255) NULL)";

            string sCreateJunctionHyds = "CREATE TABLE " + Global.SWMMTableJunctionHydrographs;
            sCreateJunctionHyds = sCreateJunctionHyds + " ([ID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sCreateJunctionHyds = sCreateJunctionHyds + "[JunctionID] INT NOT NULL, ";
            sCreateJunctionHyds = sCreateJunctionHyds + "[DayTime]  DATETIME       NULL, ";
            sCreateJunctionHyds = sCreateJunctionHyds + "[Inflow]   FLOAT (24)     NULL, ";
            sCreateJunctionHyds = sCreateJunctionHyds + "[Flooding] FLOAT (24)     NULL, ";
            sCreateJunctionHyds = sCreateJunctionHyds + "[Depth]    FLOAT (24)     NULL, ";
            sCreateJunctionHyds = sCreateJunctionHyds + "[FileNameID] INT NULL)";

            string sCreateJunctionSmooths = 
                sCreateJunctionHyds.Replace(Global.SWMMTableJunctionHydrographs, Global.SWMMTable_JunctionSmooth);

            // Conduit tables are dropped and recreated before the junction ones; Model_FileNames
            // is dropped with the conduit tables but created last.
            iRet = ExecNonQuerySQLServer(sDeleteConduitNames, sConn, true);
            iRet = ExecNonQuerySQLServer(sDeleteConduitHyds, sConn, true);
            iRet = ExecNonQuerySQLServer(sDeleteConduitSmooths, sConn, true);
            iRet = ExecNonQuerySQLServer(sDeleteFileNames, sConn, true);

            iRet = ExecNonQuerySQLServer(sCreateConduitNames, sConn, false);
            iRet = ExecNonQuerySQLServer(sCreateConduitHyds, sConn, false);
            iRet = ExecNonQuerySQLServer(sCreateConduitSmooths, sConn, false);

            iRet = ExecNonQuerySQLServer(sDeleteJunctionNames, sConn, true);
            iRet = ExecNonQuerySQLServer(sDeleteJunctionHyds, sConn, true);
            iRet = ExecNonQuerySQLServer(sDeleteJunctionSmooths, sConn, true);

            iRet = ExecNonQuerySQLServer(sCreateJunctionNames, sConn, false);
            iRet = ExecNonQuerySQLServer(sCreateJunctionHyds, sConn, false);
            iRet = ExecNonQuerySQLServer(sCreateJunctionSmooths, sConn, false);

            iRet = ExecNonQuerySQLServer(sCreateFileNames, sConn, false);
            return iRet;

        }

        /// <summary>
        /// Reads a name-to-ID map for an element type on an open connection, from columns
        /// &lt;type&gt;ID and &lt;type&gt;; for example, Conduit reads ConduitID, Conduit from
        /// Model_ConduitNames. Gage data, rain data, RPTFile, OUTFile and Station use their own
        /// tables and columns. For any other type the text ends at "from " with no table, so the
        /// query fails and an empty map is returned after logging. When names repeat, the first ID
        /// read is kept.
        /// </summary>
        public static Dictionary<string, int> GetElementNamesAndIDs(SqlConnection Conn, string ElementType)
        {
            Dictionary<string, int> dctPostTable = new Dictionary<string, int>();
            string sSQL = "Select " + ElementType + "ID, " + ElementType + " from ";
            if (ElementType == "Conduit")
                sSQL = sSQL + "Model_ConduitNames";
            else if (ElementType == "Junction")
                sSQL = sSQL + "Model_JunctionNames";
            else if (ElementType == "Subcatchment")
                sSQL = sSQL + "Model_SubcatchmentNames";
            else if (ElementType == Global.SWMMTableGageData)
            {
                sSQL = "Select GageID, GageName from ";
                sSQL = sSQL + Global.SWMMTableGages;
            }
            else if (ElementType == Global.SWMMTableRainData)
            {
                sSQL = "Select RainGageID, RainGage from ";
                sSQL = sSQL + Global.SWMMTableRainGages;
            }
            else if (ElementType == "RPTFile")
            {
                sSQL = "Select FileNameID, FullName from [Model_RPT_Filenames]";
            }
            else if (ElementType == "OUTFile")
            {
                sSQL = "Select FileNameID, FullName from Model_Filenames";
            }
            else if (ElementType == "Station")
            {
                sSQL = "Select StationID, Station from [Stations]";
            }
            try
            {
                SqlCommand Comm = new SqlCommand(sSQL, Conn);
                SqlDataReader dr = Comm.ExecuteReader();
                try
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            String sElementName = "";
                            // Null names are stored under the empty string. The name column must
                            // be a string type because GetString does not convert, and the ID must
                            // be an int for the cast below. Otherwise the error is logged and the
                            // entries read so far are returned.
                            if (dr.GetValue(1) != System.DBNull.Value && dr.GetValue(1) != null)
                                sElementName = dr.GetString(1);
                            if (dctPostTable.ContainsKey(sElementName))
                            {
                                continue;
                            }
                            else
                            {
                                int ID = (int)dr.GetValue(0);
                                dctPostTable.Add(sElementName, ID);
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    LogError(Ex.Message, "GetElementNamesAndIDs 1");
                }
                finally
                {
                    dr.Close();
                }
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "GetElementNamesAndIDs 2");
            }
            return dctPostTable;
        }

        /// <summary>
        /// Opens the global connection for one read; a failed open is logged and gives an empty
        /// map.
        /// </summary>
        public static Dictionary<string, int> GetElementNamesAndIDs(string ElementType)
        {
            Dictionary<string, int> dctRetVal = new Dictionary<string, int>();
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            try
            {
                Conn.Open();
                dctRetVal = GetElementNamesAndIDs(Conn, ElementType);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "GetElementNamesAndIDs 3");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
            }
            return dctRetVal;
        }

        /// <summary>
        /// Reads a map from the chosen name column (sFieldname, such as FullName or FileName) to
        /// FileNameID. RPTFile, gage data and rain data use their own file-name tables, and
        /// anything else uses Model_FileNames. Duplicate and null names are handled as in
        /// GetElementNamesAndIDs.
        /// </summary>
        public static Dictionary<string, int> GetFileNamesAndIDs(SqlConnection Conn, string ElementType, string sFieldname)
        {
            Dictionary<string, int> dctPostTable = new Dictionary<string, int>();
            string sSQL = "Select FileNameID, " + sFieldname + " from ";
            if (ElementType == "RPTFile")
            {
                sSQL = sSQL + "[Model_RPT_Filenames]";
            }
            else if (ElementType == Global.SWMMTableGageData)
            {
                sSQL = sSQL + "[Observed_GageDataFileNames]";
            }
            else if (ElementType == Global.SWMMTableRainData)
            {
                sSQL = sSQL + "[Observed_RainDataFileNames]";
            }
            else
            {
                sSQL = sSQL + "Model_FileNames";
            }

            try
            {
                SqlCommand Comm = new SqlCommand(sSQL, Conn);
                SqlDataReader dr = Comm.ExecuteReader();
                try
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            String sElementName = "";
                            if (dr.GetValue(1) != System.DBNull.Value && dr.GetValue(1) != null)
                                sElementName = dr.GetString(1);
                            if (dctPostTable.ContainsKey(sElementName))
                            {
                                continue;
                            }
                            else
                            {
                                int ID = (int)dr.GetValue(0);
                                dctPostTable.Add(sElementName, ID);
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    LogError(Ex.Message, "GetFileNamesAndIDs 1");
                }
                finally
                {
                    dr.Close();
                }
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "GetFileNamesAndIDs 2");
            }
            return dctPostTable;
        }

        /// <summary>
        /// Opens the global connection for one read; a failed open is logged and gives an empty
        /// map.
        /// </summary>
        public static Dictionary<string, int> GetFileNamesAndIDs(string ElementType, string sFieldname)
        {
            Dictionary<string, int> dctRetVal = new Dictionary<string, int>();
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            try
            {
                Conn.Open();
                dctRetVal = GetFileNamesAndIDs(Conn, ElementType, sFieldname);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "GetFileNamesAndIDs 3");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
            }
            return dctRetVal;
        }

        /// <summary>
        /// Maps an element type to the table holding its names; any other value, including a table
        /// name passed directly, is returned unchanged.
        /// </summary>
        public static String GetElementNamesTableByElementType(String ElementType)
        {
            String sTableName = "";
            if (ElementType == "Conduit")
                sTableName = "Model_ConduitNames";
            else if (ElementType == "Junction")
                sTableName = "Model_JunctionNames";
            else if (ElementType == "Subcatchment")
                sTableName = "Model_SubcatchmentNames";
            else if (ElementType == "RainGage")
                sTableName = "Observed_RainGageNames";
            else if (ElementType == "Station")
                sTableName = "Stations";
            else
                sTableName = ElementType;
            return sTableName;
        }

        /// <summary>
        /// Returns Model_FileNames whatever the type, so the joined branch of the two query
        /// builders below is always taken.
        /// </summary>
        public static String GetHydFileNamesTableByElementType(String ElementType)
        {
            return "Model_FileNames";
        }

        /// <summary>
        /// Builds a query that selects the element name, all data columns and the file name for one
        /// element. It joins the data source to the element-name and file-name tables. The text
        /// ends right after the opening quote and the escaped name, with no closing quote. Example
        /// (spacing simplified): ("Conduit", "H", "C1") gives SELECT b.Conduit, a.*, c.FileName as
        /// FileName FROM (H a INNER JOIN Model_ConduitNames b on a.ConduitID = b.ConduitID) INNER
        /// JOIN Model_FileNames c on a.FileNameID = c.FileNameID WHERE b.Conduit = 'C1
        /// </summary>
        public static String GetHydrographDataQuery(string ElementType, string ModSource, string sModelID)
        {
            String sTmpRet =
                " SELECT * FROM " + ModSource + " WHERE Junction='" + EscapeSqlLiteral(sModelID);

            string ElementNamesTable = GetElementNamesTableByElementType(ElementType);
            string HydFileNamesTable = GetHydFileNamesTableByElementType(ElementType);
            if (HydFileNamesTable.Length > 0)
            {
                sTmpRet = " SELECT b." + ElementType + ", a.*, c.FileName as FileName FROM (";
                sTmpRet = sTmpRet + ModSource + " a INNER JOIN " + ElementNamesTable + " b ";
                sTmpRet = sTmpRet + " on a." + ElementType + "ID = b." + ElementType + "ID) ";
                sTmpRet = sTmpRet + " INNER JOIN " + HydFileNamesTable + " c on a.FileNameID = c.FileNameID ";
                sTmpRet = sTmpRet + " WHERE b." + ElementType + " = '" + EscapeSqlLiteral(sModelID);
            }
            return sTmpRet;
        }

        /// <summary>
        /// Builds the matching query that returns one FileName per data row of the element, joining
        /// the same three tables without DISTINCT. Like GetHydrographDataQuery, it ends after the
        /// opening quote and the escaped name; for example, ("Junction", "H", "J1") ends with WHERE
        /// c.Junction = 'J1.
        /// </summary>
        public static String GetNumberOfFilesQuery(string ElementType, string ModSource, string sModelID)
        {
            String sTmpRet =
                " SELECT FileNameID FROM " + ModSource + " WHERE Junction='" + EscapeSqlLiteral(sModelID);
            string ElementNamesTable = GetElementNamesTableByElementType(ElementType);
            string HydFileNamesTable = GetHydFileNamesTableByElementType(ElementType);
            if (HydFileNamesTable.Length > 0)
            {
                sTmpRet = " SELECT b.FileName as FileName FROM (" + ModSource + " a ";
                sTmpRet = sTmpRet + " INNER JOIN " + HydFileNamesTable + " b on a.FileNameID = b.FileNameID) ";
                sTmpRet = sTmpRet + " INNER JOIN " + ElementNamesTable + " c on a." + ElementType + "ID = c." + ElementType + "ID";
                sTmpRet = sTmpRet + " WHERE c." + ElementType + " = '" + EscapeSqlLiteral(sModelID);
            }
            return sTmpRet;

        }

        /// <summary>
        /// Replaces every First( with Min(, case-sensitively, so Select First(Depth) becomes Select
        /// Min(Depth) while first( is left alone.
        /// </summary>
        public static string FixFirst(string strSql)
        {
            string strRet = strSql.Replace("First(", "Min(");
            return strRet;
        }

        /// <summary>
        /// Replaces = TRUE with = 1, case-sensitively and only with that exact spacing: Flag = TRUE
        /// changes, but Flag=TRUE and Flag = True do not.
        /// </summary>
        public static String FixTrue(string strSql)
        {
            string strRet = strSql.Replace("= TRUE", "= 1");
            return strRet;
        }

        /// <summary>
        /// Turns every # into a single quote, so #-delimited literals become quoted strings. A #
        /// anywhere else in the text, including inside names or strings, is changed too.
        /// </summary>
        public static String FixDate(string strSql)
        {
            string strRet = strSql.Replace("#", "'");
            return strRet;
        }

        /// <summary>
        /// Looks up a file's ID in the caller's cache and, on a miss, inserts the file and caches
        /// the returned value. Negative codes from a failed insert are cached as well, so later
        /// calls for that path return the code without retrying. The key is the path exactly as
        /// given.
        /// </summary>
        public static int GetFileNameIDForFileName(SqlConnection Conn, string ElementType, ref Dictionary<string, int> dctFileNames, string FullFileName,
            int iTimeStep, String sUnits, String ModelName, DateTime? start, DateTime? end)
        {
            int iRet = 0;
            if (dctFileNames.ContainsKey(FullFileName))
            {
                iRet = dctFileNames[FullFileName];
            }
            else
            {
                iRet = InsertNewFileName(Conn, FullFileName, ElementType, iTimeStep, sUnits, ModelName, start, end);
                dctFileNames.Add(FullFileName, iRet);
            }
            return iRet;
        }

        /// <summary>
        /// Connection-string version; its insert recognises RPTFile for report files, whereas the
        /// connection overload recognises RPT.
        /// </summary>
        public static int GetFileNameIDForFileName(string ElementType, ref Dictionary<string, int> dctFileNames, string FileName,
            int iTimeStep, String sUnits, String ModelName)
        {
            int iRet = 0;
            if (dctFileNames.ContainsKey(FileName))
            {
                iRet = dctFileNames[FileName];
            }
            else
            {
                iRet = InsertNewFileName(FileName, ElementType, iTimeStep, sUnits, ModelName);
                dctFileNames.Add(FileName, iRet);
            }
            return iRet;
        }

        /// <summary>
        /// Same caching pattern for element names, with the ID coming from InsertNewElementName on
        /// the caller's connection.
        /// </summary>
        public static int GetElementNameIDForElementName(SqlConnection Conn, string ElementType, ref Dictionary<string, int> dctElementNames, string ElementName)
        {
            int iRet = 0;
            if (dctElementNames.ContainsKey(ElementName))
            {
                iRet = dctElementNames[ElementName];
            }
            else
            {
                iRet = InsertNewElementName(Conn, ElementName, ElementType);
                dctElementNames.Add(ElementName, iRet);
            }
            return iRet;
        }

        /// <summary>
        /// Same caching pattern, with each insert and MAX read on its own connection.
        /// </summary>
        public static int GetElementNameIDForElementName(string ElementType, ref Dictionary<string, int> dctElementNames, string ElementName)
        {
            int iRet = 0;
            if (dctElementNames.ContainsKey(ElementName))
            {
                iRet = dctElementNames[ElementName];
            }
            else
            {
                iRet = InsertNewElementName(ElementName, ElementType);
                dctElementNames.Add(ElementName, iRet);
            }
            return iRet;
        }

        /// <summary>
        /// Creates a database with the given bracketed name. It connects to the server without
        /// naming a database and uses the Data Source form, not the tcp form from
        /// GetMeThatThereConnectionString. Returns true only when CREATE DATABASE runs. A failed
        /// open or statement, for example when the name already exists, is logged and gives false.
        /// </summary>
        public static bool CreateNewDatabase(string sServer, string sDatabase)
        {
            bool bRet = false;
            String sConn = @"Data Source=" + sServer + ";";
            sConn = sConn + "Connection Timeout=120;";
            sConn = sConn + "Integrated Security=SSPI";
            string sSQL = "Create Database [" + sDatabase + "];";

            SqlConnection Conn = new SqlConnection(sConn);
            SqlCommand Comm = new SqlCommand(sSQL, Conn);
            try
            {
                Conn.Open();
                try
                {
                    Comm.CommandText = sSQL;
                    int iRet = Comm.ExecuteNonQuery();
                    bRet = true;
                }
                catch (Exception Ex)
                {
                    bRet = false;
                    LogError(Ex.Message, "CreateNewDatabase 1");
                }
                finally
                {
                    Comm = null;
                    if (Conn.State == ConnectionState.Open)
                        Conn.Close();
                    Conn = null;
                }
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "CreateNewDatabase 2");
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Splits a script into batches at lines starting with GO, skipping blank lines and lines
        /// starting with --. For example, CREATE TABLE A (...) / GO / CREATE TABLE B (...) / GO
        /// gives two entries. Text after the last GO is not returned, and a GO with nothing before
        /// it adds an empty entry.
        /// </summary>
        private static List<string> GetSQLQueriesFromScript(string sScript)
        {
            List<string> lstRet = new List<string>();
            string[] rows = sScript.Split(
                new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string row = "";
            int iRow = 0;
            string sSQL = "";
            while (iRow < rows.Length)
            {
                row = rows[iRow++].Trim();
                if (row.Length > 0)
                {
                    if (row.StartsWith("--"))
                    {
                        //ignore comments
                    }
                    else if (row.ToUpper().StartsWith("GO"))
                    {
                        lstRet.Add(sSQL);
                        sSQL = "";
                    }
                    else
                    {
                        sSQL = sSQL + "\r\n " + row + " ";
                    }
                }
            }

            return lstRet;
        }

        /// <summary>
        /// Opens a connection to the given server and database and loads the embedded schema there.
        /// The named database must already exist, for example from CreateNewDatabase.
        /// </summary>
        public static bool LoadNetStormSchemaIntoSQLServer(string sServer, string sDatabase)
        {
            bool bRet = false;
            String sConn = GetMeThatThereConnectionString(sServer, sDatabase);
            SqlConnection Conn = new SqlConnection(sConn);
            try
            {
                Conn.Open();
                bRet = LoadNetStormSchemaIntoSQLServer(Conn);
            }
            catch (Exception Ex)
            {
                LogError(Ex.Message, "LoadNetStormSchemaIntoSQLServer 1");
                bRet = false;
            }
            finally
            {
                if (Conn.State == ConnectionState.Open)
                    Conn.Close();
                Conn = null;
            }
            return bRet;
        }

        /// <summary>
        /// Runs every batch of the embedded schema script on an open connection in one transaction,
        /// committing at the end. A failing batch is logged and the rest still run, so true means
        /// the commit succeeded, not that every batch did. False means the commit threw.
        /// BeginTransaction sits outside the try, so a closed connection throws to the caller.
        /// </summary>
        public static bool LoadNetStormSchemaIntoSQLServer(SqlConnection Conn)
        {
            bool bRet = false;
            string sScript = NetStorm.Properties.Resources.NetStormSchema;
            List<string> lstSQLs = GetSQLQueriesFromScript(sScript);

            SqlTransaction SQLT = Conn.BeginTransaction();
            SqlCommand Comm = new SqlCommand("", Conn);
            Comm.Transaction = SQLT;
            try
            {
                foreach (string s in lstSQLs)
                {
                    Comm.CommandText = s;
                    try
                    {
                        int iRet = Comm.ExecuteNonQuery();
                    }
                    catch (Exception Ex)
                    {
                        LogError(Ex.Message, "LoadNetStormSchemaIntoSQLServer 2");
                    }
                }
                SQLT.Commit();
                bRet = true;
            }
            catch
            {
                bRet = false;
            }
            finally
            {
                Comm = null;
            }
            return bRet;
        }
    }
}
