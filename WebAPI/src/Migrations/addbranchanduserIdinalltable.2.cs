/*
 * An Entity Framework code-based migration that adds branch name and user id columns to Table1,
 * Table2 and Sales, a user id to Branch, and budget, source, coordinate and allocation fields to
 * Sales. Up applies the columns and Down removes them in reverse order.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addbranchanduserIdinalltable : DbMigration
    {
        public override void Up()
        {
            // Each c.String() column is nullable, so existing rows get null and need no default.
            AddColumn("dbo.Table1", "BranchName", c => c.String());
            AddColumn("dbo.Table1", "UserId", c => c.String());
            AddColumn("dbo.Table2", "BranchName", c => c.String());
            AddColumn("dbo.Table2", "UserId", c => c.String());
            AddColumn("dbo.Branch", "UserId", c => c.String());
            AddColumn("dbo.Sales", "Budget", c => c.String());
            AddColumn("dbo.Sales", "GeneralSource", c => c.String());
            AddColumn("dbo.Sales", "Longitude", c => c.String());
            AddColumn("dbo.Sales", "Latitude", c => c.String());
            AddColumn("dbo.Sales", "BranchName", c => c.String());
            AddColumn("dbo.Sales", "UserId", c => c.String());
            // Unlike the string columns, IsAllocated is non-nullable.
            AddColumn("dbo.Sales", "IsAllocated", c => c.Boolean(nullable: false));
        }
        
        /// <summary>
        /// Dropping these columns discards any data stored in them.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.Sales", "IsAllocated");
            DropColumn("dbo.Sales", "UserId");
            DropColumn("dbo.Sales", "BranchName");
            DropColumn("dbo.Sales", "Latitude");
            DropColumn("dbo.Sales", "Longitude");
            DropColumn("dbo.Sales", "GeneralSource");
            DropColumn("dbo.Sales", "Budget");
            DropColumn("dbo.Branch", "UserId");
            DropColumn("dbo.Table2", "UserId");
            DropColumn("dbo.Table2", "BranchName");
            DropColumn("dbo.Table1", "UserId");
            DropColumn("dbo.Table1", "BranchName");
        }
    }
}
