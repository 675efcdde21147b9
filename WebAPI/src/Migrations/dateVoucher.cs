/*
 * An Entity Framework code-first migration that adds a nullable Date column to the CurrencyDetails
 * and GoldDetails tables. It then redefines the insert and update stored procedures for both
 * tables so that they take a @Date parameter and write it. Up adds the columns before altering the
 * procedures, and each procedure's parameter list matches the column list used in its SQL body.
 * Down removes the two columns and then throws NotSupportedException.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class dateVoucher : DbMigration
    {
        /// <summary>
        /// Applies the schema change. The columns are added first so that the four procedure bodies
        /// below name a [Date] column that already exists when they are altered.
        /// </summary>
        public override void Up()
        {
            // No nullable: false is passed, so the new column accepts NULL. Rows that already
            // exist in either table keep a NULL Date after this runs.
            AddColumn("dbo.CurrencyDetails", "Date", c => c.DateTime());
            AddColumn("dbo.GoldDetails", "Date", c => c.DateTime());
            // Redefines the insert procedure with @Date placed between @CurrencyRate and @Remarks,
            // in the same position in both the parameter list and the column list. After the
            // INSERT, the new key is read back through scope_identity(). The @@ROWCOUNT > 0 guard
            // on the first SELECT skips the lookup when the insert wrote nothing. The guard on the
            // second SELECT depends on the first SELECT having found a row. So a successful insert
            // returns exactly one CurrencyDetailId, and a failed one returns an empty result.
            AlterStoredProcedure(
                "dbo.CurrencyDetail_Insert",
                p => new
                    {
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Net = p.Decimal(precision: 18, scale: 3),
                        CurrencyRate = p.Decimal(precision: 18, scale: 3),
                        Date = p.DateTime(),
                        Remarks = p.String(),
                        ConvertType = p.String(),
                        GoldRate = p.String(),
                        MasterType = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(),
                        ChildCode = p.String(),
                        Status = p.String(),
                        Vno = p.String(),
                    },
                body:
                    @"INSERT [dbo].[CurrencyDetails]([PaymentId], [PaymentType], [Description], [Amount], [Net], [CurrencyRate], [Date], [Remarks], [ConvertType], [GoldRate], [MasterType], [TransactionId], [FormType], [ChildCode], [Status], [Vno])
                      VALUES (@PaymentId, @PaymentType, @Description, @Amount, @Net, @CurrencyRate, @Date, @Remarks, @ConvertType, @GoldRate, @MasterType, @TransactionId, @FormType, @ChildCode, @Status, @Vno)
                      
                      DECLARE @CurrencyDetailId int
                      SELECT @CurrencyDetailId = [CurrencyDetailId]
                      FROM [dbo].[CurrencyDetails]
                      WHERE @@ROWCOUNT > 0 AND [CurrencyDetailId] = scope_identity()
                      
                      SELECT t0.[CurrencyDetailId]
                      FROM [dbo].[CurrencyDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[CurrencyDetailId] = @CurrencyDetailId"
            );
            
            // The update procedure overwrites every column, Date included, on the row whose
            // CurrencyDetailId matches. A caller must therefore pass every value, including an
            // unchanged Date, or that column is overwritten with whatever is sent. If no row has
            // that id, the procedure changes nothing.
            AlterStoredProcedure(
                "dbo.CurrencyDetail_Update",
                p => new
                    {
                        CurrencyDetailId = p.Int(),
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        Amount = p.Decimal(precision: 18, scale: 3),
                        Net = p.Decimal(precision: 18, scale: 3),
                        CurrencyRate = p.Decimal(precision: 18, scale: 3),
                        Date = p.DateTime(),
                        Remarks = p.String(),
                        ConvertType = p.String(),
                        GoldRate = p.String(),
                        MasterType = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(),
                        ChildCode = p.String(),
                        Status = p.String(),
                        Vno = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[CurrencyDetails]
                      SET [PaymentId] = @PaymentId, [PaymentType] = @PaymentType, [Description] = @Description, [Amount] = @Amount, [Net] = @Net, [CurrencyRate] = @CurrencyRate, [Date] = @Date, [Remarks] = @Remarks, [ConvertType] = @ConvertType, [GoldRate] = @GoldRate, [MasterType] = @MasterType, [TransactionId] = @TransactionId, [FormType] = @FormType, [ChildCode] = @ChildCode, [Status] = @Status, [Vno] = @Vno
                      WHERE ([CurrencyDetailId] = @CurrencyDetailId)"
            );
            
            // The gold insert procedure follows the same pattern as the currency insert procedure,
            // with @Date between @Kaat_Point and @Karat. The decimal parameters keep different
            // scales: Weight and Net use 3 decimal places, while Pureweight and Kaat_Point use 4.
            // Any change to these parameters has to match the scales of the columns they write.
            AlterStoredProcedure(
                "dbo.GoldDetail_Insert",
                p => new
                    {
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        MasterType = p.String(),
                        ConvertType = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(),
                        ChildCode = p.String(),
                        ItemId = p.Int(),
                        GoldRate = p.String(),
                        Weight = p.Decimal(precision: 18, scale: 3),
                        Pureweight = p.Decimal(precision: 18, scale: 4),
                        Kaat_Point = p.Decimal(precision: 18, scale: 4),
                        Date = p.DateTime(),
                        Karat = p.String(),
                        Status = p.String(),
                        Vno = p.String(),
                        Net = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"INSERT [dbo].[GoldDetails]([PaymentId], [PaymentType], [Description], [MasterType], [ConvertType], [TransactionId], [FormType], [ChildCode], [ItemId], [GoldRate], [Weight], [Pureweight], [Kaat_Point], [Date], [Karat], [Status], [Vno], [Net])
                      VALUES (@PaymentId, @PaymentType, @Description, @MasterType, @ConvertType, @TransactionId, @FormType, @ChildCode, @ItemId, @GoldRate, @Weight, @Pureweight, @Kaat_Point, @Date, @Karat, @Status, @Vno, @Net)
                      
                      DECLARE @GoldDetailId int
                      SELECT @GoldDetailId = [GoldDetailId]
                      FROM [dbo].[GoldDetails]
                      WHERE @@ROWCOUNT > 0 AND [GoldDetailId] = scope_identity()
                      
                      SELECT t0.[GoldDetailId]
                      FROM [dbo].[GoldDetails] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[GoldDetailId] = @GoldDetailId"
            );
            
            // Overwrites all gold detail columns, including Date, on the row keyed by
            // GoldDetailId. The parameter order and decimal scales match the insert procedure
            // above, and a GoldDetailId that matches no row changes nothing.
            AlterStoredProcedure(
                "dbo.GoldDetail_Update",
                p => new
                    {
                        GoldDetailId = p.Int(),
                        PaymentId = p.Int(),
                        PaymentType = p.String(),
                        Description = p.String(),
                        MasterType = p.String(),
                        ConvertType = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(),
                        ChildCode = p.String(),
                        ItemId = p.Int(),
                        GoldRate = p.String(),
                        Weight = p.Decimal(precision: 18, scale: 3),
                        Pureweight = p.Decimal(precision: 18, scale: 4),
                        Kaat_Point = p.Decimal(precision: 18, scale: 4),
                        Date = p.DateTime(),
                        Karat = p.String(),
                        Status = p.String(),
                        Vno = p.String(),
                        Net = p.Decimal(precision: 18, scale: 3),
                    },
                body:
                    @"UPDATE [dbo].[GoldDetails]
                      SET [PaymentId] = @PaymentId, [PaymentType] = @PaymentType, [Description] = @Description, [MasterType] = @MasterType, [ConvertType] = @ConvertType, [TransactionId] = @TransactionId, [FormType] = @FormType, [ChildCode] = @ChildCode, [ItemId] = @ItemId, [GoldRate] = @GoldRate, [Weight] = @Weight, [Pureweight] = @Pureweight, [Kaat_Point] = @Kaat_Point, [Date] = @Date, [Karat] = @Karat, [Status] = @Status, [Vno] = @Vno, [Net] = @Net
                      WHERE ([GoldDetailId] = @GoldDetailId)"
            );
            
        }
        
        /// <summary>
        /// Reverses the column additions, dropping them in the opposite order from the one Up used
        /// to add them.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.GoldDetails", "Date");
            DropColumn("dbo.CurrencyDetails", "Date");
            // The exception is raised only after both DropColumn operations have been queued.
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
