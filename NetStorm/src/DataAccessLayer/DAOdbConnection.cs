/*
 * Opens a DAO Database through a DBEngine COM object created from a fixed class id. OpenDatabase
 * chooses by Global.UsingSQLServer: the SQL Server database named in Global with its ODBC connect
 * string, or else the file path read from the "CS Reporter"/"SWMMDB" registry setting. The caller
 * owns the returned Database and must close it.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Access.Dao;

namespace NetStorm.DataAccessLayer
{
    public class DAOdbConnection
    {
        public static Database OpenDatabase_backup()
        {
            string dbName;
            dbName = RegistryHelper.GetSetting("CS Reporter", "SWMMDB");

            DBEngine db_engine = (DBEngine)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("CD7791B9-43FD-42C5-AE42-8DD2811F0419")));

            db_engine.SetOption(62, 500000);

            Microsoft.Office.Interop.Access.Dao.Database _db = db_engine.OpenDatabase(dbName, false, false, "");
            return _db;
        }

        /// <summary>
        /// dynamic routing may need to override this for SQL Server
        /// </summary>
        /// <returns></returns>
        public static Database OpenDatabase()
        {
            Database _db = null;
            DBEngine db_engine = (DBEngine)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("CD7791B9-43FD-42C5-AE42-8DD2811F0419")));
            // The SetOption call is made only on the file branch; in both branches the two false
            // arguments ask for shared, read-write access, and the connect string goes in the
            // fourth argument.
            if (Global.UsingSQLServer)
            {
                string connStr = Global.SQLServerODBCConnString;
                _db = db_engine.OpenDatabase(Global.SQLServerDataBase, false, false, connStr);
            }
            else
            {
                string dbName;
                dbName = RegistryHelper.GetSetting("CS Reporter", "SWMMDB");
                db_engine.SetOption(62, 500000);
                _db = db_engine.OpenDatabase(dbName, false, false, "");
            }
            return _db;
        }
    }
}
