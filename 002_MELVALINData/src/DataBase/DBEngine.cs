/*
 * Runs SQL text and stored procedures against SQL Server through one shared instance and returns
 * the result in the form picked by ReturnType: a row count, a scalar, a return value, a DataTable
 * or a DataSet. ExecTSQL and ExecStoredProcedure each open a connection when the one passed is
 * missing, closed or broken. Each then runs the command and wraps any failure in ORException. Each
 * closes the connection in finally, even one the caller passed in open. For stored procedures,
 * parameter names are fetched from the server once per procedure name, cached in spList and
 * matched to the caller's values by position, and a failed call drops that cache entry.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using MELVALIN.Data.DataBase.OR;
using System.Diagnostics;

namespace MELVALIN.Data.DataBase
{
    public class DBEngine
    {
        /// <summary>
        /// An enum type that represents possible types of return statement types for
        /// a sql transaction.
        /// </summary>
        public enum ReturnType
        {
            ExecuteNonQuery = 0,
            SqlDataAdapter = 1,
            ExecuteScalar = 2,
            ReturnValue = 3,
            DataSet = 4,
            /// <summary>
            /// RTInt and eDataTable have the same numbers as ExecuteScalar and SqlDataAdapter, so
            /// both Exec switches handle them through those cases.
            /// </summary>
            RTInt = ExecuteScalar,
            eDataTable = SqlDataAdapter,
        }
        /// <summary>
        /// Member variable for static instance of the class.
        /// </summary>
        private static DBEngine instance = null;
        /// <summary>
        /// Return the current instance of the class or create the new one if the current
        /// instance is null.
        /// </summary>
        public static DBEngine Instance
        {
            // Creates the single DBEngine on first read, and the private constructor leaves no
            // other way to get one, so spList and the connection string are shared by every
            // caller.
            get
            {
                if (instance == null)
                {
                    instance = new DBEngine();
                }
                return instance;
            }
        }
        private DBEngine()
        {
        }
        /// <summary> 
        /// Member variable that holds the current connection string to the database.
        /// </summary>
        private string connectionString = "";
        /// <summary>
        ///  Gets or sets the connection string. If the current member variable is empty, the
        ///  connection string is retrieved from the application configuration file app.config.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // An empty field means not yet loaded; a non-empty value read from the appSettings
                // key is kept, so later reads skip the configuration, and setting the property
                // overrides it.
                if (connectionString.Length == 0)
                {
                    connectionString = ConfigurationSettings.AppSettings["MELVALIN.Data.DBEngine.ConnectionString"];
                }
                return connectionString;
            }
            set { connectionString = value; }
        }
        /// <summary>
        /// Executes the TSQL and returns the result of the query.
        /// </summary>
        /// <param name="tsql">An SQL statement.</param>
        /// <param name="returnDataType">The expected return type.</param>
        /// <param name="dbConnection">The database connection.</param>
        /// <returns>The result of the SQL command according to the enum ReturnType.</returns>
        public object ExecTSQL(string tsql, ReturnType returnDataType)
        {
            // Passing no connection makes the overload open its own and close it when done.
            return ExecTSQL(tsql, returnDataType, null);
        }
        public object ExecTSQL(string tsql, ReturnType returnDataType, SqlConnection dbConnection)
        {
            object returnValue = null;

            SqlCommand dbCmd = null;
            #region Var Trying to Connect
            try
            {
                // A null, closed or broken connection is replaced by a new one built from
                // ConnectionString; any other connection passed by the caller is used as it is.
                if (IsConnected(ref dbConnection) == false)
                {
                    DoConnect(ref dbConnection);
                }

                dbCmd = new SqlCommand(tsql, dbConnection);
                dbCmd.CommandType = CommandType.Text;


                // With a returnDataType not listed here the command is never run and null is
                // returned.
                switch (returnDataType)
                {
                    case ReturnType.ExecuteNonQuery:
                        returnValue = dbCmd.ExecuteNonQuery();
                        break;
                    case ReturnType.ExecuteScalar:
                        returnValue = dbCmd.ExecuteScalar();
                        break;
                    case ReturnType.ReturnValue:
                        // The return value arrives through a parameter of direction ReturnValue
                        // that is set only after the command has run, so it is read from the
                        // parameter rather than from ExecuteScalar's result.
                        SqlParameter sqlReturnValue = new SqlParameter("@RETURN_VALUE",
                            SqlDbType.VarChar);
                        sqlReturnValue.Direction = ParameterDirection.ReturnValue;
                        dbCmd.Parameters.Add(sqlReturnValue);
                        dbCmd.ExecuteScalar();
                        returnValue = sqlReturnValue.Value;
                        break;
                    // Fill reads the rows into a new DataTable; since the connection is already
                    // open, Fill leaves it open for the finally block to close.
                    case ReturnType.SqlDataAdapter:
                        SqlDataAdapter ret = new SqlDataAdapter();
                        DataTable dtbl = new DataTable();
                        ret.SelectCommand = dbCmd;
                        ret.Fill(dtbl);
                        returnValue = dtbl;
                        ret.Dispose();
                        ret = null;
                        break;
                    // The DataSet case gets one table per result set, so a batch of several SELECT
                    // statements comes back as several tables.
                    case ReturnType.DataSet:
                        SqlDataAdapter dataadp = new SqlDataAdapter();
                        DataSet dtst = new DataSet();
                        dataadp.SelectCommand = dbCmd;
                        dataadp.Fill(dtst);
                        returnValue = dtst;
                        dataadp.Dispose();
                        dataadp = null;
                        break;
                }
            }
            catch (SqlException e)
            {
                // Error number 2812 gets an extra debug line naming e.Procedure; every
                // SqlException is then rethrown as ORException with TSQLTransactionError and the
                // original as inner exception.
                if (e.Number == 2812)
                {
                    System.Diagnostics.Debug.WriteLine("#ERR Create sp!!" + e.Procedure);
                }
                System.Diagnostics.Debug.WriteLine("#ERR" + e.Message);

                throw new ORException(e.Message, e, ORErrorCode.TSQLTransactionError);

            }
            catch (Exception ex)
            {
                // Any other failure, such as running the command on a connection DoConnect could
                // not open, is wrapped the same way.
                System.Diagnostics.Debug.WriteLine(ex.Message);

                throw new ORException(ex.Message, ex, ORErrorCode.TSQLTransactionError);
            }
            finally
            {
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }
                // Runs on success and on failure, so a caller reusing one connection finds it
                // closed after each call; a returned DataTable or DataSet is already filled and
                // does not need it.
                DoDisConnect(ref dbConnection);
            }

            #endregion

            return returnValue;
        }
        /// <summary>
        /// Executes the sql stored procedure and returns the result.
        /// </summary>
        /// <param name="storedProcedure">The name of the stored procedure.</param>
        /// <param name="returnDataType">The expected return type.</param>
        /// <param name="dbConnection">The database connection.</param>
        /// <param name="dbParameters">The parameter values in the order of the procedure's parameters.</param>
        /// <returns>The result of the stored procedure according to the enum ReturnType.</returns>
        public object ExecStoredProcedure(string storedProcedure, ReturnType returnDataType,
            SqlConnection dbConnection, params object[] dbParameters)
        {
            object returnValue = null;

            SqlCommand dbCmd = null;
            #region Var Trying to Connect
            try
            {
                if (IsConnected(ref dbConnection) == false)
                {
                    DoConnect(ref dbConnection);
                }

                dbCmd = new SqlCommand(storedProcedure, dbConnection);
                dbCmd.CommandType = CommandType.StoredProcedure;

                #region ADD SP Param
                // Calling with no values gives an empty array, not null, and LoadParams then binds
                // nothing; only an explicit null skips the call.
                if (dbParameters != null)
                {
                    LoadParams(ref dbCmd, storedProcedure, dbParameters);
                }
                #endregion

                switch (returnDataType)
                {
                    case ReturnType.ExecuteNonQuery:
                        returnValue = dbCmd.ExecuteNonQuery();
                        break;
                    case ReturnType.ExecuteScalar:
                        returnValue = dbCmd.ExecuteScalar();
                        break;
                    case ReturnType.ReturnValue:
                        SqlParameter sqlReturnValue = new SqlParameter("@RETURN_VALUE",
                            SqlDbType.VarChar);
                        sqlReturnValue.Direction = ParameterDirection.ReturnValue;
                        dbCmd.Parameters.Add(sqlReturnValue);
                        dbCmd.ExecuteScalar();
                        returnValue = sqlReturnValue.Value;
                        break;
                    case ReturnType.SqlDataAdapter:
                        SqlDataAdapter ret = new SqlDataAdapter();
                        DataTable dtbl = new DataTable();
                        ret.SelectCommand = dbCmd;
                        ret.Fill(dtbl);
                        returnValue = dtbl;
                        ret.Dispose();
                        ret = null;
                        break;
                    case ReturnType.DataSet:
                        SqlDataAdapter dataadp = new SqlDataAdapter();
                        DataSet dtst = new DataSet();
                        dataadp.SelectCommand = dbCmd;
                        dataadp.Fill(dtst);
                        returnValue = dtst;
                        dataadp.Dispose();
                        dataadp = null;
                        break;
                }
            }
            catch (SqlException e)
            {
                // Dropping the cached names on any failure makes the next call fetch them again
                // from the server, so a changed procedure signature is picked up.
                if (spList.ContainsKey(storedProcedure)) spList.Remove(storedProcedure);
                if (e.Number == 2812)
                {
                    System.Diagnostics.Debug.WriteLine("#ERR Create sp!!" + e.Procedure);
                }
                System.Diagnostics.Debug.WriteLine("#ERR" + e.Message);

                throw new ORException(e.Message, e, ORErrorCode.TSQLTransactionError);

            }
            catch (Exception ex)
            {
                if (spList.ContainsKey(storedProcedure)) spList.Remove(storedProcedure);

                System.Diagnostics.Debug.WriteLine(ex.Message);

                throw new ORException(ex.Message, ex, ORErrorCode.TSQLTransactionError);
            }
            finally
            {
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }
                DoDisConnect(ref dbConnection);
            }

            #endregion

            return returnValue;
        }
        /// <summary>
        /// Maps the procedure name exactly as passed, compared case-sensitively, to its lower-cased
        /// parameter names in declaration order without the return value.
        /// </summary>
        private Dictionary<string, ArrayList> spList = new Dictionary<string, ArrayList>();
        /// <summary>
        /// Adds the parameter values to the command, using the cached parameter
        /// names of the stored procedure.
        /// </summary>
        /// <param name="dbCmd">The command to fill.</param>
        /// <param name="storedProcedure">The name of the stored procedure.</param>
        /// <param name="dbParameters">The parameter values in order.</param>
        private void LoadParams(ref SqlCommand dbCmd, string storedProcedure, params object[] dbParameters)
        {
            // An empty value array binds nothing, so the procedure runs with no parameters set.
            if (dbParameters.Length > 0)
            {
                if (spList.ContainsKey(storedProcedure) == false)
                {
                    // On the first call for a name, DeriveParameters fills dbCmd with the derived
                    // parameters; they are cleared straight after so that only the values added
                    // below stay on the command.
                    spList[storedProcedure] = LoadParamsList(storedProcedure, ref dbCmd);
                    dbCmd.Parameters.Clear();
                }
                Debug.WriteLine("dbCmd COUNT: " + dbCmd.Parameters.Count);
                int x = 0;
                // Binds by position: for a procedure with @Id and @Name, values (5, null) give @id
                // = 5 and @name = DBNull.Value, values (5) bind only @id, and a third value is
                // ignored because the loop runs over the cached names.
                foreach (string dbItem in spList[storedProcedure])
                {
                    if (dbParameters.Length > x)
                    {
                        object val = dbParameters[x];
                        dbCmd.Parameters.Add(new SqlParameter(dbItem, (val == null ? DBNull.Value : val)));
                        Debug.WriteLine("Cache: " + dbItem + " - " + dbParameters[x]);
                    }
                    x++;
                }
            }
        }
        /// <summary>
        /// DeriveParameters asks the server for the procedure's parameters, needs dbCmd to be a
        /// StoredProcedure command on an open connection, and leaves them on dbCmd.
        /// </summary>
        public ArrayList LoadParamsList(string storedProcedure, ref SqlCommand dbCmd)
        {
            ArrayList r = new ArrayList();
            SqlCommandBuilder.DeriveParameters(dbCmd);
            // The first derived parameter is the procedure's return value, which callers do not
            // supply, so it is removed before the names are collected.
            dbCmd.Parameters.RemoveAt(0);
            Debug.WriteLine("storedProcedure: " + storedProcedure);
            for (int x = 0; x < dbCmd.Parameters.Count; x++)
            {
                Debug.WriteLine("fresh: " + dbCmd.Parameters[x].ParameterName);
                r.Add(dbCmd.Parameters[x].ParameterName.ToLower());
            }
            Debug.WriteLine("r.Count:" + r.Count);
            Debug.WriteLine("");
            return r;
        }
        /// <summary>
        /// Opens its own connection only to list the parameters and closes it afterwards; any error
        /// goes to debug output and an empty list is returned, and spList is neither read nor
        /// filled.
        /// </summary>
        public ArrayList LoadParamsList(string storedProcedure)
        {
            ArrayList ret = new ArrayList();
            SqlConnection dbConnection = null;
            SqlCommand dbCmd = null;
            try
            {
                if (IsConnected(ref dbConnection) == false)
                {
                    DoConnect(ref dbConnection);
                }

                dbCmd = new SqlCommand(storedProcedure, dbConnection);
                dbCmd.CommandType = CommandType.StoredProcedure;
                ret = LoadParamsList(storedProcedure, ref dbCmd);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
            }
            finally
            {
                if (dbCmd != null)
                {
                    dbCmd.Dispose();
                    dbCmd = null;
                }
                DoDisConnect(ref dbConnection);
            }
            return ret;
        }
        /// <summary>
        /// Check if the database is connected.
        /// </summary>
        /// <param name="dbConnection">The connection to the database.</param>
        /// <returns>True if the connection is made, other wise false.</returns>
        private bool IsConnected(ref SqlConnection dbConnection)
        {
            // Only null, Closed and Broken count as not connected, so a connection that is open,
            // connecting, executing or fetching is reused.
            if (dbConnection == null) { return false; }
            if (dbConnection.State == ConnectionState.Closed) { return false; }
            if (dbConnection.State == ConnectionState.Broken) { return false; }
            return true;
        }
        /// <summary>
        /// Connect to the database by using the connection string.
        /// </summary>
        /// <param name="dbConnection">The connection to the database.</param>
        private void DoConnect(ref SqlConnection dbConnection)
        {
            try
            {
                // The reference is replaced by a new connection; if creating or opening it throws,
                // the error only goes to debug output and the caller continues with a null or
                // unopened connection until the command runs.
                dbConnection = new SqlConnection(ConnectionString);
                dbConnection.Open();
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("#ERR DoConnect: " + e.Message);
            }
        }
        /// <summary>
        /// Disconnect and completely close the connection to the database.
        /// </summary>
        /// <param name="dbConnection">The connection to the database.</param>
        private void DoDisConnect(ref SqlConnection dbConnection)
        {
            try
            {
                // A null or already closed connection is left alone, and errors while closing are
                // only logged, so they never replace an exception already leaving the Exec methods
                // through their finally blocks.
                if (dbConnection != null)
                {
                    if (dbConnection.State != ConnectionState.Closed)
                    {
                        dbConnection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine("#ERR DoDisConnect: " + e.Message);
            }
        }
    }
}
