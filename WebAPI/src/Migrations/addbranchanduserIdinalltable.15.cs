/*
 * Creates four tables in one migration step: two wide ledger tables, dbo.PartyLedger and
 * dbo.PartyLedger2, and two tables with identical column lists, dbo.v1 and dbo.v2. Entity
 * Framework's migrator calls Up when it applies the migration, and the designer half of this
 * partial class supplies the Id and the Target model snapshot that the migrator records alongside
 * it. Every table gets a long identity primary key, a SyncGuid column marked identity so the
 * database fills it, and required BranchIdd and UserIdd integers. No foreign keys or indexes are
 * declared, so the four CreateTable calls do not depend on one another's order.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// Each CreateTable call only queues a create-table operation on this migration. After Up
        /// returns, the migrator turns the queued operations into SQL and runs them, so an error
        /// such as an existing table name surfaces then, not inside this method. Columns left out
        /// of a lambda's anonymous object are never created.
        /// </summary>
        public override void Up()
        {
            // Number, integer, Guid and DateTime columns here are all declared nullable: false.
            // String columns without that flag stay nullable. c.String() with no maxLength becomes
            // nvarchar(max), while InvoiceNo, CashOrBank, InvoiceType, StYear and BillPrefix are
            // capped, so SQL Server rejects an insert whose InvoiceNo is longer than 8 characters.
            // Most money columns use precision 18 and scale 3, which leaves 15 digits before the
            // point, so 1234.5678 is stored as 1234.568; Kasar and Round use scale 2 instead.
            // Type3 is unicode: false, which gives varchar(max) rather than nvarchar. The DateTime
            // columns map to SQL Server datetime, whose range does not reach DateTime.MinValue.
            CreateTable(
                "dbo.PartyLedger",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Type = c.Int(nullable: false),
                        Type2 = c.Int(nullable: false),
                        InvoiceNo = c.String(maxLength: 8),
                        BillNumber = c.String(),
                        BInvoiceAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Narration = c.String(),
                        SalesmenId = c.Int(nullable: false),
                        PartyType = c.String(),
                        Invoice = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Sales = c.Decimal(nullable: false, precision: 18, scale: 3),
                        It = c.Decimal(nullable: false, precision: 18, scale: 3),
                        RSO = c.Decimal(nullable: false, precision: 18, scale: 3),
                        SalesReturn = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PartyReceipt = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PartyPayment = c.Decimal(nullable: false, precision: 18, scale: 3),
                        PartyAc = c.String(),
                        DiscountPercent = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Cash = c.Int(nullable: false),
                        Scheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        NetScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OrderVen = c.String(),
                        Ano = c.String(),
                        InvoiceDate = c.DateTime(nullable: false),
                        ChequeClearanceDate = c.DateTime(nullable: false),
                        BranchId = c.Int(nullable: false),
                        Net = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Labour = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Transport = c.Decimal(nullable: false, precision: 18, scale: 3),
                        OtherExpence = c.Decimal(nullable: false, precision: 18, scale: 3),
                        KattaLabour = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Brokrage = c.Decimal(nullable: false, precision: 18, scale: 3),
                        LoadingExps = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Mandi = c.Decimal(nullable: false, precision: 18, scale: 3),
                        GreenTax = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Discount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        CashOrBank = c.String(maxLength: 20),
                        ChequeNumber = c.String(),
                        ChequeBank = c.String(),
                        SalesMan = c.Int(nullable: false),
                        InvoiceType = c.String(maxLength: 2),
                        Kasar = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Round = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Changing = c.String(),
                        City = c.String(),
                        BankRemark = c.String(),
                        ActualInvoiceDate = c.DateTime(nullable: false),
                        DispatchDate = c.DateTime(nullable: false),
                        CommissionAgentId = c.Int(nullable: false),
                        BilltyNo = c.Int(nullable: false),
                        GrossTotal = c.Decimal(nullable: false, precision: 18, scale: 3),
                        GrnAmount = c.Decimal(nullable: false, precision: 18, scale: 3),
                        Expence = c.Decimal(nullable: false, precision: 18, scale: 3),
                        StYear = c.String(maxLength: 20),
                        Type3 = c.String(unicode: false),
                        BailId = c.Long(nullable: false),
                        BillPrefix = c.String(maxLength: 6),
                        SyncGuid = c.Guid(nullable: false, identity: true),
                        BranchIdd = c.Int(nullable: false),
                        UserIdd = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Declares a column for each column of dbo.PartyLedger, in the same order, mostly with
            // a lower-case first letter and with iD, t, t2, t3 and Bail_Id in place of Id, Type,
            // Type2, Type3 and BailId. The limits differ, however. Most decimals here use scale 2,
            // so 10.125 is stored as 10.13, although scheme and netScheme keep scale 3. grossTotal
            // and grnAmount use precision 12, scale 2, which allows only 10 digits before the
            // point. invoiceNo may hold 30 characters instead of 8, ano is capped at 20, StYear at
            // 10, and billPrefix is unbounded. A value that fits one table may therefore be
            // rounded or rejected by the other.
            CreateTable(
                "dbo.PartyLedger2",
                c => new
                    {
                        iD = c.Long(nullable: false, identity: true),
                        t = c.Int(nullable: false),
                        t2 = c.Int(nullable: false),
                        invoiceNo = c.String(maxLength: 30),
                        billNumber = c.String(),
                        bInvoiceAmount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        narration = c.String(),
                        salesmenId = c.Int(nullable: false),
                        partyType = c.String(),
                        invoice = c.Decimal(nullable: false, precision: 18, scale: 2),
                        sales = c.Decimal(nullable: false, precision: 18, scale: 2),
                        it = c.Decimal(nullable: false, precision: 18, scale: 2),
                        rSO = c.Decimal(nullable: false, precision: 18, scale: 2),
                        salesReturn = c.Decimal(nullable: false, precision: 18, scale: 2),
                        partyReceipt = c.Decimal(nullable: false, precision: 18, scale: 2),
                        partyPayment = c.Decimal(nullable: false, precision: 18, scale: 2),
                        partyAc = c.String(),
                        discountPercent = c.Decimal(nullable: false, precision: 18, scale: 2),
                        cash = c.Int(nullable: false),
                        scheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        netScheme = c.Decimal(nullable: false, precision: 18, scale: 3),
                        orderVen = c.String(),
                        ano = c.String(maxLength: 20),
                        invoiceDate = c.DateTime(nullable: false),
                        chequeClearanceDate = c.DateTime(nullable: false),
                        branchId = c.Int(nullable: false),
                        net = c.Decimal(nullable: false, precision: 18, scale: 2),
                        labour = c.Decimal(nullable: false, precision: 18, scale: 2),
                        transport = c.Decimal(nullable: false, precision: 18, scale: 2),
                        otherExpence = c.Decimal(nullable: false, precision: 18, scale: 2),
                        kattaLabour = c.Decimal(nullable: false, precision: 18, scale: 2),
                        brokrage = c.Decimal(nullable: false, precision: 18, scale: 2),
                        loadingExps = c.Decimal(nullable: false, precision: 18, scale: 2),
                        mandi = c.Decimal(nullable: false, precision: 18, scale: 2),
                        greenTax = c.Decimal(nullable: false, precision: 18, scale: 2),
                        discount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        cashOrBank = c.String(maxLength: 20),
                        chequeNumber = c.String(),
                        chequeBank = c.String(),
                        salesMan = c.Int(nullable: false),
                        invoiceType = c.String(maxLength: 2),
                        kasar = c.Decimal(nullable: false, precision: 18, scale: 2),
                        round = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Changing = c.String(),
                        city = c.String(),
                        bankRemark = c.String(),
                        actualInvoiceDate = c.DateTime(nullable: false),
                        dispatchDate = c.DateTime(nullable: false),
                        commissionAgentId = c.Int(nullable: false),
                        billtyNo = c.Int(nullable: false),
                        grossTotal = c.Decimal(nullable: false, precision: 12, scale: 2),
                        grnAmount = c.Decimal(nullable: false, precision: 12, scale: 2),
                        expence = c.Decimal(nullable: false, precision: 18, scale: 2),
                        StYear = c.String(maxLength: 10),
                        t3 = c.String(unicode: false),
                        Bail_Id = c.Long(nullable: false),
                        billPrefix = c.String(),
                        SyncGuid = c.Guid(nullable: false, identity: true),
                        BranchIdd = c.Int(nullable: false),
                        UserIdd = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.iD);
            
            // Column names here are used as they stand. n is the only string declared nullable:
            // false, so every row needs a value for it, while every other string column accepts
            // null. st and sy are capped at 50 and 30 characters. Balance, with precision 18 and
            // scale 2, holds up to 16 digits before the point and 2 after it. BranchId and
            // BranchIdd are created as two separate required integers, and nothing in this
            // migration ties their values together.
            CreateTable(
                "dbo.v1",
                c => new
                    {
                        i = c.Long(nullable: false, identity: true),
                        n = c.String(nullable: false),
                        ad = c.Int(nullable: false),
                        td = c.Int(nullable: false),
                        st = c.String(maxLength: 50),
                        sy = c.String(maxLength: 30),
                        cd = c.DateTime(nullable: false),
                        p = c.Int(nullable: false),
                        a1 = c.String(),
                        a2 = c.String(),
                        a3 = c.String(),
                        E = c.Int(nullable: false),
                        T = c.String(),
                        cr = c.String(),
                        nd = c.Int(nullable: false),
                        rp = c.Int(nullable: false),
                        mb = c.String(),
                        em = c.String(),
                        up = c.Int(nullable: false),
                        d = c.String(),
                        tags = c.String(),
                        gstNo = c.String(),
                        diplayName = c.String(),
                        Balance = c.Decimal(nullable: false, precision: 18, scale: 2),
                        BranchId = c.Int(nullable: false),
                        SyncGuid = c.Guid(nullable: false, identity: true),
                        BranchIdd = c.Int(nullable: false),
                        UserIdd = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.i);
            
            // Repeats dbo.v1 column for column, with the same types, lengths, nullability and
            // identity key on i. Any change to one of these two definitions needs the same change
            // here if the two tables are to keep matching shapes.
            CreateTable(
                "dbo.v2",
                c => new
                    {
                        i = c.Long(nullable: false, identity: true),
                        n = c.String(nullable: false),
                        ad = c.Int(nullable: false),
                        td = c.Int(nullable: false),
                        st = c.String(maxLength: 50),
                        sy = c.String(maxLength: 30),
                        cd = c.DateTime(nullable: false),
                        p = c.Int(nullable: false),
                        a1 = c.String(),
                        a2 = c.String(),
                        a3 = c.String(),
                        E = c.Int(nullable: false),
                        T = c.String(),
                        cr = c.String(),
                        nd = c.Int(nullable: false),
                        rp = c.Int(nullable: false),
                        mb = c.String(),
                        em = c.String(),
                        up = c.Int(nullable: false),
                        d = c.String(),
                        tags = c.String(),
                        gstNo = c.String(),
                        diplayName = c.String(),
                        Balance = c.Decimal(nullable: false, precision: 18, scale: 2),
                        BranchId = c.Int(nullable: false),
                        SyncGuid = c.Guid(nullable: false, identity: true),
                        BranchIdd = c.Int(nullable: false),
                        UserIdd = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.i);
            
        }
        
        /// <summary>
        /// Down issues no operations. When the database is reverted past this migration, the
        /// migrator removes this migration's history entry, but all four tables and any rows in
        /// them stay in place.
        /// </summary>
        public override void Down()
        {
        }
    }
}
