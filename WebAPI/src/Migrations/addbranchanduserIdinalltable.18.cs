using System;
using System.Data.Entity.Migrations;

namespace WebAPI.Migrations
{
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class addbranchanduserIdinalltable : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.Category", "BranchID", c => c.Int());
            AddColumn("dbo.Category", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.CategoryGroup", "BranchID", c => c.Int());
            AddColumn("dbo.CategoryGroup", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.CategoryType", "BranchID", c => c.Int());
            AddColumn("dbo.CategoryType", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.Customer", "BranchID", c => c.Int());
            AddColumn("dbo.Customer", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.CustomerGroup", "BranchID", c => c.Int());
            AddColumn("dbo.CustomerGroup", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.CustomerType", "BranchID", c => c.Int());
            AddColumn("dbo.CustomerType", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.ProductInStock", "BranchID", c => c.Int());
            AddColumn("dbo.ProductInStock", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.ProductOwner", "BranchID", c => c.Int());
            AddColumn("dbo.ProductOwner", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.RequireSampleStock", "BranchID", c => c.Int());
            AddColumn("dbo.RequireSampleStock", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.Supplier", "BranchID", c => c.Int());
            AddColumn("dbo.Supplier", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.SupplierGroup", "BranchID", c => c.Int());
            AddColumn("dbo.SupplierGroup", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.SupplierType", "BranchID", c => c.Int());
            AddColumn("dbo.SupplierType", "UpdatedUserId", c => c.String(maxLength: 15));
            AddColumn("dbo.Product", "BranchID", c => c.Int());
            AddColumn("dbo.Product", "UpdatedUserId", c => c.String(maxLength: 15));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Product", "UpdatedUserId");
            DropColumn("dbo.Product", "BranchID");
            DropColumn("dbo.SupplierType", "UpdatedUserId");
            DropColumn("dbo.SupplierType", "BranchID");
            DropColumn("dbo.SupplierGroup", "UpdatedUserId");
            DropColumn("dbo.SupplierGroup", "BranchID");
            DropColumn("dbo.Supplier", "UpdatedUserId");
            DropColumn("dbo.Supplier", "BranchID");
            DropColumn("dbo.RequireSampleStock", "UpdatedUserId");
            DropColumn("dbo.RequireSampleStock", "BranchID");
            DropColumn("dbo.ProductOwner", "UpdatedUserId");
            DropColumn("dbo.ProductOwner", "BranchID");
            DropColumn("dbo.ProductInStock", "UpdatedUserId");
            DropColumn("dbo.ProductInStock", "BranchID");
            DropColumn("dbo.CustomerType", "UpdatedUserId");
            DropColumn("dbo.CustomerType", "BranchID");
            DropColumn("dbo.CustomerGroup", "UpdatedUserId");
            DropColumn("dbo.CustomerGroup", "BranchID");
            DropColumn("dbo.Customer", "UpdatedUserId");
            DropColumn("dbo.Customer", "BranchID");
            DropColumn("dbo.CategoryType", "UpdatedUserId");
            DropColumn("dbo.CategoryType", "BranchID");
            DropColumn("dbo.CategoryGroup", "UpdatedUserId");
            DropColumn("dbo.CategoryGroup", "BranchID");
            DropColumn("dbo.Category", "UpdatedUserId");
            DropColumn("dbo.Category", "BranchID");
        }
    }
}
