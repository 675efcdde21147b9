using BusinesEntities;
using System;
using System.Data;
using System.Data.SqlClient;

namespace DAL
{
    /// <summary>
    /// Ledger accounts. Codes are built from the head down: a ParentAccount code is the HeadCode
    /// and a three-digit number ("1-001"), a ChildAccount code is its ParentCode and a five-digit
    /// number ("1-001-00001"). An account type (Customer, Current Asset, Bank, ...) is the
    /// ParentAccount of the same name under its head, so "Cash In Hand" under head 1 and type
    /// "Current Asset" lives under the parent named "Current Asset".
    /// </summary>
    public class AccountDAL
    {
        /// <summary>
        /// True when the query returns at least one row. Runs on its own connection, outside any
        /// transaction the caller holds.
        /// </summary>
        public bool isExist(string query)
        {
            using (SqlConnection con = new SqlConnection(DALHelper.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(query, con))
            {
                con.Open();
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    return reader.HasRows;
                }
            }
        }

        /// <summary>
        /// Makes a child account named childName under the parent typeName of headCode (the parent
        /// is made first when it does not exist) and returns its new ChildCode. Runs inside the
        /// caller's transaction. The opening cash and gold are stored as OpeningCash/OpeningGold.
        /// </summary>
        public string CreateAccount(int headCode, string typeName, string childName, int accountTypeId, int shopId, double opCash, double opGold, SqlConnection con, SqlTransaction tran, int branchId, string userId = "")
        {
            ParentAccount parent = GetParent(typeName, headCode.ToString(), con, tran);
            if (parent == null)
            {
                parent = new ParentAccount();
                parent.HeadCode = headCode;
                parent.ParentName = typeName;
                parent.ParentCode = NextParentCode(headCode, con, tran);
                InsertParent(parent, con, tran);
            }

            // Next number = largest numeric tail among the parent's children, plus 1.
            int maxNo = 0;
            using (SqlCommand cmd = new SqlCommand("SELECT ChildCode FROM ChildAccounts WHERE ParentCode = @ParentCode", con, tran))
            {
                cmd.Parameters.AddWithValue("@ParentCode", parent.ParentCode);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        maxNo = Math.Max(maxNo, CodeTail(reader["ChildCode"].ToString()));
                    }
                }
            }
            string childCode = parent.ParentCode + "-" + (maxNo + 1).ToString("00000");

