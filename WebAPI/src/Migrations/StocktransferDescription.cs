/*
 * Adds three columns to the StockTransfers table and rewrites its insert and update stored
 * procedures so they carry the new values. Up changes the table first and then the procedures,
 * whose SQL bodies name the new columns. Down drops the columns in reverse order and then throws,
 * so it never reverts the procedure bodies.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class StocktransferDescription : DbMigration
    {
        /// <summary>
        /// Column additions come before the procedure changes because both procedure bodies
        /// reference Description, ExtraDes and ExrtaInt.
        /// </summary>
        public override void Up()
        {
            AddColumn("dbo.StockTransfers", "Description", c => c.String());
            AddColumn("dbo.StockTransfers", "ExtraDes", c => c.String());
            // Unlike the two string columns, this one is declared non-nullable, so every row must
            // hold an integer value.
            AddColumn("dbo.StockTransfers", "ExrtaInt", c => c.Int(nullable: false));
            
            // The insert returns the new row's key to the caller by reading scope_identity() into
            // @Id and then selecting that Id. The @@ROWCOUNT > 0 checks mean no Id is returned
            // when the INSERT affected no rows.
            AlterStoredProcedure(
                "dbo.StockTransfers_Insert",
                p => new
                    {
                        ItemId = p.Int(),
                        ItemIdTo = p.Int(),
                        Karat = p.Int(),
                        KaratTo = p.Int(),
                        Date = p.DateTime(),
                        TagNo = p.String(),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        SenferName = p.String(),
                        RecieveName = p.String(),
                        UserId = p.Int(),
                        Description = p.String(),
                        ExtraDes = p.String(),
                        ExrtaInt = p.Int(),
                    },
                body:
                    @"INSERT [dbo].[StockTransfers]([ItemId], [ItemIdTo], [Karat], [KaratTo], [Date], [TagNo], [ScracpWeight], [From], [To], [Description], [ExtraDes], [ExrtaInt], [UserId])
                      VALUES (@ItemId, @ItemIdTo, @Karat, @KaratTo, @Date, @TagNo, @ScracpWeight, @From, @To, @Description, @ExtraDes, @ExrtaInt, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[StockTransfers]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[StockTransfers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // The update overwrites every listed column of the row whose Id matches @Id, so
            // callers must pass current values for fields they are not changing, including the
            // three new ones.
            AlterStoredProcedure(
                "dbo.StockTransfers_Update",
                p => new
                    {
                        Id = p.Int(),
                        ItemId = p.Int(),
                        ItemIdTo = p.Int(),
                        Karat = p.Int(),
                        KaratTo = p.Int(),
                        Date = p.DateTime(),
                        TagNo = p.String(),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        SenferName = p.String(),
                        RecieveName = p.String(),
                        UserId = p.Int(),
                        Description = p.String(),
                        ExtraDes = p.String(),
                        ExrtaInt = p.Int(),
                    },
                body:
                    @"UPDATE [dbo].[StockTransfers]
                      SET [ItemId] = @ItemId, [ItemIdTo] = @ItemIdTo, [Karat] = @Karat, [KaratTo] = @KaratTo, [Date] = @Date, [TagNo] = @TagNo, [ScracpWeight] = @ScracpWeight, [From] = @From, [To] = @To, [Description] = @Description, [ExtraDes] = @ExtraDes, [ExrtaInt] = @ExrtaInt, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse of the order Up added them.
            DropColumn("dbo.StockTransfers", "ExrtaInt");
            DropColumn("dbo.StockTransfers", "ExtraDes");
            DropColumn("dbo.StockTransfers", "Description");
            // Because this always throws, any rollback through Down ends in a
            // NotSupportedException after the column drops.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
