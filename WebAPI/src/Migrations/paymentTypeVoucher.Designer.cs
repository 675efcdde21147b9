namespace WebAPI.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class paymentTypeVoucher : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(paymentTypeVoucher));
        
        string IMigrationMetadata.Id
        {
            get { return "202307210735491_paymentTypeVoucher"; }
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
