/*
 * Opens the reporter database through the DAO engine. It opens a local Access file whose path is
 * read from the registry or, when the global SQL Server flag is set, an ODBC-linked database. Each
 * call creates a new DBEngine and returns the opened Database without closing it.
 */
namespace NetStorm.DataAccessLayer
{
    // Seemless OLE Conn to either local ACCESS file -or- SQLServer w/ an ODBC OleDBLink

    internal class SQLServerNetStormSchemaLoader
    {
        public SQLServerNetStormSchemaLoader()
        {

        }
        
    }
    public class DAOdbConnection
    {
        

        //This function opens the database using the DAO engine
        public static Microsoft.Office.Interop.Access.Dao.Database OpenDatabase_backup()
        {
            // Same steps as the file branch of OpenDatabase, but with no SQL Server check.
            string SWMMDB = RegistryHelper.GetSetting("CS Reporter", "SWMMDB");

            Microsoft.Office.Interop.Access.Dao.DBEngine objDBEngine = new Microsoft.Office.Interop.Access.Dao.DBEngine();

            objDBEngine.SetOption(62, 500000);

            Microsoft.Office.Interop.Access.Dao.Database MyDB = ((Microsoft.Office.Interop.Access.Dao._DBEngine)objDBEngine).OpenDatabase(SWMMDB, false, false, "");

            return MyDB;
        }
        
        public static Microsoft.Office.Interop.Access.Dao.Database OpenDatabase()
        {
            Microsoft.Office.Interop.Access.Dao.Database MyDB = null;
            


            Microsoft.Office.Interop.Access.Dao.DBEngine objDBEngine = new Microsoft.Office.Interop.Access.Dao.DBEngine();

            if (Global.UsingSQLServer)
            {
                string SQLServerODBCConnStr = Global.SQLServerODBCConnString;
                // For SQL Server the database name and the ODBC connect string are passed as Name
                // and Connect, and SetOption is not applied on this path.
                MyDB = ((Microsoft.Office.Interop.Access.Dao._DBEngine)objDBEngine).OpenDatabase(Global.SQLServerDataBase, false, false, SQLServerODBCConnStr);
            }
            else
            {
                string SWMMDB = RegistryHelper.GetSetting("CS Reporter", "SWMMDB");
                objDBEngine.SetOption(62, 500000);
                MyDB = ((Microsoft.Office.Interop.Access.Dao._DBEngine)objDBEngine).OpenDatabase(SWMMDB, false, false, "");
            }
            
            return MyDB;
        }
    }
   
}
