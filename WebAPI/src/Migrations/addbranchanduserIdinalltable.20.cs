/*
 * Creates eight tables for categories, day-end reports, orders, order lines, self-order lines,
 * item-wise sales report rows, table records and work periods, and redefines the insert stored
 * procedure of each; six of those procedures now take a branch id that they write into the row. Up
 * builds all the tables first and only then alters the procedures, whose bodies name the new
 * tables' columns. Down puts back the earlier procedure definitions and then drops all eight
 * tables. Every procedure returns the new identity key as a one-row result set, which Entity
 * Framework's insert mapping reads to fill in the entity's key.
 */
namespace WebAPI.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class addbranchanduserIdinalltable : DbMigration, IMigrationMetadata {
        /// <summary>
        /// Runs when the migration is applied. All eight CreateTable calls come before any
        /// AlterStoredProcedure call: when a table already exists, ALTER PROCEDURE checks the
        /// column names in the body against it, so a misspelled column fails the migration rather
        /// than the first insert. ALTER PROCEDURE does not create a procedure, so each of the eight
        /// named procedures must already exist before this runs. No table gets a foreign key, index
        /// or check beyond its primary key, so links such as Order_id between order lines and
        /// orders are not enforced by the database.
        /// </summary>
        public override void Up()
        {
            // CategoryId is an IDENTITY column with the default seed and step of 1, so keys come
            // from the database and the insert procedure never takes one. BranchId and
            // Date_Created are NOT NULL with no default, so every insert must supply both. Strings
            // with a maxLength become nvarchar(n) and the others nvarchar(max). CategoryPriority
            // is decimal(18,3): up to 15 digits before the point and 3 after, so 2.5 is kept as
            // 2.500 and 1.23456 is rounded to 1.235 when stored. Date_Created is datetime, whose
            // range does not reach DateTime.MinValue, so an unset .NET DateTime makes the insert
            // fail.
            CreateTable(
                "dbo.tbl_category_master",
                c => new
                    {
                        CategoryId = c.Int(nullable: false, identity: true),
                        BranchId = c.Int(nullable: false),
                        CategoryType = c.String(maxLength: 80),
                        CategoryName = c.String(maxLength: 200),
                        CategoryPhoto = c.String(),
                        CategoryDescription = c.String(),
                        CategoryPriority = c.Decimal(precision: 18, scale: 3),
                        PreparationTime = c.String(maxLength: 50),
                        TabletCategoryPhoto = c.String(),
                        Date_Created = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        UpdatedBy = c.String(maxLength: 50),
                        ItemCount = c.Int(),
                        DisplayType = c.String(maxLength: 10),
                    })
                .PrimaryKey(t => t.CategoryId);
            
            // Day_end_id is the identity key; Date_Created, Date_Modified and branch_id are the
            // only other NOT NULL columns, so all three need values on insert. Money totals are
            // decimal(18,3), but Total_Roundoff is nvarchar(15), so a round-off travels as text
            // and cannot be summed in SQL without a conversion. counter_id here is a nullable
            // decimal(18,2), while tbl_order_master.counter_id is a non-null int, so counter 7 is
            // stored as 7.00 here and a join between the two tables compares values of different
            // types through an implicit conversion.
            CreateTable(
                "dbo.tbl_dayendclose_report",
                c => new
                    {
                        Day_end_id = c.Int(nullable: false, identity: true),
                        Date_Created = c.DateTime(nullable: false),
                        Date_Modified = c.DateTime(nullable: false),
                        Total_Amount = c.Decimal(precision: 18, scale: 3),
                        Total_Discount = c.Decimal(precision: 18, scale: 3),
                        Total_Servicecharges = c.Decimal(precision: 18, scale: 3),
                        Total_Tax = c.Decimal(precision: 18, scale: 3),
                        Total_Roundoff = c.String(maxLength: 15),
                        Grand_Total = c.Decimal(precision: 18, scale: 3),
                        Cash_Collection = c.Decimal(precision: 18, scale: 3),
                        counter_note = c.String(maxLength: 80),
                        branch_id = c.Int(nullable: false),
                        Created_By = c.String(maxLength: 50),
                        Modified_By = c.String(maxLength: 50),
                        counter_id = c.Decimal(precision: 18, scale: 2),
                        Onlineordercount = c.Int(),
                    })
                .PrimaryKey(t => t.Day_end_id);
            
            // Order_id is the identity key. Order_Date, counter_id, touch_batchid, branch_id and
            // Delivery_id are NOT NULL with no default, so no order row can be written without
            // them; every other column accepts NULL. Amounts are decimal(18,3), while Roundoff is
            // nvarchar(80) and the three percentage columns are nvarchar(max) text. The four
            // Zomato_ amount columns default to 0.00, but a column default applies only when an
            // INSERT leaves the column out; the insert procedure lists every column, so an
            // explicit NULL stays NULL. Gateway_Tracking_ID is varchar(max) because of unicode:
            // false.
            CreateTable(
                "dbo.tbl_order_master",
                c => new
                    {
                        Order_id = c.Int(nullable: false, identity: true),
                        Orderno = c.String(maxLength: 20),
                        Order_Date = c.DateTime(nullable: false),
                        Order_Time = c.String(maxLength: 200),
                        Tokenno = c.String(maxLength: 20),
                        Ref_Kotno = c.String(maxLength: 20),
                        table_id = c.Int(),
                        counter_id = c.Int(nullable: false),
                        Point_id = c.Int(),
                        Amount = c.Decimal(precision: 18, scale: 3),
                        Discount = c.Decimal(precision: 18, scale: 3),
                        Order_type = c.String(),
                        Order_source = c.String(maxLength: 50),
                        Service_charge = c.Decimal(precision: 18, scale: 3),
                        Packaging_charges = c.Decimal(precision: 18, scale: 3),
                        Tax = c.Decimal(precision: 18, scale: 3),
                        Roundoff = c.String(maxLength: 80),
                        Grandtotal = c.Decimal(precision: 18, scale: 3),
                        Cash = c.Decimal(precision: 18, scale: 3),
                        Change = c.Decimal(precision: 18, scale: 3),
                        Order_status = c.String(maxLength: 80),
                        Parcelstatus = c.String(maxLength: 5),
                        Modified = c.String(maxLength: 5),
                        CashierName = c.String(maxLength: 80),
                        CounterNote = c.String(maxLength: 80),
                        Modifieddate = c.DateTime(),
                        Cancel_Apporval_by = c.String(maxLength: 80),
                        Cancel_Remark = c.String(maxLength: 80),
                        Cancel_auth_key = c.String(),
                        touch_batchid = c.Int(nullable: false),
                        branch_id = c.Int(nullable: false),
                        Delivery_id = c.Int(nullable: false),
                        Created_By = c.String(maxLength: 50),
                        Modified_By = c.String(maxLength: 50),
                        customer_count = c.Int(),
                        dining_Section = c.Int(),
                        dining_seat = c.Int(),
                        Address1 = c.String(maxLength: 200),
                        Address2 = c.String(maxLength: 200),
                        StateID = c.Int(),
                        discountDetail = c.String(maxLength: 200),
                        Table_Name = c.String(maxLength: 50),
                        Table_Sec_Name = c.String(maxLength: 50),
                        tbl_GST_Percentage = c.String(),
                        tbl_Servicecharge_Percentage = c.String(),
                        tbl_Discount_Percentage = c.String(),
                        Delivery_Person = c.String(maxLength: 50),
                        CommonPaymentOption = c.String(maxLength: 30),
                        PaymentChange = c.String(),
                        is_active = c.Int(),
                        Zomato_DiscountAmt = c.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_Cht_Amt = c.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_TaxAmt = c.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_DeliveryChargeAmt = c.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_Gst_Percentage = c.String(),
                        Zomato_Cht_Percentage = c.String(),
                        Gateway_Tracking_ID = c.String(unicode: false),
                    })
                .PrimaryKey(t => t.Order_id);
            
            // Each row is one line of an order, tied to it by Order_id, which is NOT NULL, and by
            // Orderno; branch_id is NOT NULL as well. Line_total, Discount and the AddOn amounts
            // are plain stored values, not computed columns, so nothing here keeps Line_total
            // equal to Quantity times Rate: for Quantity 2.5 and Rate 40.000 the caller must send
            // 100.000 itself. Quantity is decimal(18,3), so fractional quantities such as 0.750
            // are allowed. tbl_item_master_Item_id is a separate nullable int beside Item_id, with
            // no constraint linking the two.
            CreateTable(
                "dbo.tbl_order_transaction",
                c => new
                    {
                        Ordertrans_id = c.Int(nullable: false, identity: true),
                        Order_id = c.Int(nullable: false),
                        Orderno = c.String(maxLength: 20),
                        Order_type = c.String(maxLength: 80),
                        Item_id = c.Int(),
                        Quantity = c.Decimal(precision: 18, scale: 3),
                        Rate = c.Decimal(precision: 18, scale: 3),
                        Line_total = c.Decimal(precision: 18, scale: 3),
                        Note = c.String(maxLength: 50),
                        print_kot = c.String(),
                        Parcelstatus = c.String(maxLength: 10),
                        parcel_itemId = c.Int(),
                        Order_time = c.String(maxLength: 80),
                        Order_Status = c.String(maxLength: 80),
                        Delivery_Catid = c.Int(),
                        Discount = c.Decimal(precision: 18, scale: 3),
                        DiscountDetail = c.String(maxLength: 100),
                        Delivery_boyId = c.Int(),
                        modifier_id = c.Int(),
                        modifierqty = c.Int(),
                        modifierprice = c.Decimal(precision: 18, scale: 3),
                        combo_id = c.Int(),
                        AddOnItemId = c.Int(),
                        AddOnQuantity = c.Decimal(precision: 18, scale: 3),
                        AddOnRate = c.Decimal(precision: 18, scale: 3),
                        AddOnLineTotal = c.Decimal(precision: 18, scale: 3),
                        AddOnDiscount = c.Decimal(precision: 18, scale: 3),
                        Batch_id = c.Int(),
                        branch_id = c.Int(nullable: false),
                        Created_By = c.String(maxLength: 50),
                        Modified_By = c.String(maxLength: 50),
                        tbl_item_master_Item_id = c.Int(),
                    })
                .PrimaryKey(t => t.Ordertrans_id);
            
            // Unlike tbl_order_transaction, Quantity here is an int and Rate, Line_Total and
            // Amount are float, which is binary floating point: 0.1 plus 0.2 computed as a double
            // gives 0.30000000000000004, so totals compared for equality against decimal(18,3)
            // figures can differ in the last digits. Order_Id, table_id, Order_Date, Item_id and
            // the four numeric columns are NOT NULL, and every string is nvarchar(max).
            // tbl_Order_Transaction_Id is a nullable int with no foreign key, so a self-order line
            // can exist without a matching order line. The table has no branch column.
            CreateTable(
                "dbo.tbl_Self_Order_Transaction",
                c => new
                    {
                        tbl_Self_Order_Transaction_Id = c.Int(nullable: false, identity: true),
                        Order_Id = c.Int(nullable: false),
                        Orderno = c.String(),
                        table_id = c.Int(nullable: false),
                        Order_Date = c.DateTime(nullable: false),
                        Order_Time = c.String(),
                        Order_type = c.String(),
                        Order_source = c.String(),
                        Item_id = c.Int(nullable: false),
                        Quantity = c.Int(nullable: false),
                        Rate = c.Double(nullable: false),
                        Line_Total = c.Double(nullable: false),
                        Amount = c.Double(nullable: false),
                        tbl_Order_Transaction_Id = c.Int(),
                    })
                .PrimaryKey(t => t.tbl_Self_Order_Transaction_Id);
            
            // Each row has its own identity id and holds the fields of one item-wise sales report
            // line as plain values, with no reference to the tables they came from. BranchName,
            // ShopName, ShopAddress, FromDate, ToDate, OrderDate and ID are NOT NULL. FromDate and
            // ToDate are nvarchar(max) text rather than dates, so sorting or filtering on them
            // compares characters, not calendar order, unless the caller's text format happens to
            // sort the same way. Tax figures are split into CGST and SGST percentage and amount
            // pairs at decimal(18,3), and Counter_id is decimal(18,2), as in
            // tbl_dayendclose_report.
            CreateTable(
                "dbo.tbl_sp_report_Item_wise_salesreport",
                c => new
                    {
                        id = c.Int(nullable: false, identity: true),
                        BranchName = c.String(nullable: false),
                        ShopName = c.String(nullable: false),
                        ShopAddress = c.String(nullable: false),
                        FromDate = c.String(nullable: false),
                        ToDate = c.String(nullable: false),
                        ItemName = c.String(),
                        OrderNo = c.String(),
                        TokenNo = c.String(),
                        OrderDate = c.DateTime(nullable: false),
                        Tran_ID = c.Int(),
                        ID = c.Int(nullable: false),
                        ItemId = c.Int(),
                        CategoryId = c.Int(),
                        CategoryName = c.String(),
                        TotalQty = c.Int(),
                        TotalAmount = c.Decimal(precision: 18, scale: 3),
                        SessionName = c.String(),
                        Black_intensity = c.String(),
                        White_intensity = c.String(),
                        Milk = c.String(),
                        Sugar = c.String(),
                        TransctionType = c.String(),
                        Taste_CustomerName = c.String(),
                        Taste_CustomerNote = c.String(),
                        Grandtotal = c.Decimal(precision: 18, scale: 3),
                        Order_id = c.Int(),
                        Quantity = c.Decimal(precision: 18, scale: 3),
                        Rate = c.Decimal(precision: 18, scale: 3),
                        Line_total = c.Decimal(precision: 18, scale: 3),
                        CGST_Per = c.Decimal(precision: 18, scale: 3),
                        CGST_Amt = c.Decimal(precision: 18, scale: 3),
                        SGST_Per = c.Decimal(precision: 18, scale: 3),
                        SGST_Amt = c.Decimal(precision: 18, scale: 3),
                        Service_charge = c.Decimal(precision: 18, scale: 3),
                        Discount = c.Decimal(precision: 18, scale: 3),
                        Roundoff = c.String(),
                        DiscountDetails = c.String(),
                        CustomerMobile = c.String(),
                        CustomerEmail = c.String(),
                        CustomerName = c.String(),
                        Counter_id = c.Decimal(precision: 18, scale: 2),
                        Counter_Name = c.String(maxLength: 50),
                        P_change = c.String(),
                        Narration = c.String(),
                        Reference = c.String(),
                    })
                .PrimaryKey(t => t.id);
            
            // table_id is the identity key; branch_id and Counter_id are NOT NULL, and every other
            // column is nullable. created_date and modified_date are nvarchar(40) strings, not
            // datetime, so the database neither checks that they hold dates nor orders them by
            // time. created_by and Modified_by are capped at 20 characters, tighter than the 50
            // used for creator and modifier names in the other tables here, and size holds at most
            // 5 characters.
            CreateTable(
                "dbo.tbl_tablemaster",
                c => new
                    {
                        table_id = c.Int(nullable: false, identity: true),
                        table_name = c.String(maxLength: 50),
                        main_section = c.Int(),
                        Secondary_section = c.Int(),
                        size = c.String(maxLength: 5),
                        Assign_PointName = c.String(maxLength: 50),
                        created_by = c.String(maxLength: 20),
                        created_date = c.String(maxLength: 40),
                        Modified_by = c.String(maxLength: 20),
                        modified_date = c.String(maxLength: 40),
                        branch_id = c.Int(nullable: false),
                        Counter_id = c.Int(nullable: false),
                        Customer_Name = c.String(maxLength: 50),
                        CP_Status = c.String(maxLength: 30),
                    })
                .PrimaryKey(t => t.table_id);
            
            // period_no is the identity key. start_date, end_time, days, status, created_by,
            // created_on and branch_id are NOT NULL, while end_date, start_time and the three meal
            // times may be NULL, so a period can be left open on its end date but must always
            // carry an end time. The time columns use time(7), which keeps 100-nanosecond
            // precision. No_ofHours is a float, so 7.5 hours is stored exactly but a value like
            // 7.1 is only approximate.
            CreateTable(
                "dbo.work_period",
                c => new
                    {
                        period_no = c.Int(nullable: false, identity: true),
                        start_date = c.DateTime(nullable: false),
                        end_date = c.DateTime(),
                        start_time = c.Time(precision: 7),
                        end_time = c.Time(nullable: false, precision: 7),
                        days = c.String(nullable: false),
                        status = c.String(nullable: false),
                        created_by = c.String(nullable: false, maxLength: 30),
                        created_on = c.DateTime(nullable: false),
                        modified_by = c.String(maxLength: 30),
                        modified_on = c.DateTime(),
                        No_ofHours = c.Double(),
                        Breakfast = c.Time(precision: 7),
                        Lunch = c.Time(precision: 7),
                        Dinner = c.Time(precision: 7),
                        branch_id = c.Int(nullable: false),
                        Created_By = c.String(maxLength: 50),
                        Modified_By = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.period_no);
            
            // Each of the eight procedures follows this pattern: take every non-key column as a
            // parameter, insert one row, return the new key. scope_identity() gives the last
            // identity created in this scope, so an identity produced by a trigger on another
            // table is not picked up. The first WHERE @@ROWCOUNT > 0 reads the INSERT's count, so
            // if no row went in, @CategoryId stays NULL; the second reads the count of the
            // assigning SELECT, so the final SELECT returns one row with the key, or none. Here
            // the parameter is @branch_id although the column is BranchId.
            AlterStoredProcedure(
                "dbo.tbl_category_master_Insert",
                p => new
                    {
                        CategoryType = p.String(maxLength: 80),
                        CategoryName = p.String(maxLength: 200),
                        CategoryPhoto = p.String(),
                        CategoryDescription = p.String(),
                        CategoryPriority = p.Decimal(precision: 18, scale: 3),
                        PreparationTime = p.String(maxLength: 50),
                        TabletCategoryPhoto = p.String(),
                        Date_Created = p.DateTime(),
                        CreatedBy = p.String(maxLength: 50),
                        UpdatedBy = p.String(maxLength: 50),
                        ItemCount = p.Int(),
                        DisplayType = p.String(maxLength: 10),
                        branch_id = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[tbl_category_master]([CategoryType], [CategoryName], [CategoryPhoto], [CategoryDescription], [CategoryPriority], [PreparationTime], [TabletCategoryPhoto], [Date_Created], [CreatedBy], [UpdatedBy], [ItemCount], [DisplayType], [BranchId])
                      VALUES (@CategoryType, @CategoryName, @CategoryPhoto, @CategoryDescription, @CategoryPriority, @PreparationTime, @TabletCategoryPhoto, @Date_Created, @CreatedBy, @UpdatedBy, @ItemCount, @DisplayType, @branch_id)
                      
                      DECLARE @CategoryId int
                      SELECT @CategoryId = [CategoryId]
                      FROM [dbo].[tbl_category_master]
                      WHERE @@ROWCOUNT > 0 AND [CategoryId] = scope_identity()
                      
                      SELECT t0.[CategoryId]
                      FROM [dbo].[tbl_category_master] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[CategoryId] = @CategoryId"
            );
            
            // Returns Day_end_id using the same insert-and-return-key steps. Up moves @branch_id
            // to the end of the parameter list and of the INSERT column list, after
            // @Onlineordercount. None of the fifteen parameters has a default, so a call must pass
            // all of them, even if only as NULL, or SQL Server reports a parameter as not
            // supplied. A NULL for Date_Created, Date_Modified or branch_id is then rejected by
            // the NOT NULL columns.
            AlterStoredProcedure(
                "dbo.tbl_dayendclose_report_Insert",
                p => new
                    {
                        Date_Created = p.DateTime(),
                        Date_Modified = p.DateTime(),
                        Total_Amount = p.Decimal(precision: 18, scale: 3),
                        Total_Discount = p.Decimal(precision: 18, scale: 3),
                        Total_Servicecharges = p.Decimal(precision: 18, scale: 3),
                        Total_Tax = p.Decimal(precision: 18, scale: 3),
                        Total_Roundoff = p.String(maxLength: 15),
                        Grand_Total = p.Decimal(precision: 18, scale: 3),
                        Cash_Collection = p.Decimal(precision: 18, scale: 3),
                        counter_note = p.String(maxLength: 80),
                        Created_By = p.String(maxLength: 50),
                        Modified_By = p.String(maxLength: 50),
                        counter_id = p.Decimal(precision: 18, scale: 2),
                        Onlineordercount = p.Int(),
                        branch_id = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[tbl_dayendclose_report]([Date_Created], [Date_Modified], [Total_Amount], [Total_Discount], [Total_Servicecharges], [Total_Tax], [Total_Roundoff], [Grand_Total], [Cash_Collection], [counter_note], [Created_By], [Modified_By], [counter_id], [Onlineordercount], [branch_id])
                      VALUES (@Date_Created, @Date_Modified, @Total_Amount, @Total_Discount, @Total_Servicecharges, @Total_Tax, @Total_Roundoff, @Grand_Total, @Cash_Collection, @counter_note, @Created_By, @Modified_By, @counter_id, @Onlineordercount, @branch_id)
                      
                      DECLARE @Day_end_id int
                      SELECT @Day_end_id = [Day_end_id]
                      FROM [dbo].[tbl_dayendclose_report]
                      WHERE @@ROWCOUNT > 0 AND [Day_end_id] = scope_identity()
                      
                      SELECT t0.[Day_end_id]
                      FROM [dbo].[tbl_dayendclose_report] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Day_end_id] = @Day_end_id"
            );
            
            // Inserts all 56 non-key columns and returns Order_id. The four Zomato_ amount
            // parameters default to 0.00, so a caller that leaves them out stores 0.00. A caller
            // that passes NULL explicitly stores NULL, because a parameter default replaces only a
            // missing argument, and the full column list bypasses the column default. Every other
            // parameter has no default and must be passed. String parameters keep their declared
            // lengths, and SQL Server cuts a longer argument to that length on entry without an
            // error, so an Orderno of 25 characters is stored as its first 20.
            AlterStoredProcedure(
                "dbo.tbl_order_master_Insert",
                p => new
                    {
                        Orderno = p.String(maxLength: 20),
                        Tokenno = p.String(maxLength: 20),
                        Ref_Kotno = p.String(maxLength: 20),
                        table_id = p.Int(),
                        counter_id = p.Int(),
                        Point_id = p.Int(),
                        Order_Date = p.DateTime(),
                        Order_Time = p.String(maxLength: 200),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        Order_type = p.String(),
                        Order_source = p.String(maxLength: 50),
                        Service_charge = p.Decimal(precision: 18, scale: 3),
                        Packaging_charges = p.Decimal(precision: 18, scale: 3),
                        Tax = p.Decimal(precision: 18, scale: 3),
                        Roundoff = p.String(maxLength: 80),
                        Grandtotal = p.Decimal(precision: 18, scale: 3),
                        Cash = p.Decimal(precision: 18, scale: 3),
                        Change = p.Decimal(precision: 18, scale: 3),
                        Order_status = p.String(maxLength: 80),
                        Parcelstatus = p.String(maxLength: 5),
                        Modified = p.String(maxLength: 5),
                        CashierName = p.String(maxLength: 80),
                        CounterNote = p.String(maxLength: 80),
                        Modifieddate = p.DateTime(),
                        Cancel_Apporval_by = p.String(maxLength: 80),
                        Cancel_Remark = p.String(maxLength: 80),
                        Cancel_auth_key = p.String(),
                        touch_batchid = p.Int(),
                        branch_id = p.Int(),
                        Delivery_id = p.Int(),
                        Created_By = p.String(maxLength: 50),
                        Modified_By = p.String(maxLength: 50),
                        customer_count = p.Int(),
                        dining_Section = p.Int(),
                        dining_seat = p.Int(),
                        Address1 = p.String(maxLength: 200),
                        Address2 = p.String(maxLength: 200),
                        StateID = p.Int(),
                        discountDetail = p.String(maxLength: 200),
                        Table_Name = p.String(maxLength: 50),
                        Table_Sec_Name = p.String(maxLength: 50),
                        tbl_GST_Percentage = p.String(),
                        tbl_Servicecharge_Percentage = p.String(),
                        tbl_Discount_Percentage = p.String(),
                        Delivery_Person = p.String(maxLength: 50),
                        CommonPaymentOption = p.String(maxLength: 30),
                        PaymentChange = p.String(),
                        is_active = p.Int(),
                        Zomato_DiscountAmt = p.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_Cht_Amt = p.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_TaxAmt = p.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_DeliveryChargeAmt = p.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_Gst_Percentage = p.String(),
                        Zomato_Cht_Percentage = p.String(),
                        Gateway_Tracking_ID = p.String(unicode: false),
                    },
                body:
                    @"INSERT [dbo].[tbl_order_master]([Orderno], [Tokenno], [Ref_Kotno], [table_id], [counter_id], [Point_id], [Order_Date], [Order_Time], [Amount], [Discount], [Order_type], [Order_source], [Service_charge], [Packaging_charges], [Tax], [Roundoff], [Grandtotal], [Cash], [Change], [Order_status], [Parcelstatus], [Modified], [CashierName], [CounterNote], [Modifieddate], [Cancel_Apporval_by], [Cancel_Remark], [Cancel_auth_key], [touch_batchid], [branch_id], [Delivery_id], [Created_By], [Modified_By], [customer_count], [dining_Section], [dining_seat], [Address1], [Address2], [StateID], [discountDetail], [Table_Name], [Table_Sec_Name], [tbl_GST_Percentage], [tbl_Servicecharge_Percentage], [tbl_Discount_Percentage], [Delivery_Person], [CommonPaymentOption], [PaymentChange], [is_active], [Zomato_DiscountAmt], [Zomato_Cht_Amt], [Zomato_TaxAmt], [Zomato_DeliveryChargeAmt], [Zomato_Gst_Percentage], [Zomato_Cht_Percentage], [Gateway_Tracking_ID])
                      VALUES (@Orderno, @Tokenno, @Ref_Kotno, @table_id, @counter_id, @Point_id, @Order_Date, @Order_Time, @Amount, @Discount, @Order_type, @Order_source, @Service_charge, @Packaging_charges, @Tax, @Roundoff, @Grandtotal, @Cash, @Change, @Order_status, @Parcelstatus, @Modified, @CashierName, @CounterNote, @Modifieddate, @Cancel_Apporval_by, @Cancel_Remark, @Cancel_auth_key, @touch_batchid, @branch_id, @Delivery_id, @Created_By, @Modified_By, @customer_count, @dining_Section, @dining_seat, @Address1, @Address2, @StateID, @discountDetail, @Table_Name, @Table_Sec_Name, @tbl_GST_Percentage, @tbl_Servicecharge_Percentage, @tbl_Discount_Percentage, @Delivery_Person, @CommonPaymentOption, @PaymentChange, @is_active, @Zomato_DiscountAmt, @Zomato_Cht_Amt, @Zomato_TaxAmt, @Zomato_DeliveryChargeAmt, @Zomato_Gst_Percentage, @Zomato_Cht_Percentage, @Gateway_Tracking_ID)
                      
                      DECLARE @Order_id int
                      SELECT @Order_id = [Order_id]
                      FROM [dbo].[tbl_order_master]
                      WHERE @@ROWCOUNT > 0 AND [Order_id] = scope_identity()
                      
                      SELECT t0.[Order_id]
                      FROM [dbo].[tbl_order_master] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Order_id] = @Order_id"
            );
            
            // Writes one order line and returns Ordertrans_id. It does not read tbl_order_master,
            // so Order_id and Orderno are stored exactly as passed, and nothing checks that they
            // point to the same order. @Order_id and @branch_id must be non-NULL because their
            // columns are NOT NULL; the other 29 parameters may be NULL but must still be passed.
            // @Order_type is limited to 80 characters here, while tbl_order_master.Order_type is
            // nvarchar(max), so a longer type copied from an order is cut to 80 characters on
            // entry.
            AlterStoredProcedure(
                "dbo.tbl_order_transaction_Insert",
                p => new
                    {
                        Order_id = p.Int(),
                        Orderno = p.String(maxLength: 20),
                        Order_type = p.String(maxLength: 80),
                        Item_id = p.Int(),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Line_total = p.Decimal(precision: 18, scale: 3),
                        Note = p.String(maxLength: 50),
                        print_kot = p.String(),
                        Parcelstatus = p.String(maxLength: 10),
                        parcel_itemId = p.Int(),
                        Order_time = p.String(maxLength: 80),
                        Order_Status = p.String(maxLength: 80),
                        Delivery_Catid = p.Int(),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        DiscountDetail = p.String(maxLength: 100),
                        Delivery_boyId = p.Int(),
                        modifier_id = p.Int(),
                        modifierqty = p.Int(),
                        modifierprice = p.Decimal(precision: 18, scale: 3),
                        combo_id = p.Int(),
                        AddOnItemId = p.Int(),
                        AddOnQuantity = p.Decimal(precision: 18, scale: 3),
                        AddOnRate = p.Decimal(precision: 18, scale: 3),
                        AddOnLineTotal = p.Decimal(precision: 18, scale: 3),
                        AddOnDiscount = p.Decimal(precision: 18, scale: 3),
                        Batch_id = p.Int(),
                        branch_id = p.Int(),
                        Created_By = p.String(maxLength: 50),
                        Modified_By = p.String(maxLength: 50),
                        tbl_item_master_Item_id = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[tbl_order_transaction]([Order_id], [Orderno], [Order_type], [Item_id], [Quantity], [Rate], [Line_total], [Note], [print_kot], [Parcelstatus], [parcel_itemId], [Order_time], [Order_Status], [Delivery_Catid], [Discount], [DiscountDetail], [Delivery_boyId], [modifier_id], [modifierqty], [modifierprice], [combo_id], [AddOnItemId], [AddOnQuantity], [AddOnRate], [AddOnLineTotal], [AddOnDiscount], [Batch_id], [branch_id], [Created_By], [Modified_By], [tbl_item_master_Item_id])
                      VALUES (@Order_id, @Orderno, @Order_type, @Item_id, @Quantity, @Rate, @Line_total, @Note, @print_kot, @Parcelstatus, @parcel_itemId, @Order_time, @Order_Status, @Delivery_Catid, @Discount, @DiscountDetail, @Delivery_boyId, @modifier_id, @modifierqty, @modifierprice, @combo_id, @AddOnItemId, @AddOnQuantity, @AddOnRate, @AddOnLineTotal, @AddOnDiscount, @Batch_id, @branch_id, @Created_By, @Modified_By, @tbl_item_master_Item_id)
                      
                      DECLARE @Ordertrans_id int
                      SELECT @Ordertrans_id = [Ordertrans_id]
                      FROM [dbo].[tbl_order_transaction]
                      WHERE @@ROWCOUNT > 0 AND [Ordertrans_id] = scope_identity()
                      
                      SELECT t0.[Ordertrans_id]
                      FROM [dbo].[tbl_order_transaction] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Ordertrans_id] = @Ordertrans_id"
            );
            
            // Writes one self-order line and returns tbl_Self_Order_Transaction_Id. @Quantity is
            // an int, so it holds whole numbers only and a quantity such as 1.5 cannot be stored
            // as such; @Rate, @Line_Total and @Amount are float and carry the same binary rounding
            // as the table columns. A NULL for @Order_Id, @table_id, @Order_Date, @Item_id,
            // @Quantity, @Rate, @Line_Total or @Amount fails on the NOT NULL columns. This
            // procedure and the sales-report one are the two here without a branch parameter.
            AlterStoredProcedure(
                "dbo.tbl_Self_Order_Transaction_Insert",
                p => new
                    {
                        Order_Id = p.Int(),
                        Orderno = p.String(),
                        table_id = p.Int(),
                        Order_Date = p.DateTime(),
                        Order_Time = p.String(),
                        Order_type = p.String(),
                        Order_source = p.String(),
                        Item_id = p.Int(),
                        Quantity = p.Int(),
                        Rate = p.Double(),
                        Line_Total = p.Double(),
                        Amount = p.Double(),
                        tbl_Order_Transaction_Id = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[tbl_Self_Order_Transaction]([Order_Id], [Orderno], [table_id], [Order_Date], [Order_Time], [Order_type], [Order_source], [Item_id], [Quantity], [Rate], [Line_Total], [Amount], [tbl_Order_Transaction_Id])
                      VALUES (@Order_Id, @Orderno, @table_id, @Order_Date, @Order_Time, @Order_type, @Order_source, @Item_id, @Quantity, @Rate, @Line_Total, @Amount, @tbl_Order_Transaction_Id)
                      
                      DECLARE @tbl_Self_Order_Transaction_Id int
                      SELECT @tbl_Self_Order_Transaction_Id = [tbl_Self_Order_Transaction_Id]
                      FROM [dbo].[tbl_Self_Order_Transaction]
                      WHERE @@ROWCOUNT > 0 AND [tbl_Self_Order_Transaction_Id] = scope_identity()
                      
                      SELECT t0.[tbl_Self_Order_Transaction_Id]
                      FROM [dbo].[tbl_Self_Order_Transaction] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[tbl_Self_Order_Transaction_Id] = @tbl_Self_Order_Transaction_Id"
            );
            
            // Inserts one report row from 45 parameters and returns its id. BranchName, ShopName,
            // ShopAddress, FromDate, ToDate, OrderDate and ID reject NULL, so a report row needs
            // all seven. @Counter_id is decimal(18,2): an argument of 3.456 becomes 3.46, because
            // SQL Server rounds when it converts to a smaller scale. @TotalQty is an int while
            // @Quantity is decimal(18,3), so the two quantity fields do not hold the same kind of
            // number.
            AlterStoredProcedure(
                "dbo.tbl_sp_report_Item_wise_salesreport_Insert",
                p => new
                    {
                        BranchName = p.String(),
                        ShopName = p.String(),
                        ShopAddress = p.String(),
                        FromDate = p.String(),
                        ToDate = p.String(),
                        ItemName = p.String(),
                        OrderNo = p.String(),
                        TokenNo = p.String(),
                        OrderDate = p.DateTime(),
                        Tran_ID = p.Int(),
                        ID = p.Int(),
                        ItemId = p.Int(),
                        CategoryId = p.Int(),
                        CategoryName = p.String(),
                        TotalQty = p.Int(),
                        TotalAmount = p.Decimal(precision: 18, scale: 3),
                        SessionName = p.String(),
                        Black_intensity = p.String(),
                        White_intensity = p.String(),
                        Milk = p.String(),
                        Sugar = p.String(),
                        TransctionType = p.String(),
                        Taste_CustomerName = p.String(),
                        Taste_CustomerNote = p.String(),
                        Grandtotal = p.Decimal(precision: 18, scale: 3),
                        Order_id = p.Int(),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Line_total = p.Decimal(precision: 18, scale: 3),
                        CGST_Per = p.Decimal(precision: 18, scale: 3),
                        CGST_Amt = p.Decimal(precision: 18, scale: 3),
                        SGST_Per = p.Decimal(precision: 18, scale: 3),
                        SGST_Amt = p.Decimal(precision: 18, scale: 3),
                        Service_charge = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        Roundoff = p.String(),
                        DiscountDetails = p.String(),
                        CustomerMobile = p.String(),
                        CustomerEmail = p.String(),
                        CustomerName = p.String(),
                        Counter_id = p.Decimal(precision: 18, scale: 2),
                        Counter_Name = p.String(maxLength: 50),
                        P_change = p.String(),
                        Narration = p.String(),
                        Reference = p.String(),
                    },
                body:
                    @"INSERT [dbo].[tbl_sp_report_Item_wise_salesreport]([BranchName], [ShopName], [ShopAddress], [FromDate], [ToDate], [ItemName], [OrderNo], [TokenNo], [OrderDate], [Tran_ID], [ID], [ItemId], [CategoryId], [CategoryName], [TotalQty], [TotalAmount], [SessionName], [Black_intensity], [White_intensity], [Milk], [Sugar], [TransctionType], [Taste_CustomerName], [Taste_CustomerNote], [Grandtotal], [Order_id], [Quantity], [Rate], [Line_total], [CGST_Per], [CGST_Amt], [SGST_Per], [SGST_Amt], [Service_charge], [Discount], [Roundoff], [DiscountDetails], [CustomerMobile], [CustomerEmail], [CustomerName], [Counter_id], [Counter_Name], [P_change], [Narration], [Reference])
                      VALUES (@BranchName, @ShopName, @ShopAddress, @FromDate, @ToDate, @ItemName, @OrderNo, @TokenNo, @OrderDate, @Tran_ID, @ID, @ItemId, @CategoryId, @CategoryName, @TotalQty, @TotalAmount, @SessionName, @Black_intensity, @White_intensity, @Milk, @Sugar, @TransctionType, @Taste_CustomerName, @Taste_CustomerNote, @Grandtotal, @Order_id, @Quantity, @Rate, @Line_total, @CGST_Per, @CGST_Amt, @SGST_Per, @SGST_Amt, @Service_charge, @Discount, @Roundoff, @DiscountDetails, @CustomerMobile, @CustomerEmail, @CustomerName, @Counter_id, @Counter_Name, @P_change, @Narration, @Reference)
                      
                      DECLARE @id int
                      SELECT @id = [id]
                      FROM [dbo].[tbl_sp_report_Item_wise_salesreport]
                      WHERE @@ROWCOUNT > 0 AND [id] = scope_identity()
                      
                      SELECT t0.[id]
                      FROM [dbo].[tbl_sp_report_Item_wise_salesreport] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[id] = @id"
            );
            
            // Writes one row and returns table_id; @branch_id and @Counter_id must be non-NULL
            // because their columns are NOT NULL. @created_date and @modified_date are
            // nvarchar(40), so a date reaches the table as whatever text the caller formats, and
            // text longer than 40 characters is cut short on entry. @created_by and @Modified_by
            // keep at most 20 characters, so a longer user name is shortened the same way.
            AlterStoredProcedure(
                "dbo.tbl_tablemaster_Insert",
                p => new
                    {
                        table_name = p.String(maxLength: 50),
                        main_section = p.Int(),
                        Secondary_section = p.Int(),
                        size = p.String(maxLength: 5),
                        Assign_PointName = p.String(maxLength: 50),
                        created_by = p.String(maxLength: 20),
                        created_date = p.String(maxLength: 40),
                        Modified_by = p.String(maxLength: 20),
                        modified_date = p.String(maxLength: 40),
                        branch_id = p.Int(),
                        Counter_id = p.Int(),
                        Customer_Name = p.String(maxLength: 50),
                        CP_Status = p.String(maxLength: 30),
                    },
                body:
                    @"INSERT [dbo].[tbl_tablemaster]([table_name], [main_section], [Secondary_section], [size], [Assign_PointName], [created_by], [created_date], [Modified_by], [modified_date], [branch_id], [Counter_id], [Customer_Name], [CP_Status])
                      VALUES (@table_name, @main_section, @Secondary_section, @size, @Assign_PointName, @created_by, @created_date, @Modified_by, @modified_date, @branch_id, @Counter_id, @Customer_Name, @CP_Status)
                      
                      DECLARE @table_id int
                      SELECT @table_id = [table_id]
                      FROM [dbo].[tbl_tablemaster]
                      WHERE @@ROWCOUNT > 0 AND [table_id] = scope_identity()
                      
                      SELECT t0.[table_id]
                      FROM [dbo].[tbl_tablemaster] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[table_id] = @table_id"
            );
            
            // Writes one work period and returns period_no. Compared with the definition Down
            // restores, this one adds @branch_id, @Created_By and @Modified_By and writes them
            // into their columns, for 17 parameters in all. @start_date, @end_time, @days,
            // @status, @created_by, @created_on and @branch_id must be non-NULL because of their
            // columns, so @start_time may be NULL while @end_time may not. @No_ofHours is passed
            // as a float.
            AlterStoredProcedure(
                "dbo.work_period_Insert",
                p => new
                    {
                        start_date = p.DateTime(),
                        end_date = p.DateTime(),
                        start_time = p.Time(precision: 7),
                        end_time = p.Time(precision: 7),
                        days = p.String(),
                        status = p.String(),
                        created_by = p.String(maxLength: 30),
                        created_on = p.DateTime(),
                        modified_by = p.String(maxLength: 30),
                        modified_on = p.DateTime(),
                        No_ofHours = p.Double(),
                        Breakfast = p.Time(precision: 7),
                        Lunch = p.Time(precision: 7),
                        Dinner = p.Time(precision: 7),
                        branch_id = p.Int(),
                        Created_By = p.String(maxLength: 50),
                        Modified_By = p.String(maxLength: 50),
                    },
                body:
                    @"INSERT [dbo].[work_period]([start_date], [end_date], [start_time], [end_time], [days], [status], [created_by], [created_on], [modified_by], [modified_on], [No_ofHours], [Breakfast], [Lunch], [Dinner], [branch_id], [Created_By], [Modified_By])
                      VALUES (@start_date, @end_date, @start_time, @end_time, @days, @status, @created_by, @created_on, @modified_by, @modified_on, @No_ofHours, @Breakfast, @Lunch, @Dinner, @branch_id, @Created_By, @Modified_By)
                      
                      DECLARE @period_no int
                      SELECT @period_no = [period_no]
                      FROM [dbo].[work_period]
                      WHERE @@ROWCOUNT > 0 AND [period_no] = scope_identity()
                      
                      SELECT t0.[period_no]
                      FROM [dbo].[work_period] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[period_no] = @period_no"
            );
            
        }
        
        /// <summary>
        /// Runs when the migration is rolled back. It first puts back an earlier definition of each
        /// of the eight insert procedures, then drops the eight tables in the reverse of the order
        /// Up created them. Dropping a table deletes all of its rows, so a rollback loses every
        /// category, order, order line, report row, table row and work period written since Up ran.
        /// The procedures are not dropped; after Down each still names a table that no longer
        /// exists, so executing one fails with an invalid object name until Up creates the table
        /// again.
        /// </summary>
        public override void Down()
        {
            // Restores the 14-parameter version: @branch_id, @Created_By and @Modified_By are gone
            // from both the parameter list and the INSERT. It runs while work_period still exists,
            // because that table is dropped only after all eight procedures are restored, so the
            // body is checked against the live columns. With this body, an insert would leave the
            // NOT NULL branch_id column without a value and be rejected for as long as the table
            // keeps that column.
            AlterStoredProcedure(
                "dbo.work_period_Insert",
                p => new
                    {
                        start_date = p.DateTime(),
                        end_date = p.DateTime(),
                        start_time = p.Time(precision: 7),
                        end_time = p.Time(precision: 7),
                        days = p.String(),
                        status = p.String(),
                        created_by = p.String(maxLength: 30),
                        created_on = p.DateTime(),
                        modified_by = p.String(maxLength: 30),
                        modified_on = p.DateTime(),
                        No_ofHours = p.Double(),
                        Breakfast = p.Time(precision: 7),
                        Lunch = p.Time(precision: 7),
                        Dinner = p.Time(precision: 7),
                    },
                body:
                    @"INSERT [dbo].[work_period]([start_date], [end_date], [start_time], [end_time], [days], [status], [created_by], [created_on], [modified_by], [modified_on], [No_ofHours], [Breakfast], [Lunch], [Dinner])
                      VALUES (@start_date, @end_date, @start_time, @end_time, @days, @status, @created_by, @created_on, @modified_by, @modified_on, @No_ofHours, @Breakfast, @Lunch, @Dinner)
                      
                      DECLARE @period_no int
                      SELECT @period_no = [period_no]
                      FROM [dbo].[work_period]
                      WHERE @@ROWCOUNT > 0 AND [period_no] = scope_identity()
                      
                      SELECT t0.[period_no]
                      FROM [dbo].[work_period] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[period_no] = @period_no"
            );
            
            // Drops branch_id from the parameters and from the insert.
            AlterStoredProcedure(
                "dbo.tbl_tablemaster_Insert",
                p => new
                    {
                        table_name = p.String(maxLength: 50),
                        main_section = p.Int(),
                        Secondary_section = p.Int(),
                        size = p.String(maxLength: 5),
                        Assign_PointName = p.String(maxLength: 50),
                        created_by = p.String(maxLength: 20),
                        created_date = p.String(maxLength: 40),
                        Modified_by = p.String(maxLength: 20),
                        modified_date = p.String(maxLength: 40),
                        Counter_id = p.Int(),
                        Customer_Name = p.String(maxLength: 50),
                        CP_Status = p.String(maxLength: 30),
                    },
                body:
                    @"INSERT [dbo].[tbl_tablemaster]([table_name], [main_section], [Secondary_section], [size], [Assign_PointName], [created_by], [created_date], [Modified_by], [modified_date], [Counter_id], [Customer_Name], [CP_Status])
                      VALUES (@table_name, @main_section, @Secondary_section, @size, @Assign_PointName, @created_by, @created_date, @Modified_by, @modified_date, @Counter_id, @Customer_Name, @CP_Status)
                      
                      DECLARE @table_id int
                      SELECT @table_id = [table_id]
                      FROM [dbo].[tbl_tablemaster]
                      WHERE @@ROWCOUNT > 0 AND [table_id] = scope_identity()
                      
                      SELECT t0.[table_id]
                      FROM [dbo].[tbl_tablemaster] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[table_id] = @table_id"
            );
            
            // Puts back a definition identical to the one Up installs, with the same 45 parameters
            // and the same body, so a rollback does not change how this procedure inserts; only
            // the table it writes to is dropped at the end of Down.
            AlterStoredProcedure(
                "dbo.tbl_sp_report_Item_wise_salesreport_Insert",
                p => new
                    {
                        BranchName = p.String(),
                        ShopName = p.String(),
                        ShopAddress = p.String(),
                        FromDate = p.String(),
                        ToDate = p.String(),
                        ItemName = p.String(),
                        OrderNo = p.String(),
                        TokenNo = p.String(),
                        OrderDate = p.DateTime(),
                        Tran_ID = p.Int(),
                        ID = p.Int(),
                        ItemId = p.Int(),
                        CategoryId = p.Int(),
                        CategoryName = p.String(),
                        TotalQty = p.Int(),
                        TotalAmount = p.Decimal(precision: 18, scale: 3),
                        SessionName = p.String(),
                        Black_intensity = p.String(),
                        White_intensity = p.String(),
                        Milk = p.String(),
                        Sugar = p.String(),
                        TransctionType = p.String(),
                        Taste_CustomerName = p.String(),
                        Taste_CustomerNote = p.String(),
                        Grandtotal = p.Decimal(precision: 18, scale: 3),
                        Order_id = p.Int(),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Line_total = p.Decimal(precision: 18, scale: 3),
                        CGST_Per = p.Decimal(precision: 18, scale: 3),
                        CGST_Amt = p.Decimal(precision: 18, scale: 3),
                        SGST_Per = p.Decimal(precision: 18, scale: 3),
                        SGST_Amt = p.Decimal(precision: 18, scale: 3),
                        Service_charge = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        Roundoff = p.String(),
                        DiscountDetails = p.String(),
                        CustomerMobile = p.String(),
                        CustomerEmail = p.String(),
                        CustomerName = p.String(),
                        Counter_id = p.Decimal(precision: 18, scale: 2),
                        Counter_Name = p.String(maxLength: 50),
                        P_change = p.String(),
                        Narration = p.String(),
                        Reference = p.String(),
                    },
                body:
                    @"INSERT [dbo].[tbl_sp_report_Item_wise_salesreport]([BranchName], [ShopName], [ShopAddress], [FromDate], [ToDate], [ItemName], [OrderNo], [TokenNo], [OrderDate], [Tran_ID], [ID], [ItemId], [CategoryId], [CategoryName], [TotalQty], [TotalAmount], [SessionName], [Black_intensity], [White_intensity], [Milk], [Sugar], [TransctionType], [Taste_CustomerName], [Taste_CustomerNote], [Grandtotal], [Order_id], [Quantity], [Rate], [Line_total], [CGST_Per], [CGST_Amt], [SGST_Per], [SGST_Amt], [Service_charge], [Discount], [Roundoff], [DiscountDetails], [CustomerMobile], [CustomerEmail], [CustomerName], [Counter_id], [Counter_Name], [P_change], [Narration], [Reference])
                      VALUES (@BranchName, @ShopName, @ShopAddress, @FromDate, @ToDate, @ItemName, @OrderNo, @TokenNo, @OrderDate, @Tran_ID, @ID, @ItemId, @CategoryId, @CategoryName, @TotalQty, @TotalAmount, @SessionName, @Black_intensity, @White_intensity, @Milk, @Sugar, @TransctionType, @Taste_CustomerName, @Taste_CustomerNote, @Grandtotal, @Order_id, @Quantity, @Rate, @Line_total, @CGST_Per, @CGST_Amt, @SGST_Per, @SGST_Amt, @Service_charge, @Discount, @Roundoff, @DiscountDetails, @CustomerMobile, @CustomerEmail, @CustomerName, @Counter_id, @Counter_Name, @P_change, @Narration, @Reference)
                      
                      DECLARE @id int
                      SELECT @id = [id]
                      FROM [dbo].[tbl_sp_report_Item_wise_salesreport]
                      WHERE @@ROWCOUNT > 0 AND [id] = scope_identity()
                      
                      SELECT t0.[id]
                      FROM [dbo].[tbl_sp_report_Item_wise_salesreport] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[id] = @id"
            );
            
            // Identical to the Up definition, with the same 13 parameters and no branch parameter,
            // so this step leaves the procedure's behaviour as it was; the procedure stays defined
            // after tbl_Self_Order_Transaction is dropped below.
            AlterStoredProcedure(
                "dbo.tbl_Self_Order_Transaction_Insert",
                p => new
                    {
                        Order_Id = p.Int(),
                        Orderno = p.String(),
                        table_id = p.Int(),
                        Order_Date = p.DateTime(),
                        Order_Time = p.String(),
                        Order_type = p.String(),
                        Order_source = p.String(),
                        Item_id = p.Int(),
                        Quantity = p.Int(),
                        Rate = p.Double(),
                        Line_Total = p.Double(),
                        Amount = p.Double(),
                        tbl_Order_Transaction_Id = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[tbl_Self_Order_Transaction]([Order_Id], [Orderno], [table_id], [Order_Date], [Order_Time], [Order_type], [Order_source], [Item_id], [Quantity], [Rate], [Line_Total], [Amount], [tbl_Order_Transaction_Id])
                      VALUES (@Order_Id, @Orderno, @table_id, @Order_Date, @Order_Time, @Order_type, @Order_source, @Item_id, @Quantity, @Rate, @Line_Total, @Amount, @tbl_Order_Transaction_Id)
                      
                      DECLARE @tbl_Self_Order_Transaction_Id int
                      SELECT @tbl_Self_Order_Transaction_Id = [tbl_Self_Order_Transaction_Id]
                      FROM [dbo].[tbl_Self_Order_Transaction]
                      WHERE @@ROWCOUNT > 0 AND [tbl_Self_Order_Transaction_Id] = scope_identity()
                      
                      SELECT t0.[tbl_Self_Order_Transaction_Id]
                      FROM [dbo].[tbl_Self_Order_Transaction] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[tbl_Self_Order_Transaction_Id] = @tbl_Self_Order_Transaction_Id"
            );
            
            // Restores the same 31-parameter definition that Up installs, @branch_id included, so
            // a caller written against either version gets the same inserted row and the same
            // returned Ordertrans_id.
            AlterStoredProcedure(
                "dbo.tbl_order_transaction_Insert",
                p => new
                    {
                        Order_id = p.Int(),
                        Orderno = p.String(maxLength: 20),
                        Order_type = p.String(maxLength: 80),
                        Item_id = p.Int(),
                        Quantity = p.Decimal(precision: 18, scale: 3),
                        Rate = p.Decimal(precision: 18, scale: 3),
                        Line_total = p.Decimal(precision: 18, scale: 3),
                        Note = p.String(maxLength: 50),
                        print_kot = p.String(),
                        Parcelstatus = p.String(maxLength: 10),
                        parcel_itemId = p.Int(),
                        Order_time = p.String(maxLength: 80),
                        Order_Status = p.String(maxLength: 80),
                        Delivery_Catid = p.Int(),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        DiscountDetail = p.String(maxLength: 100),
                        Delivery_boyId = p.Int(),
                        modifier_id = p.Int(),
                        modifierqty = p.Int(),
                        modifierprice = p.Decimal(precision: 18, scale: 3),
                        combo_id = p.Int(),
                        AddOnItemId = p.Int(),
                        AddOnQuantity = p.Decimal(precision: 18, scale: 3),
                        AddOnRate = p.Decimal(precision: 18, scale: 3),
                        AddOnLineTotal = p.Decimal(precision: 18, scale: 3),
                        AddOnDiscount = p.Decimal(precision: 18, scale: 3),
                        Batch_id = p.Int(),
                        branch_id = p.Int(),
                        Created_By = p.String(maxLength: 50),
                        Modified_By = p.String(maxLength: 50),
                        tbl_item_master_Item_id = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[tbl_order_transaction]([Order_id], [Orderno], [Order_type], [Item_id], [Quantity], [Rate], [Line_total], [Note], [print_kot], [Parcelstatus], [parcel_itemId], [Order_time], [Order_Status], [Delivery_Catid], [Discount], [DiscountDetail], [Delivery_boyId], [modifier_id], [modifierqty], [modifierprice], [combo_id], [AddOnItemId], [AddOnQuantity], [AddOnRate], [AddOnLineTotal], [AddOnDiscount], [Batch_id], [branch_id], [Created_By], [Modified_By], [tbl_item_master_Item_id])
                      VALUES (@Order_id, @Orderno, @Order_type, @Item_id, @Quantity, @Rate, @Line_total, @Note, @print_kot, @Parcelstatus, @parcel_itemId, @Order_time, @Order_Status, @Delivery_Catid, @Discount, @DiscountDetail, @Delivery_boyId, @modifier_id, @modifierqty, @modifierprice, @combo_id, @AddOnItemId, @AddOnQuantity, @AddOnRate, @AddOnLineTotal, @AddOnDiscount, @Batch_id, @branch_id, @Created_By, @Modified_By, @tbl_item_master_Item_id)
                      
                      DECLARE @Ordertrans_id int
                      SELECT @Ordertrans_id = [Ordertrans_id]
                      FROM [dbo].[tbl_order_transaction]
                      WHERE @@ROWCOUNT > 0 AND [Ordertrans_id] = scope_identity()
                      
                      SELECT t0.[Ordertrans_id]
                      FROM [dbo].[tbl_order_transaction] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Ordertrans_id] = @Ordertrans_id"
            );
            
            // Restores the same 56-parameter definition that Up installs, including the 0.00
            // defaults on the four Zomato_ amount parameters, so omitted amounts still arrive as
            // 0.00 and explicit NULLs still stay NULL.
            AlterStoredProcedure(
                "dbo.tbl_order_master_Insert",
                p => new
                    {
                        Orderno = p.String(maxLength: 20),
                        Tokenno = p.String(maxLength: 20),
                        Ref_Kotno = p.String(maxLength: 20),
                        table_id = p.Int(),
                        counter_id = p.Int(),
                        Point_id = p.Int(),
                        Order_Date = p.DateTime(),
                        Order_Time = p.String(maxLength: 200),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Discount = p.Decimal(precision: 18, scale: 3),
                        Order_type = p.String(),
                        Order_source = p.String(maxLength: 50),
                        Service_charge = p.Decimal(precision: 18, scale: 3),
                        Packaging_charges = p.Decimal(precision: 18, scale: 3),
                        Tax = p.Decimal(precision: 18, scale: 3),
                        Roundoff = p.String(maxLength: 80),
                        Grandtotal = p.Decimal(precision: 18, scale: 3),
                        Cash = p.Decimal(precision: 18, scale: 3),
                        Change = p.Decimal(precision: 18, scale: 3),
                        Order_status = p.String(maxLength: 80),
                        Parcelstatus = p.String(maxLength: 5),
                        Modified = p.String(maxLength: 5),
                        CashierName = p.String(maxLength: 80),
                        CounterNote = p.String(maxLength: 80),
                        Modifieddate = p.DateTime(),
                        Cancel_Apporval_by = p.String(maxLength: 80),
                        Cancel_Remark = p.String(maxLength: 80),
                        Cancel_auth_key = p.String(),
                        touch_batchid = p.Int(),
                        branch_id = p.Int(),
                        Delivery_id = p.Int(),
                        Created_By = p.String(maxLength: 50),
                        Modified_By = p.String(maxLength: 50),
                        customer_count = p.Int(),
                        dining_Section = p.Int(),
                        dining_seat = p.Int(),
                        Address1 = p.String(maxLength: 200),
                        Address2 = p.String(maxLength: 200),
                        StateID = p.Int(),
                        discountDetail = p.String(maxLength: 200),
                        Table_Name = p.String(maxLength: 50),
                        Table_Sec_Name = p.String(maxLength: 50),
                        tbl_GST_Percentage = p.String(),
                        tbl_Servicecharge_Percentage = p.String(),
                        tbl_Discount_Percentage = p.String(),
                        Delivery_Person = p.String(maxLength: 50),
                        CommonPaymentOption = p.String(maxLength: 30),
                        PaymentChange = p.String(),
                        is_active = p.Int(),
                        Zomato_DiscountAmt = p.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_Cht_Amt = p.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_TaxAmt = p.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_DeliveryChargeAmt = p.Decimal(precision: 18, scale: 3, defaultValueSql: "0.00"),
                        Zomato_Gst_Percentage = p.String(),
                        Zomato_Cht_Percentage = p.String(),
                        Gateway_Tracking_ID = p.String(unicode: false),
                    },
                body:
                    @"INSERT [dbo].[tbl_order_master]([Orderno], [Tokenno], [Ref_Kotno], [table_id], [counter_id], [Point_id], [Order_Date], [Order_Time], [Amount], [Discount], [Order_type], [Order_source], [Service_charge], [Packaging_charges], [Tax], [Roundoff], [Grandtotal], [Cash], [Change], [Order_status], [Parcelstatus], [Modified], [CashierName], [CounterNote], [Modifieddate], [Cancel_Apporval_by], [Cancel_Remark], [Cancel_auth_key], [touch_batchid], [branch_id], [Delivery_id], [Created_By], [Modified_By], [customer_count], [dining_Section], [dining_seat], [Address1], [Address2], [StateID], [discountDetail], [Table_Name], [Table_Sec_Name], [tbl_GST_Percentage], [tbl_Servicecharge_Percentage], [tbl_Discount_Percentage], [Delivery_Person], [CommonPaymentOption], [PaymentChange], [is_active], [Zomato_DiscountAmt], [Zomato_Cht_Amt], [Zomato_TaxAmt], [Zomato_DeliveryChargeAmt], [Zomato_Gst_Percentage], [Zomato_Cht_Percentage], [Gateway_Tracking_ID])
                      VALUES (@Orderno, @Tokenno, @Ref_Kotno, @table_id, @counter_id, @Point_id, @Order_Date, @Order_Time, @Amount, @Discount, @Order_type, @Order_source, @Service_charge, @Packaging_charges, @Tax, @Roundoff, @Grandtotal, @Cash, @Change, @Order_status, @Parcelstatus, @Modified, @CashierName, @CounterNote, @Modifieddate, @Cancel_Apporval_by, @Cancel_Remark, @Cancel_auth_key, @touch_batchid, @branch_id, @Delivery_id, @Created_By, @Modified_By, @customer_count, @dining_Section, @dining_seat, @Address1, @Address2, @StateID, @discountDetail, @Table_Name, @Table_Sec_Name, @tbl_GST_Percentage, @tbl_Servicecharge_Percentage, @tbl_Discount_Percentage, @Delivery_Person, @CommonPaymentOption, @PaymentChange, @is_active, @Zomato_DiscountAmt, @Zomato_Cht_Amt, @Zomato_TaxAmt, @Zomato_DeliveryChargeAmt, @Zomato_Gst_Percentage, @Zomato_Cht_Percentage, @Gateway_Tracking_ID)
                      
                      DECLARE @Order_id int
                      SELECT @Order_id = [Order_id]
                      FROM [dbo].[tbl_order_master]
                      WHERE @@ROWCOUNT > 0 AND [Order_id] = scope_identity()
                      
                      SELECT t0.[Order_id]
                      FROM [dbo].[tbl_order_master] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Order_id] = @Order_id"
            );
            
            // Same fifteen parameters and columns as the Up version, but with @branch_id and
            // [branch_id] placed right after counter_note. Calls that name their parameters behave
            // the same under both definitions; positional calls do not: here the eleventh
            // positional argument binds to @branch_id, while after Up it binds to @Created_By, so
            // every value from the eleventh on lands in a different parameter.
            AlterStoredProcedure(
                "dbo.tbl_dayendclose_report_Insert",
                p => new
                    {
                        Date_Created = p.DateTime(),
                        Date_Modified = p.DateTime(),
                        Total_Amount = p.Decimal(precision: 18, scale: 3),
                        Total_Discount = p.Decimal(precision: 18, scale: 3),
                        Total_Servicecharges = p.Decimal(precision: 18, scale: 3),
                        Total_Tax = p.Decimal(precision: 18, scale: 3),
                        Total_Roundoff = p.String(maxLength: 15),
                        Grand_Total = p.Decimal(precision: 18, scale: 3),
                        Cash_Collection = p.Decimal(precision: 18, scale: 3),
                        counter_note = p.String(maxLength: 80),
                        branch_id = p.Int(),
                        Created_By = p.String(maxLength: 50),
                        Modified_By = p.String(maxLength: 50),
                        counter_id = p.Decimal(precision: 18, scale: 2),
                        Onlineordercount = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[tbl_dayendclose_report]([Date_Created], [Date_Modified], [Total_Amount], [Total_Discount], [Total_Servicecharges], [Total_Tax], [Total_Roundoff], [Grand_Total], [Cash_Collection], [counter_note], [branch_id], [Created_By], [Modified_By], [counter_id], [Onlineordercount])
                      VALUES (@Date_Created, @Date_Modified, @Total_Amount, @Total_Discount, @Total_Servicecharges, @Total_Tax, @Total_Roundoff, @Grand_Total, @Cash_Collection, @counter_note, @branch_id, @Created_By, @Modified_By, @counter_id, @Onlineordercount)
                      
                      DECLARE @Day_end_id int
                      SELECT @Day_end_id = [Day_end_id]
                      FROM [dbo].[tbl_dayendclose_report]
                      WHERE @@ROWCOUNT > 0 AND [Day_end_id] = scope_identity()
                      
                      SELECT t0.[Day_end_id]
                      FROM [dbo].[tbl_dayendclose_report] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Day_end_id] = @Day_end_id"
            );
            
            // Restores the parameter name @BranchId, matching the column; Up renames it to
            // @branch_id. A caller that passes the branch by name must use @BranchId with this
            // definition and @branch_id with the Up one; passing the other name makes SQL Server
            // report it as not a parameter of the procedure. The column list and the inserted
            // values are otherwise the same.
            AlterStoredProcedure(
                "dbo.tbl_category_master_Insert",
                p => new
                    {
                        CategoryType = p.String(maxLength: 80),
                        CategoryName = p.String(maxLength: 200),
                        CategoryPhoto = p.String(),
                        CategoryDescription = p.String(),
                        CategoryPriority = p.Decimal(precision: 18, scale: 3),
                        PreparationTime = p.String(maxLength: 50),
                        TabletCategoryPhoto = p.String(),
                        Date_Created = p.DateTime(),
                        CreatedBy = p.String(maxLength: 50),
                        UpdatedBy = p.String(maxLength: 50),
                        ItemCount = p.Int(),
                        DisplayType = p.String(maxLength: 10),
                        BranchId = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[tbl_category_master]([CategoryType], [CategoryName], [CategoryPhoto], [CategoryDescription], [CategoryPriority], [PreparationTime], [TabletCategoryPhoto], [Date_Created], [CreatedBy], [UpdatedBy], [ItemCount], [DisplayType], [BranchId])
                      VALUES (@CategoryType, @CategoryName, @CategoryPhoto, @CategoryDescription, @CategoryPriority, @PreparationTime, @TabletCategoryPhoto, @Date_Created, @CreatedBy, @UpdatedBy, @ItemCount, @DisplayType, @BranchId)
                      
                      DECLARE @CategoryId int
                      SELECT @CategoryId = [CategoryId]
                      FROM [dbo].[tbl_category_master]
                      WHERE @@ROWCOUNT > 0 AND [CategoryId] = scope_identity()
                      
                      SELECT t0.[CategoryId]
                      FROM [dbo].[tbl_category_master] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[CategoryId] = @CategoryId"
            );
            
            // Drops work_period along with all its rows. This and the seven drops after it run
            // only once every procedure has been restored above; since no foreign keys link these
            // tables, constraints do not force any particular drop order.
            DropTable("dbo.work_period");
            // Removes tbl_tablemaster and its rows; the restored tbl_tablemaster_Insert stays
            // defined but fails when executed until the table exists again.
            DropTable("dbo.tbl_tablemaster");
            // Removes the report table; its rows store their values directly, with no foreign key
            // to other tables, so no other table blocks this drop or loses data because of it.
            DropTable("dbo.tbl_sp_report_Item_wise_salesreport");
            // Removes tbl_Self_Order_Transaction; tbl_Order_Transaction_Id in it was a plain int,
            // so tbl_order_transaction does not block this drop.
            DropTable("dbo.tbl_Self_Order_Transaction");
            // Dropped before tbl_order_master, although no constraint requires it, since Order_id
            // here is only an int column with no foreign key.
            DropTable("dbo.tbl_order_transaction");
            // Removes tbl_order_master and every stored order, including the Zomato_ amounts and
            // gateway tracking values, which exist in no other table created here.
            DropTable("dbo.tbl_order_master");
            // Removes tbl_dayendclose_report with all its day-end totals and counter notes.
            DropTable("dbo.tbl_dayendclose_report");
            // Last drop, mirroring the first CreateTable in Up; after it, none of the eight tables
            // created by this migration remains.
            DropTable("dbo.tbl_category_master");
        }
    }
}
