#pragma warning disable 1591

namespace WebAPI.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class orderinsaleno : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(orderinsaleno));
        
        string IMigrationMetadata.Id
        {
            get { return "202211180719533_order-in-saleno"; }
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
