/*
 * An Entity Framework 6 migration that creates the SampleDetails and Samples tables, plus insert,
 * update and delete stored procedures for each table. Up creates both tables first and then the
 * six procedures. Down removes the procedures and then the tables, in the reverse of that order.
 * No foreign key joins the two tables; SampleNo is an ordinary integer column in both.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class addsampletables : DbMigration
    {
        /// <summary>
        /// Runs when the migration is applied. Each table gets a bigint identity Id as its primary
        /// key, so callers never supply Id on insert.
        /// </summary>
        public override void Up()
        {
            // String columns are nullable and capped at 50 characters. SampleNo, SampleDate,
            // ReturnDate and BranchId are declared non-nullable, so every row must carry a value
            // for each of them.
            CreateTable(
                "dbo.SampleDetails",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        SampleNo = c.Int(nullable: false),
                        SItemId = c.String(maxLength: 50),
                        TagNo = c.String(maxLength: 50),
                        SampleDate = c.DateTime(nullable: false),
                        ReturnDate = c.DateTime(nullable: false),
                        Status = c.String(maxLength: 50),
                        BranchId = c.Int(nullable: false),
                        UserId = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Id);
            
            // Has the same key, date and branch layout as SampleDetails, but carries AccountNo,
            // SaleMenChildCode and CompletedDate. Description is the only column allowed 100
            // characters.
            CreateTable(
                "dbo.Samples",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        SampleNo = c.Int(nullable: false),
                        AccountNo = c.String(maxLength: 50),
                        SaleMenChildCode = c.String(maxLength: 50),
                        SampleDate = c.DateTime(nullable: false),
                        CompletedDate = c.DateTime(nullable: false),
                        Status = c.String(maxLength: 50),
                        Description = c.String(maxLength: 100),
                        BranchId = c.Int(nullable: false),
                        UserId = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.Id);
            
            // Takes every column except Id, inserts one row, and returns the new Id as a
            // one-column result set. scope_identity() reads the identity generated in the current
            // scope, so identities created by other sessions or by triggers are not picked up.
            // Each @@ROWCOUNT guard checks the statement just before it. If the insert wrote no
            // row, @Id stays NULL and the final select returns no rows. Example: an insert that
            // receives Id 42 sets @Id to 42, and the final select returns a single row holding 42.
            CreateStoredProcedure(
                "dbo.SampleDetail_Insert",
                p => new
                    {
                        SampleNo = p.Int(),
                        SItemId = p.String(maxLength: 50),
                        TagNo = p.String(maxLength: 50),
                        SampleDate = p.DateTime(),
                        ReturnDate = p.DateTime(),
                        Status = p.String(maxLength: 50),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 50),
                    },
                body:
                    @"INSERT [dbo].[SampleDetails]([SampleNo], [SItemId], [TagNo], [SampleDate], [ReturnDate], [Status], [BranchId], [UserId])
                      VALUES (@SampleNo, @SItemId, @TagNo, @SampleDate, @ReturnDate, @Status, @BranchId, @UserId)
                      
                      DECLARE @Id bigint
                      SELECT @Id = [Id]
                      FROM [dbo].[SampleDetails]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[SampleDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Overwrites every column of the row whose Id matches @Id. An Id that does not exist
            // updates zero rows and raises no error. A NULL passed for a non-nullable column makes
            // the update fail.
            CreateStoredProcedure(
                "dbo.SampleDetail_Update",
                p => new
                    {
                        Id = p.Long(),
                        SampleNo = p.Int(),
                        SItemId = p.String(maxLength: 50),
                        TagNo = p.String(maxLength: 50),
                        SampleDate = p.DateTime(),
                        ReturnDate = p.DateTime(),
                        Status = p.String(maxLength: 50),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 50),
                    },
                body:
                    @"UPDATE [dbo].[SampleDetails]
                      SET [SampleNo] = @SampleNo, [SItemId] = @SItemId, [TagNo] = @TagNo, [SampleDate] = @SampleDate, [ReturnDate] = @ReturnDate, [Status] = @Status, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
            // Removes the row whose Id matches @Id. Nothing is removed if the Id is absent.
            CreateStoredProcedure(
                "dbo.SampleDetail_Delete",
                p => new
                    {
                        Id = p.Long(),
                    },
                body:
                    @"DELETE [dbo].[SampleDetails]
                      WHERE ([Id] = @Id)"
            );
            
            // Follows the same insert-then-return-Id pattern as SampleDetail_Insert, here against
            // Samples. Description accepts up to 100 characters, matching its column.
            CreateStoredProcedure(
                "dbo.Sample_Insert",
                p => new
                    {
                        SampleNo = p.Int(),
                        AccountNo = p.String(maxLength: 50),
                        SaleMenChildCode = p.String(maxLength: 50),
                        SampleDate = p.DateTime(),
                        CompletedDate = p.DateTime(),
                        Status = p.String(maxLength: 50),
                        Description = p.String(maxLength: 100),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 50),
                    },
                body:
                    @"INSERT [dbo].[Samples]([SampleNo], [AccountNo], [SaleMenChildCode], [SampleDate], [CompletedDate], [Status], [Description], [BranchId], [UserId])
                      VALUES (@SampleNo, @AccountNo, @SaleMenChildCode, @SampleDate, @CompletedDate, @Status, @Description, @BranchId, @UserId)
                      
                      DECLARE @Id bigint
                      SELECT @Id = [Id]
                      FROM [dbo].[Samples]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[Samples] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Works like SampleDetail_Update: it rewrites all nine data columns of Samples for the
            // given Id.
            CreateStoredProcedure(
                "dbo.Sample_Update",
                p => new
                    {
                        Id = p.Long(),
                        SampleNo = p.Int(),
                        AccountNo = p.String(maxLength: 50),
                        SaleMenChildCode = p.String(maxLength: 50),
                        SampleDate = p.DateTime(),
                        CompletedDate = p.DateTime(),
                        Status = p.String(maxLength: 50),
                        Description = p.String(maxLength: 100),
                        BranchId = p.Int(),
                        UserId = p.String(maxLength: 50),
                    },
                body:
                    @"UPDATE [dbo].[Samples]
                      SET [SampleNo] = @SampleNo, [AccountNo] = @AccountNo, [SaleMenChildCode] = @SaleMenChildCode, [SampleDate] = @SampleDate, [CompletedDate] = @CompletedDate, [Status] = @Status, [Description] = @Description, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
            // Removes a single Samples row by Id. It does not touch any SampleDetails rows that
            // share its SampleNo.
            CreateStoredProcedure(
                "dbo.Sample_Delete",
                p => new
                    {
                        Id = p.Long(),
                    },
                body:
                    @"DELETE [dbo].[Samples]
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        /// <summary>
        /// Reverts Up. The procedures are dropped before the tables, and both groups go in the
        /// reverse of their creation order. Dropping the tables discards all of their rows.
        /// </summary>
        public override void Down()
        {
            DropStoredProcedure("dbo.Sample_Delete");
            DropStoredProcedure("dbo.Sample_Update");
            DropStoredProcedure("dbo.Sample_Insert");
            DropStoredProcedure("dbo.SampleDetail_Delete");
            DropStoredProcedure("dbo.SampleDetail_Update");
            DropStoredProcedure("dbo.SampleDetail_Insert");
            DropTable("dbo.Samples");
            DropTable("dbo.SampleDetails");
        }
    }
}
