/*
 * Reads and changes backup product records through stored procedures; each call builds a
 * ProcedureExecutor, adds typed input parameters and runs it. Listing rows become BackUpProduct
 * objects through MapRow, which depends on a fixed column order. The two query methods dispose of
 * the executor in a finally block and report failure as null or 0. The two write methods return
 * the executor's result string, or the exception message in its place.
 */
using BusinesEntities;
using DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using WebAPI.Models;

namespace WebAPI
{
    public class BackUpControl
    {
        #region query

        /// <summary>
        /// retrieves based on role and amount of items needed
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="role"></param>
        /// <param name="requested"></param>
        /// <returns></returns>
        public List<BackUpProduct> GetBackUpListing(int amount, int role, int requested)
        {
            List<BackUpProduct> products = new List<BackUpProduct>();
            DataTable dt = new DataTable();
            ProcedureExecutor procedure = new ProcedureExecutor("sp_selectBackupAllRoles");

            try
            {
                // amount is bound to @View and requested to @Status, so the parameters are added
                // in a different order from the method's argument order (amount, role, requested).
                procedure.AddInputParameter("@View", SqlDbType.Int, amount);
                procedure.AddInputParameter("@Status", SqlDbType.Int, requested);
                procedure.AddInputParameter("@Role", SqlDbType.Int, role);

                DataSet dataSet = procedure.Execute();

                // A missing result set and an empty first table both give null rather than an
                // empty list, so callers must null-check before iterating.
                if ((dataSet.Tables.Count != 0) && (dataSet.Tables[0].Rows.Count != 0))
                {
                    dt = dataSet.Tables[0];

                    foreach (DataRow row in dt.Rows)
                    {
                        // A row whose columns do not parse as MapRow expects throws here and ends
                        // in the catch, which drops any rows already mapped.
                        products.Add(MapRow(row));
                    }
                    return products;
                }
                else
                    return null;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                procedure.Dispose();
            }
        }

        /// <summary>
        ///  Returns a count for all back ups
        /// </summary>
        /// <returns></returns>
        public int backupCount(int requested, DateTime from, DateTime to)
        {
            ProcedureExecutor procedure = new ProcedureExecutor("sp_selectProductByrequestStatus");

            try
            {
                procedure.AddInputParameter("@Status", SqlDbType.Int, requested);
                procedure.AddInputParameter("@From", SqlDbType.DateTime, from);
                procedure.AddInputParameter("@To", SqlDbType.DateTime, to);

                // The scalar is read as text and parsed, so a result of 42 becomes 42. Any
                // exception, including text that is not a whole number, makes the method return 0,
                // which a caller cannot tell apart from a real zero count.
                return Int32.Parse(procedure.ExecuteScalar().ToString());
            }
            catch (Exception ex)
            {
                return 0;
            }
            finally
            {
                procedure.Dispose();
            }
        }


        #endregion query


        #region post-put-delete

        /// <summary>
        ///  Deletes requested product in product table
        ///  which is in the request table
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string DeleteProductBackUp(int request)
        {
            ProcedureExecutor procedure = new ProcedureExecutor("sp_deleteBackup");

            try
            {
                procedure.AddInputParameter("@ReqId", SqlDbType.Int, request);

                // Returns the status string the executor reports; on an exception the catch
                // returns the message text instead, so both outcomes come back as plain strings.
                return procedure.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        ///  Updates product backup status to 0 or 1 (published) or (on hold)
        ///  or 2 if it has been backed up in product table
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string UpdateBackupStat(int request, int status)
        {
            ProcedureExecutor procedure = new ProcedureExecutor("sp_updateBackupStat");

            try
            {
                // No range check is made on status, so any int reaches the procedure.
                procedure.AddInputParameter("@ProdStat", SqlDbType.Int, status);
                procedure.AddInputParameter("@RequestId", SqlDbType.Int, request);

                return procedure.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }
        #endregion post-put-delete


        #region aux
        /// <summary>
        ///  Maps data table row to back up product
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private BackUpProduct MapRow(DataRow row)
        {
            BackUpProduct product = new BackUpProduct();

            // Columns are read by position: 0 id, 1 name, 2 city, 3 state, 4 brand name, 5 status,
            // 6 visibility. The procedure's column order must match this.
            product.ProdId = Int32.Parse(row[0].ToString());
            product.Name = row[1].ToString();
            product.City = row[2].ToString();
            product.State = row[3].ToString();
            product.BrandName = row[4].ToString();
            product.Status = Int32.Parse(row[5].ToString());
            // A database NULL becomes an empty string through ToString, which gives a null Visib.
            // Any other value must read True or False for Boolean.Parse, or a FormatException
            // reaches the caller's catch.
            product.Visib = row[6].ToString() == "" ? (bool?)null : Boolean.Parse(row[6].ToString());

            return product;
        }
        #endregion aux


    }
}
