/*
 * Entity Framework migration that removes the length limit on the Branches name column and
 * re-issues the insert and update stored procedures for that table. Up widens the column and then
 * alters both procedures. Down puts back the 20-character limit and then throws, so reverting past
 * this migration stops with NotSupportedException.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class maxBranchLentgh : DbMigration
    {
        public override void Up()
        {
            // A String column with no maxLength is mapped with no length limit, where Down uses
            // 20.
            AlterColumn("dbo.Branches", "name", c => c.String());
            // The insert returns the new id by reading scope_identity(); the @@ROWCOUNT checks
            // yield no row if the insert affected none.
            AlterStoredProcedure(
                "dbo.Branch_Insert",
                p => new
                    {
                        name = p.String(),
                        address = p.String(),
                        phoneNo = p.String(),
                        deleteStatus = p.Boolean(),
                    },
                body:
                    @"INSERT [dbo].[Branches]([name], [address], [phoneNo], [deleteStatus])
                      VALUES (@name, @address, @phoneNo, @deleteStatus)
                      
                      DECLARE @id int
                      SELECT @id = [id]
                      FROM [dbo].[Branches]
                      WHERE @@ROWCOUNT > 0 AND [id] = scope_identity()
                      
                      SELECT t0.[id]
                      FROM [dbo].[Branches] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[id] = @id"
            );
            
            // The update matches on id alone and writes all four columns.
            AlterStoredProcedure(
                "dbo.Branch_Update",
                p => new
                    {
                        id = p.Int(),
                        name = p.String(),
                        address = p.String(),
                        phoneNo = p.String(),
                        deleteStatus = p.Boolean(),
                    },
                body:
                    @"UPDATE [dbo].[Branches]
                      SET [name] = @name, [address] = @address, [phoneNo] = @phoneNo, [deleteStatus] = @deleteStatus
                      WHERE ([id] = @id)"
            );
            
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Branches", "name", c => c.String(maxLength: 20));
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
