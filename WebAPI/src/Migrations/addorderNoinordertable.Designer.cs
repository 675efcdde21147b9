namespace WebAPI.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class addorderNoinordertable : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(addorderNoinordertable));
        
        string IMigrationMetadata.Id
        {
            get { return "202301040754005_add-orderNo-in-order-table"; }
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
