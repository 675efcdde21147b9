/*
 * Extends the schema so that rows in many tables carry an integer BranchId, and also adds a UserId
 * to Employees and Payments and an OrderNum to journal vouchers. Up adds the columns and Down
 * removes exactly the same set in reverse order. Applying and then reverting therefore leaves the
 * tables as before, minus any values written into the new columns. Entity Framework's migration
 * runner calls these two methods, and the other half of this partial class supplies the
 * migration's Id and its stored target model.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// Adds each column with AddColumn. Most are int NOT NULL, so every existing row must hold
        /// some branch value once this runs.
        /// </summary>
        public override void Up()
        {
            // Tables named with the tbl prefix and unprefixed ones such as dbo.Employees and
            // dbo.Payments all get the same BranchId definition.
            AddColumn("dbo.tblSubGroup", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblModule", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblGroup", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblAccount", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblJobType", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblJobPosition", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblJobOrder", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblJournalVoucher", "BranchId", c => c.Int(nullable: false));
            // Unlike BranchId, OrderNum is nullable, so voucher rows may leave it empty.
            AddColumn("dbo.tblJournalVoucher", "OrderNum", c => c.Int());
            AddColumn("dbo.tblJournalVoucherDetail", "BranchId", c => c.Int(nullable: false));
            // BranchId is nullable here, the only table in this list where a row may have no
            // branch.
            AddColumn("dbo.tblJournalVouchersType", "BranchId", c => c.Int());
            AddColumn("dbo.tblJobTitle", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblItemCard", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblItemType", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblJobCategoryPricing", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblJobCategory", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblEmployee", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblJournalEntry", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblJobCandidate", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblLead", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblLeadOpportunity", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblPermission", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblPaymentMethod", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblRolePermession", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblSalesProject", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblShippingCompany", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblPrefix", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblStatus", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.Employees", "BranchId", c => c.Int(nullable: false));
            // Employees gets UserId as a string, while Payments gets it as a non-nullable int, so
            // the two UserId columns cannot hold the same kind of value.
            AddColumn("dbo.Employees", "UserId", c => c.String());
            AddColumn("dbo.tblSaleOrder", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.tblClient", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.Payments", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.Payments", "UserId", c => c.Int(nullable: false));
            // dbo.PaymentMethods is a different table from dbo.tblPaymentMethod above, and both
            // gain their own BranchId.
            AddColumn("dbo.PaymentMethods", "BranchId", c => c.Int(nullable: false));
        }
        
        /// <summary>
        /// Drops every column Up added, in reverse order. If a column added in Up were left out
        /// here, reverting and reapplying would fail because that column would already exist. Any
        /// data stored in these columns is lost.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.PaymentMethods", "BranchId");
            DropColumn("dbo.Payments", "UserId");
            DropColumn("dbo.Payments", "BranchId");
            DropColumn("dbo.tblClient", "BranchId");
            DropColumn("dbo.tblSaleOrder", "BranchId");
            DropColumn("dbo.Employees", "UserId");
            DropColumn("dbo.Employees", "BranchId");
            DropColumn("dbo.tblStatus", "BranchId");
            DropColumn("dbo.tblPrefix", "BranchId");
            DropColumn("dbo.tblShippingCompany", "BranchId");
            DropColumn("dbo.tblSalesProject", "BranchId");
            DropColumn("dbo.tblRolePermession", "BranchId");
            DropColumn("dbo.tblPaymentMethod", "BranchId");
            DropColumn("dbo.tblPermission", "BranchId");
            DropColumn("dbo.tblLeadOpportunity", "BranchId");
            DropColumn("dbo.tblLead", "BranchId");
            DropColumn("dbo.tblJobCandidate", "BranchId");
            DropColumn("dbo.tblJournalEntry", "BranchId");
            DropColumn("dbo.tblEmployee", "BranchId");
            DropColumn("dbo.tblJobCategory", "BranchId");
            DropColumn("dbo.tblJobCategoryPricing", "BranchId");
            DropColumn("dbo.tblItemType", "BranchId");
            DropColumn("dbo.tblItemCard", "BranchId");
            DropColumn("dbo.tblJobTitle", "BranchId");
            DropColumn("dbo.tblJournalVouchersType", "BranchId");
            DropColumn("dbo.tblJournalVoucherDetail", "BranchId");
            // Both OrderNum and BranchId are removed from tblJournalVoucher, matching the two
            // columns Up added to that table.
            DropColumn("dbo.tblJournalVoucher", "OrderNum");
            DropColumn("dbo.tblJournalVoucher", "BranchId");
            DropColumn("dbo.tblJobOrder", "BranchId");
            DropColumn("dbo.tblJobPosition", "BranchId");
            DropColumn("dbo.tblJobType", "BranchId");
            DropColumn("dbo.tblAccount", "BranchId");
            DropColumn("dbo.tblGroup", "BranchId");
            DropColumn("dbo.tblModule", "BranchId");
            DropColumn("dbo.tblSubGroup", "BranchId");
        }
    }
}
