namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class addsalesmeninsalestable : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(addsalesmeninsalestable));
        
        string IMigrationMetadata.Id
        {
            get { return "202210250741597_add-salesmen-in-sales-table"; }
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
            AddColumn("dbo.Sales", "SaleMenChildCode", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Sales", "SaleMenChildCode");
        }
    }
}
