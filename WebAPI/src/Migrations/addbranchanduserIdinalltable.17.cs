/*
 * Entity Framework 6 code-first migration that changes fourteen tables in the dbo schema. Up gives
 * each table a non-nullable integer BranchId and UserId column, and gives SectorCategories two
 * non-nullable decimal columns as well. Down removes exactly these thirty columns, walking the
 * tables in the reverse of Up's order. Applying Up and then Down returns the tables to their
 * earlier shape but loses any data the new columns held.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        /// <summary>
        /// Runs when the database is migrated forward past this migration. Each call adds a column
        /// to an existing table, so every table named here must already exist or the migration
        /// fails. The columns come in pairs for each table, BranchId first and then UserId.
        /// </summary>
        public override void Up()
        {
            // nullable: false means these columns accept no NULLs, so later inserts into these
            // tables must supply both values.
            AddColumn("dbo.AssessementItems", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.AssessementItems", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.ClientAssessements", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.ClientAssessements", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.Clients", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.Clients", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.ClientTypes", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.ClientTypes", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.DebtAnalysis", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.DebtAnalysis", "UserId", c => c.Int(nullable: false));
            // Precision 18 with scale 3 holds at most 18 digits, 3 of them after the decimal
            // point. That leaves fifteen digits before the point, so the largest magnitude is
            // 999999999999999.999.
            AddColumn("dbo.SectorCategories", "MinValues", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AddColumn("dbo.SectorCategories", "MaxValue", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AddColumn("dbo.SectorCategories", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.SectorCategories", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.SectorRanges", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.SectorRanges", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.Sectors", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.Sectors", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.CustomerTypes", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.CustomerTypes", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.UtilitieSettings", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.UtilitieSettings", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.Utilities", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.Utilities", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.UtilityRates", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.UtilityRates", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.ReportTemplateSettings", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.ReportTemplateSettings", "UserId", c => c.Int(nullable: false));
            AddColumn("dbo.ExpenseCategories", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.ExpenseCategories", "UserId", c => c.Int(nullable: false));
        }
        
        /// <summary>
        /// Runs on rollback and mirrors Up in reverse, removing UserId before BranchId for each
        /// table; values stored in the dropped columns are lost.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.ExpenseCategories", "UserId");
            DropColumn("dbo.ExpenseCategories", "BranchId");
            DropColumn("dbo.ReportTemplateSettings", "UserId");
            DropColumn("dbo.ReportTemplateSettings", "BranchId");
            DropColumn("dbo.UtilityRates", "UserId");
            DropColumn("dbo.UtilityRates", "BranchId");
            DropColumn("dbo.Utilities", "UserId");
            DropColumn("dbo.Utilities", "BranchId");
            DropColumn("dbo.UtilitieSettings", "UserId");
            DropColumn("dbo.UtilitieSettings", "BranchId");
            DropColumn("dbo.CustomerTypes", "UserId");
            DropColumn("dbo.CustomerTypes", "BranchId");
            DropColumn("dbo.Sectors", "UserId");
            DropColumn("dbo.Sectors", "BranchId");
            DropColumn("dbo.SectorRanges", "UserId");
            DropColumn("dbo.SectorRanges", "BranchId");
            DropColumn("dbo.SectorCategories", "UserId");
            DropColumn("dbo.SectorCategories", "BranchId");
            // SectorCategories is the one table with four columns to drop: the two decimal columns
            // from Up as well as BranchId and UserId.
            DropColumn("dbo.SectorCategories", "MaxValue");
            DropColumn("dbo.SectorCategories", "MinValues");
            DropColumn("dbo.DebtAnalysis", "UserId");
            DropColumn("dbo.DebtAnalysis", "BranchId");
            DropColumn("dbo.ClientTypes", "UserId");
            DropColumn("dbo.ClientTypes", "BranchId");
            DropColumn("dbo.Clients", "UserId");
            DropColumn("dbo.Clients", "BranchId");
            DropColumn("dbo.ClientAssessements", "UserId");
            DropColumn("dbo.ClientAssessements", "BranchId");
            DropColumn("dbo.AssessementItems", "UserId");
            DropColumn("dbo.AssessementItems", "BranchId");
        }
    }
}
