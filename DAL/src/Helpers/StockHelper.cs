/*
 * Builds the next stock tag number for an item and the next order tag, and lists order numbers of
 * available order stock, all by querying the Stocks table directly. GenrateTagNo picks one of
 * three SQL queries depending on the database catalog name, reads the highest existing number and
 * its prefix, then asks SoftwareSettings whether tags use five digits. The static IsFiveDigitTag
 * flag is rewritten on every GenrateTagNo call and then read while formatting. Database errors are
 * swallowed, so callers get a tag built from whatever was read before the failure.
 */
using BusinesEntities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Data;
namespace DAL.Helpers
{
    

    public class StockHelper
    {
        /// <summary>
        /// Static, so its value is shared by every StockHelper instance and reflects the most
        /// recent GenrateTagNo call.
        /// </summary>
        public static bool IsFiveDigitTag { get; set; }
        /// <summary>
        /// Returns the next tag for item id, using str as the prefix when no prefix was read from
        /// the database, so the result is only as fresh as the rows committed when the query runs.
        /// </summary>
        public string GenrateTagNo(int id,string str)
        {

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(DALHelper.ConnectionString);

            string query = "";

            // Catalogs containing this marker use prefix + two-digit year + running number, and
            // only tags whose two digits after the letter prefix equal the current year are
            // considered.
            if (builder.InitialCatalog.Contains("coastline"))
            {
                // The year and the running number are cut from the numeric part of the highest tag
                // this year: yr is its first two digits and maxno is everything from the third
                // digit on.
                query = @"
                    SELECT 
                        stk.ItemId,
                        (SELECT top 1 TagNo FROM Stocks  WHERE  ItemId = stk.ItemId  and cast(SUBSTRING(tagno,LEN(dbo.udf_GetAlphabet(tagno))+1,2) as int)= RIGHT(YEAR(GETDATE()), 2) order by CAST(dbo.GetNumericValue(tagno) as bigint) desc ) AS TagNo1,
                        (SELECT Abbreviation FROM Items WHERE ItemId = stk.ItemId) AS 'Abbreviation',
                        SUBSTRING(CAST(dbo.GetNumericValue((SELECT top 1 TagNo FROM Stocks  WHERE  ItemId = stk.ItemId  and cast(SUBSTRING(tagno,LEN(dbo.udf_GetAlphabet(tagno))+1,2) as int)= RIGHT(YEAR(GETDATE()), 2) order by CAST(dbo.GetNumericValue(tagno) as bigint) desc )) AS nvarchar(50)), 1, 2) AS yr,
                        SUBSTRING(CAST(dbo.GetNumericValue((SELECT top 1 TagNo FROM Stocks  WHERE  ItemId = stk.ItemId  and cast(SUBSTRING(tagno,LEN(dbo.udf_GetAlphabet(tagno))+1,2) as int)= RIGHT(YEAR(GETDATE()), 2) order by CAST(dbo.GetNumericValue(tagno) as bigint) desc)) AS nvarchar(50)), 3, 
	                    LEN(CAST(dbo.GetNumericValue((SELECT top 1 TagNo FROM Stocks  WHERE  ItemId = stk.ItemId  and cast(SUBSTRING(tagno,LEN(dbo.udf_GetAlphabet(tagno))+1,2) as int)= RIGHT(YEAR(GETDATE()), 2) order by CAST(dbo.GetNumericValue(tagno) as bigint) desc)) AS nvarchar(50)))) AS maxno 
                    FROM 
                        Stocks stk 
                    WHERE 
                       stk.ItemId = " + id.ToString() + " GROUP BY  stk.ItemId";
            }
            else if(builder.InitialCatalog.Contains("brightstone"))  
            {

                // For this catalog the higher of the numeric DesignName and numeric TagNo wins,
                // and yr is always empty.
                query = @"Select stk.ItemId ,case when max(cast(dbo.GetNumericValue(DesignName) as int)) > max(cast(dbo.GetNumericValue(TagNo) as int))

                                     then max(stk.DesignName) else max(stk.TagNo) end as TagNo,(Select Abbreviation from Items Where ItemId = stk.ItemId)'Abbreviation', '' as yr
                                     , case when max(cast(dbo.GetNumericValue(DesignName) as int)) > max(cast(dbo.GetNumericValue(TagNo) as int))

                                     then max(cast(dbo.GetNumericValue(DesignName) as int)) else max(cast(dbo.GetNumericValue(TagNo) as int)) end
                                      as maxno from Stocks stk
                                      Where stk.ItemId = " + id.ToString() + " group by stk.ItemId ";
            }
            else
            {
                query = @"Select stk.ItemId ,max(stk.TagNo) as TagNo,(Select Abbreviation from Items Where ItemId = stk.ItemId)'Abbreviation', '' as yr
                                     , max(cast(dbo.GetNumericValue(TagNo) as int)) as maxno from Stocks stk
                                      Where stk.ItemId = " + id.ToString() + " group by stk.ItemId";

            }

            string TagNo = "";
            string abbreviation = "";
            string year = "";
            // Stays 0 when the item has no stock rows, so the later increment and the "no prefix"
            // branches produce the first tag.
            int maxno = 0;
            string newTag;

            SqlConnection con = new SqlConnection(DALHelper.ConnectionString);
            SqlCommand cmd = new SqlCommand(query, con);
            SqlDataReader reader = null;
            SqlDataReader reader2 = null;
            try
            {
                con.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    if (reader.Read())
                    {
                        // Each query groups on one ItemId, so at most one row is expected; if more
                        // came, the last row's values would win.
                        do
                        {
                            newTag = reader["maxno"].ToString();
                            // A NULL maxno counts as 0. Convert.ToInt32 throws on a non-numeric
                            // maxno. That exception lands in the catch below, which leaves maxno at
                            // 0 and also resets the five-digit flag.
                            maxno = reader["maxno"] == DBNull.Value ? 0 : Convert.ToInt32(reader["maxno"]);
                            abbreviation = reader["Abbreviation"].ToString();
                            year = reader["yr"].ToString();
                        } while (reader.Read());
                        // Incremented only when a row was read. For example, a stored maximum of
                        // 41 yields 42.
                        maxno = maxno + 1;
                    }
                }
                reader.Close();

                // The latest SoftwareSettings row is searched as plain text, so the flag is set
                // only when the lowercased text contains the key and true with no space between
                // them.
                SqlCommand cmd2 = new SqlCommand("SELECT TOP 1 settingDetail FROM SoftwareSettings ORDER BY Id DESC", con);
                reader2 = cmd2.ExecuteReader();
                if (reader2.HasRows)
                {
                    if (reader2.Read())
                    {
                        if (reader2["settingDetail"].ToString().ToLower().Contains("\"fivedigittag\":true"))
                        {
                            IsFiveDigitTag = true;
                        }
                        else
                        {
                            IsFiveDigitTag = false;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure in either query clears the flag, so the four-digit format applies
                // unless the brand name check matches.
                IsFiveDigitTag = false;
            }
            finally
            {
                if (reader2 != null)
                {
                    reader2.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }
                con.Close();
            }

            if (builder.InitialCatalog.Contains("coastline"))
            {
                // No tag exists yet for the current year, so the two-digit year comes from the
                // clock instead.
                if (year == "")
                {
                    year = (DateTime.Now.Year % 100).ToString("00");
                }
                // With no item row at all, the caller's prefix is used and numbering restarts at
                // 1, giving prefix + yy + "1".
                if (abbreviation == "")
                {
                    abbreviation = str;
                    maxno = 1;
                }
                // The number is not zero-padded here, so 7 gives prefix + yy + "7".
                TagNo = abbreviation.ToString() + year + maxno.ToString();
            }
            else
            {
                // Padding to four or five digits only changes values below 10000, so for larger
                // numbers both formats print the number in full.
                if (maxno > 9999)
                {
                    if (DALHelper.BrandName == "sunrisegems" || DALHelper.BrandName == "Northgate Gold House" || DALHelper.BrandName == "meadowlark" ||  IsFiveDigitTag)
                    {

                        newTag = string.Format("{0:00000}", maxno);
                    }
                    else
                    {
                        newTag = string.Format("{0:0000}", maxno);
                    }

                }
                else
                {
                    // An empty abbreviation means no stock row was found, so the caller's prefix
                    // is combined with the first number in the width for this brand.
                    if (abbreviation == "")
                    {
                        if (DALHelper.BrandName == "sunrisegems" || DALHelper.BrandName == "Northgate Gold House" || DALHelper.BrandName == "meadowlark" ||  IsFiveDigitTag)
                        {
                            newTag = str + "00001";
                        }
                        else if (DALHelper.BrandName == "riverbendgold")
                        {
                            newTag = str + "1";

                        }
                        else
                        {
                            newTag = str + "0001";
                        }
                       
                    }
                    else
                    {
                        if (DALHelper.BrandName == "sunrisegems" || DALHelper.BrandName == "Northgate Gold House" || DALHelper.BrandName == "meadowlark" ||  IsFiveDigitTag)
                        {
                            // Five-digit padding turns 123 into "00123", the four-digit form gives
                            // "0123", and the unpadded branch leaves it as "123".
                            newTag = string.Format("{0:00000}", maxno);
                        }
                        else if (DALHelper.BrandName == "riverbendgold")
                        {
                            newTag = maxno.ToString();
                        }
                        else
                        {
                            newTag = string.Format("{0:0000}", maxno);

                        }

                    }


                }
                // In the no-row case abbreviation is empty, so the whole tag is the caller's
                // prefix plus the first number.
                TagNo = abbreviation.ToString() + newTag.ToString();
            }


            return TagNo;
        }

        /// <summary>
        /// Returns "O-" plus a zero-padded next order number, falling back to "O-0001" when no
        /// order stock exists, the top tag lacks "O-", or reading fails.
        /// </summary>
        public string GenrateOrderTagNo()
        {
            string TagNo = "";
            // Tags are ordered by their numeric value, so O-10000 sorts above O-9999. The next
            // number is taken from the numeric maximum.
            string query = "Select top 1 TagNo, 'O-'as 'Abbreviation' from Stocks stk where stk.ItemFor='Order' order by CAST(dbo.GetNumericValue(TagNo) as bigint) desc";
            string abbreviation = "O-";
            int no = 1;

            SqlConnection con = new SqlConnection(DALHelper.ConnectionString);
            SqlCommand cmd = new SqlCommand(query, con);
            SqlDataReader reader = null;

            try
            {
                con.Open();

                reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    if (reader.Read())
                    {
                        TagNo = reader["TagNO"].ToString();
                       if(TagNo.Contains("O-"))
                        {
                            abbreviation = reader["Abbreviation"].ToString();
                            // Removes the prefix length from the front and parses the rest, so
                            // "O-0042" gives 42 and the result is "O-0043". A non-numeric
                            // remainder throws, and no stays 1.
                            if (no < Convert.ToInt32(TagNo.Remove(0, abbreviation.Length)))
                            {
                                no = Convert.ToInt32(TagNo.Remove(0, abbreviation.Length));
                            }
                            no = no + 1;

                        }
                       

                    }
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                con.Close();
            }

            // The "0000" format pads only values under 10000, so 10000 prints as "10000".
            if (no > 9999)
            {
                TagNo = string.Format("{0:0000}", no);
            }
            else
            {
                TagNo = string.Format("{0:0000}", no);

            }

            return TagNo = abbreviation.ToString() + TagNo.ToString();
        }

        /// <summary>
        /// Returns each distinct OrderNo among order stock with Status 'Available', or an empty
        /// list if the query fails.
        /// </summary>
        public List<string> GetOrderNo(string type,string status)
        {
            List<string> result = new List<string>();
            SqlConnection con = new SqlConnection(DALHelper.ConnectionString);


            string query = @"Select OrderNo from Stocks  where ItemFor='Order' and Status='Available' Group By OrderNo";

            try
            {
                // Fill opens and closes the connection itself when it is not already open, so no
                // explicit Open is needed.
                SqlDataAdapter adapt = new SqlDataAdapter(query, con);
                DataTable dt = new DataTable();
                adapt.Fill(dt);
                result = dt.AsEnumerable().Select(row => row["OrderNo"].ToString()).ToList();

            }
            catch (Exception)
            {
            }
            finally
            {
                con.Close();
            }
            return result;
        }
    }
}
