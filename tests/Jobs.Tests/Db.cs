/*
 * Opens a new connection for each call through Command, which opens it and binds every (name,
 * value) pair as a parameter; Row reads at most one row and Execute runs a statement. The
 * connection string comes whole from IXNERIX_SQLCLIENT, or else is built with IXNERIX_SQL_PORT or
 * 1433.
 */
using System;
using System.Data.SqlClient;

namespace Jobs.Tests
{
    /// <summary>What the program stored, read (and, for the expiry test, changed) through the SQL Server stand-in that ./start.sh runs.</summary>
    static class Db
    {
        static readonly string connectionString = Environment.GetEnvironmentVariable("IXNERIX_SQLCLIENT")
            ?? "Data Source=127.0.0.1," + (Environment.GetEnvironmentVariable("IXNERIX_SQL_PORT") ?? "1433") + ";Initial Catalog=Ixnerix;User ID=ixnerix;Password=ixnerix;Enlist=false";

        /// <summary>
        /// Returns the first row only, or null when there is none; NULL columns come back as
        /// DBNull.Value.
        /// </summary>
        public static object[] Row(string sql, params (string name, object value)[] args)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = Command(connection, sql, args))
            using (var reader = command.ExecuteReader())
            {
                if (!reader.Read())
                    return null;
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                return row;
            }
        }

        /// <summary>
        /// Returns the count ExecuteNonQuery reports, such as 0 when an INSERT ... WHERE NOT EXISTS
        /// finds the row already there.
        /// </summary>
        public static int Execute(string sql, params (string name, object value)[] args)
        {
            using (var connection = new SqlConnection(connectionString))
            using (var command = Command(connection, sql, args))
                return command.ExecuteNonQuery();
        }

        static SqlCommand Command(SqlConnection connection, string sql, (string name, object value)[] args)
        {
            connection.Open();
            var command = new SqlCommand(sql, connection);
            foreach (var (name, value) in args)
                command.Parameters.AddWithValue(name, value);
            return command;
        }
    }
}