            using (SqlCommand cmd = new SqlCommand(@"
        INSERT INTO ChildAccounts
            (HeadCode, GroupCode, SubGroupCode, ParentCode, ChildCode, ChildName, Address, OpeningCash, OpeningGold,
             Status, AccountTypeId, TypeName, Description, ShopId, Deletedon, IsActive, CreatedOn, BranchId, UserId)
        VALUES
            (@HeadCode, @GroupCode, @SubGroupCode, @ParentCode, @ChildCode, @ChildName, @Address, @OpeningCash, @OpeningGold,
             @Status, @AccountTypeId, @TypeName, @Description, @ShopId, NULL, @IsActive, @CreatedOn, @BranchId, @UserId)", con, tran))
            {
                cmd.Parameters.AddWithValue("@HeadCode", headCode);
                cmd.Parameters.AddWithValue("@GroupCode", "");
                cmd.Parameters.AddWithValue("@SubGroupCode", "");
                cmd.Parameters.AddWithValue("@ParentCode", parent.ParentCode);
                cmd.Parameters.AddWithValue("@ChildCode", childCode);
                cmd.Parameters.AddWithValue("@ChildName", (object)childName ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@Address", "");
                cmd.Parameters.AddWithValue("@OpeningCash", Convert.ToDecimal(opCash));
                cmd.Parameters.AddWithValue("@OpeningGold", Convert.ToDecimal(opGold));
                cmd.Parameters.AddWithValue("@Status", "Available");
                cmd.Parameters.AddWithValue("@AccountTypeId", accountTypeId);
                cmd.Parameters.AddWithValue("@TypeName", (object)typeName ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@Description", "");
                cmd.Parameters.AddWithValue("@ShopId", shopId);
                cmd.Parameters.AddWithValue("@IsActive", true);
                cmd.Parameters.AddWithValue("@CreatedOn", DateTime.Now);
                cmd.Parameters.AddWithValue("@BranchId", branchId);
                cmd.Parameters.AddWithValue("@UserId", (object)userId ?? DBNull.Value);
                cmd.ExecuteNonQuery();
            }
            return childCode;
        }

        /// <summary>
        /// The child account named childName under the parent typeName of headCode, or null.
        /// </summary>
        public ChildAccount GetAccount(int headCode, string typeName, string childName, SqlConnection con, SqlTransaction tran)
        {
            using (SqlCommand cmd = new SqlCommand(@"
        SELECT TOP 1 c.*
        FROM ChildAccounts c
        INNER JOIN ParentAccounts p ON p.ParentCode = c.ParentCode
        WHERE c.HeadCode = @HeadCode AND p.ParentName = @TypeName AND c.ChildName = @ChildName
        ORDER BY c.ChildAccountId", con, tran))
            {
                cmd.Parameters.AddWithValue("@HeadCode", headCode);
                cmd.Parameters.AddWithValue("@TypeName", (object)typeName ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@ChildName", (object)childName ?? DBNull.Value);
                return ReadChild(cmd);
            }
        }

        public ChildAccount GetChildByCode(string childCode, SqlConnection con, SqlTransaction tran)
        {
            using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 * FROM ChildAccounts WHERE ChildCode = @ChildCode ORDER BY ChildAccountId", con, tran))
            {
                cmd.Parameters.AddWithValue("@ChildCode", (object)childCode ?? DBNull.Value);
                return ReadChild(cmd);
            }
        }

        /// <summary>
        /// The parent account named parentName under headCode, or null.
        /// </summary>
        public ParentAccount GetParent(string parentName, string headCode, SqlConnection con, SqlTransaction tran)
        {
            using (SqlCommand cmd = new SqlCommand("SELECT TOP 1 * FROM ParentAccounts WHERE ParentName = @ParentName AND HeadCode = @HeadCode ORDER BY ParentAccountId", con, tran))
            {
                cmd.Parameters.AddWithValue("@ParentName", (object)parentName ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@HeadCode", Convert.ToInt32(headCode));
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        return null;
                    }
                    ParentAccount p = new ParentAccount();
                    p.ParentAccountId = Convert.ToInt32(reader["ParentAccountId"]);
                    p.HeadCode = Convert.ToInt32(reader["HeadCode"]);
                    p.ParentCode = reader["ParentCode"].ToString();
                    p.ParentName = reader["ParentName"].ToString();
                    return p;
                }
            }
        }

        /// <summary>
        /// The next free parent code under headCode, e.g. "2-004" when "2-003" is the highest.
        /// Runs on its own connection.
        /// </summary>
        public string CreateParentCode(int headCode)
        {
            using (SqlConnection con = new SqlConnection(DALHelper.ConnectionString))
            {
                con.Open();
                return NextParentCode(headCode, con, null);
            }
        }

        /// <summary>
        /// Saves the parent account on its own connection, outside any caller transaction.
        /// </summary>
        public void CreateParentAccount(ParentAccount p)
        {
            using (SqlConnection con = new SqlConnection(DALHelper.ConnectionString))
            {
                con.Open();
                InsertParent(p, con, null);
            }
        }

        private string NextParentCode(int headCode, SqlConnection con, SqlTransaction tran)
        {
            int maxNo = 0;
            using (SqlCommand cmd = new SqlCommand("SELECT ParentCode FROM ParentAccounts WHERE HeadCode = @HeadCode", con, tran))
            {
                cmd.Parameters.AddWithValue("@HeadCode", headCode);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        maxNo = Math.Max(maxNo, CodeTail(reader["ParentCode"].ToString()));
                    }
                }
            }
            return headCode.ToString() + "-" + (maxNo + 1).ToString("000");
        }

        private void InsertParent(ParentAccount p, SqlConnection con, SqlTransaction tran)
        {
            using (SqlCommand cmd = new SqlCommand("INSERT INTO ParentAccounts (HeadCode, ParentCode, ParentName) VALUES (@HeadCode, @ParentCode, @ParentName)", con, tran))
            {
                cmd.Parameters.AddWithValue("@HeadCode", p.HeadCode);
                cmd.Parameters.AddWithValue("@ParentCode", (object)p.ParentCode ?? DBNull.Value);
                cmd.Parameters.AddWithValue("@ParentName", (object)p.ParentName ?? DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The number after the last '-' of a code ("1-001-00012" gives 12); 0 when there is none.
        /// </summary>
        private static int CodeTail(string code)
        {
            int n;
            int i = code.LastIndexOf('-');
            return int.TryParse(i < 0 ? code : code.Substring(i + 1), out n) ? n : 0;
        }

        private static ChildAccount ReadChild(SqlCommand cmd)
        {
            using (SqlDataReader r = cmd.ExecuteReader())
            {
                if (!r.Read())
                {
                    return null;
                }
                ChildAccount c = new ChildAccount();
                c.ChildAccountId = Convert.ToInt32(r["ChildAccountId"]);
                c.HeadCode = Convert.ToInt32(r["HeadCode"]);
                c.GroupCode = r["GroupCode"] as string;
                c.SubGroupCode = r["SubGroupCode"] as string;
                c.ParentCode = r["ParentCode"] as string;
                c.ChildCode = r["ChildCode"] as string;
                c.ChildName = r["ChildName"] as string;
                c.Address = r["Address"] as string;
                c.OpeningCash = r["OpeningCash"] == DBNull.Value ? 0 : Convert.ToDecimal(r["OpeningCash"]);
                c.OpeningGold = r["OpeningGold"] == DBNull.Value ? 0 : Convert.ToDecimal(r["OpeningGold"]);
                c.Status = r["Status"] as string;
                c.AccountTypeId = r["AccountTypeId"] == DBNull.Value ? 0 : Convert.ToInt32(r["AccountTypeId"]);
                c.TypeName = r["TypeName"] as string;
                c.Description = r["Description"] as string;
                c.ShopId = r["ShopId"] == DBNull.Value ? 0 : Convert.ToInt32(r["ShopId"]);
                c.Deletedon = r["Deletedon"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r["Deletedon"]);
                c.IsActive = r["IsActive"] != DBNull.Value && Convert.ToBoolean(r["IsActive"]);
                c.CreatedOn = r["CreatedOn"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(r["CreatedOn"]);
                c.BranchId = r["BranchId"] == DBNull.Value ? 0 : Convert.ToInt32(r["BranchId"]);
                c.UserId = r["UserId"] as string;
                return c;
            }
        }
    }
}
