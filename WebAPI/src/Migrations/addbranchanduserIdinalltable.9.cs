/*
 * Changes the database schema for one migration step, in two directions. Up creates five tables: a
 * category table, three customs tables and an employee contact table. It then adds a nullable
 * integer BranchId and UserId pair to eleven existing tables. Down reverses this in mirrored
 * order: it drops foreign keys and indexes first, then the added columns, then the new tables. The
 * class is partial, and its metadata half supplies the migration Id and the stored model snapshot
 * that Entity Framework uses to order and compare migrations.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// Applies the schema change. The new tables are created before the column additions, but
        /// neither step refers to the other, so their relative order here carries no dependency.
        /// </summary>
        public override void Up()
        {
            // TblCategory has three non-nullable integer columns (CreatebyId, UpdateById, Userid),
            // each with its own index. The third index is named IX_Userid1 rather than IX_Userid.
            // Down must drop it by that exact name, so renaming it here without changing Down
            // would make the rollback fail.
            CreateTable(
                "dbo.TblCategory",
                c => new
                    {
                        CategoryId = c.Int(nullable: false, identity: true),
                        CategoryName = c.String(),
                        CatDescription = c.String(),
                        CreatebyId = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        UpdateById = c.Int(nullable: false),
                        ActionStatus = c.String(),
                        UpdateDate = c.DateTime(nullable: false),
                        Userid = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.CategoryId)
                .Index(t => t.CreatebyId, name: "IX_CreatebyId")
                .Index(t => t.UpdateById, name: "IX_UpdateById")
                .Index(t => t.Userid, name: "IX_Userid1");
            
            // Monthly and tariff data keyed by an identity Id. CustomNumberId is a plain required
            // integer with no key or index here. The Decimal(precision: 18, scale: 3) columns hold
            // up to 15 integer digits and 3 decimals, so SQL Server stores 123.4567 as 123.457.
            // Quarter and Semiannual are nullable, so a row may carry only a month and a year.
            CreateTable(
                "dbo.TblCustomNumber",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CustomNumberId = c.Int(nullable: false),
                        Month = c.String(),
                        MonthName = c.String(),
                        Year = c.Int(nullable: false),
                        Quarter = c.Int(),
                        Semiannual = c.Int(),
                        AnnualTariff = c.Decimal(precision: 18, scale: 3),
                        ProductionTarif = c.Decimal(precision: 18, scale: 3),
                        DomesticSaleTariff = c.Decimal(precision: 18, scale: 3),
                        ExportTariff = c.Decimal(precision: 18, scale: 3),
                        LocalTariff = c.Decimal(precision: 18, scale: 3),
                        CustomOffice = c.String(),
                        CustomOfficeName = c.String(),
                        CustomOrganizationName = c.String(),
                        CustomOrganizationInn = c.String(),
                        CustomOrganizationOkpo = c.String(),
                        CustomOrganizationRegId = c.String(),
                        CustomOrganizationRegDate = c.DateTime(),
                        CustomNumberRegion = c.String(),
                        CustomNumberRegionName = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Plan, fact and remain totals for both treatment and local amounts, with the same
            // 18,3 precision. UpdatedDate is nullable while CreatedDate is not, so a row that has
            // never been updated keeps NULL there.
            CreateTable(
                "dbo.TblCustomNumberTotals",
                c => new
                    {
                        Id = c.Int(nullable: false, identity: true),
                        CustomNumberId = c.Int(nullable: false),
                        TotalPlanTreatment = c.Decimal(precision: 18, scale: 3),
                        TotalFactTreatment = c.Decimal(precision: 18, scale: 3),
                        TotalRemainTreatment = c.Decimal(precision: 18, scale: 3),
                        TotalPlanLocal = c.Decimal(precision: 18, scale: 3),
                        TotalFactLocal = c.Decimal(precision: 18, scale: 3),
                        TotalRemainLocal = c.Decimal(precision: 18, scale: 3),
                        CreatedById = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        UpdatedById = c.Int(nullable: false),
                        UpdatedDate = c.DateTime(),
                        ActionStatus = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // The identity key is Decimal(18, 0) rather than Int, which allows up to 18 whole
            // digits. Any code or entity that maps this Id must use a decimal type to match.
            CreateTable(
                "dbo.TblCustomsPayment",
                c => new
                    {
                        Id = c.Decimal(nullable: false, precision: 18, scale: 0, identity: true),
                        CustomNumberId = c.Int(nullable: false),
                        CustomPaymentDate = c.DateTime(nullable: false),
                        CustomPaymentNumber = c.String(),
                        TreatmentCustomsPayment = c.Decimal(precision: 18, scale: 3),
                        LocalCustomPayments = c.Decimal(precision: 18, scale: 3),
                        FeeCustomPayments = c.Decimal(precision: 18, scale: 3),
                        PenaltiesCustomsPayments = c.Decimal(precision: 18, scale: 3),
                        EcologyCustomPayments = c.Decimal(precision: 18, scale: 3),
                        OtherPaymentsCustom = c.Decimal(precision: 18, scale: 3),
                        CreatedById = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        UpdatedById = c.Int(nullable: false),
                        UpdatedDate = c.DateTime(),
                        ActionStatus = c.String(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Here BranchId and UserId are non-nullable, unlike the columns added below. That
            // works because this table is created empty, so no existing row needs a value.
            // ContactValue is required and capped at 1000 characters. String columns without
            // maxLength, such as ActionStatus, map to an unbounded string type.
            CreateTable(
                "dbo.tblEmployeeContact",
                c => new
                    {
                        EmployeeId = c.Decimal(nullable: false, precision: 18, scale: 0, identity: true),
                        ContactType = c.Int(nullable: false),
                        ContactValue = c.String(nullable: false, maxLength: 1000),
                        ContactDesription = c.String(maxLength: 500),
                        CreatedById = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        UpdatedById = c.Int(nullable: false),
                        UpdatedDate = c.DateTime(),
                        ActionStatus = c.String(),
                        BranchId = c.Int(nullable: false),
                        UserId = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.EmployeeId);
            
            // Each added column is nullable with no default, so rows already in these tables get
            // NULL and the ALTER succeeds on non-empty tables. A non-nullable column with no
            // default would fail on any table that already holds rows.
            AddColumn("dbo.TblCustomAdditionalNumber", "BranchId", c => c.Int());
            AddColumn("dbo.TblCustomAdditionalNumber", "UserId", c => c.Int());
            AddColumn("dbo.tblContractDescripition", "BranchId", c => c.Int());
            AddColumn("dbo.tblContractDescripition", "UserId", c => c.Int());
            AddColumn("dbo.tblContractDetails", "BranchId", c => c.Int());
            AddColumn("dbo.tblContractDetails", "UserId", c => c.Int());
            AddColumn("dbo.tblCurrentBalance", "BranchId", c => c.Int());
            AddColumn("dbo.tblCurrentBalance", "UserId", c => c.Int());
            AddColumn("dbo.TblCustomOffice", "BranchId", c => c.Int());
            AddColumn("dbo.TblCustomOffice", "UserId", c => c.Int());
            AddColumn("dbo.TblCustomsPaymentPlan", "BranchId", c => c.Int());
            AddColumn("dbo.TblCustomsPaymentPlan", "UserId", c => c.Int());
            AddColumn("dbo.tblDeal", "BranchId", c => c.Int());
            AddColumn("dbo.tblDeal", "UserId", c => c.Int());
            AddColumn("dbo.tblDealDescription", "BranchId", c => c.Int());
            AddColumn("dbo.tblDealDescription", "UserId", c => c.Int());
            AddColumn("dbo.tblDealRaport", "BranchId", c => c.Int());
            AddColumn("dbo.tblDealRaport", "UserId", c => c.Int());
            AddColumn("dbo.tblDealReport", "BranchId", c => c.Int());
            AddColumn("dbo.tblDealReport", "UserId", c => c.Int());
            AddColumn("dbo.TblSettings", "BranchId", c => c.Int());
            AddColumn("dbo.TblSettings", "UserId", c => c.Int());
        }
        
        /// <summary>
        /// Undoes the schema change by removing objects in the opposite order to Up. That way
        /// nothing still depends on an object at the moment it is dropped.
        /// </summary>
        public override void Down()
        {
            // Removes the TblCategory foreign keys that point at dbo.tblUsers before its indexes
            // and table are removed. Each key is identified by its dependent table, its column and
            // its principal table.
            DropForeignKey("dbo.TblCategory", "Userid", "dbo.tblUsers");
            DropForeignKey("dbo.TblCategory", "UpdateById", "dbo.tblUsers");
            DropForeignKey("dbo.TblCategory", "CreatebyId", "dbo.tblUsers");
            // The index names must match those given to Index in Up exactly, including IX_Userid1.
            DropIndex("dbo.TblCategory", "IX_Userid1");
            DropIndex("dbo.TblCategory", "IX_UpdateById");
            DropIndex("dbo.TblCategory", "IX_CreatebyId");
            // Drops every BranchId/UserId pair added in Up, in reverse table order. Any values
            // written to these columns since Up ran are lost.
            DropColumn("dbo.TblSettings", "UserId");
            DropColumn("dbo.TblSettings", "BranchId");
            DropColumn("dbo.tblDealReport", "UserId");
            DropColumn("dbo.tblDealReport", "BranchId");
            DropColumn("dbo.tblDealRaport", "UserId");
            DropColumn("dbo.tblDealRaport", "BranchId");
            DropColumn("dbo.tblDealDescription", "UserId");
            DropColumn("dbo.tblDealDescription", "BranchId");
            DropColumn("dbo.tblDeal", "UserId");
            DropColumn("dbo.tblDeal", "BranchId");
            DropColumn("dbo.TblCustomsPaymentPlan", "UserId");
            DropColumn("dbo.TblCustomsPaymentPlan", "BranchId");
            DropColumn("dbo.TblCustomOffice", "UserId");
            DropColumn("dbo.TblCustomOffice", "BranchId");
            DropColumn("dbo.tblCurrentBalance", "UserId");
            DropColumn("dbo.tblCurrentBalance", "BranchId");
            DropColumn("dbo.tblContractDetails", "UserId");
            DropColumn("dbo.tblContractDetails", "BranchId");
            DropColumn("dbo.tblContractDescripition", "UserId");
            DropColumn("dbo.tblContractDescripition", "BranchId");
            DropColumn("dbo.TblCustomAdditionalNumber", "UserId");
            DropColumn("dbo.TblCustomAdditionalNumber", "BranchId");
            // Drops the five new tables in reverse of their creation order, last created first,
            // and all data in them is discarded.
            DropTable("dbo.tblEmployeeContact");
            DropTable("dbo.TblCustomsPayment");
            DropTable("dbo.TblCustomNumberTotals");
            DropTable("dbo.TblCustomNumber");
            DropTable("dbo.TblCategory");
        }
    }
}
