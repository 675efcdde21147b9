namespace WebAPI.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class silverInGoldRate : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(silverInGoldRate));
        
        string IMigrationMetadata.Id
        {
            get { return "202510221120535_silverInGoldRate"; }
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
