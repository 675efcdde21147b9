namespace WebAPI.Migrations
{
using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class _20aug : DbMigration
    {
        public override void Up()
        {
        }
        
        public override void Down()
        {
        }
    }
}
