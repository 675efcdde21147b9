namespace WebAPI.Migrations
{
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class updatestonenametable : IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(updatestonenametable));
        
        string IMigrationMetadata.Id
        {
            get { return "202212080638558_update-stone-name-table"; }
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
