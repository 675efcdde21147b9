/*
 * Adds two required decimal columns, Points and NetScracpWeight, to the StockTransfers table and
 * redefines its insert and update stored procedures so both carry the new values. Up must add the
 * columns before altering the procedures, since the new procedure bodies name those columns. The
 * partial class pairs with its metadata half, which supplies the migration Id and the stored model
 * snapshot that Entity Framework compares against.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class stockwithpoints : DbMigration
    {
        public override void Up()
        {
            // Precision 18 with scale 3 allows up to 15 digits before the decimal point and 3
            // after, as in 1234.567.
            AddColumn("dbo.StockTransfers", "Points", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            AddColumn("dbo.StockTransfers", "NetScracpWeight", c => c.Decimal(nullable: false, precision: 18, scale: 3));
            // The parameters cover every column except Id. After the insert, the body reads the
            // new key through scope_identity() and returns it as a one-row result, which Entity
            // Framework uses to set the entity's Id. The @@ROWCOUNT checks make it return no row
            // if the insert added none.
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
                        Points = p.Decimal(precision: 18, scale: 3),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        NetScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        Description = p.String(),
                        ExtraDes = p.String(),
                        ExrtaInt = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[StockTransfers]([ItemId], [ItemIdTo], [Karat], [KaratTo], [Date], [TagNo], [Points], [ScracpWeight], [NetScracpWeight], [From], [To], [Description], [ExtraDes], [ExrtaInt], [UserId])
                      VALUES (@ItemId, @ItemIdTo, @Karat, @KaratTo, @Date, @TagNo, @Points, @ScracpWeight, @NetScracpWeight, @From, @To, @Description, @ExtraDes, @ExrtaInt, @UserId)
                      
                      DECLARE @Id int
                      SELECT @Id = [Id]
                      FROM [dbo].[StockTransfers]
                      WHERE @@ROWCOUNT > 0 AND [Id] = scope_identity()
                      
                      SELECT t0.[Id]
                      FROM [dbo].[StockTransfers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[Id] = @Id"
            );
            
            // Every non-key column is overwritten from the parameters, including Points and
            // NetScracpWeight, so a caller must pass the current value of each column it means to
            // keep. Id only selects the row.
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
                        Points = p.Decimal(precision: 18, scale: 3),
                        ScracpWeight = p.Decimal(precision: 18, scale: 3),
                        NetScracpWeight = p.Decimal(precision: 18, scale: 3),
                        From = p.Int(),
                        To = p.Int(),
                        Description = p.String(),
                        ExtraDes = p.String(),
                        ExrtaInt = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[StockTransfers]
                      SET [ItemId] = @ItemId, [ItemIdTo] = @ItemIdTo, [Karat] = @Karat, [KaratTo] = @KaratTo, [Date] = @Date, [TagNo] = @TagNo, [Points] = @Points, [ScracpWeight] = @ScracpWeight, [NetScracpWeight] = @NetScracpWeight, [From] = @From, [To] = @To, [Description] = @Description, [ExtraDes] = @ExtraDes, [ExrtaInt] = @ExrtaInt, [UserId] = @UserId
                      WHERE ([Id] = @Id)"
            );
            
        }
        
        /// <summary>
        /// Drops the new columns and then throws, so this method does not revert the stored
        /// procedure changes made in Up.
        /// </summary>
        public override void Down()
        {
            // Columns are dropped in reverse of the order Up added them.
            DropColumn("dbo.StockTransfers", "NetScracpWeight");
            DropColumn("dbo.StockTransfers", "Points");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
