namespace WebAPI.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class addbranchanduserIdinalltable : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(addbranchanduserIdinalltable));
        
        string IMigrationMetadata.Id
        {
            get { return "201811201053444_addbranchanduserIdinalltable"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AddColumn("dbo.CampPartner", "Branch", c => c.Int());
            AddColumn("dbo.CampPartner", "AddedByUserId", c => c.Int());
            AddColumn("dbo.CampPartner", "ModifiedByUserId", c => c.Int());
            AddColumn("dbo.GridComplaint", "BranchId", c => c.Int());
            AddColumn("dbo.GridFeedback", "BranchId", c => c.Int());
            AddColumn("dbo.GridFeedback", "AddedByUserId", c => c.Int());
            AddColumn("dbo.GridFeedback", "ModifiedByUserId", c => c.Int());
            AddColumn("dbo.GridPriceMaster", "BranchId", c => c.Int());
            AddColumn("dbo.GridPriceMaster", "AddedByUserId", c => c.Int());
            AddColumn("dbo.OTSpaceMaster", "BranchId", c => c.Int());
            AddColumn("dbo.OTSpaceMaster", "AddedByUserId", c => c.Int());
            AddColumn("dbo.OTSpaceMaster", "ModifiedByUserId", c => c.Int(nullable: false));
            AddColumn("dbo.PatientGrid", "AddedByUserId", c => c.Int());
            AddColumn("dbo.PatientGrid", "ModifiedByUserId", c => c.Int());
            AddColumn("dbo.PatientRegistration", "AddedByUserId", c => c.Int());
            AddColumn("dbo.PriceMatserDetails", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.WorkSpaceMaster", "BranchId", c => c.Int(nullable: false));
            AddColumn("dbo.WorkSpaceMaster", "AddedByUserId", c => c.Int(nullable: false));
            AddColumn("dbo.WorkSpaceMaster", "ModifiedByUserId", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.WorkSpaceMaster", "ModifiedByUserId");
            DropColumn("dbo.WorkSpaceMaster", "AddedByUserId");
            DropColumn("dbo.WorkSpaceMaster", "BranchId");
            DropColumn("dbo.PriceMatserDetails", "BranchId");
            DropColumn("dbo.PatientRegistration", "AddedByUserId");
            DropColumn("dbo.PatientGrid", "ModifiedByUserId");
            DropColumn("dbo.PatientGrid", "AddedByUserId");
            DropColumn("dbo.OTSpaceMaster", "ModifiedByUserId");
            DropColumn("dbo.OTSpaceMaster", "AddedByUserId");
            DropColumn("dbo.OTSpaceMaster", "BranchId");
            DropColumn("dbo.GridPriceMaster", "AddedByUserId");
            DropColumn("dbo.GridPriceMaster", "BranchId");
            DropColumn("dbo.GridFeedback", "ModifiedByUserId");
            DropColumn("dbo.GridFeedback", "AddedByUserId");
            DropColumn("dbo.GridFeedback", "BranchId");
            DropColumn("dbo.GridComplaint", "BranchId");
            DropColumn("dbo.CampPartner", "ModifiedByUserId");
            DropColumn("dbo.CampPartner", "AddedByUserId");
            DropColumn("dbo.CampPartner", "Branch");
        }
    }
}
