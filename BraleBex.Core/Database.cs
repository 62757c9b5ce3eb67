/*
 * Runs SQL text or stored procedures on the database named in SiteConfig. Each Execute method
 * opens its own connection, gets a ready command from CreateCommand and closes the connection at
 * the end of a using block. ExecuteReader is the exception: it leaves closing to the reader it
 * returns.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using BraleBex.Core.Common;

namespace BraleBex.Core
{
    /// <summary>
    /// 数据访问: 每次调用在 SiteConfig 的连接字符串上打开一个连接
    /// </summary>
    public class Database
    {
        public static SqlParameter MakeInParam(string name, SqlDbType type, int size, object value)
        {
            // A size of 0 or less leaves Size unset, as suits fixed-size types such as int.
            SqlParameter parameter = size > 0 ? new SqlParameter(name, type, size) : new SqlParameter(name, type);
            parameter.Value = value;
            return parameter;
        }

        public static SqlParameter MakeOutParam(string name, SqlDbType type, int size)
        {
            // The null Value stays null because CreateCommand skips Output parameters; the result
            // is read from the parameter after execution.
            SqlParameter parameter = MakeInParam(name, type, size, null);
            parameter.Direction = ParameterDirection.Output;
            return parameter;
        }

        private static SqlCommand CreateCommand(SqlConnection connection, CommandType commandType, string commandText, SqlParameter[] parms)
        {
            SqlCommand command = new SqlCommand(commandText, connection);
            command.CommandType = commandType;
            if (parms != null)
            {
                foreach (SqlParameter parameter in parms)
                {
                    // Null entries are skipped, so an optional parameter can be passed as null.
                    if (parameter == null) continue;
                    // A null Value would make the parameter count as not supplied; DBNull.Value
                    // sends SQL NULL instead.
                    if (parameter.Direction != ParameterDirection.Output && parameter.Value == null)
                        parameter.Value = DBNull.Value;
                    command.Parameters.Add(parameter);
                }
            }
            // Because the connection is opened here, every caller receives a command on an open
            // connection and must close it itself.
            connection.Open();
            return command;
        }

        public static int ExecuteNonQuery(CommandType commandType, string commandText, params SqlParameter[] parms)
        {
            using (SqlConnection connection = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                return CreateCommand(connection, commandType, commandText, parms).ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(CommandType commandType, string commandText, params SqlParameter[] parms)
        {
            using (SqlConnection connection = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                return CreateCommand(connection, commandType, commandText, parms).ExecuteScalar();
            }
        }

        public static DataSet ExecuteDataset(CommandType commandType, string commandText, params SqlParameter[] parms)
        {
            using (SqlConnection connection = new SqlConnection(SiteConfig.Instance().DBConnectionstring))
            {
                DataSet ds = new DataSet();
                new SqlDataAdapter(CreateCommand(connection, commandType, commandText, parms)).Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// 关闭返回的 reader 时连接随之关闭
        /// </summary>
        public static SqlDataReader ExecuteReader(CommandType commandType, string commandText, params SqlParameter[] parms)
        {
            SqlConnection connection = new SqlConnection(SiteConfig.Instance().DBConnectionstring);
            try
            {
                // CloseConnection closes the connection when the reader is closed, so callers must
                // dispose the reader.
                return CreateCommand(connection, commandType, commandText, parms).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                // If the command fails there is no reader to close the connection, so it is closed
                // here before rethrowing.
                connection.Close();
                throw;
            }
        }
    }
}
