/*
 * Runs stored procedures or SQL text against the SchoolVOD connection string, with a fresh
 * connection for each call. CreateCommand attaches the parameters and opens the connection, so
 * each public method gets a ready command.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// 数据库访问：存储过程与SQL语句
/// </summary>
public static class SqlServer
{
    /// <summary>
    /// Read once, when the class is first used, so a missing SchoolVOD entry makes that first use
    /// throw.
    /// </summary>
    private static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["SchoolVOD"].ConnectionString;

    private static SqlCommand CreateCommand(SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
    {
        SqlCommand cmd = new SqlCommand(cmdText, conn);
        cmd.CommandType = cmdType;
        if (cmdParms != null)
            cmd.Parameters.AddRange(cmdParms);
        conn.Open();
        return cmd;
    }

    public static SqlDataReader ExecuteReader(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
    {
        SqlConnection conn = new SqlConnection(ConnectionString);
        try
        {
            // CloseConnection ties the connection to the reader, so the caller must dispose the
            // reader to free it. The catch closes the connection itself only when the command
            // fails before any reader exists.
            return CreateCommand(conn, cmdType, cmdText, cmdParms).ExecuteReader(CommandBehavior.CloseConnection);
        }
        catch
        {
            conn.Close();
            throw;
        }
    }

    public static object ExecuteScalar(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
    {
        using (SqlConnection conn = new SqlConnection(ConnectionString))
            return CreateCommand(conn, cmdType, cmdText, cmdParms).ExecuteScalar();
    }

    public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
    {
        using (SqlConnection conn = new SqlConnection(ConnectionString))
            return CreateCommand(conn, cmdType, cmdText, cmdParms).ExecuteNonQuery();
    }
}
