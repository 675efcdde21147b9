namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class addpurchaseSaleWorkerOrderIdsinalltable : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.CashVoucher", "CashVoucherNo", c => c.String());
            AddColumn("dbo.CashVoucher", "CashVoucher_Date", c => c.DateTime(nullable: false));
            AddColumn("dbo.CashVoucher", "CashVoucher_Narration", c => c.String());
            AddColumn("dbo.CashVoucher", "CashVoucher_Amount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.CashVoucher", "Comp_ID", c => c.Int(nullable: false));
            AddColumn("dbo.CashVoucher", "Company_ID", c => c.Int(nullable: false));
            AddColumn("dbo.CashVoucher", "Finance_ID", c => c.Int(nullable: false));
            AddColumn("dbo.AccLedgerDetail", "Company_ID", c => c.Int(nullable: false));
            AddColumn("dbo.AccProperty", "Company_ID", c => c.Int(nullable: false));
            AddColumn("dbo.AccLedgerDetail", "Finance_ID", c => c.Int(nullable: false));
            AddColumn("dbo.InOrderAdditionalAmount", "PurchaseAdditionalPerc", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.OutOrderAdditionalAmount", "SalesAdditionalPerc", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            CreateStoredProcedure(
                "dbo.CashVoucher_Insert",
                p => new
                    {
                        CashVoucherId = p.Int(),
                        CashVoucherNo = p.String(),
                        CashVoucher_Date = p.DateTime(),
                        CashVoucher_Narration = p.String(),
                        CashVoucher_Amount = p.Decimal(precision: 18, scale: 2),
                        Acc_LedgerId = p.Int(),
                        LedgerName = p.String(),
                        CashBank_Id = p.Int(),
                        CashBank_LedgerName = p.String(),
                        LoginUserId = p.Int(),
                        Prefix = p.String(),
                        SuffixPrefixDet_Id = p.Int(),
                        TDS_LedgerId = p.Int(),
                        TDSAmount = p.Decimal(precision: 18, scale: 2),
                        GST_LedgerId = p.Int(),
                        GSTAmount = p.Decimal(precision: 18, scale: 2),
                        GST_Type = p.String(),
                        Round_Amount = p.Decimal(precision: 18, scale: 2),
                        Round_LedgerId = p.Int(),
                        Round_Amount_L = p.Decimal(precision: 18, scale: 2),
                        Comp_ID = p.Int(),
                        Company_ID = p.Int(),
                        Finance_ID = p.Int(),
                    },
                body:
                    @"DECLARE @CashVoucherId_out INT
                      DECLARE @UId INT
                    
                      
                      IF (@CashVoucherId = 0) 
                      BEGIN
                          DECLARE @COUNTER INT 
                          DECLARE @CASH_CUR VARCHAR(10)
                          DECLARE @CASH_LAST_NO VARCHAR(10)
                          DECLARE @curruntVoucherNo VARCHAR(20)
                          
                          SET @CASH_CUR =(case when @Prefix = ' ' then '' else @Prefix end) +'/'+
                                           Convert(varchar(10),(YEAR( @CashVoucher_Date)))+ '/'+
                                          Convert(varchar(10),(MONTH( @CashVoucher_Date)))+ '/'+
                                          Convert(varchar(10),(DAY( @CashVoucher_Date)))

                          SET @CASH_LAST_NO = '0000' + CONVERT(VARCHAR(MAX), (select isnull(MAX(SuffixPrefixDet_Id),0) + 1 from [CashVoucher]))

                          SET @COUNTER=LEN(LTRIM(RTRIM(@CASH_LAST_NO)))
                            SET @COUNTER=LEN(LTRIM(RTRIM(@CASH_LAST_NO)))

                           Update SuffixPrefix Set Prefix = @CASH_CUR, CurrentNo =  @CASH_LAST_NO where TransactionName  = 'CashVoucher' 
           
                          Insert Into [CashVoucher](
                          [CashVoucherNo],
                          [CashVoucher_Date],
                          [CashVoucher_Narration],
                          [CashVoucher_Amount],[Acc_LedgerId],[LedgerName],[CashBank_Id],[CashBank_LedgerName],[LoginUserId],
                          [Prefix], [SuffixPrefixDet_Id],[TDS_LedgerId],[TDSAmount],[GST_LedgerId],[GSTAmount],[GST_Type],
                          [Round_Amount],[Round_LedgerId],[Round_Amount_L],[Comp_ID],[Company_ID],[Finance_ID])
                            VALUES(
                          @CASH_LAST_NO,
                          @CashVoucher_Date,
                          @CashVoucher_Narration,
                          @CashVoucher_Amount,@Acc_LedgerId,@LedgerName,  @CashBank_Id,@CashBank_LedgerName ,@LoginUserId,
                          @Prefix,@CASH_LAST_NO,@TDS_LedgerId,@TDSAmount,@GST_LedgerId,@GSTAmount,@GST_Type,
                          @Round_Amount,@Round_LedgerId,@Round_Amount_L,@Comp_ID,@Company_ID,@Finance_ID)
                         SET @CashVoucherId_out=Scope_Identity()
                         SELECT @CashVoucherId_out

                         END ELSE BEGIN
                                                      
                          Update [CashVoucher] set
                          [CashVoucherNo] = [CashVoucherNo],
                          [CashVoucher_Date] = @CashVoucher_Date,
                          [CashVoucher_Narration] = @CashVoucher_Narration,
                          [CashVoucher_Amount] = @CashVoucher_Amount,
                          [Acc_LedgerId] = @Acc_LedgerId,[LedgerName] = @LedgerName,[CashBank_Id] = @CashBank_Id,
                          [CashBank_LedgerName] = @CashBank_LedgerName,[LoginUserId] = @LoginUserId,[Prefix]=@Prefix ,
                          [SuffixPrefixDet_Id] = @CashVoucherId,[TDS_LedgerId] = @TDS_LedgerId,
                          [TDSAmount] = @TDSAmount,[GST_LedgerId] = @GST_LedgerId,[GSTAmount] = @GSTAmount,
                          [GST_Type] = @GST_Type,[Round_Amount] = @Round_Amount,[Round_LedgerId] = @Round_LedgerId,
                          [Round_Amount_L] = @Round_Amount_L,
                          [Comp_ID] = @Comp_ID,
                          [Company_ID] = @Company_ID,
                          [Finance_ID] = @Finance_ID
                          WHERE CashVoucherId = @CashVoucherId
                      select @CashVoucherId
                      END
                "
            );
            
            CreateStoredProcedure(
                "dbo.CashVoucher_Update",
                p => new
                    {
                        CashVoucherId = p.Int(),
                        CashVoucherNo = p.String(),
                        CashVoucher_Date = p.DateTime(),
                        CashVoucher_Narration = p.String(),
                        CashVoucher_Amount = p.Decimal(precision: 18, scale: 2),
                        Acc_LedgerId = p.Int(),
                        LedgerName = p.String(),
                        CashBank_Id = p.Int(),
                        CashBank_LedgerName = p.String(),
                        LoginUserId = p.Int(),
                        Prefix = p.String(),
                        SuffixPrefixDet_Id = p.Int(),
                        TDS_LedgerId = p.Int(),
                        TDSAmount = p.Decimal(precision: 18, scale: 2),
                        GST_LedgerId = p.Int(),
                        GSTAmount = p.Decimal(precision: 18, scale: 2),
                        GST_Type = p.String(),
                        Round_Amount = p.Decimal(precision: 18, scale: 2),
                        Round_LedgerId = p.Int(),
                        Round_Amount_L = p.Decimal(precision: 18, scale: 2),
                        Comp_ID = p.Int(),
                        Company_ID = p.Int(),
                        Finance_ID = p.Int(),
                    },
                body:
                    @"UPDATE [dbo].[CashVoucher]
                      SET [CashVoucherNo] = @CashVoucherNo
                          ,[CashVoucher_Date] = @CashVoucher_Date
                          ,[CashVoucher_Narration] = @CashVoucher_Narration
                          ,[CashVoucher_Amount] = @CashVoucher_Amount
                          ,[Acc_LedgerId] = @Acc_LedgerId
                          ,[LedgerName] = @LedgerName
                          ,[CashBank_Id] = @CashBank_Id
                          ,[CashBank_LedgerName] = @CashBank_LedgerName
                          ,[LoginUserId] = @LoginUserId
                          ,[Prefix] = @Prefix
                          ,[SuffixPrefixDet_Id] = @SuffixPrefixDet_Id
                          ,[TDS_LedgerId] = @TDS_LedgerId
                          ,[TDSAmount] = @TDSAmount
                          ,[GST_LedgerId] = @GST_LedgerId
                          ,[GSTAmount] = @GSTAmount
                          ,[GST_Type] = @GST_Type
                          ,[Round_Amount] = @Round_Amount
                          ,[Round_LedgerId] = @Round_LedgerId
                          ,[Round_Amount_L] = @Round_Amount_L
                          ,[Comp_ID] = @Comp_ID
                          ,[Company_ID] = @Company_ID
                          ,[Finance_ID] = @Finance_ID
                      WHERE CashVoucherId = @CashVoucherId"
            );
            
        }
        
        public override void Down()
        {
            DropStoredProcedure("dbo.CashVoucher_Update");
            DropStoredProcedure("dbo.CashVoucher_Insert");
            DropColumn("dbo.OutOrderAdditionalAmount", "SalesAdditionalPerc");
            DropColumn("dbo.InOrderAdditionalAmount", "PurchaseAdditionalPerc");
            DropColumn("dbo.AccLedgerDetail", "Finance_ID");
            DropColumn("dbo.AccProperty", "Company_ID");
            DropColumn("dbo.AccLedgerDetail", "Company_ID");
            DropColumn("dbo.CashVoucher", "Finance_ID");
            DropColumn("dbo.CashVoucher", "Company_ID");
            DropColumn("dbo.CashVoucher", "Comp_ID");
            DropColumn("dbo.CashVoucher", "CashVoucher_Amount");
            DropColumn("dbo.CashVoucher", "CashVoucher_Narration");
            DropColumn("dbo.CashVoucher", "CashVoucher_Date");
            DropColumn("dbo.CashVoucher", "CashVoucherNo");
        }
    }
}
