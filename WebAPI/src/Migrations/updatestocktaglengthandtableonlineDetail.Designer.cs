namespace WebAPI.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class updatestocktaglengthandtableonlineDetail : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(updatestocktaglengthandtableonlineDetail));
        
        string IMigrationMetadata.Id
        {
            get { return "202211080726279_update-stock-tag-length-and-table-onlineDetail"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
