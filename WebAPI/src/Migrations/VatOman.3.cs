namespace WebAPI.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class VatOman : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(VatOman));
        
        string IMigrationMetadata.Id
        {
            get { return "202206050614398_VatForOman"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            AlterStoredProcedure(
                "dbo.StkTrnSaleMst_Ins",
                p => new
                    {
                        InvId = p.Int(),
                        SalPlanDate = p.DateTime(),
                        InvDateTime = p.DateTime(),
                        VchrNo = p.String(),
                        TaxablePerc = p.Decimal(precision: 18, scale: 3),
                        TaxableAmt = p.Decimal(precision: 18, scale: 3),
                        OtherAmt = p.Decimal(precision: 18, scale: 3),
                        DiscountAmt = p.Decimal(precision: 18, scale: 3),
                        TaxableGr = p.Decimal(precision: 18, scale: 3),
                        CashRefund = p.Decimal(precision: 18, scale: 3),
                        OtherCharges = p.Decimal(precision: 18, scale: 3),
                        VATPerc = p.Decimal(precision: 18, scale: 3),
                        Vat = p.Decimal(precision: 18, scale: 3),
                        NetAmt = p.Decimal(precision: 18, scale: 3),
                        PayTypeId = p.String(),
                        TransportNumber = p.String(),
                        Remark = p.String(),
                        Tenderamt = p.Decimal(precision: 18, scale: 3),
                        TenderCurId = p.String(),
                        ExchangeRate = p.Decimal(precision: 18, scale: 3),
                        Tenderamt2 = p.Decimal(precision: 18, scale: 3),
                        TenderCurid2 = p.String(),
                        ExchangeRate2 = p.Decimal(precision: 18, scale: 3),
                        PointsEarned = p.Int(),
                        ChequeAmount = p.Decimal(precision: 18, scale: 3),
                        CardAmount = p.Decimal(precision: 18, scale: 3),
                        CashAccId = p.String(),
                        ChequeAccId = p.String(),
                        CardAccId = p.String(),
                        CashReceived = p.Decimal(precision: 18, scale: 3),
                        CreditAmount = p.Decimal(precision: 18, scale: 3),
                        DrvThru = p.String(),
                        GeoLoc = p.String(),
                        CurrentLoyPoints = p.Decimal(precision: 18, scale: 3),
                        CostCentreID = p.Int(),
                        CmpID = p.Int(),
                        BrchID = p.Int(),
                        FnYearId = p.Int(),
                        UserID = p.Int(),
                        YearMonth = p.String(),
                        PCName = p.String(),
                        SpcSalUnitcost = p.Decimal(precision: 18, scale: 2),
                        SpcSalUnitComm = p.Decimal(precision: 18, scale: 2),
                        Bags = p.Int(),
                        VehicleId = p.String(),
                        Temperature = p.Decimal(precision: 18, scale: 3),
                        BatchSeg = p.Decimal(precision: 18, scale: 3),
                        BatchSeg2 = p.Decimal(precision: 18, scale: 3),
                        GreenCurryID = p.String(),
                        FlightDate = p.DateTime(),
                        gstid = p.String(),
                        POSINFO = p.String(),
                        POSType = p.String(),
                        CustomerName = p.String(),
                        REFUUID = p.String(),
                        REFNO = p.String(),
                        ExpensesAmount = p.Decimal(precision: 18, scale: 3),
                        ExpensesCode = p.String(),
                        ExpensesVatRate = p.Decimal(precision: 18, scale: 3),
                        ExpensesVatAmount = p.Decimal(precision: 18, scale: 3),
                        ExpensesProAccID = p.String(),
                        TaxAmount = p.Decimal(precision: 18, scale: 3),
                        TableID = p.String(),
                        WaiterID = p.String(),
                        NoofCustomers = p.Int(),
                        TakeAway = p.String(),
                        CanceledItems = p.String(),
                        ShiftId = p.String(),
                        LogTerminal = p.String(),
                        pLevel = p.Int(),
                    },
                body:
                    @"DECLARE @VoucherNo varchar(50)

	DECLARE @BaseCurrencyId nvarchar(50)
	DECLARE @tblDefinition TABLE(Data nvarchar(100))
	DECLARE @tblCompany TABLE(Data nvarchar(100))

	INSERT INTO @tblDefinition
	EXEC [dbo].[FN_DEFINITIONS_SEP33] 'Currency'

	SELECT @BaseCurrencyId=Data from @tblDefinition

	INSERT INTO @tblCompany
	EXEC [dbo].[FN_DEFINITIONS_SEP33] 'Company'




    EXEC @VoucherNo = dbo.FN_GENERATE_VOUCHER_NO_SEP33 @CmpID, @BrchID, @FnYearId, 'Sale'
  
    DECLARE @pPara2 int, @LocalSales nvarchar(20)
	SELECT @pPara2=Param2
	  FROM TblDefinitionMaster
		where cmpID=@CmpID and DefCode='LocalSales'
    
	select @LocalSales = case @pLevel	
		when 1 then sManual 
		else Param1
		end
	from dbo.TblGenGLHeads head
		inner join dbo.TblGenGLGroup gp on gp.GrpCode=head.GrpCode
		left outer join TblGenSACodes sac on sac.SAccID=head.SAccID and sac.CmpID=head.CmpID
		left outer join TblGenRateSettings rs on rs.CmpID=head.CmpID and head.GLID='VAT'+CAST(@pPara2 as nvarchar)
	where head.LedType IN ('M','D') and head.Active='Y'
		and head.CmpID=@CmpID
		and head.GLID = @LocalSales

    INSERT  INTO DBO.StkTrnSaleMst
            ( InvId ,
              SalPlanDate ,
              InvDateTime ,
              VchrNo ,
              TaxablePerc ,
              TaxableAmt ,
              OtherAmt ,
              DiscountAmt ,
              TaxableGr ,
              CashRefund ,
              OtherCharges ,
              VATPerc ,
              Vat ,
              NetAmt ,
              PayTypeId ,
              TransportNumber ,
              Remark ,
              Tenderamt ,
              TenderCurId ,
              ExchangeRate ,
              Tenderamt2 ,
              TenderCurid2 ,
              ExchangeRate2 ,
              PointsEarned ,
              ChequeAmount ,
              CardAmount ,
              CashAccId ,
              ChequeAccId ,
              CardAccId ,
              CashReceived ,
              CreditAmount ,
              DrvThru ,
              GeoLoc ,
              CurrentLoyPoints ,
              CostCentreID ,
              CmpID ,
              BrchID ,
              FnYearId ,
              UserID ,
              YearMonth ,
              PCName ,
              SpcSalUnitcost ,
              SpcSalUnitComm ,
              Bags ,
              VehicleId ,
              Temperature ,
              BatchSeg ,
              BatchSeg2 ,
              GreenCurryID ,
              FlightDate ,
              gstid ,
              POSINFO ,
              POSType ,
              CustomerName,
              REFUUID,
              REFNO,
              ExpensesAmount,
              ExpensesCode,
              ExpensesVatRate,
              ExpensesVatAmount,
              ExpensesProAccID,
              TaxAmount,
              TableID,
              WaiterID,
              NoofCustomers,
              TakeAway,
              CanceledItems,
              ShiftId,
              LogTerminal
            )
    VALUES  ( @InvId, --InvId
              @SalPlanDate, --SalPlanDate
              @InvDateTime, --InvDateTime
              @VchrNo, --VchrNo 
              @TaxablePerc, --TaxablePerc 
              @TaxableAmt, --TaxableAmt 
              dbo.FN_FC_TO_BC_982(@OtherAmt,ISNULL(@pLevel,1)), --OtherAmt 
              dbo.FN_FC_TO_BC_982(@DiscountAmt,-1), --DiscountAmt 
              dbo.FN_FC_TO_BC_982(@TaxableGr,ISNULL(@pLevel,1)), --TaxableGr 
              dbo.FN_FC_TO_BC_982(@CashRefund,ISNULL(@pLevel,1)), --CashRefund 
              dbo.FN_FC_TO_BC_982(@OtherCharges,ISNULL(@pLevel,1)), --OtherCharges 
              @VATPerc, --VATPerc 
              dbo.FN_FC_TO_BC_982(@Vat,ISNULL(@pLevel,1)), --Vat 
              dbo.FN_FC_TO_BC_982(@NetAmt,ISNULL(@pLevel,1)), --NetAmt 
              @PayTypeId, --PayTypeId 
              @TransportNumber, --TransportNumber 
              @Remark, --Remark 
              @Tenderamt, --Tenderamt 
              @BaseCurrencyId, --TenderCurId 
              @ExchangeRate, --ExchangeRate 
              dbo.FN_FC_TO_BC_982(@Tenderamt2,ISNULL(@pLevel,1)), --Tenderamt2 
              case @pLevel when 1 then @TenderCurid2 else @BaseCurrencyId end, --TenderCurid2 
              @ExchangeRate2, --ExchangeRate2 
              @PointsEarned, --PointsEarned 
              dbo.FN_FC_TO_BC_982(@ChequeAmount,ISNULL(@pLevel,1)), --ChequeAmount 
              dbo.FN_FC_TO_BC_982(@CardAmount,ISNULL(@pLevel,1)), --CardAmount 
              @CashAccId, --CashAccId 
              @ChequeAccId, --ChequeAccId 
              @CardAccId, --CardAccId 
              dbo.FN_FC_TO_BC_982(@CashReceived,ISNULL(@pLevel,1)), --CashReceived 
              dbo.FN_FC_TO_BC_982(@CreditAmount,ISNULL(@pLevel,1)), --CreditAmount 
              @DrvThru, --DrvThru 
              @GeoLoc, --GeoLoc 
              @CurrentLoyPoints, --CurrentLoyPoints 
              @CostCentreID, --CostCentreID 
              @CmpID, --CmpID 
              @BrchID, --BrchID 
              @FnYearId, --FnYearId 
              @UserID, --UserID 
              @YearMonth, --YearMonth 
              @PCName, --PCName
              @SpcSalUnitcost, --SpcSalUnitcost
              @SpcSalUnitComm, --SpcSalUnitComm 
              @Bags, --Bags 
              @VehicleId, --VehicleId 
              @Temperature, --Temperature 
              @BatchSeg, --BatchSeg 
              @BatchSeg2, --BatchSeg2 
              @GreenCurryID, --GreenCurryID
              @FlightDate, --FlightDate 
              @gstid, --gstid 
              @POSINFO, --POSINFO 
              @POSType, --POSType
              @CustomerName,
              @REFUUID,
              @REFNO,
              dbo.FN_FC_TO_BC_982(@ExpensesAmount,ISNULL(@pLevel,1)), --ExpensesAmount 
              @ExpensesCode, --ExpensesCode 
              @ExpensesVatRate, --ExpensesVatRate 
              @ExpensesVatAmount, --ExpensesVatAmount 
              @ExpensesProAccID, --ExpensesProAccID 
              dbo.FN_FC_TO_BC_982(@TaxAmount,ISNULL(@pLevel,1)), --TaxAmount 
              @TableID, --TableID 
              @WaiterID, --WaiterID 
              @NoofCustomers, --NoofCustomers 
              @TakeAway, --TakeAway 
              @CanceledItems, --CanceledItems 
              @ShiftId, --ShiftId 
              @LogTerminal --LogTerminal
            )


  DECLARE @Vat_GL nvarchar(50)

  IF @pLevel = 1 or -1 = (select COUNT(HdRecordID) from TblUsers where UserID=@UserID
	and (HdRecordID=0 Or HdRecordId in (SELECT HdRecordID from TblVoucherHelpDetail hd
	where hd.VoucherTypeCode = 'IV' and hd.CmpID = @CmpID and hd.BrchID = @BrchID
	and hd.FnYearId = @FnYearId)))

  begin

    select @Vat_GL=
	case when @pLevel=1 then VatAccID
	else GLID end
      from StkTrnSaleDtl WITH (NOLOCK) where @InvId = InvId --and InvType = @InvType 
	  and ISNULL(VatAccID,'')<>''

  end
  else
  begin

  select @Vat_GL=GLID
	from tblUsers
	inner join TblVoucherHelpDetail VHD WITH (NOLOCK) ON tblUsers.HdRecordId=VHD.HdRecordId
	inner join TblDefVoucherHelpMaster VHM WITH (NOLOCK) ON VHM.ROWID=VHD.ROWID
	where UserID = @UserID and DefCode='Vat_GL'
	and VoucherTypeCode = 'SA' 
	and VHD.CmpID = @CmpID and VHD.BrchID = @BrchID      
	and VHD.FnYearId = @FnYearId

  end

    If ( @VoucherNo = '' OR @VoucherNo is NULL )
    SET @VoucherNo = NULL

     EXEC  [dbo].[StkTrnSaleMst_Ins]
        @InvID = @InvId OUTPUT ,
        @SalPlanDate = @SalPlanDate ,
        @InvDateTime = @InvDateTime ,
        @VchrNo = @VoucherNo ,
        @TaxablePerc = @TaxablePerc ,
        @TaxableAmt = @TaxableAmt ,
        @OtherAmt = @OtherAmt ,
        @DiscountAmt = @DiscountAmt ,
        @TaxableGr = @TaxableGr ,
        @CashRefund = @CashRefund ,
        @OtherCharges = @OtherCharges ,
        @VATPerc = @VATPerc ,
        @Vat = @Vat ,
        @NetAmt = @NetAmt ,
        @PayTypeId = @PayTypeId ,
        @TransportNumber = @TransportNumber ,
        @Remark = @Remark ,
        @Tenderamt = @Tenderamt ,
        @TenderCurId = @TenderCurId ,
        @ExchangeRate = @ExchangeRate ,
        @Tenderamt2 = @Tenderamt2 ,
        @TenderCurid2 = @TenderCurid2 ,
        @ExchangeRate2 = @ExchangeRate2 ,
        @PointsEarned = @PointsEarned ,
        @ChequeAmount = @ChequeAmount ,
        @CardAmount = @CardAmount ,
        @CashAccId = @CashAccId ,
        @ChequeAccId = @ChequeAccId ,
        @CardAccId = @CardAccId ,
        @CashReceived = @CashReceived ,
        @CreditAmount = @CreditAmount ,
        @DrvThru = @DrvThru ,
        @GeoLoc = @GeoLoc ,
        @CurrentLoyPoints = @CurrentLoyPoints ,
        @CostCentreID = @CostCentreID ,
        @CmpID = @CmpID ,
        @BrchID = @BrchID ,
        @FnYearId = @FnYearId ,
        @UserID = @UserID ,
        @YearMonth = @YearMonth ,
        @PCName = @PCName ,
        @SpcSalUnitcost = @SpcSalUnitcost ,
        @SpcSalUnitComm = @SpcSalUnitComm,
        @Bags = @Bags ,
        @VehicleId = @VehicleId ,
        @Temperature = @Temperature ,
        @BatchSeg = @BatchSeg ,
        @BatchSeg2 = @BatchSeg2 ,
        @GreenCurryID = @GreenCurryID ,
        @FlightDate = @FlightDate ,
        @gstid = @gstid ,
        @POSINFO = @POSINFO ,
        @POSType = @POSType ,
        @CustomerName = @CustomerName,
        @REFUUID = @REFUUID,
        @REFNO = @REFNO,
         @ExpensesAmount = @ExpensesAmount ,
        @ExpensesCode = @ExpensesCode ,
        @ExpensesVatRate = @ExpensesVatRate ,
        @ExpensesVatAmount = @ExpensesVatAmount ,
        @ExpensesProAccID = @ExpensesProAccID ,
        @TaxAmount = @TaxAmount ,
        @TableID = @TableID ,
        @WaiterID = @WaiterID ,
        @NoofCustomers = @NoofCustomers ,
        @TakeAway = @TakeAway ,
        @CanceledItems = @CanceledItems ,
        @ShiftId = @ShiftId ,
        @LogTerminal = @LogTerminal,
        @pLevel = @pLevel,
        @pVatAccId = @Vat_GL


    IF ISNULL(@CardAccId,N'') <> N''
    BEGIN
      UPDATE TblAcVoucherDetail
      SET LinkGLID=@CardAccId,AmtFc=ABS(CardAmount) 
      FROM StkTrnSaleMst
      WHERE InvType='IV'
      AND StkTrnSaleMst.InvId=@InvId
      AND TblAcVoucherDetail.SLCode='IV'
      AND TblAcVoucherDetail.DocID=StkTrnSaleMst.InvId
      AND TblAcVoucherDetail.CmpID=@CmpID
      AND TblAcVoucherDetail.BrchID=@BrchID
      AND TblAcVoucherDetail.FnYearID=@FnYearId
      AND VoucherNo=@VchrNo
      AND TblAcVoucherDetail.LinkGLID <> @CashAccId
      AND TblAcVoucherDetail.LinkGLID <> @ChequeAccId
      AND AmtFc>0
    END

    IF ISNULL(@ChequeAccId,N'') <> N''
    BEGIN
      UPDATE TblAcVoucherDetail
      SET LinkGLID=@ChequeAccId,AmtFc=ABS(ChequeAmount) 
      FROM StkTrnSaleMst
      WHERE InvType='IV'
      AND InvId=@InvId
      AND CmpID=@CmpID
      AND BrchID=@BrchID
      AND FnYearID=@FnYearId
      AND VoucherNo=@VchrNo
      AND TblAcVoucherDetail.LinkGLID <> @CashAccId
      AND TblAcVoucherDetail.LinkGLID <> @CardAccId
      AND AmtFc>0
    END

    IF ISNULL(@CashAccId,N'') <> N''
    BEGIN

      update TblAcVoucherDetail
	  SET LinkGLID=@CashAccId,AmtFc = case when AmtFc>0 then abs(CashReceived) else -abs(CashReceived) end 
	  from StkTrnSaleMst 
	  where  InvType='IV'
	  and InvId=@InvId
      AND CmpID=@CmpID
      AND BrchID=@BrchID
      AND FnYearID=@FnYearId
      AND VoucherNo=@VchrNo
      AND TblAcVoucherDetail.LinkGLID<>@CardAccId
      AND TblAcVoucherDetail.LinkGLID<>@ChequeAccId
      AND AmtFc<>(TblAcVoucherDetail.AmtFc+ABS(CashReceived)-ABS(ChequeAmount)-ABS(CardAmount))
      AND (CashReceived<>0 or (ChequeAmount+CardAmount) = 0)
      AND TblAcVoucherDetail.VoucherlineId = (
		select top(1) tblAd2.VoucherlineId from TblAcVoucherDetail tblAd2
		where tblAd2.SLCode='IV' and tblAd2.DocID=@InvId
		and tblAd2.CmpID=@CmpID
		and tblAd2.BrchID=@BrchID
		and tblAd2.FnYearID=@FnYearId
		and tblAd2.VoucherNo=@VchrNo
		and ((tblAd2.AmtFc >0 and tblAd2.AmtFc + tblAd2.AmtCur = @CashReceived) or (tblAd2.AmtFc <0 and tblAd2.AmtFc + tblAd2.AmtCur = -@CashReceived))
		and tblAd2.LinkGLID<>@CardAccId
		and tblAd2.LinkGLID<>@ChequeAccId
      )

   END

  If @@error = 0
     Begin

	select CardAmount,ChequeAmount,@CashAccId,@ChequeAccId,CashReceived from StkTrnSaleMst where InvId = @InvId

	--Delete From HMS.TblHmsRestaurantOrder where BillNo = @VchrNo	
	--Delete from HMS.TblHmsTableStatus where Table_ID = @TableID
	
	DECLARE @CurrencyToOmaniConfigured as bit = 0,
			@Param2 as bigint,
			@Param2AccVhrType as nvarchar(10),
			@VatFC as decimal(18,3),
			@IsForTransaction bit = 1,
			@OmaniConversionRate as decimal(18,3)

	SELECT @OmaniConversionRate = ExchRate FROM TblcurrencyDefinition WHERE CurID = N'OMAN'
	if EXISTS(select * from TblUsers where UserID= @UserID and LoginStatus = 'Y' and ISNULL(HdRecordID, N'') != N'')
	BEGIN
		Select @CurrencyToOmaniConfigured=iif(@OmaniConversionRate =0,0,1);
		Select @Param2=Param2 from TblGenRateSettings where CmpId=@CmpID and GLID=CONCAT(N'VAT', @pPara2);
		Select @Param2AccVhrType=VType from dbo.tblAcVoucherType where  VTID=@Param2
		select @VatFC=Vat * @OmaniConversionRate from StkTrnSaleMst where InvId=@InvId
	END

	--	set customer name 
	
	declare @LocalCustomerCode nvarchar(50) = '';

	select @LocalCustomerCode=COALESCE(sm.CustID, p.ProjectCode) from StkTrnSaleMst  SM
		left join ProProjectMaster p on p.RowID=SM.PtNo
	 where InvId = @InvId

	if (ISNULL(@LocalCustomerCode,N'')<>N'')
	BEGIN

	UPDATE AD
		SET AD.SlName = case when ISNULL(AD.SlName,'') ='' THEN Cr.ACCUST_FULL_NAME ELSE AD.SlName END
		FROM TblAcVoucherDetail AD
		INNER JOIN 
		TblSLCustomer Cr on AD.LinkGLID = @LocalCustomerCode
		where AD.SLCode = 'IV' and AD.DocID = @InvId
	END

		--update GLID, Ref and TransDepID
		update TblAcVoucherDetail set GLID=@LocalCustomerCode,TransDepID=vouch.CostCentreID,Ref=vouch.VoucherNoSeq
		from 
		(select vd2.CmpID,vd2.BrchID,vd2.FnYearID,VHID,CostCentreID, (CASE SM.SalReturn WHEN 'N' THEN 'SA' WHEN 'Y' THEN 'SR' WHEN 'O' THEN 'OS' ELSE 'SA' END +'-'+ SM.VchrNo + CASE SM.SalReturn WHEN 'Y' THEN '(-)' WHEN 'O' THEN '(-)' ELSE '' END) as VoucherNoSeq from TblAcVoucherDetail vd2 
     inner join StkTrnSaleMst SM on vd2.DocID = SM.InvId
     where SLCode = 'IV' and vd2.DocID = @InvId
		and vd2.VoucherlineId = (select top(1) tblAd2.VoucherlineId from TblAcVoucherDetail tblAd2
		where tblAd2.SLCode='IV' and tblAd2.DocID=vd2.DocID
		and tblAd2.CmpID=vd2.CmpID
		and tblAd2.BrchID=vd2.BrchID
		and tblAd2.FnYearID=vd2.FnYearID)) vouch
		where SLCode = 'IV' and VHID=vouch.VHID
		and TransDepID<>vouch.CostCentreID and TblAcVoucherDetail.VoucherlineId = (select top(1) tblAd2.VoucherlineId from TblAcVoucherDetail tblAd2
		where tblAd2.SLCode='IV' and tblAd2.DocID=TblAcVoucherDetail.DocID
		and tblAd2.CmpID=TblAcVoucherDetail.CmpID
		and tblAd2.BrchID=TblAcVoucherDetail.BrchID
		and tblAd2.FnYearID=TblAcVoucherDetail.FnYearID)
		and TblAcVoucherDetail.CmpID=vouch.CmpID
		and TblAcVoucherDetail.BrchID=vouch.BrchID
		and TblAcVoucherDetail.FnYearID=vouch.FnYearID

	--	end
	
Update StkTrnSaleMst SET VchrNo = case pLevel when 1 then VchrNo else @VchrNo end,
BILLNO = case pLevel when 1 then BILLNO else @VchrNo end
where InvId = @InvId

Update StkTrnSaleDtl Set Cost = cast(cast([cost] as decimal(18,3))/0.461 as decimal(18,3)) where SalRtnRefID = N'add' and InvId = @InvId

    select p.VchrNo, '' As [ERR] from dbo.StkTrnSaleMst p where p.InvId = @InvId
    end");
        }
        
        public override void Down()
        {
        }
    }
}
