using System;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// Runs one stored procedure by name with the input parameters added to it. Each Execute call
    /// opens its own connection on DALHelper.ConnectionString and closes it again.
    /// </summary>
    public class ProcedureExecutor : IDisposable
    {
        private SqlCommand cmd;

        public ProcedureExecutor(string procedureName)
        {
            cmd = new SqlCommand(procedureName);
            cmd.CommandType = CommandType.StoredProcedure;
        }

        /// <summary>
        /// A null value is sent as DBNull, so the parameter reaches the procedure as NULL.
        /// </summary>
        public void AddInputParameter(string name, SqlDbType type, object value)
        {
            SqlParameter p = new SqlParameter(name, type);
            p.Direction = ParameterDirection.Input;
            p.Value = value ?? DBNull.Value;
            cmd.Parameters.Add(p);
        }

        public void removeAllParameters()
        {
            cmd.Parameters.Clear();
        }

        /// <summary>
        /// Every result set of the procedure, in order, as the tables of one DataSet.
        /// </summary>
        public DataSet Execute()
        {
            DataSet ds = new DataSet();
            using (SqlConnection con = new SqlConnection(DALHelper.ConnectionString))
            {
                cmd.Connection = con;
                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                {
                    adapter.Fill(ds);
                }
            }
            return ds;
        }

        /// <summary>
        /// Returns "Success" when the procedure ran; a failure is thrown to the caller.
        /// </summary>
        public string ExecuteNonQuery()
        {
            using (SqlConnection con = new SqlConnection(DALHelper.ConnectionString))
            {
                cmd.Connection = con;
                con.Open();
                cmd.ExecuteNonQuery();
            }
            return "Success";
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        public object ExecuteScalar()
        {
            using (SqlConnection con = new SqlConnection(DALHelper.ConnectionString))
            {
                cmd.Connection = con;
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            cmd.Dispose();
        }
    }
}
