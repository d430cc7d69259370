using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.IO;


namespace NetStorm.DataAccessLayer
{
    /// <summary>
    /// Class SQLServerAccess.
    /// </summary>
    public static class SQLServerAccess
    {
        /// <summary>
        /// Shared error log for every method in this class. Messages accumulate, and nothing in
        /// this class clears ERRORS.
        /// </summary>
        public static string ERRORS = "";

        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="sError">The s error.</param>
        /// <param name="sModule">The s module.</param>
        public static void LogError(string sError, string sModule)
        {
            // Each call adds two lines. For example, LogError("Timeout", "GetList") appends "Error
            // in module GetList\r\nTimeout\r\n".
            ERRORS += "Error in module " + sModule + "\r\n";
            ERRORS += sError + "\r\n";
        }

        /// <summary>
        /// Gets the data table.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="sSQL">The s SQL.</param>
        /// <returns>DataTable.</returns>
        public static DataTable GetDataTable(SqlConnection Conn, string sSQL)
        {
            // Returns an empty or partly filled table on failure, with the error going only to
            // ERRORS. The 360-second timeout is longer than the 180 seconds used elsewhere.
            DataTable dt = new DataTable();
            try
            {
                SqlDataAdapter sda = new SqlDataAdapter(sSQL, Conn);
                sda.SelectCommand.CommandTimeout = 360;
                // Fill opens a closed connection itself and closes it again, so Conn need not be
                // open.
                sda.Fill(dt);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetDataTable 1");
            }
            return dt;
        }

        /// <summary>
        /// Gets me that there connection string.
        /// </summary>
        /// <param name="sSQLServer">The s SQL server.</param>
        /// <param name="sSQLDatabase">The s SQL database.</param>
        /// <returns>System.String.</returns>
        public static string GetMeThatThereConnectionString(string sSQLServer, string sSQLDatabase)
        {
            // Contains is case-sensitive, so a lower-case ".\sqlexpress" takes the second branch.
            // Both branches yield equivalent strings, because Data Source/Server and Initial
            // Catalog/Database are synonyms. Example: "(localdb)\MSSQLLocalDB" with "Results"
            // gives "Data Source=(localdb)\MSSQLLocalDB;Initial Catalog=Results;Integrated
            // Security=True;Connection Timeout=30;".
            if (sSQLServer.Contains("SQLExpress") || sSQLServer.Contains("(localdb)"))
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("Data Source=").Append(sSQLServer).Append(";");
                // With no database name, the login's default database is used.
                if (!string.IsNullOrEmpty(sSQLDatabase))
                {
                    sb.Append("Initial Catalog=").Append(sSQLDatabase).Append(";");
                }
                sb.Append("Integrated Security=True;");
                sb.Append("Connection Timeout=30;");
                return sb.ToString();
            }
            else
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("Server=").Append(sSQLServer).Append(";");
                if (!string.IsNullOrEmpty(sSQLDatabase))
                {
                    sb.Append("Database=").Append(sSQLDatabase).Append(";");
                }
                sb.Append("Integrated Security=True;");
                sb.Append("Connection Timeout=30;");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets the data table.
        /// </summary>
        /// <param name="sSQLServer">The s SQL server.</param>
        /// <param name="sSQLDatabase">The s SQL database.</param>
        /// <param name="sSQL">The s SQL.</param>
        /// <returns>DataTable.</returns>
        public static DataTable GetDataTable(string sSQLServer, string sSQLDatabase, string sSQL)
        {
            DataTable dt = new DataTable();

            SqlConnection Conn = new SqlConnection(SQLServerAccess.GetMeThatThereConnectionString(sSQLServer, sSQLDatabase));

            try
            {
                Conn.Open();

                dt = GetDataTable(Conn, sSQL);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetDataTable 2");
            }
            finally
            {
                // State is checked because a failed Open leaves the connection closed.
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }

            return dt;
        }

        /// <summary>
        /// Gets the data table.
        /// </summary>
        /// <param name="sSQL">The s SQL.</param>
        /// <returns>DataTable.</returns>
        public static DataTable GetDataTable(string sSQL)
        {
            DataTable dt = new DataTable();

            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);

            try
            {
                Conn.Open();

                dt = GetDataTable(Conn, sSQL);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetDataTable 3");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
            return dt;
        }

        /// <summary>
        /// Hydrographs the data table.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="WhereClause">The where clause.</param>
        /// <returns>DataTable.</returns>
        public static DataTable dtHydrogaph(SqlConnection Conn, string ElementType, string WhereClause)
        {
            // The WHERE clause is appended as given and must not be empty. Types without a branch
            // are used directly as the table name. "Gages" here and "Gagenum" in the insert path
            // both map to the gage data table.
            DataTable dt = new DataTable();

            string sSQL = "";
            if (ElementType == "Conduit")
            {
                sSQL = "Select * from ";
                sSQL += Global.SWMMTableConduitHydrographs + " WHERE " + WhereClause;
            }
            else if (ElementType == "Junction")
            {
                sSQL = "Select * from ";
                sSQL += Global.SWMMTableJunctionHydrographs + " WHERE " + WhereClause;
            }
            else if (ElementType == "Gates")
            {
                sSQL = "Select * from ";
                sSQL += Global.SWMMTableGateHydrographs + " WHERE " + WhereClause;
            }
            else if (ElementType == "Gages")
            {
                sSQL = "Select * from ";
                sSQL += Global.SWMMTableGageData + " WHERE " + WhereClause;
            }
            else if (ElementType == "Subcatchment")
            {
                sSQL = "Select * from ";
                sSQL += Global.SWMMTableSubCatchmentHydrographs + " WHERE " + WhereClause;
            }
            else if (ElementType == "System")
            {
                sSQL = "Select * from ";
                sSQL += Global.SWMMTableSystemHydrographs + " WHERE " + WhereClause;
            }
            else
            {
                sSQL = "Select * from ";
                sSQL += ElementType + " WHERE " + WhereClause;
            }
            try
            {
                SqlDataAdapter sda = new SqlDataAdapter(sSQL, Conn);
                sda.SelectCommand.CommandTimeout = 180;
                sda.Fill(dt);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "dtHydrogaph 1");
                // Unlike GetDataTable, a failed query returns null, so callers must check for it.
                dt = null;
            }
            return dt;
        }

        /// <summary>
        /// Hydrographs the data table.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="WhereClause">The where clause.</param>
        /// <returns>DataTable.</returns>
        public static DataTable dtHydrogaph(string ElementType, string WhereClause)
        {
            // Returns an empty table if the connection fails and null if the query fails.
            DataTable dt = new DataTable();

            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);

