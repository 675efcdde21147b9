/*
 * Adds a required integer BillNo column to dbo.Vouchers and rewrites the Voucher_Insert and
 * Voucher_Update stored procedures so they accept a BillNo parameter and write it. Up adds the
 * column before it alters either procedure. Down removes the column but cannot restore the older
 * procedure bodies.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class billnoinvoucher : DbMigration
    {
        /// <summary>
        /// The column has to exist before the procedures are altered, because both new bodies name
        /// [BillNo].
        /// </summary>
        public override void Up()
        {
            // The column is declared non-nullable, so each insert or update through these
            // procedures must supply a BillNo value.
            AddColumn("dbo.Vouchers", "BillNo", c => c.Int(nullable: false));
            // The INSERT column list and VALUES list follow the same order as the parameters.
            // After the insert, scope_identity() finds the new VoucherId and the procedure returns
            // it as a one-row result set. The @@ROWCOUNT > 0 checks leave that result empty when
            // nothing was inserted. Dr and Cr are decimal(18,3), so an input of 12.3456 is stored
            // with three decimals as 12.346.
            AlterStoredProcedure(
                "dbo.Voucher_Insert",
                p => new
                    {
                        BillNo = p.Int(),
                        VoucheNo = p.String(),
                        AccountCode = p.String(),
                        AccountName = p.String(),
                        DDate = p.DateTime(),
                        Dr = p.Decimal(precision: 18, scale: 3),
                        Cr = p.Decimal(precision: 18, scale: 3),
                        Type = p.String(maxLength: 200),
                        Description = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(maxLength: 15),
                        ParentCode = p.String(),
                        HeadCode = p.Int(),
                        OrderNO = p.Int(),
                        RID = p.Int(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"INSERT [dbo].[Vouchers]([BillNo], [VoucheNo], [AccountCode], [AccountName], [DDate], [Dr], [Cr], [Type], [Description], [TransactionId], [FormType], [ParentCode], [HeadCode], [OrderNO], [RID], [Status], [BranchId], [UserId])
                      VALUES (@BillNo, @VoucheNo, @AccountCode, @AccountName, @DDate, @Dr, @Cr, @Type, @Description, @TransactionId, @FormType, @ParentCode, @HeadCode, @OrderNO, @RID, @Status, @BranchId, @UserId)
                      
                      DECLARE @VoucherId int
                      SELECT @VoucherId = [VoucherId]
                      FROM [dbo].[Vouchers]
                      WHERE @@ROWCOUNT > 0 AND [VoucherId] = scope_identity()
                      
                      SELECT t0.[VoucherId]
                      FROM [dbo].[Vouchers] AS t0
                      WHERE @@ROWCOUNT > 0 AND t0.[VoucherId] = @VoucherId"
            );
            
            // Each call overwrites every column, BillNo included, on the single row whose
            // VoucherId matches, and returns no result set.
            AlterStoredProcedure(
                "dbo.Voucher_Update",
                p => new
                    {
                        VoucherId = p.Int(),
                        BillNo = p.Int(),
                        VoucheNo = p.String(),
                        AccountCode = p.String(),
                        AccountName = p.String(),
                        DDate = p.DateTime(),
                        Dr = p.Decimal(precision: 18, scale: 3),
                        Cr = p.Decimal(precision: 18, scale: 3),
                        Type = p.String(maxLength: 200),
                        Description = p.String(),
                        TransactionId = p.Int(),
                        FormType = p.String(maxLength: 15),
                        ParentCode = p.String(),
                        HeadCode = p.Int(),
                        OrderNO = p.Int(),
                        RID = p.Int(),
                        Status = p.String(),
                        BranchId = p.Int(),
                        UserId = p.String(),
                    },
                body:
                    @"UPDATE [dbo].[Vouchers]
                      SET [BillNo] = @BillNo, [VoucheNo] = @VoucheNo, [AccountCode] = @AccountCode, [AccountName] = @AccountName, [DDate] = @DDate, [Dr] = @Dr, [Cr] = @Cr, [Type] = @Type, [Description] = @Description, [TransactionId] = @TransactionId, [FormType] = @FormType, [ParentCode] = @ParentCode, [HeadCode] = @HeadCode, [OrderNO] = @OrderNO, [RID] = @RID, [Status] = @Status, [BranchId] = @BranchId, [UserId] = @UserId
                      WHERE ([VoucherId] = @VoucherId)"
            );
            
        }
        
        /// <summary>
        /// The drop is recorded first. The procedure changes have no scaffolded reverse, so the
        /// method then throws NotSupportedException and a downgrade through this migration stops
        /// there.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.Vouchers", "BillNo");
            throw new NotSupportedException("Scaffolding create or alter procedure operations is not supported in down methods.");
        }
    }
}
