namespace WebAPI.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class addFeildinOrderDetailaddtableOrderImage : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(addFeildinOrderDetailaddtableOrderImage));
        
        string IMigrationMetadata.Id
        {
            get { return "202209271021542_add-Feild-in-OrderDetail-add-table-OrderImage"; }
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