            try
            {
                Conn.Open();

                dt = dtHydrogaph(Conn, ElementType, WhereClause);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "dtHydrogaph 2");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
            return dt;
        }

        /// <summary>
        /// Creates and Fills a DataTable with the results of an SQL statement
        /// </summary>
        /// <param name="SqlSelect">SQL Select command to be run</param>
        /// <returns>DataTable </returns>

        public static DataTable SqlDT(string SqlSelect)
        {
            // There is no error handling here, so a failed query throws to the caller. The adapter
            // opens and closes its own connection.
            SqlDataAdapter da = SQLServerAccess.SqlDA(SqlSelect);
            DataTable dt = new DataTable();
            da.Fill(dt);

            return dt;
        }

        /// <summary>
        /// Creates an SQLData adapter for SQL select statements
        ///  The user supplies the select statement
        ///  The function creates the SQLData Adapter
        ///  The function returns the SQLData Adapter to the calling program.
        /// </summary>
        /// <param name="SqlSelect">The SQL Select Statement as a string variable (REQUIRED)</param>
        /// <returns>The Data Adapter</returns>
        public static SqlDataAdapter SqlDA(string SqlSelect)
        {
            SqlDataAdapter da = new SqlDataAdapter(SqlSelect, Global.SQLServerConnString);
            da.SelectCommand.CommandTimeout = 180;
            return da;
        }

        /// <summary>
        /// Creates a database connection and executes and SQL Select Scalar  query, that is,
        ///  a query that returns one unique value as an integer value
        /// </summary>
        /// <param name="sSQL">The SQL Select Scalar query as a string</param>
        /// <param name="Conn">The SQL Server Connection to be used</param>
        /// <param name="boQuiet">A boolean value to indicate whether to fail quietly
        ///                        should an error occur</param>
        /// <returns>The integer value of the value returned by the scalar query</returns>
        public static int GetIntScalarSQLServer(string sSQL, SqlConnection Conn, bool boQuiet)
        {
            // -1 means no value: no rows, NULL, or a failed query. -2 means the value was not a
            // boxed int, such as a bigint from COUNT_BIG or a decimal, which the unboxing cast
            // rejects.
            int rVal = -1;

            object o = GetScalarSQLServer(sSQL, Conn, boQuiet);
            if ((o != System.DBNull.Value) && (o != null))
            {
                try
                {
                    rVal = (int)o;
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, "GetIntScalarSQLServer 1");
                    rVal = -2;
                }
            }

            return rVal;
        }

        /// <summary>
        /// Creates a database connection and executes and SQL Select Scalar  query, that is,
        ///  a query that returns one unique value as an integer value
        /// </summary>
        /// <param name="sSQL">The SQL Select Scalar query as a string</param>
        /// <param name="sConn">The SQL Server Connection String to be used</param>
        /// <param name="boQuiet">A boolean value to indicate whether to fail quietly
        ///                        should an error occur</param>
        /// <returns>The integer value of the value returned by the scalar query</returns>
        public static int GetIntScalarSQLServer(string sSQL, string sConn, bool boQuiet)
        {
            // Same return codes as the connection overload.
            int rVal = -1;

            object o = GetScalarSQLServer(sSQL, sConn, boQuiet);
            if ((o != System.DBNull.Value) && (o != null))
            {
                try
                {
                    rVal = (int)o;
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, "GetIntScalarSQLServer 2");
                    rVal = -2;
                }
            }

            return rVal;
        }

        /// <summary>
        /// Creates a database connection and executes and SQL Select Scalar  query, that is,  
        /// a query that returns one unique value as an integer value
        /// Uses the default SQLServer Connection String stored in the Global class.
        /// </summary>
        /// <param name="sSQL"> The SQL Select Scalar query as a string</param>
        /// <param name="boQuiet">A boolean value to indicate whether to fail quietly
        /// should an error occur</param>
        /// <returns>An integer value of the value returned by the scalar query</returns>
        public static int GetIntScalarSQLServer(string sSQL, bool boQuiet)
        {
            return GetIntScalarSQLServer(sSQL, Global.SQLServerConnString, boQuiet);
        }

        /// <summary>
        /// Performs a select query on the supplied databse and returns a single value, that is,
        /// the first column of the first row
        /// </summary>
        /// <param name="sDS">The data source</param>
        /// <param name="sDB">The database name</param>
        /// <param name="sSQL">The select query</param>
        /// <returns>object</returns>
        public static object GetScalarSQLServer(string sDS, string sDB, string sSQL)
        {
            // The argument order differs from the other overloads, with server and database first
            // and the query last. Errors are always handled quietly.
            string sConn =GetMeThatThereConnectionString(sDS, sDB);
            return  GetScalarSQLServer(sSQL, sConn,true);
        }

        /// <summary>
        /// Creates a database connection and executes and SQL Select Scalar  query, that is,  
        /// a query that returns one unique value
        /// </summary>
        /// <param name="sSQL">The SQL Select Scalar query as a string</param>
        /// <param name="Conn">A valid SQL Server Connection</param>
        /// <param name="boQuiet">A boolean value to indicate whether to fail quietly
        /// should an error occur</param>
        /// <returns>An object value of the value returned by the scalar query</returns>
        public static object GetScalarSQLServer(string sSQL, SqlConnection Conn, bool boQuiet)
        {
            // Returns null when the query fails or returns no rows, and DBNull when the first
            // column of the first row is NULL, so callers must test for both.
            object result = null;

            try
            {
                SqlCommand command = new SqlCommand(sSQL, Conn);
                try
                {
                    result = command.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    // With boQuiet false, a modal message box blocks the calling thread until it
                    // is dismissed.
                    if (!boQuiet) MessageBox.Show(ex.Message, "Error in GetScalarSQLServer");
                    LogError(ex.Message, "GetScalarSQLServer 1");
                }
                finally
                {
                    command = null;
                }
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Creates a database connection and executes and SQL Select Scalar  query, that is,  
        /// a query that returns one unique value
        /// </summary>
        /// <param name="sSQL">The SQL Select Scalar query as a string</param>
        /// <param name="sConn">A valid SQL Server Connection string</param>
        /// <param name="boQuiet">A boolean value to indicate whether to fail quietly
        /// should an error occur</param>
        /// <returns>An object value of the value returned by the scalar query</returns>
        public static object GetScalarSQLServer(string sSQL, string sConn,bool boQuiet)
        {
            object result = null;

            SqlConnection Conn = new SqlConnection(sConn);
 
            try
            {
                Conn.Open();

                result = GetScalarSQLServer(sSQL, Conn, boQuiet);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetScalarSQLServer 2");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
                Conn = null;
            }

            return result;
        }

        /// <summary>
        /// Creates a database connection and executes and SQL Select Scalar  query, that is,  
        /// a query that returns one unique value
        /// Uses the default SQL Server Connection String stored in the Global class.
        /// </summary>
        /// <param name="sSQL">The SQL Select Scalar query as a string</param>
        /// <param name="boQuiet">A boolean value to indicate whether to fail quietly
        /// should an error occur</param>
        /// <returns>An object value of the value returned by the scalar query</returns>

        public static object GetScalarSQLServer(string sSQL, bool boQuiet)
        {
            return GetScalarSQLServer(sSQL, Global.SQLServerConnString,boQuiet);
        }

        /// <summary>
        /// Creates a database connection and executes and SQL Select  query, that is,  
        /// a query that returns a single field value 
        /// Uses the default SQL Server Connection String stored in the Global class.
        /// </summary>
        /// <param name="sSQL">The SQL Select query as a string</param>
        /// <returns>A List of strings</returns>
        public static List<string> GetList(string sSQL)
        {
            return GetList(sSQL, Global.SQLServerConnString);
        }

        /// <summary>
        /// Creates a database connection and executes and SQL Select  query, that is,  
        /// a query that returns a single field value 
        /// Uses the SQL Server Connection String supplied 
        /// </summary>
        /// <param name="sSQL">The SQL Select query as a string</param>
        /// <param name="sConn">The SQL Server Connection String to be used</param>
        /// <returns>A List of strings</returns>
        public static List<string> GetList(string sSQL, string sConn)
        {
            // Only the first column is read, and NULL becomes "" because DBNull converts to an
            // empty string. A connection failure is swallowed without logging and returns an empty
            // list.
            List<string> lst = new List<string>();

            SqlConnection Conn = new SqlConnection(sConn);
            try
            {
                Conn.Open();

                SqlCommand cmd = new SqlCommand(sSQL, Conn);
                try
                {
                    SqlDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        string s = dr.GetValue(0).ToString();
                        lst.Add(s);
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, "GetList");
                }
                finally
                {
                    cmd = null;
                }
            }
            catch
            {
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
                Conn = null;
            }
            return lst;
        }

        /// <summary>
        /// Adds any parameters in the supplied dictionary to the SQL Command
        /// </summary>
        /// <param name="sqlCmd">The SQL Server Command</param>
        /// <param name="dicParams">The dictionary of key,value pairs</param>
        public static void AddParameters(SqlCommand sqlCmd, Dictionary<string, string> dicParams)
        {
            // A null dictionary adds nothing. Keys are given without "@", and values are all
            // strings, so each parameter is sent as nvarchar. For example, {"ElementName","J1"}
            // binds @ElementName to "J1".
            if (dicParams != null)
            {
                foreach (KeyValuePair<string, string> kvp in dicParams)
                {
                    sqlCmd.Parameters.AddWithValue("@" + kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// Executes a supplied SQL Command
        /// </summary>
        /// <param name="sSQL">A string containing the sql</param>
        /// <param name="dctParams">A dictionary containing parameter values to pass to the SQL Statement</param>
        /// <param name="boQuiet">A boolean to indicate whether to fail quietly or not</param>
        /// <returns>An integer value containing the number of rows affected by the SQL Query</returns>
        public static int ExecParamNonQuerySQLServer(string sSQL, Dictionary<string, string> dctParams, bool boQuiet)
        {
            // Returns -3 if opening the connection or starting the transaction fails, -4 if the
            // statement fails, and otherwise the rows affected. A failing statement is shown only
            // in the message box and is not added to ERRORS.
            int result = -2;
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            try
            {
                Conn.Open();
                // ReadUncommitted governs only what this transaction reads; the writes still take
                // their normal locks.
                SqlTransaction objTran = Conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                SqlCommand command = new SqlCommand(sSQL, Conn);
                command.Transaction = objTran;
                AddParameters(command, dctParams);

                try
                {
                    result = command.ExecuteNonQuery();
                    // If this throws, the transaction stays uncommitted, and closing the
                    // connection in finally rolls it back.
                    objTran.Commit();
                }
                catch (Exception ex)
                {
                    if (!boQuiet) MessageBox.Show(ex.Message, "Error in ExecNonQuerySQLServer 1");
                    result = -4;
                }
                finally
                {
                    command = null;
                }
            }
            catch (Exception ex1)
            {
                if (!boQuiet) MessageBox.Show(ex1.Message, "Error in ExecNonQuerySQLServer 2");
                LogError(ex1.Message, "ExecParamNonQuerySQLServer");
                result = -3;

            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
                Conn = null;
            }

            return result;
        }

        /// <summary>
        /// Executes a supplied parameterised SQL Command on an open connection
        /// </summary>
        /// <param name="sSQL">A string containing the sql</param>
        /// <param name="dctParams">A dictionary containing parameter values to pass to the SQL Statement</param>
        /// <param name="Conn">A valid open SQL Server Connection</param>
        /// <param name="boQuiet">A boolean to indicate whether to fail quietly or not</param>
        /// <returns>An integer value containing the number of rows affected by the SQL Query</returns>
        private static int ExecParamNonQuerySQLServer(string sSQL, Dictionary<string, string> dctParams, SqlConnection Conn, bool boQuiet)
        {
            // Runs on the caller's open connection and leaves it open, with the same -3 and -4
            // codes as the public overload.
            int result = -2;
            try
            {
                SqlTransaction objTran = Conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                SqlCommand command = new SqlCommand(sSQL, Conn);
                command.Transaction = objTran;
                AddParameters(command, dctParams);

                try
                {
                    result = command.ExecuteNonQuery();
                    objTran.Commit();
                }
                catch (Exception ex)
                {
                    if (!boQuiet) MessageBox.Show(ex.Message, "Error in ExecNonQuerySQLServer 1");
                    LogError(ex.Message, "ExecNonQuerySQLServer 2");
                    result = -4;
                    try { objTran.Rollback(); } catch { }
                }
            }
            catch (Exception ex1)
            {
                if (!boQuiet) MessageBox.Show(ex1.Message, "Error in ExecNonQuerySQLServer 2");
                LogError(ex1.Message, "ExecNonQuerySQLServer 3");
                result = -3;
            }

            return result;
        }

        /// <summary>
        /// Executes a supplied SQL Command
        /// </summary>
        /// <param name="sSQL">A string containing the sql</param>
        /// <param name="Comm">The SQL Comand to be executed</param>
        /// <param name="boQuiet">A boolean to indicate whether to fail quietly or not</param>
        /// <returns>An integer value containing the number of rows affected by the SQL Query</returns>
        public static int ExecNonQuerySQLServer(string sSQL, SqlCommand Comm, bool boQuiet)
        {
            int result = -2;
            try
            {
                // Executes Comm exactly as configured, so it must already carry an open connection
                // and any transaction. Returns -3 on failure.
                result = Comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!boQuiet) MessageBox.Show(ex.Message, "Error in ExecNonQuerySQLServer");
                LogError(ex.Message, "ExecNonQuerySQLServer 1");
                result = -3;

            }

            return result;
        }

        /// <summary>
        /// Executes a supplied SQL Command
        /// </summary>
        /// <param name="sSQL">A string containing the sql</param>
        /// <param name="Conn">A valid open SQL Server Connection</param>
        /// <param name="boQuiet">A boolean to indicate whether to fail quietly or not</param>
        /// <returns>An integer value containing the number of rows affected by the SQL Query</returns>
        public static int ExecNonQuerySQLServer(string sSQL, SqlConnection Conn, bool boQuiet)
        {
            int result = -2;
 
            SqlTransaction objTran;
            SqlCommand command;
            try
            {
                // Returns -3 if the transaction cannot be started, for example on a closed
                // connection, and -4 if the statement fails. Otherwise it returns the rows
                // affected, or -1 for DDL.
                objTran = Conn.BeginTransaction(IsolationLevel.ReadUncommitted);
                command = new SqlCommand(sSQL, Conn);
                command.Transaction = objTran;

                try
                {
                    result = command.ExecuteNonQuery();
                    objTran.Commit();
                    objTran = null;
                }
                catch (Exception ex)
                {
                    if (!boQuiet) System.Windows.Forms.MessageBox.Show(ex.Message, "Error in ExecNonQuerySQLServer 1");
                    LogError(ex.Message, "ExecNonQuerySQLServer 2");
                    result = -4;
                    try { objTran.Rollback(); } catch { }
                }
                finally
                {
                    objTran = null;
                    command = null;
                }

            }
            catch (Exception ex1)
            {
                if (!boQuiet) System.Windows.Forms.MessageBox.Show(ex1.Message, "Error in ExecNonQuerySQLServer 2");
                LogError(ex1.Message, "ExecNonQuerySQLServer 3");
                result = -3;
  
            }
            finally
            {
                objTran = null;
                command = null;
            }

            return result;
        }

        /// <summary>
        /// Executes a supplied SQL Command
        /// </summary>
        /// <param name="sSQL">A string containing the sql</param>
        /// <param name="sConn">A valid SQL Server Connection string</param>
        /// <param name="boQuiet">A boolean to indicate whether to fail quietly or not</param>
        /// <returns>An integer value containing the number of rows affected by the SQL Query</returns>
        public static int ExecNonQuerySQLServer(string sSQL, string sConn, bool boQuiet)
        {
            int result = -2;
            SqlConnection Conn = new SqlConnection(sConn);
            try
            {
                // Open is not wrapped in a catch, so a connection failure throws to the caller
                // rather than returning a code.
                Conn.Open();
                result = ExecNonQuerySQLServer(sSQL, Conn, boQuiet);
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
                Conn = null;
            }

            return result;
        }

        /// <summary>
        /// Executes a supplied SQL Command
        /// Uses the default SQL Server Connection String stored in the Global class.
        /// </summary>
        /// <param name="sSQL">A string containing the sql</param>
        /// <param name="boQuiet">A boolean to indicate whether to fail quietly or not</param>
        /// <returns>An integer value containing the number of rows affected by the SQL Query</returns>
        public static int ExecNonQuerySQLServer(string sSQL, bool boQuiet)
        {
            return ExecNonQuerySQLServer(sSQL, Global.SQLServerConnString, boQuiet);
        }

        /// <summary>
        /// Uses the schema of the input data table to generate a SQL Query
        /// </summary>
        /// <param name="table">The data table</param>
        /// <param name="sTableName">The name of the data table</param>
        /// <returns>A string containing the create table SQL query</returns>
        public static string GetCreateTableSql(DataTable table, string sTableName)
        {
            StringBuilder sql = new StringBuilder();
            // Builds T-SQL from the DataTable schema. For a table "T" with Id (Int32, primary key)
            // and Name (String, MaxLength 50), the output is "CREATE TABLE [T] (\n\t[Id]
            // int,\n\t[Name] nvarchar(50),\n\tCONSTRAINT PK_T PRIMARY KEY (Id)\n);".
            sql.AppendFormat("CREATE TABLE [{0}] (", sTableName);
            for (int i = 0; i < table.Columns.Count; i++)
            {
                sql.AppendFormat("\n	[{0}]", table.Columns[i].ColumnName);
                switch (table.Columns[i].DataType.ToString().ToUpper())
                {
                    case "SYSTEM.INT16":
                        sql.Append(" smallint");
                        break;
                    case "SYSTEM.INT32":
                        sql.Append(" int");
                        break;
                    case "SYSTEM.INT64":
                        sql.Append(" bigint");
                        break;
                    case "SYSTEM.DATETIME":
                        sql.Append(" datetime");
                        break;
                    case "SYSTEM.STRING":
                        // A positive MaxLength is written as it stands; an unset one gives
                        // nvarchar(max).
                        sql.Append(table.Columns[i].MaxLength > 0 ? " nvarchar(" + table.Columns[i].MaxLength + ")" : " nvarchar(max)");
                        break;
                    case "SYSTEM.SINGLE":
                        sql.Append(" real");
                        break;
                    case "SYSTEM.DOUBLE":
                        sql.Append(" float");
                        break;
                    case "SYSTEM.DECIMAL":
                        sql.AppendFormat(" decimal(18, 6)");
                        break;
                    // Any CLR type not listed, such as Boolean or Guid, becomes nvarchar with the
                    // column's MaxLength.
                    default:
                        sql.AppendFormat(" nvarchar({0})", table.Columns[i].MaxLength);
                        break;
                }
                sql.Append(",");
            }

            if (table.PrimaryKey.Length == 0)
            {
                // Without a key, the trailing comma after the last column is removed. With a key,
                // the comma is kept and the CONSTRAINT clause follows it.
                sql.Remove(sql.Length - 1, 1);
            }
            else
            {
                StringBuilder pk = new StringBuilder();
                pk.AppendFormat("\n	CONSTRAINT PK_{0} PRIMARY KEY (", sTableName);

                for (int i = 0; i < table.PrimaryKey.Length; i++)
                {
                    // Key column names are written without brackets, unlike the column definitions
                    // above.
                    pk.AppendFormat("{0},", table.PrimaryKey[i].ColumnName);
                }

                pk.Remove(pk.Length - 1, 1);
                pk.Append(")");
                sql.Append(pk);
            }

            sql.Append("\n);");

            return sql.ToString();
        }

        /// <summary>
        /// Creates a SQL Server Table from a data table, Uit uses the GetCreateTableSQL method
        /// to create a SQL Query from the data table's schema
        /// </summary>
        /// <param name="data">The named datatabl</param>
        /// <returns>True if successful, false otherwise</returns>
        public static bool CreateTableFromDataTable(DataTable data, string sTablename)
        {
            bool boSuccess = false;
            string sSql = GetCreateTableSql(data, sTablename);

            int n = SQLServerAccess.ExecNonQuerySQLServer(sSql, true);
            // The DDL path returns -1 on success, because ExecuteNonQuery gives -1 for statements
            // other than INSERT, UPDATE and DELETE. It returns -3 or -4 on failure, so anything
            // above -2 counts as created.
            if (n > -2) boSuccess = true;

            return boSuccess;
        }

        /// <summary>
        /// Uses a temporary sql server table and a SQL update query to apply updates to an existing table
        /// </summary>
        /// <param name="sDestTable">The table to be updated</param>
        /// <param name="dtUpdates">A data table containing the list of updates</param>
        /// <param name="sKeyField">The table key field</param>
        /// <param name="sValueField">the field in the destination table that holds the value to update</param>
        /// <param name="sFKeyField">The key field in the update DataTable corresponding to the "sKeyField"</param>
        /// <returns>An integer value containing the number of records updated</returns>
        public static int BulkUpdate(string sDestTable, DataTable dtUpdates, string sKeyField, string sValueField, string sFKeyField)
        {
            // The work table has a fixed name, so two BulkUpdate calls against one database at the
            // same time would share it. The first drop is quiet and clears a table left by an
            // earlier run; when no such table exists it fails without a message.
            string sTempTable = "__dropme";
            string sSQL = "Drop Table [" + sTempTable + "]";

            ExecNonQuerySQLServer(sSQL, true);

            CreateTableFromDataTable(dtUpdates, sTempTable);

            BulkLoadTableIntoSQLServer(dtUpdates, sTempTable, false);

            // sValueField must name a column in both tables. The join pairs sKeyField in the
            // destination with sFKeyField in the work table. For example, ("Pipes", dt, "PipeID",
            // "Rough", "PipeID") sets Pipes.Rough from the matching work row.
            sSQL =  " UPDATE A ";
            sSQL += " SET A." + sValueField + " = B." + sValueField + " ";
            sSQL += " FROM ";
            sSQL += " [" + sDestTable + "] AS A ";
            sSQL += " INNER JOIN [" + sTempTable + "] AS B ON ";
            sSQL += " A."+ sKeyField + " = B." + sFKeyField + "; ";

            int rval = ExecNonQuerySQLServer(sSQL, true);

            sSQL = "Drop Table [" + sTempTable + "]";
            ExecNonQuerySQLServer(sSQL, true);

            // Returns the rows updated, or -3 or -4 if the UPDATE failed. A failed create or load
            // is not reported separately.
            return rval;
        }

        /// <summary>
        /// Creates a table in SQL Server from a data table using the SQLBulkCopy object
        /// </summary>
        /// <param name="data">A data table</param>
        /// <param name="sTablename">The name of the table which will be created in the database</param>
        /// <param name="Overwrite">A boolean value to indicate whether to overwrite or append to the exisitng
        /// table in the database</param>
        public static void BulkLoadTableIntoSQLServer(DataTable data, string sTablename, bool Overwrite)
        {
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);
            try
            {
                Conn.Open();
                if (Overwrite)
                {
                    // With Overwrite, all rows are first deleted in their own transaction. If that
                    // delete throws, the exception is swallowed and the new rows are appended to
                    // what is already there.
                    SqlCommand comm = new SqlCommand("DELETE FROM " + sTablename, Conn);
                    SqlTransaction objTran = Conn.BeginTransaction();
                    comm.Transaction = objTran;
                    try
                    {
                        comm.ExecuteNonQuery();
                        objTran.Commit();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        comm = null;
                    }
                }

                using (var bulkCopy = new SqlBulkCopy(Conn))
                {
                    // The DataTable column names match the SQL column names, so each column is mapped to itself

                    bulkCopy.BulkCopyTimeout = 300;
                    bulkCopy.DestinationTableName = sTablename;
                    // Columns are mapped by name, so column order need not match. Destination
                    // columns with no DataTable column of the same name, such as an identity ID,
                    // get their server default. Every DataTable column must exist in the
                    // destination, or WriteToServer throws.
                    foreach (var col in data.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(col.ToString(), col.ToString());
                    }

                    bulkCopy.WriteToServer(data);
                }
            }
            catch (Exception e)
            {
                LogError(e.Message, "BulkLoadTableIntoSQLServer");

            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
                Conn = null;
            }
        }

        /// <summary>
        /// Reads a tab-separated file whose second field is a date and time, and returns the
        /// rounded number of minutes between the first two rows that parse. Rows at 00:00 and 00:15
        /// give 15. A 90-second gap gives 2 and a 30-second gap gives 0, because Math.Round rounds
        /// halves to even. Returns 0 if fewer than two rows parse.
        /// </summary>
        public static int GetTimeStepFromElementTxtFile(string sFilename)
        {
            int rVal = 0;
            int i = 0;
            DateTime t1 = DateTime.MinValue;
            // The reader is opened before the try, so a missing file throws to the caller.
            StreamReader f = new StreamReader(sFilename);
            try
            {
                while (!f.EndOfStream)
                {
                    string sLine = f.ReadLine();
                    string[] sElements = sLine.Split('\t');
                    // A row that fails to parse, such as a header, is logged and skipped without
                    // advancing i. Convert.ToDateTime parses with the current culture.
                    try
                    {
                        string sName = sElements[0];
                        DateTime t = Convert.ToDateTime(sElements[1]);
                        if (i == 0) t1 = t;
                        else if (i == 1)
                        {
                            rVal = (int)Math.Round((t.Subtract(t1).TotalSeconds) / 60, 0);
                            break;
                        }
                        i++;
                    }
                    catch (Exception ex)
                    {
                        LogError(ex.Message, "GetTimeStepFromElementTxtFile 1");
                    }
                }
            }
            catch (Exception ex1)
            {
                LogError(ex1.Message, "GetTimeStepFromElementTxtFile 2");
            }
            finally
            {
                f.Close();
                f = null;
            }
            return rVal;
        }


        /// <summary>
        /// Inserts the data into the SQL server using SQLBulkCopy.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="data">The data.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="Smooth">if set to <c>true</c> [smooth].</param>
        /// <returns>string.</returns>
        public static string InsertDataIntoSQLServerUsingSQLBulkCopy(SqlConnection Conn, DataTable data, string ElementType, bool Smooth)
        {
            string sResult = "InsertDataIntoSQLServerUsingSQLBulkCopy";
            // ElementType becomes the table name when it matches none of the branches. The gage,
            // rain data and rain gage branches map a table name to itself.
            string sTableName = ElementType;

            // Smooth only matters for Conduit, Junction and Gagenum; the other types always load
            // their single table.
            if (ElementType == "Conduit")
            {
                if (Smooth) sTableName = Global.SWMMTable_ConduitSmooth;
                else sTableName = Global.SWMMTableConduitHydrographs;
            }
            else if (ElementType == "Junction")
            {
                if (Smooth) sTableName = Global.SWMMTable_JunctionSmooth;
                else sTableName = Global.SWMMTableJunctionHydrographs;
            }
            else if (ElementType == "Subcatchment") sTableName = Global.SWMMTableSubCatchmentHydrographs;
            else if (ElementType == "System") sTableName = Global.SWMMTableSystemHydrographs;
            else if (ElementType == "Gagenum")
            {
                if (Smooth) sTableName = Global.SWMMTable_GageSmooth;
                else sTableName = Global.SWMMTableGageData;
            }
            else if (ElementType == "Gates") sTableName = Global.SWMMTableGateHydrographs;
            else if (ElementType == Global.SWMMTableGages) sTableName = Global.SWMMTableGages;
            else if (ElementType == Global.SWMMTableRainData) sTableName = Global.SWMMTableRainData;
            else if (ElementType == Global.SWMMTableRainGages) sTableName = Global.SWMMTableRainGages;


            try
            {

                using (var bulkCopy = new SqlBulkCopy(Conn))
                {
                    bulkCopy.BulkCopyTimeout = 300;
                    bulkCopy.DestinationTableName = sTableName;
                    foreach (var col in data.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(col.ToString(), col.ToString());
                    }
                    bulkCopy.WriteToServer(data);
                }
                // The row count uses the N0 format, so 12345 rows read as "Inserted 12,345 records
                // into ..." with the current culture's group separator.
                sResult = "Inserted " + data.Rows.Count.ToString("N0") +
                " records into " + sTableName;


            }
            catch (Exception ex)
            {
                LogError(ex.Message, "InsertDataIntoSQLServerUsingSQLBulkCopy");
                sResult = "Error InsertDataIntoSQLServerUsingSQLBulkCopy " + ex.Message;

            }
            return sResult;
        }

        /// <summary>
        /// Inserts the data into SQL server using SQLBulkCopy.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="Smooth">if set to <c>true</c> [smooth].</param>
        public static void InsertDataIntoSQLServerUsingSQLBulkCopy(DataTable data, string ElementType, bool Smooth)
        {
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);

            try
            {
                Conn.Open();

                // The status text from the inner overload is discarded, so failures reach only
                // ERRORS.
                InsertDataIntoSQLServerUsingSQLBulkCopy(Conn, data, ElementType, Smooth);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "InsertDataIntoSQLServerUsingSQLBulkCopy 2");

            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
                Conn = null;
            }
        }

        /// <summary>
        /// Gets the database list.
        /// </summary>
        /// <param name="sConn">The conn.</param>
        /// <returns>List&lt;System.String&gt;.</returns>
        public static List<string> GetDatabaseList(string sConn)
        {
            List<string> list = new List<string>();

            using (SqlConnection cnn = new SqlConnection(sConn))
            {
                try
                {
                    cnn.Open();
                    // sys.databases lists every database the login can see, system databases
                    // included, sorted by name. On failure the list is empty or partial.
                    using (SqlCommand cmd = new SqlCommand("SELECT name from sys.databases order by name", cnn))
                    {
                        using (IDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                                list.Add(reader[0].ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, "GetDatabaseList");
                }
                finally
                {
                    if (cnn.State == ConnectionState.Open) cnn.Close();

                }
                return list;
            }
        }

        /// <summary>
        /// Webs the request test.
        /// </summary>
        /// <returns>true if the request succeeded, otherwise false</returns>
        public static bool WebRequestTest()
        {
            string CheckUrl = "https://aws.amazon.com";
            CheckUrl = "https://nwis.waterdata.usgs.gov/usa/nwis/uv/?";
            try
            {
                // Only WebException counts as a failure here; any other exception reaches the
                // caller.
                WebRequest objRequest = System.Net.WebRequest.Create(CheckUrl);
                WebResponse objResponse = objRequest.GetResponse();
                return true;
            }
            catch (WebException)
            {
                return false;
            }
        }

        /// <summary>
        /// Tcps the socket test.
        /// </summary>
        /// <returns>true if the connection succeeded, otherwise false</returns>
        public static bool TcpSocketTest()
        {
            // Check to see if there is an Internet Connection

            try
            {
                // Any failure to connect to port 80 on the fixed host, including a name lookup
                // failure, returns false.
                TcpClient tcpClient = new System.Net.Sockets.TcpClient("aws.amazon.com", 80);
                tcpClient.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// DNSs the test.
        /// </summary>
        /// <returns>true if the lookup succeeded, otherwise false</returns>
        public static bool DnsTest()
        {
            try
            {
                System.Net.Dns.GetHostEntry("aws.amazon.com");
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// News the connectivity tests.
        /// </summary>
        /// <returns>System.String.</returns>
        public static string NewConnectivityTests()
        {
            // The result is a set of fixed lines, e.g. "Passed WebRequest Test.\r\nFailed TCP
            // Socket Test.\r\nPassed DNS Test.\r\n". Each probe can wait for its own network
            // timeout.
            string result = "";

            if (WebRequestTest())
                result += "Passed WebRequest Test.\r\n";
            else
                result += "Failed WebRequest Test.\r\n";

            if (TcpSocketTest())
                result += "Passed TCP Socket Test.\r\n";
            else
                result += "Failed TCP Socket Test.\r\n";

            if (DnsTest())
                result += "Passed DNS Test.\r\n";
            else
                result += "Failed DNS Test.\r\n";


            return result;



        }

        /// <summary>
        /// Checks for cs reporter tables.
        /// </summary>
        /// <param name="sDS">The s ds.</param>
        /// <param name="sDB">The s db.</param>
        /// <returns>true if tables exist otherwise false.</returns>
        public static bool CheckForCSReporterTables(string sDS, string sDB)
        {
            bool result = false;

            string sConn = GetMeThatThereConnectionString(sDS, sDB);
            // COUNT(*) always returns a row once the table exists, so an empty table still gives
            // true. A missing table or a failed connection gives null and therefore false.
            object oResult = GetScalarSQLServer("Select Count(*) from Observed_Gages", sConn, true);
            if (oResult != null && !DBNull.Value.Equals(oResult))
                result = true;

            return result;
        }

        /// <summary>
        /// Checks the sql server connection.
        /// </summary>
        /// <param name="sDataSource">The s data source.</param>
        /// <param name="sDatabase">The s database.</param>
        /// <returns>Error message.</returns>
        public static string CheckSQLServerConnection(string sDataSource, string sDatabase)
        {
            // An empty string means the connection opened; anything else is the error text.
            string result = "";
            string Conn = GetMeThatThereConnectionString(sDataSource, sDatabase);

            try
            {
                // Opening and disposing the connection is the whole test; no query is run.
                using(SqlConnection cnn = new SqlConnection(Conn))
                {
                    try
                    {
                        cnn.Open();
                        result = "";
                    }
                    catch (Exception ex)
                    {
                        result = ex.Message;
                    }
                }
            }
            catch (Exception ex1)
            {
                result = ex1.Message;

            }
            // On failure, the network probes run twice, five seconds apart, and their text is
            // discarded; then the open is retried once. A successful retry clears the result,
            // while a failed one appends its message, giving "first error\r\nsecond error". The
            // calling thread is blocked throughout.
            if (result.Length > 0)
            {
                NewConnectivityTests();

                System.Threading.Thread.Sleep(5000);

                NewConnectivityTests();

                try
                {
                    using (SqlConnection cnn = new SqlConnection(Conn))
                    {
                        try
                        {
                            cnn.Open();
                            result = "";
                        }
                        catch (Exception ex)
                        {
                            result += "\r\n" + ex.Message;
                        }
                    }
                }
                catch (Exception ex1)
                {
                    result += "\r\n" +  ex1.Message;

                }
            }

            return result;
        }

        /// <summary>
        /// Clears the hydrograph table.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="Smooth">if set to <c>true</c> [smooth].</param>
        /// <returns>int.</returns>
        public static int ClearHydrographTable(SqlConnection Conn, string ElementType, bool Smooth)
        {
            int result = -2;

            string query = "";
            string query1 = "";
            string query2 = "";
            string query3 = "";
            string query4 = "";
            string query5 = "";
            string query6 = "";
            string query7 = "";

            List<string> TableCreateCommands = new List<string>();
            List<string> TableCreateCommands1 = new List<string>();
            List<string> TableCreateCommands2 = new List<string>();
            List<string> TableCreateCommands3 = new List<string>();

            if (ElementType == "Conduit")
            {
                if (Smooth)
                {
                    query = "Drop Table " + Global.SWMMTable_ConduitSmooth;
                    TableCreateCommands = GetCreateTableSQLQueryFromSchema(Global.SWMMTable_ConduitSmooth);
                }
                else
                {
                    // A raw conduit clear also resets the smooth table, Model_FileNames and
                    // Model_ConduitNames, so the identities in all of them restart together.
                    query = "Drop Table " + Global.SWMMTableConduitHydrographs;
                    query1 = "Drop Table " + Global.SWMMTable_ConduitSmooth;

                    TableCreateCommands = GetCreateTableSQLQueryFromSchema(Global.SWMMTableConduitHydrographs);
                    TableCreateCommands1 = GetCreateTableSQLQueryFromSchema(Global.SWMMTable_ConduitSmooth);
                    query2 = "Drop Table Model_FileNames";
                    query3 = "Drop Table Model_ConduitNames";
                    TableCreateCommands2 = GetCreateTableSQLQueryFromSchema("Model_FileNames");
                    TableCreateCommands3 = GetCreateTableSQLQueryFromSchema("Model_ConduitNames");



                }
            }
            else if (ElementType == "Subcatchment")
            {
                query = "Drop Table " + Global.SWMMTableSubCatchmentHydrographs;
                TableCreateCommands = GetCreateTableSQLQueryFromSchema(Global.SWMMTableSubCatchmentHydrographs);

                query1 = "Drop Table Model_SubcatchmentNames";
                TableCreateCommands1 = GetCreateTableSQLQueryFromSchema("Model_SubcatchmentNames");

            }
            else if (ElementType == "System")
            {
                query = "Drop Table " + Global.SWMMTableSystemHydrographs;
                TableCreateCommands = GetCreateTableSQLQueryFromSchema(Global.SWMMTableSystemHydrographs);

            }
            else if (ElementType == "Junction")
            {
                if (Smooth)
                {
                    query = "Drop Table " + Global.SWMMTable_JunctionSmooth;
                    TableCreateCommands = GetCreateTableSQLQueryFromSchema(Global.SWMMTable_JunctionSmooth);

                }
                else
                {

                    // A raw junction clear keeps Model_FileNames; only the junction names table is
                    // reset, and query2 stays empty.
                    query = "Drop Table " + Global.SWMMTableJunctionHydrographs;
                    query1 = "Drop Table " + Global.SWMMTable_JunctionSmooth;

                    TableCreateCommands = GetCreateTableSQLQueryFromSchema(Global.SWMMTableJunctionHydrographs);
                    TableCreateCommands1 = GetCreateTableSQLQueryFromSchema(Global.SWMMTable_JunctionSmooth);
                    query3 = "Drop Table Model_JunctionNames";

                    TableCreateCommands3 = GetCreateTableSQLQueryFromSchema("Model_JunctionNames");


                }


            }
            else if (ElementType == Global.SWMMTableGages)
            {
                if (Smooth)
                {
                    // Gage data is emptied with TRUNCATE rather than drop and create, so the table
                    // and its schema stay in place and no create commands are queued.
                    query = "TRUNCATE TABLE " + Global.SWMMTable_GageSmooth;
                }
                else
                {
                    query = "TRUNCATE TABLE " + Global.SWMMTableGageData;


                }
            }

            // Every drop and create below runs on one command inside one transaction. The first
            // statement that throws skips all later steps; this includes a DROP of a table that
            // does not exist. The catch then rolls back whatever already ran.
            SqlTransaction objTran = Conn.BeginTransaction(IsolationLevel.ReadUncommitted);
            // An ElementType with no branch above leaves query empty. Executing an empty command
            // throws, which is logged, and nothing is dropped or created.
            SqlCommand comm = new SqlCommand(query, Conn);
            comm.Transaction = objTran;

            try
            {
                result = comm.ExecuteNonQuery();
                if (query1.Length > 0)
                {
                    comm.CommandText = query1;
                    result = comm.ExecuteNonQuery();
                }
                if (query2.Length > 0)
                {
                    comm.CommandText = query2;
                    result = comm.ExecuteNonQuery();
                }
                if (query3.Length > 0)
                {
                    comm.CommandText = query3;
                    result = comm.ExecuteNonQuery();
                }
                if (query4.Length > 0)
                {
                    comm.CommandText = query4;
                    result = comm.ExecuteNonQuery();
                }
                if (query5.Length > 0)
                {
                    comm.CommandText = query5;
                    result = comm.ExecuteNonQuery();
                }
                if (query6.Length > 0)
                {
                    comm.CommandText = query6;
                    result = comm.ExecuteNonQuery();
                }

                if (query7.Length > 0)
                {
                    comm.CommandText = query7;
                    result = comm.ExecuteNonQuery();
                }
                // Creates run only after every drop, so each table dropped above is recreated here
                // from the schema script. result ends as the value of the last statement run, and
                // DDL statements return -1.
                foreach (string sCommand in TableCreateCommands)
                {
                    comm.CommandText = sCommand;
                    result = comm.ExecuteNonQuery();
                }
                foreach (string sCommand in TableCreateCommands1)
                {
                    comm.CommandText = sCommand;
                    result = comm.ExecuteNonQuery();
                }


                foreach (string sCommand in TableCreateCommands2)
                {
                    comm.CommandText = sCommand;
                    result = comm.ExecuteNonQuery();
                }

                foreach (string sCommand in TableCreateCommands3)
                {
                    comm.CommandText = sCommand;
                    result = comm.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "ClearHydrographTable 1");
                try { objTran.Rollback(); } catch { }
                objTran = null;
            }
            finally
            {
                if (objTran != null)
                    objTran.Commit();
            }
            return result;
        }

        /// <summary>
        /// Clears the hydrograph table.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="Smooth">if set to <c>true</c> [smooth].</param>
        /// <returns>int</returns>
        public static int ClearHydrographTable(string ElementType, bool Smooth)
        {
            int result = -2;
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);

            // Open sits outside the try, so a failed open throws to the caller instead of being
            // logged.
            Conn.Open();
            try
            {
                ClearHydrographTable(Conn, ElementType, Smooth);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "ClearHydrographTable 2");
            }
            finally
            {
                Conn.Close();
            }
            // Always -2, because the inner method's result is not passed back.
            return result;
        }


        /// <summary>
        /// Gets the create table SQL query from schema.
        /// </summary>
        /// <param name="sTablename">The s tablename.</param>
        /// <returns>List&lt;System.String&gt;.</returns>
        private static List<string> GetCreateTableSQLQueryFromSchema(string sTablename)
        {
            string sScript = Properties.Resources.NetStormSchema;

            List<string> TableCreateCommand = new List<string>();
            // Names are bracketed so they match the script's "[dbo].[Name]" form. A name that
            // already starts with a bracket is left as it is.
            if (!sTablename.StartsWith("["))
                sTablename = "[" + sTablename + "]";


            string CreateCommand1 = "CREATE TABLE [DBO]." + sTablename.ToUpper();

            string[] allLines = sScript.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            string sQuery = "";

            int i = 0;

            bool boStart = false;

            // Walks the embedded schema script line by line. Collection starts at the line
            // beginning "CREATE TABLE [DBO].[<NAME>]". The comparison is in upper case, so the
            // script's casing of dbo and the name does not matter, but the brackets and the single
            // space do. Each GO closes one batch, and the next CREATE TABLE or CREATE VIEW line
            // ends the scan. The result is the table's own CREATE plus any batches that follow it,
            // such as constraints or indexes.
            while (i < allLines.Length)
            {
                string sLine = allLines[i++].Trim();
                // Blank lines are already removed by the split. Whole-line "--" comments are
                // skipped so they never end up in a batch, but a "--" comment after code on the
                // same line stays in the text.
                if (sLine.Length > 0 && !sLine.StartsWith("--"))
                {
                    if (sLine.ToUpper().StartsWith(CreateCommand1))
                    {
                        boStart = true;
                        sQuery = sLine + " ";
                    }
                    else if (boStart)
                    {
                        if (sLine.ToUpper().StartsWith("GO"))
                        {
                            // Only text followed by a GO is returned, so a trailing batch without
                            // a GO is dropped. A table missing from the script gives an empty
                            // list, and the caller then creates nothing.
                            TableCreateCommand.Add(sQuery);
                            sQuery = "";
                        }
                        else if (sLine.ToUpper().StartsWith("CREATE TABLE") || sLine.ToUpper().StartsWith("CREATE VIEW"))
                        {
                            boStart = false;
                            i = allLines.Length;
                        }
                        else
                            sQuery = sQuery + "\r\n " + sLine + " ";
                    }
                }
            }

            return TableCreateCommand;
        }

        /// <summary>
        /// Inserts the new name of the element.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="ElementName">Name of the element.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <returns>int.</returns>
        public static int InsertNewElementName(SqlConnection Conn, string ElementName, string ElementType)
        {
            int rVal = -1;
            string sql = GetElementNamesTableByElementType(ElementType);

            Dictionary<string, string> dctParams = new Dictionary<string, string> { { "ElementName", ElementName ?? "" } };
            // The insert column is the element type, and the ID column is the type plus "ID".
            // "Conduit" inserts into Model_ConduitNames (Conduit) and reads back Max(ConduitID).
            rVal = ExecParamNonQuerySQLServer("Insert into " + sql + " (" + ElementType + ") values (@ElementName)", dctParams, Conn, false);
            if (rVal > 0)
            {
                // The new ID is taken as the table's maximum after the insert, so a row added by
                // another session in between would be returned instead. When the insert did not
                // add a row, rVal keeps 0 or the negative code.
                rVal = GetIntScalarSQLServer("Select Max(" + ElementType + "ID) from " + sql, Conn, false);
            }
            return rVal;
        }

        /// <summary>
        /// Inserts the new name of the element.
        /// </summary>
        /// <param name="ElementName">Name of the element.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <returns>int.</returns>
        public static int InsertNewElementName(string ElementName, string ElementType)
        {
            int rVal = -1;
            string sql = GetElementNamesTableByElementType(ElementType);

            Dictionary<string, string> dctParams = new Dictionary<string, string> { { "ElementName", ElementName ?? "" } };
            // Same steps on the Global connection string, with each statement on its own
            // connection.
            rVal = ExecParamNonQuerySQLServer("Insert into " + sql + " (" + ElementType + ") values (@ElementName)", dctParams, false);
            if (rVal > 0)
            {
                rVal = GetIntScalarSQLServer("Select Max(" + ElementType + "ID) from " + sql, false);
            }
            return rVal;
        }

        /// <summary>
        /// Inserts the new name of the file.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="FullFileName">Full name of the file.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="iTimeStep">The i time step.</param>
        /// <param name="sUnits">The s units.</param>
        /// <param name="ModelName">Name of the model.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <returns>int.</returns>
        public static int InsertNewFileName(SqlConnection Conn, string FullFileName, string ElementType, int iTimeStep, string sUnits, string ModelName, DateTime? start, DateTime? end)
        {
            int rVal = -1;

            // An empty ModelName falls back to the file name without folder or extension, so
            // "Storm1.out" is stored as "Storm1".
            if (ModelName.Length < 1) ModelName = System.IO.Path.GetFileNameWithoutExtension(FullFileName);

            Dictionary<string, string> dctParams = new Dictionary<string, string>
            {
                { "ModelName", ModelName ?? "" },
                { "Units", sUnits ?? "" },
                { "FullFileName", FullFileName ?? "" }
            };

            // "RPT" rows go to Model_RPT_Filenames. The interval, units and dates apply only to
            // Model_FileNames.
            if (ElementType == "RPT")
            {
                rVal = ExecParamNonQuerySQLServer("Insert into Model_RPT_Filenames (FileName, FullName) values (@ModelName, @FullFileName)", dctParams, Conn, false);
                if (rVal > 0)
                {
                    rVal = GetIntScalarSQLServer("Select Max(FileNameID) from Model_RPT_Filenames", Conn, false);

                }
            }
            else
            {
                string sSQl = "Insert into " + "Model_FileNames" + " (FileName, Interval, Units, FullName";

                // Optional columns and their values are appended in the same order, so the column
                // list and value list stay aligned: FileName, Interval, Units, FullName, then
                // StartDate and EndDate when present.
                if (start.HasValue)
                    sSQl += ", StartDate";
                if (end.HasValue)
                    sSQl += ",EndDate";
                // The time step is written into the SQL as an integer literal rather than as a
                // parameter.
                sSQl += ") values (@ModelName, " + iTimeStep.ToString() + ", @Units, @FullFileName";
                if (start.HasValue)
                    sSQl += ",'" + start.Value.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
                if (end.HasValue)
                    sSQl += ",'" + end.Value.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'";
                sSQl += ")";

                rVal = ExecParamNonQuerySQLServer(sSQl, dctParams, Conn, false);

                if (rVal > 0)
                {
                    sSQl = "Select Max(FileNameID) from " + "Model_FileNames";
                    rVal = GetIntScalarSQLServer(sSQl, Conn, false);
                }
            }
            return rVal;
        }

        /// <summary>
        /// Inserts the new name of the file.
        /// </summary>
        /// <param name="FullFileName">Full name of the file.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="iTimeStep">The i time step.</param>
        /// <param name="sUnits">The s units.</param>
        /// <param name="ModelName">Name of the model.</param>
        /// <returns>int.</returns>
        public static int InsertNewFileName(string FullFileName, string ElementType, int iTimeStep, string sUnits, string ModelName)
        {
            int rVal = -1;
            string sTableName = "Model_FileNames";

            if (ModelName.Length < 1) ModelName = System.IO.Path.GetFileNameWithoutExtension(FullFileName);

            Dictionary<string, string> dctParams = new Dictionary<string, string>
            {
                { "ModelName", ModelName ?? "" },
                { "Units", sUnits ?? "" },
                { "FullFileName", FullFileName ?? "" }
            };

            string sSQl = "Insert into " + sTableName + " (FileName, Interval, Units, FullName) values (@ModelName, " + iTimeStep.ToString() + ", @Units, @FullFileName)";
            // This overload checks for "RPTFile" where the connection overload checks for "RPT".
            // The gage and rain data file tables store the full path in their FileName column.
            if (ElementType == "RPTFile")
            {
                sTableName = "[Model_RPT_Filenames]";
                sSQl = "Insert into " + sTableName + " (FileName, FullName) values (@ModelName, @FullFileName)";
            }
            else if (ElementType == "Gagenum")
            {
                sTableName = "Observed_GageDataFileNames";
                sSQl = "Insert into " + sTableName + " (FileName) values (@FullFileName)";
            }
            else if (ElementType == Global.SWMMTableRainData)
            {
                sTableName = "Observed_RainDataFileNames";
                sSQl = "Insert into " + sTableName + " (FileName) values (@FullFileName)";
            }
            rVal = ExecParamNonQuerySQLServer(sSQl, dctParams, false);

            if (rVal > 0)
            {
                sSQl = "Select Max(FileNameID) from " + sTableName;
                object o = GetScalarSQLServer(sSQl, Global.SQLServerConnString, false);

                try
                {
                    // If the maximum is missing or is not an int, rVal keeps the insert's row
                    // count.
                    if (o !=null && !DBNull.Value.Equals(o)) rVal = (int)o;
                }
                catch
                {
                }
            }
            return rVal;
        }

        /// <summary>
        /// Clears all model hydrograph tables.
        /// </summary>
        /// <param name="sServer">The s server.</param>
        /// <param name="sDatabase">The s database.</param>
        /// <returns>int.</returns>
        public static int ClearAllModelHydrographTables(string sServer, string sDatabase)
        {
            return ClearAllModelHydrographTables(GetMeThatThereConnectionString(sServer, sDatabase));
        }
        /// <summary>
        /// Clears all model hydrograph tables.
        /// </summary>
        /// <param name="sConn">The conn.</param>
        /// <returns>int.</returns>
        public static int ClearAllModelHydrographTables(string sConn)
        {
            string sql = "DROP TABLE Model_ConduitNames";
            string sql1 = "DROP TABLE " + Global.SWMMTableConduitHydrographs;
            string sql2 = "DROP TABLE " + Global.SWMMTable_ConduitSmooth;
            string sql3 = "DROP TABLE Model_JunctionNames";
            string sql4 = "DROP TABLE " + Global.SWMMTableJunctionHydrographs;
            string sql5 = "DROP TABLE " + Global.SWMMTable_JunctionSmooth;
            string sql6 = "DROP TABLE Model_FileNames";

            string sql7 = "CREATE TABLE Model_ConduitNames";
            sql7 += " ([ConduitID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sql7 += "Conduit NVARCHAR(255) NULL)";

            string sql9 = "CREATE TABLE Model_FileNames";
            sql9 += " ([FileNameID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sql9 += "[FileName] NVARCHAR(255) NULL, ";
            sql9 += "[Interval] INT NULL, [Units] NVARCHAR(MAX) NULL, [FullName] NVARCHAR(MAX) NULL, ";
            sql9 += "[StartDate] DATETIME NULL, [EndDate] DATETIME NULL)";

            string sql8 = "CREATE TABLE " + Global.SWMMTableConduitHydrographs;
            sql8 += " ([ID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sql8 += "[ConduitID]  INT NOT NULL, ";
            sql8 += "[DayTime]  DATETIME       NULL, ";
            sql8 += "[FlowRate] FLOAT (24)     NULL, ";
            sql8 += "[Velocity] FLOAT (24)     NULL, ";
            sql8 += "[Depth]    FLOAT (24)     NULL, ";
            sql8 += "[Event]    INT            NULL, ";
            sql8 += "[FileNameID] INT NULL)";

            // The smooth table DDL is the conduit DDL with only the table name swapped, so both
            // tables keep identical columns.
            string sql81 = sql8.Replace(Global.SWMMTableConduitHydrographs, Global.SWMMTable_ConduitSmooth);


            string sql10 = "CREATE TABLE Model_JunctionNames";
            sql10 += " ([JunctionID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sql10 += "Junction NVARCHAR(255) NULL)";

            string sql11 = "CREATE TABLE " + Global.SWMMTableJunctionHydrographs;
            sql11 += " ([ID] INT IDENTITY (1, 1) NOT NULL PRIMARY KEY, ";
            sql11 += "[JunctionID] INT NOT NULL, ";
            sql11 += "[DayTime]  DATETIME       NULL, ";
            sql11 += "[Inflow]   FLOAT (24)     NULL, ";
            sql11 += "[Flooding] FLOAT (24)     NULL, ";
            sql11 += "[Depth]    FLOAT (24)     NULL, ";
            sql11 += "[FileNameID] INT NULL)";

            // Same name swap for the junction smooth table.
            string sql111 = sql11.Replace(Global.SWMMTableJunctionHydrographs, Global.SWMMTable_JunctionSmooth);


            // Each statement opens its own connection and transaction, so the rebuild is not
            // atomic. Drops are quiet because a missing table is expected. Creates are not quiet,
            // so any create failure shows a message box.
            ExecNonQuerySQLServer(sql, sConn, true);
            ExecNonQuerySQLServer(sql1, sConn, true);
            ExecNonQuerySQLServer(sql2, sConn, true);
            ExecNonQuerySQLServer(sql6, sConn, true);

            // The conduit tables are recreated before the junction tables are dropped.
            // Model_FileNames is dropped with the conduit group but created last.
            ExecNonQuerySQLServer(sql7, sConn, false);
            ExecNonQuerySQLServer(sql8, sConn, false);
            ExecNonQuerySQLServer(sql81, sConn, false);

            ExecNonQuerySQLServer(sql3, sConn, true);
            ExecNonQuerySQLServer(sql4, sConn, true);
            ExecNonQuerySQLServer(sql5, sConn, true);

            ExecNonQuerySQLServer(sql10, sConn, false);
            ExecNonQuerySQLServer(sql11, sConn, false);
            ExecNonQuerySQLServer(sql111, sConn, false);

            // The return value is the code of the Model_FileNames create: -1 on success, -3 or -4
            // on failure.
            return ExecNonQuerySQLServer(sql9, sConn, false);

        }

        /// <summary>
        /// Gets the element names and ids.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <returns>Dictionary&lt;System.String, System.Int32&gt;.</returns>
        public static Dictionary<string, int> GetElementNamesAndIDs(SqlConnection Conn, string ElementType)
        {

            Dictionary<string, int> Result = new Dictionary<string, int>();

            // The ID column is the element type with "ID" appended, and the name column is the
            // type itself, e.g. "Select ConduitID, Conduit from Model_ConduitNames". The gage,
            // rain, file and station branches replace the whole statement. An unmatched type
            // leaves the FROM with no table, so the error is logged and an empty dictionary is
            // returned.
            string sql = "Select " + ElementType + "ID, " + ElementType + " from ";
            if (ElementType == "Conduit")
            {
                sql += "Model_ConduitNames";
            }
            else if (ElementType == "Junction")
            {
                sql += "Model_JunctionNames";
            }
            else if (ElementType == "Subcatchment")
            {
                sql += "Model_SubcatchmentNames";
            }
            else if (ElementType ==  Global.SWMMTableGageData)
            {
                sql = "Select GageID, GageName from ";

                sql += Global.SWMMTableGages;
            }
            else if (ElementType ==  Global.SWMMTableRainData)
            {
                sql = "Select RainGageID, RainGage from ";

                sql += Global.SWMMTableRainGages;
            }
            else if (ElementType == "RPTFile")
            {
                sql = "Select FileNameID, FullName from [Model_RPT_Filenames]";

            }

            else if (ElementType == "OUTFile")
            {
                sql = "Select FileNameID, FullName from Model_Filenames";
            }
            else if (ElementType == "Station")
            {
                sql = "Select StationID, Station from [Stations]";

            }

            try
            {
                SqlCommand comm = new SqlCommand(sql, Conn);
                SqlDataReader dr = comm.ExecuteReader();
                try
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            string sName = "";
                            // A NULL name becomes the key "", and a repeated name keeps the first
                            // ID read. GetString and the int cast need a character name column and
                            // an int ID column. Any other type stops the read but keeps the
                            // entries already added.
                            if (dr.GetValue(1) != System.DBNull.Value && dr.GetValue(1) != null)
                            {
                                sName = dr.GetString(1);
                            }

                            if (!Result.ContainsKey(sName))
                            {
                                int iID = (int)dr.GetValue(0);
                                Result.Add(sName, iID);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, "GetElementNamesAndIDs 1");
                }
                finally
                {
                    // The reader must be closed before the connection runs another command, since
                    // a connection without MARS allows only one open reader.
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetElementNamesAndIDs 2");
            }
            return Result;
        }

        /// <summary>
        /// Gets the element names and ids.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <returns>Dictionary&lt;System.String, System.Int32&gt;.</returns>
        public static Dictionary<string, int> GetElementNamesAndIDs(string ElementType)
        {

            Dictionary<string, int> Result = new Dictionary<string, int>();
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);

            try
            {
                Conn.Open();

                Result = GetElementNamesAndIDs(Conn, ElementType);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetElementNamesAndIDs 3");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
            return Result;
        }

        /// <summary>
        /// Gets the file names and ids.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="sFieldname">The s fieldname.</param>
        /// <returns>Dictionary&lt;System.String, System.Int32&gt;.</returns>
        public static Dictionary<string, int> GetFileNamesAndIDs(SqlConnection Conn, string ElementType, string sFieldname)
        {

            Dictionary<string, int> Result = new Dictionary<string, int>();

            // sFieldname picks the column used as the dictionary key, for example FileName or
            // FullName.
            string sql = "Select FileNameID, " + sFieldname +  " from ";
            if (ElementType == "RPTFile")
            {
                sql += "[Model_RPT_Filenames]"; 
            }
            else if (ElementType == Global.SWMMTableGageData)
            {
                sql += "[Observed_GageDataFileNames]";
            }
            else if (ElementType == Global.SWMMTableRainData)
            {
                sql += "[Observed_RainDataFileNames]";
            }
            else
            {
                sql += "Model_FileNames";
            }
            try
            {
                SqlCommand comm = new SqlCommand(sql, Conn);
                SqlDataReader dr = comm.ExecuteReader();
                try
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            string sName = "";
                            // As with element names, NULL maps to "" and the first ID for a
                            // repeated name wins.
                            if (dr.GetValue(1) != System.DBNull.Value && dr.GetValue(1) != null)
                            {
                                sName = dr.GetString(1);
                            }
                            if (!Result.ContainsKey(sName))
                            {
                                int iID = (int)dr.GetValue(0);
                                Result.Add(sName, iID);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(ex.Message, "GetFileNamesAndIDs 1");
                }
                finally
                {
                    dr.Close();
                }
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetFileNamesAndIDs 2");
            }
            return Result;
        }

        /// <summary>
        /// Gets the file names and ids.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="sFieldname">The s fieldname.</param>
        /// <returns>Dictionary&lt;System.String, System.Int32&gt;.</returns>
        public static Dictionary<string, int> GetFileNamesAndIDs(string ElementType, string sFieldname)
        {

            Dictionary<string, int> Result = new Dictionary<string, int>();
            SqlConnection Conn = new SqlConnection(Global.SQLServerConnString);

            try
            {
                Conn.Open();

                Result = GetFileNamesAndIDs(Conn, ElementType, sFieldname);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "GetFileNamesAndIDs 3");
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
            }
            return Result;
        }

        /// <summary>
        /// Gets the element names table by element type.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <returns>string.</returns>
        public static string GetElementNamesTableByElementType(string ElementType)
        {
            string result = "";

            // Types without a branch are returned unchanged, so a table name can be passed as the
            // type.
            if (ElementType == "Conduit")
                result = "Model_ConduitNames";
            else if (ElementType == "Junction")
                result = "Model_JunctionNames";
            else if (ElementType == "Subcatchment")
                result = "Model_SubcatchmentNames";
            else if (ElementType == "RainGage")
                result = "Observed_RainGageNames";
            else if (ElementType == "Station")
                result = "Stations";
            else result = ElementType;

            return result;
        }

        /// <summary>
        /// Gets the hyd file names table by element type.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <returns>string.</returns>
        public static string GetHydFileNamesTableByElementType(string ElementType)
        {
            // Every element type shares Model_FileNames.
            string result = "Model_FileNames";

            return result;
        }

        /// <summary>
        /// Gets the hydrograph data query.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="ModSource">The mod source.</param>
        /// <param name="sModelID">The s model identifier.</param>
        /// <returns>string.</returns>
        public static string GetHydrographDataQuery(string ElementType, string ModSource, string sModelID)
        {
            string sModelIDLiteral = EscapeSqlLiteral(sModelID);
            string sSql = " SELECT * FROM " + ModSource + " WHERE Junction='" + sModelIDLiteral;

            string ElementNamesTable = GetElementNamesTableByElementType(ElementType);
            string HydFileNamesTable = GetHydFileNamesTableByElementType(ElementType);

            if (HydFileNamesTable.Length > 0)
            {

                sSql = " SELECT b." + ElementType + ", a.*, c.FileName as FileName FROM (";
                sSql += ModSource + " a INNER JOIN " + ElementNamesTable + " b ";
                sSql += " on a." + ElementType + "ID = b." + ElementType + "ID) ";
                sSql += " INNER JOIN " + HydFileNamesTable + " c on a.FileNameID = c.FileNameID ";
                // The returned text stops inside an open string literal, so the caller must append
                // the closing quote and may add further criteria after it. For example,
                // ElementType "Junction", ModSource "H" and sModelID "J'1" give a query ending in
                // "WHERE b.Junction = 'J''1".
                sSql += " WHERE b." + ElementType + " = '" + sModelIDLiteral;
            }
       

                return sSql;


        }

        /// <summary>
        /// Gets the number of files query.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="ModSource">The mod source.</param>
        /// <param name="sModelID">The s model identifier.</param>
        /// <returns>string.</returns>
        public static string GetNumberOfFilesQuery(string ElementType, string ModSource, string sModelID)
        {
            string sModelIDLiteral = EscapeSqlLiteral(sModelID);
            string sSql = " SELECT FileNameID FROM " + ModSource + " WHERE Junction='" + sModelIDLiteral;

            string ElementNamesTable = GetElementNamesTableByElementType(ElementType);
            string HydFileNamesTable = GetHydFileNamesTableByElementType(ElementType);

            if (HydFileNamesTable.Length > 0)
            {

                sSql = " SELECT b.FileName as FileName FROM (" + ModSource + " a ";
                sSql += " INNER JOIN " + HydFileNamesTable + " b on a.FileNameID = b.FileNameID) ";
                sSql += " INNER JOIN " + ElementNamesTable + " c on a." + ElementType + "ID = c." + ElementType + "ID";
                // As in GetHydrographDataQuery, the text ends inside an open quote that the caller
                // must close.
                sSql += " WHERE c." + ElementType + " = '" + sModelIDLiteral;
            }
            return sSql;


        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted SQL string literal.
        /// </summary>
        /// <param name="sValue">The value.</param>
        /// <returns>System.String.</returns>
        private static string EscapeSqlLiteral(string sValue)
        {
            // null becomes "", and "J'1" becomes "J''1". This is only for values inside single
            // quotes; it does nothing for identifiers or unquoted text.
            return (sValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Fixes the first.
        /// </summary>
        /// <param name="strSql">The string sql.</param>
        /// <returns>System.String.</returns>
        public static string FixFirst(string strSql)
        {
            // Turns First( into Min(, which returns the smallest value in the group rather than
            // the first row's value.
            return strSql.Replace("First(", "Min(");
        }

        /// <summary>
        /// Fixes the true.
        /// </summary>
        /// <param name="strSql">The string sql.</param>
        /// <returns>System.String.</returns>
        public static string FixTrue(string strSql)
        {
            // Matches only the exact text "= TRUE" with one space and in upper case; "=TRUE" and
            // "= True" are left unchanged.
            return strSql.Replace("= TRUE", "= 1");
        }

        /// <summary>
        /// Fixes the date.
        /// </summary>
        /// <param name="strSql">The string sql.</param>
        /// <returns>System.String.</returns>
        public static string FixDate(string strSql)
        {
            // Replaces every #, including any inside string values, with a single quote, so #...#
            // date delimiters become quoted literals.
            return strSql.Replace("#", "'");
        }

        /// <summary>
        /// Gets the file name id for file name.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="dctFileNames">The DCT file names.</param>
        /// <param name="FullFileName">Full name of the file.</param>
        /// <param name="iTimeStep">The i time step.</param>
        /// <param name="sUnits">The s units.</param>
        /// <param name="ModelName">Name of the model.</param>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        /// <returns>int.</returns>
        public static int GetFileNameIDForFileName(SqlConnection Conn, string ElementType, ref Dictionary<string, int> dctFileNames, string FullFileName, int iTimeStep, string sUnits, string ModelName, DateTime? start, DateTime? end)
        {
            int iFileNameID = 0;

            // The lookup uses the exact key. A miss inserts a row and caches whatever came back,
            // including a negative failure code. Later calls for the same name then return that
            // code without inserting again.
            if (dctFileNames.ContainsKey(FullFileName))
            {
                iFileNameID = dctFileNames[FullFileName];
            }
            else
            {
                    iFileNameID = InsertNewFileName(Conn, FullFileName, ElementType, iTimeStep, sUnits, ModelName, start, end);

                    dctFileNames.Add(FullFileName, iFileNameID);
            }

            return iFileNameID;
        }

        /// <summary>
        /// Gets the file name id for file name.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="dctFileNames">The DCT file names.</param>
        /// <param name="FileName">Name of the file.</param>
        /// <param name="iTimeStep">The i time step.</param>
        /// <param name="sUnits">The s units.</param>
        /// <param name="ModelName">Name of the model.</param>
        /// <returns>int.</returns>
        public static int GetFileNameIDForFileName(string ElementType, ref Dictionary<string, int> dctFileNames, string FileName, int iTimeStep, string sUnits, string ModelName)
        {
            int iFileNameID = 0;

            // Same caching rule: a miss inserts once and caches the result, failure codes
            // included.
            if (dctFileNames.ContainsKey(FileName))
            {
                iFileNameID = dctFileNames[FileName];
            }
            else
            {

                    iFileNameID = InsertNewFileName(FileName, ElementType, iTimeStep, sUnits, ModelName);

                dctFileNames.Add(FileName, iFileNameID);


            }

            return iFileNameID;
        }

        /// <summary>
        /// Gets the element name id for element name.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="dctElementNames">The DCT element names.</param>
        /// <param name="ElementName">Name of the element.</param>
        /// <returns>int.</returns>
        public static int GetElementNameIDForElementName(SqlConnection Conn, string ElementType, ref Dictionary<string, int> dctElementNames, string ElementName)
        {
            int iElementNameID = 0;

            // A miss inserts the name and caches the returned ID or failure code, so the same name
            // is never inserted twice through one dictionary.
            if (dctElementNames.ContainsKey(ElementName))
            {
                iElementNameID = dctElementNames[ElementName];
            }
            else
            {
                    iElementNameID = InsertNewElementName(Conn, ElementName, ElementType);
                    dctElementNames.Add(ElementName, iElementNameID);
            }

            return iElementNameID;
        }

        /// <summary>
        /// Gets the element name id for element name.
        /// </summary>
        /// <param name="ElementType">Type of the element.</param>
        /// <param name="dctElementNames">The DCT element names.</param>
        /// <param name="ElementName">Name of the element.</param>
        /// <returns>int.</returns>
        public static int GetElementNameIDForElementName(string ElementType, ref Dictionary<string, int> dctElementNames, string ElementName)
        {
            int iElementNameID = 0;

            // Same caching rule as the connection overload.
            if (dctElementNames.ContainsKey(ElementName))
            {
                iElementNameID = dctElementNames[ElementName];
            }
            else
            {
                iElementNameID = InsertNewElementName(ElementName, ElementType);
                dctElementNames.Add(ElementName, iElementNameID);
            }

            return iElementNameID;
        }

        /// <summary>
        /// Creates the new database.
        /// </summary>
        /// <param name="sServer">The s server.</param>
        /// <param name="sDatabase">The s database.</param>
        /// <returns>true if the database was created, otherwise false</returns>
        public static bool CreateNewDatabase(string sServer, string sDatabase)
        {
            bool result = false;
            // There is no Initial Catalog, so the statement runs in the login's default database.
            string sCon = "Data Source=" + sServer + ";";
                    sCon += "Connection Timeout=120;";
                    sCon += "Integrated Security=SSPI";

                // The name is wrapped in brackets with each "]" doubled, so it stays one
                // identifier: "a]b" becomes "[a]]b]".
                string sql = "Create Database [" + (sDatabase ?? "").Replace("]", "]]") + "];";

                SqlConnection Conn = new SqlConnection(sCon);
                SqlCommand comm = new SqlCommand(sql, Conn);

                try
                {
                    Conn.Open();

                    try
                    {
                        comm.CommandText = sql;
                        comm.ExecuteNonQuery();
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        result = false;
                        LogError(ex.Message, "CreateNewDatabase 1");
                    }
                    finally
                    {
                        comm = null;
                        if (Conn.State == ConnectionState.Open) Conn.Close();
                        Conn = null;
                    }
                }
                catch (Exception ex1)
                {
                    LogError(ex1.Message, "CreateNewDatabase 2");
                    result = false;
                }

                return result;
            
        }

        /// <summary>
        /// Gets the SQL queries from script.
        /// </summary>
        /// <param name="sScript">The s script.</param>
        /// <returns>List&lt;System.String&gt;.</returns>
        private static List<string> GetSQLQueriesFromScript(string sScript)
        {
            List<string> SQLQueries = new List<string>();

            string[] allLines = sScript.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            string sql = "";

            int i = 0;
            // Splits the script into batches at GO lines, because GO is a client-side batch
            // separator that SQL Server itself does not accept. Text after the last GO is not
            // returned.
            while (i < allLines.Length)
            {
                string sLine = allLines[i++].Trim();
                if (sLine.Length > 0 && !sLine.StartsWith("--"))
                {
                    if (sLine.ToUpper().StartsWith("GO"))
                    {
                        SQLQueries.Add(sql);
                        sql = "";
                    }
                    else
                        sql = sql + "\r\n " + sLine + " ";
                }
            }

            return SQLQueries;
        }

        /// <summary>
        /// Loads the schema into SQL server.
        /// </summary>
        /// <param name="sServer">The s server.</param>
        /// <param name="sDatabase">The s database.</param>
        /// <returns>true if the schema was loaded, otherwise false</returns>
        public static bool LoadNetStormSchemaIntoSQLServer(string sServer, string sDatabase)
        {
            bool result = false;

            // The named database must already exist, since the connection opens into it.
            SqlConnection Conn = new SqlConnection(SQLServerAccess.GetMeThatThereConnectionString(sServer, sDatabase));

            try
            {
                Conn.Open();
                result = LoadNetStormSchemaIntoSQLServer(Conn);
            }
            catch (Exception ex)
            {
                LogError(ex.Message, "LoadNetStormSchemaIntoSQLServer 1");
                result = false;
            }
            finally
            {
                if (Conn.State == ConnectionState.Open) Conn.Close();
                Conn = null;
            }

            return result;
        }

        /// <summary>
        /// Loads the schema into SQL server.
        /// </summary>
        /// <param name="Conn">The conn.</param>
        /// <returns>true if the schema was loaded, otherwise false</returns>
        public static bool LoadNetStormSchemaIntoSQLServer(SqlConnection Conn)
        {
            bool result = false;
            string sScript = Properties.Resources.NetStormSchema;
            List<string> SQLQueries = GetSQLQueriesFromScript(sScript);

         

            // All batches run in one transaction at the default isolation level. A failing batch
            // is logged and the loop moves on, so the commit keeps whatever succeeded.
            SqlTransaction objTran = Conn.BeginTransaction();
            SqlCommand comm = new SqlCommand("", Conn);
            comm.Transaction = objTran;

            try
            {
                foreach (string sql in SQLQueries)
                {
                    comm.CommandText = sql;
                    try
                    {
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        LogError(ex.Message, "LoadNetStormSchemaIntoSQLServer 2");

                    }
                }

                objTran.Commit();
                // true means the commit ran, not that every batch succeeded. Batch failures are
                // recorded only in ERRORS.
                result = true;

            }
            catch
            {
                result = false;
            }
            finally
            {
                comm = null;

            }
            return result;
        }

    }
}
