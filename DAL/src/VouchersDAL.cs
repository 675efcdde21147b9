/*
 * Data access for vouchers: one method derives the next voucher number for a type prefix from the
 * numbers already stored, and the other records extra salary details through a stored procedure.
 * Both run on the caller's open connection and transaction, so their work commits or rolls back
 * with the caller's.
 */
using BusinesEntities;
using System;
using System.Data.SqlClient;
using System.Data;
using System.Management;


namespace DAL
{
    public class VouchersDAL
    {
        /// <summary>
        /// The query takes each matching number's text from its first digit onward, casts it to a
        /// big integer and adds one to the maximum. For example, with "JV9" and "JV12" stored and
        /// type "JV", the maximum is 12 and "JV13" is returned. Rows whose tail won't cast become
        /// NULL and are ignored; with no matches the result is 0 + 1.
        /// </summary>
        public string CreateVNO(string VType, SqlConnection con, SqlTransaction tran, int index)
        {
            using (SqlCommand cmd = new SqlCommand(@"
        SELECT 
            ISNULL(
                MAX(
                    TRY_CAST(
                        SUBSTRING(
                            VoucheNo,
                            PATINDEX('%[0-9]%', VoucheNo),   -- find first digit
                            LEN(VoucheNo)
                        ) AS BIGINT
                    )
                ), 0
            ) + 1 AS NextNo
        FROM Vouchers
        WHERE VoucheNo LIKE @type + '%';
    ", con, tran))
            {
                cmd.Parameters.AddWithValue("@type", VType);

                object result = cmd.ExecuteScalar();
                // A DBNull result falls back to 1, matching the empty-table case.
                long newNumber = result == DBNull.Value ? 1 : Convert.ToInt64(result);

                return VType + newNumber.ToString();
            }
        }

        /// <summary>
        /// The fields of body are resolved at runtime, so a missing member fails only when it is
        /// read.
        /// </summary>
        public void ExtraSalaryDetails_Insert(dynamic body, ChildAccount childAccount, SqlConnection con, SqlTransaction tran)
        {
            SqlCommand cmd = new SqlCommand("ExtraSalaryDetails_Insert", con);
            cmd.Transaction = tran;

            // A date that won't parse throws here, before the procedure runs.
            DateTime salaryDate = DateTime.Parse(body.SalaryDate.Value);

            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.Add(new SqlParameter("@BillNo", SqlDbType.BigInt));

            cmd.Parameters.Add(new SqlParameter("@ChildCode", childAccount.ChildCode));
            cmd.Parameters.Add(new SqlParameter("@FixedSalary", Convert.ToDecimal(body.FixedSalary.Value)));
            cmd.Parameters.Add(new SqlParameter("@ExtraHours", Convert.ToDecimal(body.ExtraHours.Value)));
            cmd.Parameters.Add(new SqlParameter("@HoursSalary", Convert.ToDecimal(body.HoursSalary.Value)));
            cmd.Parameters.Add(new SqlParameter("@ExtraDays", Convert.ToDecimal(body.ExtraDays.Value)));
            cmd.Parameters.Add(new SqlParameter("@DaysSalary", Convert.ToDecimal(body.DaysSalary.Value)));
            cmd.Parameters.Add(new SqlParameter("@SalaryAmount", Convert.ToDecimal(body.SalaryAmount.Value)));
            cmd.Parameters.Add(new SqlParameter("@ExtraCol1", ""));
            cmd.Parameters.Add(new SqlParameter("@ExtraCol2", ""));
            cmd.Parameters.Add(new SqlParameter("@SalaryDate", salaryDate));
            cmd.Parameters.Add(new SqlParameter("@BranchId", SqlDbType.BigInt));
            cmd.Parameters.Add(new SqlParameter("@UserId", body.UserId.Value));
            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }

}
