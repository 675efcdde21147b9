/*
 * Adds a string column Karat to dbo.SaleSplits and rewrites the SaleSplit_Insert and
 * SaleSplit_Update stored procedures so they take and store the new value. Up makes both changes,
 * while Down drops the column and then throws.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addkaratsalesplit : DbMigration
    {
        public override void Up()
        {
            // The column is added first because both procedure bodies below reference [Karat].
            AddColumn("dbo.SaleSplits", "Karat", c => c.String());
            // The insert reads back the new row's key through scope_identity(), which returns the
            // identity made by this statement, and the final SELECT hands that Id to the caller;
            // the @@ROWCOUNT checks return no row if nothing was inserted.
            AlterStoredProcedure(
                "dbo.SaleSplit_Insert",
                p => new
                    {
                        TagNo = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        ItemId = p.Int(),
                        Date = p.DateTime(),
                        Status = p.String(),
                        Description = p.String(),
                        Karat = p.String(),
                    },
                body:
                    @"INSERT [dbo].[SaleSplits]([TagNo], [NetWeight], [Qty], [ItemId], [Date], [Status], [Description], [Karat])
                      VALUES (@TagNo, @NetWeight, @Qty, @ItemId, @Date, @Status, @Description, @Karat)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[SaleSplits]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[SaleSplits] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Every column, Karat included, is set from its parameter and matched on Id, so a
            // caller that leaves a value out overwrites the stored one.
            AlterStoredProcedure(
                "dbo.SaleSplit_Update",
                p => new
                    {
                        Id = p.Int(),
                        TagNo = p.String(),
                        NetWeight = p.Decimal(precision: 18, scale: 3),
                        Qty = p.Decimal(precision: 18, scale: 3),
                        ItemId = p.Int(),
                        Date = p.DateTime(),
                        Status = p.String(),
                        Description = p.String(),
                        Karat = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[SaleSplits]
                      SET [TagNo] = @TagNo, [NetWeight] = @NetWeight, [Qty] = @Qty, [ItemId] = @ItemId, [Date] = @Date, [Status] = @Status, [Description] = @Description, [Karat] = @Karat
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        public override void Down()
        {
            DropColumn("dbo.SaleSplits", "Karat");
            // The procedure bodies are not reverted here: the exception is raised after the column
            // has already been dropped.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
