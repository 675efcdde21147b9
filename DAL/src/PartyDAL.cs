using BusinesEntities;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace DAL
{
    /// <summary>
    /// Party (AccountMaster) rows and the edit/delete logs of bill lines, stock tags and worker
    /// dealing lines. Everything runs inside the caller's transaction (t.Connection).
    /// </summary>
    public class PartyDAL
    {
        /// <summary>
        /// Saves a new party, active like the ledger account made for it. The type, country and
        /// city come from the objects the client sent with it when present, otherwise from the id
        /// fields.
        /// </summary>
        public void AddParty(AccountMaster a, SqlTransaction t)
        {
            using (SqlCommand cmd = new SqlCommand(@"
        INSERT INTO AccountMasters
            (Name, LastName, Email, Reference, ChildCode, Address, CuranceyId, State, IsActive, ShopId, MobileNo, PhoneNo,
             House, Block, Street, Near, AccountTypeId, Balance, Type, CountryId, CityId, Making, Cheejad, BranchId, UserId)
        VALUES
            (@Name, @LastName, @Email, @Reference, @ChildCode, @Address, @CuranceyId, @State, @IsActive, @ShopId, @MobileNo, @PhoneNo,
             @House, @Block, @Street, @Near, @AccountTypeId, @Balance, @Type, @CountryId, @CityId, @Making, @Cheejad, @BranchId, @UserId)", t.Connection, t))
            {
                a.IsActive = true;
                AddPartyValues(cmd, a);
                cmd.Parameters.AddWithValue("@ChildCode", Value(a.ChildCode));
                cmd.Parameters.AddWithValue("@Balance", a.Balance);
                cmd.Parameters.AddWithValue("@BranchId", a.BranchId);
                cmd.Parameters.AddWithValue("@UserId", Value(a.UserId));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Writes the party's editable fields back to its row; ChildCode, Balance, branch and
        /// creator stay. Returns the number of rows changed.
        /// </summary>
        public int updateParty(AccountMaster a, SqlTransaction t)
        {
            using (SqlCommand cmd = new SqlCommand(@"
        UPDATE AccountMasters SET
            Name = @Name, LastName = @LastName, Email = @Email, Reference = @Reference, Address = @Address,
            CuranceyId = @CuranceyId, State = @State, IsActive = @IsActive, ShopId = @ShopId, MobileNo = @MobileNo,
            PhoneNo = @PhoneNo, House = @House, Block = @Block, Street = @Street, Near = @Near,
            AccountTypeId = @AccountTypeId, Type = @Type, CountryId = @CountryId, CityId = @CityId,
            Making = @Making, Cheejad = @Cheejad
        WHERE AccountMasterId = @AccountMasterId", t.Connection, t))
            {
                AddPartyValues(cmd, a);
                cmd.Parameters.AddWithValue("@AccountMasterId", a.AccountMasterId);
                return cmd.ExecuteNonQuery();
            }
        }

        public void AddPDeleteLog(PurchaseDetail a, SqlTransaction t)
        {
            AddLog(Copy<PurchaseDetailDeleteLog>(a), "PurchaseDetailDeleteLogs", t);
        }

        public void AddPEditLog(PurchaseDetail a, SqlTransaction t)
        {
            AddLog(Copy<PurchaseDetailEditLog>(a), "PurchaseDetailEditLogs", t);
        }

        public void AddSDeleteLog(SalesDetail a, SqlTransaction t)
        {
            AddLog(Copy<SaleDetailDeleteLog>(a), "SaleDetailDeleteLogs", t);
        }

        public void AddSEditLog(SalesDetail a, SqlTransaction t)
        {
            AddLog(Copy<SaleDetailEditLog>(a), "SaleDetailEditLogs", t);
        }

        /// <summary>
        /// oldTag, when given, is the tag the row had before the change; it is logged as TagNo.
        /// </summary>
        public void AddStockDeleteLog(Stock a, string oldTag, SqlTransaction t)
        {
            StockDeleteLog log = Copy<StockDeleteLog>(a);
            log.TagNo = string.IsNullOrEmpty(oldTag) ? a.TagNo : oldTag;
            AddLog(log, "StockDeleteLogs", t);
        }

        /// <summary>
        /// Logs the tag under its old number (oldTag, when given) with the new one in NewTagNo.
        /// </summary>
        public void AddStockEditLog(Stock a, string oldTag, SqlTransaction t)
        {
            StockEditLog log = Copy<StockEditLog>(a);
            log.TagNo = string.IsNullOrEmpty(oldTag) ? a.TagNo : oldTag;
            log.NewTagNo = a.TagNo;
            AddLog(log, "StockEditLogs", t);
        }

        public void AddOrderDeleteLog(OrderDetail a, SqlTransaction t)
        {
            AddLog(Copy<OrderDetailDeleteLog>(a), "OrderDetailDeleteLogs", t);
        }

        public void AddWorkerEditLog(WorkerDealingDetail a, SqlTransaction t)
        {
            AddLog(Copy<WorkerDealingDetailEditLog>(a), "WorkerDealingDetailEditLogs", t);
        }

        public void AddWorkerDeleteLog(WorkerDealingDetail a, SqlTransaction t)
        {
            AddLog(Copy<WorkerDealingDetailDeleteLog>(a), "WorkerDealingDetailDeleteLogs", t);
        }

        private static void AddPartyValues(SqlCommand cmd, AccountMaster a)
        {
            cmd.Parameters.AddWithValue("@Name", Value(a.Name));
            cmd.Parameters.AddWithValue("@LastName", Value(a.LastName));
            cmd.Parameters.AddWithValue("@Email", Value(a.Email));
            cmd.Parameters.AddWithValue("@Reference", Value(a.Reference));
            cmd.Parameters.AddWithValue("@Address", Value(a.Address));
            cmd.Parameters.AddWithValue("@CuranceyId", a.CuranceyId);
            cmd.Parameters.AddWithValue("@State", Value(a.State));
            cmd.Parameters.AddWithValue("@IsActive", a.IsActive);
            cmd.Parameters.AddWithValue("@ShopId", a.ShopId);
            cmd.Parameters.AddWithValue("@MobileNo", Value(a.MobileNo));
            cmd.Parameters.AddWithValue("@PhoneNo", Value(a.PhoneNo));
            cmd.Parameters.AddWithValue("@House", Value(a.House));
            cmd.Parameters.AddWithValue("@Block", Value(a.Block));
            cmd.Parameters.AddWithValue("@Street", Value(a.Street));
            cmd.Parameters.AddWithValue("@Near", Value(a.Near));
            cmd.Parameters.AddWithValue("@AccountTypeId", a.AccountTypes != null ? a.AccountTypes.AccountTypeId : a.AccountTypeId);
            cmd.Parameters.AddWithValue("@Type", Value(a.AccountTypes != null ? a.AccountTypes.Name : a.Type));
            cmd.Parameters.AddWithValue("@CountryId", a.Country != null ? a.Country.id : a.CountryId);
            cmd.Parameters.AddWithValue("@CityId", a.City != null ? a.City.CityId : a.CityId);
            cmd.Parameters.AddWithValue("@Making", Value(a.Making));
            cmd.Parameters.AddWithValue("@Cheejad", Value(a.Cheejad));
        }

        private static object Value(object v)
        {
            return v ?? DBNull.Value;
        }

        /// <summary>
        /// The stored columns of a log entity: public read/write properties that are neither
        /// [NotMapped] nor its [Key] (the key is an identity).
        /// </summary>
        private static IEnumerable<PropertyInfo> Columns(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite
                    && !p.IsDefined(typeof(NotMappedAttribute), true)
                    && !p.IsDefined(typeof(KeyAttribute), true));
        }

        /// <summary>
        /// A new log row holding the values of the same-named members of the source row (each log
        /// column has the source's type or its nullable form). Log columns the source does not
        /// have keep their defaults.
        /// </summary>
        private static T Copy<T>(object source) where T : new()
        {
            T log = new T();
            foreach (PropertyInfo p in Columns(typeof(T)))
            {
                PropertyInfo s = source.GetType().GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance);
                if (s != null)
                {
                    p.SetValue(log, s.GetValue(source, null), null);
                }
            }
            return log;
        }

        private static void AddLog(object log, string table, SqlTransaction t)
        {
            List<PropertyInfo> columns = Columns(log.GetType()).ToList();
            string sql = "INSERT INTO " + table + " (" + string.Join(", ", columns.Select(c => c.Name)) + ") VALUES ("
                + string.Join(", ", columns.Select(c => "@" + c.Name)) + ")";
            using (SqlCommand cmd = new SqlCommand(sql, t.Connection, t))
            {
                foreach (PropertyInfo c in columns)
                {
                    cmd.Parameters.AddWithValue("@" + c.Name, Value(c.GetValue(log, null)));
                }
                cmd.ExecuteNonQuery();
            }
        }
    }
}
