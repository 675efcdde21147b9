/*
 * Adds three SQL Server stored procedures through an Entity Framework 6 code-based migration.
 * Together they read and write lead records kept in two tables: a header table, RocIDLeadMgmt, and
 * a detail table, rocLeadMgntDetails, whose RocID column points at a header's ID. AddEditLeadMgmt
 * can create a header and always adds one detail row under it. AddEditLeadMgntDetailSP inserts or
 * updates a single detail row for a header the caller already has. GetLeadMgmtDetailsByIDSP reads
 * back every detail row for one header. Down drops all three, so rolling the migration back
 * removes the procedures but leaves the tables and their rows as they are.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class _20aug : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Runs when the database is migrated forward to this migration. Each CreateStoredProcedure
        /// call emits a CREATE PROCEDURE statement, and each entry in its lambda becomes a
        /// parameter named after that entry. For example, p.Decimal(precision: 18, scale: 3)
        /// becomes a decimal(18,3) parameter, and p.Long() becomes a bigint. The bodies refer to
        /// these parameters by the same names with an @ prefix. Renaming an entry without also
        /// editing the SQL text would leave the body pointing at a variable that is not declared,
        /// and SQL Server would then fail to create the procedure.
        /// </summary>
        public override void Up()
        {
            // Saves a lead in one call, returning the header key as a one-row, one-column result.
            // When @ID is 0, it inserts a header row and reads the new key with SCOPE_IDENTITY().
            // That function returns only identities generated in this scope, so an insert done by
            // a trigger cannot take its place. The header row is stamped with @UserId as
            // CreatedBy, GETDATE() for CreatedDate and LastUpdateTime, NULL modification fields,
            // and empty strings for AddressLine5 to AddressLine7. Any other @ID is taken as an
            // existing header key and the header is left unchanged. In both cases, a new detail
            // row is inserted with RocID set to that key and PaymentType set to an empty string.
            // Example: ID=0 creates header 57, adds one detail row under 57, and returns 57. A
            // later call with ID=57 adds a second detail row under 57 and again returns 57. If @ID
            // is NULL, the comparison @ID=0 is not true, so the ELSE branch sets @RocID to NULL.
            CreateStoredProcedure(
                "dbo.AddEditLeadMgmt",
                p => new
                    {
                        ID = p.Long(),
                        UserId = p.Int(),
                        Branch = p.String(),
                        BranchLocation = p.String(),
                        ShowRoomTypeID = p.Int(),
                        AddressLine1 = p.String(),
                        AddressLine4 = p.String(),
                        BrokerCode = p.Decimal(precision: 18, scale: 3),
                        BrokerName = p.Decimal(precision: 18, scale: 3),
                        CustomerCode = p.Decimal(precision: 18, scale: 3),
                        CustomerName = p.Decimal(precision: 18, scale: 3),
                        BillingBrokerCode = p.Decimal(precision: 18, scale: 3),
                        BillingBrokerName = p.Decimal(precision: 18, scale: 3),
                        BillingBranch = p.String(),
                        BillingBranchLocation = p.Decimal(precision: 18, scale: 3),
                        OwnerCode = p.String(),
                        OwnerName = p.Decimal(precision: 18, scale: 3),
                        ProjectName = p.String(),
                        Location = p.Decimal(precision: 18, scale: 3),
                        Tower = p.Decimal(precision: 18, scale: 3),
                        Wing = p.String(),
                        Flat_Unit = p.Decimal(precision: 18, scale: 3),
                        SpecsOfFlat_UnitCode = p.Decimal(precision: 18, scale: 3),
                        Category = p.Decimal(precision: 18, scale: 3),
                        Band = p.Decimal(precision: 18, scale: 3),
                        CarpetArea = p.Decimal(precision: 18, scale: 3),
                        SuperArea = p.String(),
                        UnitChargeableArea = p.String(),
                        PlotArea = p.String(),
                        BuildupArea = p.String(),
                        RERAArea = p.String(),
                        AllowancePercentage = p.Decimal(precision: 18, scale: 3),
                        AgreementValue = p.Decimal(precision: 18, scale: 3),
                        AgreementValueRs = p.Int(),
                        ADRegistration = p.String(),
                        RanLetter = p.String(),
                        RanLtrNo = p.Decimal(precision: 18, scale: 3),
                        StampDutyValuation = p.Decimal(precision: 18, scale: 3),
                        StampDutyRs = p.Decimal(precision: 18, scale: 3),
                        StampPercentage = p.Decimal(precision: 18, scale: 3),
                        StampDAFS = p.Decimal(precision: 18, scale: 3),
                        RegistrationValuation = p.Decimal(precision: 18, scale: 3),
                        RegistrationRs = p.Decimal(precision: 18, scale: 3),
                        RegPercentage = p.Decimal(precision: 18, scale: 3),
                        DocumentNo = p.Decimal(precision: 18, scale: 3),
                        DocumentDate = p.Decimal(precision: 18, scale: 3),
                        RANDocumentNo = p.String(),
                        RANDocumentDate = p.String(),
                        BillingFor = p.Decimal(precision: 18, scale: 3),
                        PaymentFor = p.Decimal(precision: 18, scale: 3),
                        CustomerDuePercentage = p.Decimal(precision: 18, scale: 3),
                        CalculatedAmount = p.Decimal(precision: 18, scale: 3),
                        BrokerReferalPercent = p.Decimal(precision: 18, scale: 3),
                        BrokerReferalRs = p.Decimal(precision: 18, scale: 3),
                        BrokerReferalServiceRate = p.Decimal(precision: 18, scale: 3),
                        BrokerReferalServiceRs = p.Decimal(precision: 18, scale: 3),
                        AgreementSecPercent = p.Decimal(precision: 18, scale: 3),
                        AgreementSecRS = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxRate = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxRs = p.Decimal(precision: 18, scale: 3),
                        AgreementSecTotal = p.Decimal(precision: 18, scale: 3),
                        RegistrationPercent = p.Decimal(precision: 18, scale: 3),
                        RegistrationRS = p.Decimal(precision: 18, scale: 3),
                        RegServicePercent = p.Decimal(precision: 18, scale: 3),
                        RegistrationTotal = p.Decimal(precision: 18, scale: 3),
                        FirstBillPercent = p.Decimal(precision: 18, scale: 3),
                        FirstBillRS = p.Decimal(precision: 18, scale: 3),
                        SecondBillPercent = p.Decimal(precision: 18, scale: 3),
                        SecondBillRS = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxRatePercent = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxRatePercentRS = p.Decimal(precision: 18, scale: 3),
                        TotalPercent = p.Decimal(precision: 18, scale: 3),
                        TotalRS = p.Decimal(precision: 18, scale: 3),
                        FinalBillPercent = p.Decimal(precision: 18, scale: 3),
                        FinalBillRS = p.Decimal(precision: 18, scale: 3),
                        ServiceRatePercent = p.Decimal(precision: 18, scale: 3),
                        ServiceRateRS = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxPercent = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxTax = p.Decimal(precision: 18, scale: 3),
                        TotalBillPercent = p.Decimal(precision: 18, scale: 3),
                        TotalBillAmount = p.Decimal(precision: 18, scale: 3),
                        TotalFirstBill = p.Decimal(precision: 18, scale: 3),
                        TBD = p.String(),
                        PaymentMode = p.Decimal(precision: 18, scale: 3),
                        PaymentComments = p.String(maxLength: 20000),
                        UnitSaleDate = p.String(),
                        NameofSalesExecutive = p.String(),
                        NameofTeamLeader = p.String(),
                        NameofAMSalesManager = p.String(),
                        NameofAGM = p.String(),
                        NameofSrGM = p.String(),
                        NameofNCH = p.String(),
                        NameofBH = p.String(),
                        Remarks = p.String(),
                    },
                body:
                    @"DECLARE @RocID bigint	
						IF(@ID=0)
						BEGIN
								INSERT INTO [dbo].[RocIDLeadMgmt]([AddressLine1],[AddressLine4],[AddressLine5],[AddressLine6],[AddressLine7],[Branch],[BranchLocation],[BrokerCode],[BrokerName],[CreatedBy],[CreatedDate],[CustomerCode],[CustomerName],[ModifiedBy],[ModifiedDate],[OwnerCode],[OwnerName],[ProjectName],[ShowRoomTypeID],[LastUpdateTime])
								VALUES(@AddressLine1,@AddressLine4,'','','',@Branch,@BranchLocation,@BrokerCode,@BrokerName,@UserId,GetDate(),@CustomerCode,@CustomerName,NULL,NULL,@OwnerCode,@OwnerName,@ProjectName,@ShowRoomTypeID,GetDate())
									SET @RocID =SCOPE_IDENTITY()
						END
						ELSE
						BEGIN
							SET @RocID =@ID
						END
						
						INSERT INTO [dbo].[rocLeadMgntDetails]
						   ([AddressLine1]
						   ,[AddressLine4]
						   ,[BrokerCode]
						   ,[BrokerName]
						   ,[BranchLocation]
						   ,[BrokerReferalPercent]
						   ,[BrokerReferalRs]
						   ,[BrokerReferalServiceRate]
						   ,[BrokerReferalServiceRs]
						   ,[AgreementSecPercent]
						   ,[AgreementSecRS]
						   ,[ServiceTaxRate]
						   ,[ServiceTaxRs]
						   ,[AgreementSecTotal]
						   ,[RegistrationPercent]
						   ,[RegistrationRS]
						   ,[RegServicePercent]
						   ,[RegistrationTotal]
						   ,[FirstBillPercent]
						   ,[FirstBillRS]
						   ,[SecondBillPercent]
						   ,[SecondBillRS]
						   ,[ServiceTaxRatePercent]
						   ,[ServiceTaxRatePercentRS]
						   ,[TotalPercent]
						   ,[TotalRS]
						   ,[FinalBillPercent]
						   ,[FinalBillRS]
						   ,[ServiceRatePercent]
						   ,[ServiceRateRS]
						   ,[ServiceTaxPercent]
						   ,[ServiceTaxTax]
						   ,[TotalBillPercent]
						   ,[TotalBillAmount]
						   ,[TotalFirstBill]
						   ,[UnitSaleDate]
						   ,[NameofSalesExecutive]
						   ,[NameofTeamLeader]
						   ,[NameofAMSalesManager]
						   ,[NameofAGM]
						   ,[NameofSrGM]
						   ,[NameofNCH]
						   ,[NameofBH]
						   ,[RocID] 
						   ,[BranchAddressLine1] 
						   ,[BranchAddressLine2]
						   ,[Tower] 
						   ,[Flat_Unit] 
						   ,[SpecsOfFlat_UnitCode] 
						   ,[Category] 
						   ,[Band] 
						   ,[CarpetArea] 
						   ,[SuperArea] 
						   ,[UnitChargeableArea] 
						   ,[PlotArea] 
						   ,[BuildupArea] 
						   ,[RERAArea] 
						   ,[AllowancePercentage] 
						   ,[AgreementValue] 
						   ,[AgreementValueRs] 
						   ,[ADRegistration] 
						   ,[SROBranch] 
						   ,[RanLetter] 
						   ,[RanLtrNo] 
						   ,[StampDutyValuation] 
						   ,[StampDutyRs] 
						   ,[StampPercentage] 
						   ,[StampDAFS] 
						   ,[RegistrationValuation] 
						   ,[RegistrationRs] 
						   ,[RegPercentage] 
						   ,[DocumentNo] 
						   ,[DocumentDate] 
						   ,[RANDocumentNo] 
						   ,[RANDocumentDate] 
						   ,[BillingFor] 
						   ,[PaymentType] 
						   ,[PaymentFor] 
						   ,[CustomerDuePercentage] 
						   ,[CalculatedAmount] 
						   ,[BillingBrokerCode] 
						   ,[BillingBrokerName] 
						   ,[BillingBranch] 
						   ,[BillingBranchLocation] 
						   ,[BlllingAddressLine1] 
						   ,[BlllingAddressLine2] 
						   ,[TBD] 
						   ,[PaymentMode] 
						   ,[PaymentComments] 
						   ,[Remarks])
						VALUES(@AddressLine1,@AddressLine4,@BrokerCode,@BrokerName,@BranchLocation,@BrokerReferalPercent,@BrokerReferalRs,@BrokerReferalServiceRate,@BrokerReferalServiceRs,@AgreementSecPercent,
						@AgreementSecRS,@ServiceTaxRate,@ServiceTaxRs,@AgreementSecTotal,@RegistrationPercent,@RegistrationRS,@RegServicePercent,@RegistrationTotal,@FirstBillPercent,@FirstBillRS,@SecondBillPercent,@SecondBillRS,
						@ServiceTaxRatePercent,@ServiceTaxRatePercentRS,@TotalPercent,@TotalRS,@FinalBillPercent,@FinalBillRS,@ServiceRatePercent,@ServiceRateRS,@ServiceTaxPercent,@ServiceTaxTax,@TotalBillPercent,@TotalBillAmount,
						@TotalFirstBill,@UnitSaleDate,@NameofSalesExecutive,@NameofTeamLeader,@NameofAMSalesManager,@NameofAGM,@NameofSrGM,@NameofNCH,@NameofBH,@RocID,@Branch,@BranchLocation,@Tower,@Flat_Unit,@SpecsOfFlat_UnitCode,@Category,@Band,@CarpetArea,
						@SuperArea,@UnitChargeableArea,@PlotArea,@BuildupArea,@RERAArea,@AllowancePercentage,@AgreementValue,@AgreementValueRs,@ADRegistration,@ADRegistration,@RanLetter,@RanLtrNo,@StampDutyValuation,@StampDutyRs,@StampPercentage,@StampDAFS,
						@RegistrationValuation,@RegistrationRs,@RegPercentage,@DocumentNo,@DocumentDate,@RANDocumentNo,@RANDocumentDate,@BillingFor,'',@PaymentFor,@CustomerDuePercentage,@CalculatedAmount,@BillingBrokerCode,@BillingBrokerName,
						@BillingBranch,@BillingBranchLocation,@BillingBrokerCode,@BillingBrokerName,@TBD,@PaymentMode,@PaymentComments,@Remarks)
						
						SELECT @RocID;"
            );
            
            // Saves one detail row for a header key the caller passes in @RocID; it never creates
            // a header. When @ID is 0, it inserts the row and returns the @RocID parameter
            // unchanged, not the identity of the new detail row. For any other @ID, it overwrites
            // every listed column of the detail row with that ID, including RocID, so a row can be
            // moved to another header. A NULL argument replaces the stored value with NULL rather
            // than keeping it. After the update, @RocID is set to @ID, so this branch returns the
            // detail row's own ID. Example: a call with ID=0 and RocID=57 returns 57, while a call
            // with ID=12 and RocID=57 returns 12. If no row has ID 12, nothing is updated, but 12
            // is still returned.
            CreateStoredProcedure(
                "dbo.AddEditLeadMgntDetailSP",
                p => new
                    {
                        ID = p.Long(),
                        AddressLine1 = p.String(),
                        AddressLine4 = p.String(),
                        BrokerCode = p.Decimal(precision: 18, scale: 3),
                        BrokerName = p.Decimal(precision: 18, scale: 3),
                        BrokerReferalPercent = p.Decimal(precision: 18, scale: 3),
                        BrokerReferalRs = p.Decimal(precision: 18, scale: 3),
                        BrokerReferalServiceRate = p.Decimal(precision: 18, scale: 3),
                        BrokerReferalServiceRs = p.Decimal(precision: 18, scale: 3),
                        AgreementSecPercent = p.Decimal(precision: 18, scale: 3),
                        AgreementSecRS = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxRate = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxRs = p.Decimal(precision: 18, scale: 3),
                        AgreementSecTotal = p.Decimal(precision: 18, scale: 3),
                        RegistrationPercent = p.Decimal(precision: 18, scale: 3),
                        RegistrationRS = p.Decimal(precision: 18, scale: 3),
                        RegServicePercent = p.Decimal(precision: 18, scale: 3),
                        RegistrationTotal = p.Decimal(precision: 18, scale: 3),
                        FirstBillPercent = p.Decimal(precision: 18, scale: 3),
                        FirstBillRS = p.Decimal(precision: 18, scale: 3),
                        SecondBillPercent = p.Decimal(precision: 18, scale: 3),
                        SecondBillRS = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxRatePercent = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxRatePercentRS = p.Decimal(precision: 18, scale: 3),
                        TotalPercent = p.Decimal(precision: 18, scale: 3),
                        TotalRS = p.Decimal(precision: 18, scale: 3),
                        FinalBillPercent = p.Decimal(precision: 18, scale: 3),
                        FinalBillRS = p.Decimal(precision: 18, scale: 3),
                        ServiceRatePercent = p.Decimal(precision: 18, scale: 3),
                        ServiceRateRS = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxPercent = p.Decimal(precision: 18, scale: 3),
                        ServiceTaxTax = p.Decimal(precision: 18, scale: 3),
                        TotalBillPercent = p.Decimal(precision: 18, scale: 3),
                        TotalBillAmount = p.Decimal(precision: 18, scale: 3),
                        TotalFirstBill = p.Decimal(precision: 18, scale: 3),
                        UnitSaleDate = p.String(),
                        NameofSalesExecutive = p.String(),
                        NameofTeamLeader = p.String(),
                        NameofAMSalesManager = p.String(),
                        NameofAGM = p.String(),
                        NameofSrGM = p.String(),
                        NameofNCH = p.String(),
                        NameofBH = p.String(),
                        RocID = p.Long(),
                        BranchAddressLine1 = p.String(),
                        BranchLocation = p.String(),
                        BranchAddressLine2 = p.String(),
                        Tower = p.Decimal(precision: 18, scale: 3),
                        Flat_Unit = p.Decimal(precision: 18, scale: 3),
                        SpecsOfFlat_UnitCode = p.Decimal(precision: 18, scale: 3),
                        Category = p.Decimal(precision: 18, scale: 3),
                        Band = p.Decimal(precision: 18, scale: 3),
                        CarpetArea = p.Decimal(precision: 18, scale: 3),
                        SuperArea = p.String(),
                        UnitChargeableArea = p.String(),
                        PlotArea = p.String(),
                        BuildupArea = p.String(),
                        RERAArea = p.String(),
                        AllowancePercentage = p.Decimal(precision: 18, scale: 3),
                        AgreementValue = p.Decimal(precision: 18, scale: 3),
                        AgreementValueRs = p.Int(),
                        ADRegistration = p.String(),
                        SROBranch = p.String(),
                        RanLetter = p.String(),
                        RanLtrNo = p.Decimal(precision: 18, scale: 3),
                        StampDutyValuation = p.Decimal(precision: 18, scale: 3),
                        StampDutyRs = p.Decimal(precision: 18, scale: 3),
                        StampPercentage = p.Decimal(precision: 18, scale: 3),
                        StampDAFS = p.Decimal(precision: 18, scale: 3),
                        RegistrationValuation = p.Decimal(precision: 18, scale: 3),
                        RegistrationRs = p.Decimal(precision: 18, scale: 3),
                        RegPercentage = p.Decimal(precision: 18, scale: 3),
                        DocumentNo = p.Decimal(precision: 18, scale: 3),
                        DocumentDate = p.Decimal(precision: 18, scale: 3),
                        RANDocumentNo = p.String(),
                        RANDocumentDate = p.String(),
                        BillingFor = p.Decimal(precision: 18, scale: 3),
                        PaymentFor = p.Decimal(precision: 18, scale: 3),
                        CustomerDuePercentage = p.Decimal(precision: 18, scale: 3),
                        CalculatedAmount = p.Decimal(precision: 18, scale: 3),
                        BillingBrokerCode = p.Decimal(precision: 18, scale: 3),
                        BillingBrokerName = p.Decimal(precision: 18, scale: 3),
                        BillingBranch = p.String(),
                        BillingBranchLocation = p.Decimal(precision: 18, scale: 3),
                        TBD = p.String(),
                        PaymentMode = p.Decimal(precision: 18, scale: 3),
                        PaymentComments = p.String(maxLength: 20000),
                        Remarks = p.String(),
                    },
                body:
                    @"IF(@ID = 0)
			BEGIN
				INSERT [dbo].[rocLeadMgntDetails]
				   ([AddressLine1]
				   ,[AddressLine4]
				   ,[BrokerCode]
				   ,[BrokerName]
				   ,[BranchLocation]
				   ,[BrokerReferalPercent]
				   ,[BrokerReferalRs]
				   ,[BrokerReferalServiceRate]
				   ,[BrokerReferalServiceRs]
				   ,[AgreementSecPercent]
				   ,[AgreementSecRS]
				   ,[ServiceTaxRate]
				   ,[ServiceTaxRs]
				   ,[AgreementSecTotal]
				   ,[RegistrationPercent]
				   ,[RegistrationRS]
				   ,[RegServicePercent]
				   ,[RegistrationTotal]
				   ,[FirstBillPercent]
				   ,[FirstBillRS]
				   ,[SecondBillPercent]
				   ,[SecondBillRS]
				   ,[ServiceTaxRatePercent]
				   ,[ServiceTaxRatePercentRS]
				   ,[TotalPercent]
				   ,[TotalRS]
				   ,[FinalBillPercent]
				   ,[FinalBillRS]
				   ,[ServiceRatePercent]
				   ,[ServiceRateRS]
				   ,[ServiceTaxPercent]
				   ,[ServiceTaxTax]
				   ,[TotalBillPercent]
				   ,[TotalBillAmount]
				   ,[TotalFirstBill]
				   ,[UnitSaleDate]
				   ,[NameofSalesExecutive]
				   ,[NameofTeamLeader]
				   ,[NameofAMSalesManager]
				   ,[NameofAGM]
				   ,[NameofSrGM]
				   ,[NameofNCH]
				   ,[NameofBH]
				   ,[RocID] 
				   ,[BranchAddressLine1] 
				   ,[BranchAddressLine2]
				   ,[Tower] 
				   ,[Flat_Unit] 
				   ,[SpecsOfFlat_UnitCode] 
				   ,[Category] 
				   ,[Band] 
				   ,[CarpetArea] 
				   ,[SuperArea] 
				   ,[UnitChargeableArea] 
				   ,[PlotArea] 
				   ,[BuildupArea] 
				   ,[RERAArea] 
				   ,[AllowancePercentage] 
				   ,[AgreementValue] 
				   ,[AgreementValueRs] 
				   ,[ADRegistration] 
				   ,[SROBranch] 
				   ,[RanLetter] 
				   ,[RanLtrNo] 
				   ,[StampDutyValuation] 
				   ,[StampDutyRs] 
				   ,[StampPercentage] 
				   ,[StampDAFS] 
				   ,[RegistrationValuation] 
				   ,[RegistrationRs] 
				   ,[RegPercentage] 
				   ,[DocumentNo] 
				   ,[DocumentDate] 
				   ,[RANDocumentNo] 
				   ,[RANDocumentDate] 
				   ,[BillingFor] 
				   ,[PaymentFor] 
				   ,[CustomerDuePercentage] 
				   ,[CalculatedAmount] 
				   ,[BillingBrokerCode] 
				   ,[BillingBrokerName] 
				   ,[BillingBranch] 
				   ,[BillingBranchLocation] 
				   ,[BlllingAddressLine1] 
				   ,[BlllingAddressLine2] 
				   ,[TBD] 
				   ,[PaymentMode] 
				   ,[PaymentComments] 
				   ,[Remarks])
				VALUES(@AddressLine1,@AddressLine4,@BrokerCode,@BrokerName,@BranchLocation,@BrokerReferalPercent,@BrokerReferalRs,@BrokerReferalServiceRate,@BrokerReferalServiceRs,@AgreementSecPercent,
				@AgreementSecRS,@ServiceTaxRate,@ServiceTaxRs,@AgreementSecTotal,@RegistrationPercent,@RegistrationRS,@RegServicePercent,@RegistrationTotal,@FirstBillPercent,@FirstBillRS,@SecondBillPercent,@SecondBillRS,
				@ServiceTaxRatePercent,@ServiceTaxRatePercentRS,@TotalPercent,@TotalRS,@FinalBillPercent,@FinalBillRS,@ServiceRatePercent,@ServiceRateRS,@ServiceTaxPercent,@ServiceTaxTax,@TotalBillPercent,@TotalBillAmount,
				@TotalFirstBill,@UnitSaleDate,@NameofSalesExecutive,@NameofTeamLeader,@NameofAMSalesManager,@NameofAGM,@NameofSrGM,@NameofNCH,@NameofBH,@RocID,@BranchAddressLine1,@BranchAddressLine2,@Tower,@Flat_Unit,@SpecsOfFlat_UnitCode,@Category,@Band,@CarpetArea,
				@SuperArea,@UnitChargeableArea,@PlotArea,@BuildupArea,@RERAArea,@AllowancePercentage,@AgreementValue,@AgreementValueRs,@ADRegistration,@ADRegistration,@RanLetter,@RanLtrNo,@StampDutyValuation,@StampDutyRs,@StampPercentage,@StampDAFS,
				@RegistrationValuation,@RegistrationRs,@RegPercentage,@DocumentNo,@DocumentDate,@RANDocumentNo,@RANDocumentDate,@BillingFor,@PaymentFor,@CustomerDuePercentage,@CalculatedAmount,@BillingBrokerCode,@BillingBrokerName,
				@BillingBranch,@BillingBranchLocation,@BillingBrokerCode,@BillingBrokerName,@TBD,@PaymentMode,@PaymentComments,@Remarks)
			END
			ELSE 
			BEGIN
				UPDATE rocLeadMgntDetails
				SET 
				[RocID]								=	@RocID,
				[AddressLine1]						=	@AddressLine1,
				[AddressLine4]						=	@AddressLine4,
				[BrokerCode]						=	@BrokerCode,
				[BrokerName]						=	@BrokerName,
				[BranchLocation]					=	@BranchLocation,
				[UnitSaleDate]						=	@UnitSaleDate,
				[NameofSalesExecutive]				=	@NameofSalesExecutive,
				[NameofTeamLeader]					=	@NameofTeamLeader,
				[NameofAMSalesManager]				=	@NameofAMSalesManager,
				[NameofAGM]							=	@NameofAGM,
				[NameofSrGM]						=	@NameofSrGM,
				[NameofNCH]							=	@NameofNCH,
				[NameofBH]							=	@NameofBH,

				[BrokerReferalPercent]				=	@BrokerReferalPercent,
				[BrokerReferalRs]					=	@BrokerReferalRs,
				[BrokerReferalServiceRate]			=	@BrokerReferalServiceRate,
				[BrokerReferalServiceRs]			=	@BrokerReferalServiceRs,
				[AgreementSecPercent]				=	@AgreementSecPercent,
				[AgreementSecRS]					=	@AgreementSecRS,
				[ServiceTaxRate]					=	@ServiceTaxRate,
				[ServiceTaxRs]						=	@ServiceTaxRs,
				[AgreementSecTotal]					=	@AgreementSecTotal,
				[RegistrationPercent]				=	@RegistrationPercent,
				[RegistrationRS]					=	@RegistrationRS,
				[RegServicePercent]					=	@RegServicePercent,
				[RegistrationTotal]					=	@RegistrationTotal,
				[FirstBillPercent]					=	@FirstBillPercent,
				[FirstBillRS]						=	@FirstBillRS,
				[SecondBillPercent]					=	@SecondBillPercent,
				[SecondBillRS]						=	@SecondBillRS,
				[ServiceTaxRatePercent]				=	@ServiceTaxRatePercent,
				[ServiceTaxRatePercentRS]			=	@ServiceTaxRatePercentRS,
				[TotalPercent]						=	@TotalPercent,
				[TotalRS]							=	@TotalRS,
				[FinalBillPercent]					=	@FinalBillPercent,
				[FinalBillRS]						=	@FinalBillRS,
				[ServiceRatePercent]				=	@ServiceRatePercent,
				[ServiceRateRS]						=	@ServiceRateRS,
				[ServiceTaxPercent]					=	@ServiceTaxPercent,
				[ServiceTaxTax]						=	@ServiceTaxTax,
				[TotalBillPercent]					=	@TotalBillPercent,
				[TotalBillAmount]					=	@TotalBillAmount,
				[TotalFirstBill]					=	@TotalFirstBill,

				[BranchAddressLine1]				=	@BranchAddressLine1,
				[BranchAddressLine2]				=	@BranchAddressLine2,
				[Tower]								=	@Tower,
				[Flat_Unit]							=	@Flat_Unit,
				[SpecsOfFlat_UnitCode]				=	@SpecsOfFlat_UnitCode,
				[Category]							=	@Category,
				[Band]								=	@Band,
				[CarpetArea]						=	@CarpetArea,
				[SuperArea]							=	@SuperArea,
				[UnitChargeableArea]				=	@UnitChargeableArea,
				[PlotArea]							=	@PlotArea,
				[BuildupArea]						=	@BuildupArea,
				[RERAArea]							=	@RERAArea,
				[AllowancePercentage]				=	@AllowancePercentage,
				[AgreementValue]					=	@AgreementValue,
				[AgreementValueRs]					=	@AgreementValueRs,
				[ADRegistration]					=	@ADRegistration,
				[SROBranch]							=	@SROBranch,
				[RanLetter]							=	@RanLetter,
				[RanLtrNo]							=	@RanLtrNo,
				[StampDutyValuation]				=	@StampDutyValuation,
				[StampDutyRs]						=	@StampDutyRs,
				[StampPercentage]					=	@StampPercentage,
				[StampDAFS]							=	@StampDAFS,
				[RegistrationValuation]				=	@RegistrationValuation,
				[RegistrationRs]					=	@RegistrationRs,
				[RegPercentage]						=	@RegPercentage,
				[DocumentNo]						=	@DocumentNo,
				[DocumentDate]						=	@DocumentDate,
				[RANDocumentNo]						=	@RANDocumentNo,
				[RANDocumentDate]					=	@RANDocumentDate,
				[BillingFor]						=	@BillingFor,
				[PaymentFor]						=	@PaymentFor,
				[CustomerDuePercentage]				=	@CustomerDuePercentage,
				[CalculatedAmount]					=	@CalculatedAmount,
				[BillingBrokerCode]					=	@BillingBrokerCode,
				[BillingBrokerName]					=	@BillingBrokerName,
				[BillingBranch]						=	@BillingBranch,
				[BillingBranchLocation]				=	@BillingBranchLocation,
				
				[TBD]								=	@TBD,
				[PaymentMode]						=	@PaymentMode,
				[PaymentComments]					=	@PaymentComments,
				[Remarks]							=	@Remarks,
				[BlllingAddressLine1]				=	@BrokerCode,
				[BlllingAddressLine2]				=	@BrokerName
				WHERE ID =@ID
				SET @RocID =@ID
	
			END
			SELECT @RocID;"
            );
            
            // Returns every column of each detail row whose RocID equals @ID, and only those
            // columns; no header column comes back. The inner join means a detail row is returned
            // only while its header row exists. A header key with no matching header yields an
            // empty result set. A header with several detail rows, such as those added by repeated
            // AddEditLeadMgmt calls with a nonzero ID, yields one row per detail. No ORDER BY is
            // given, so callers cannot rely on the order of those rows.
            CreateStoredProcedure(
                "dbo.GetLeadMgmtDetailsByIDSP",
                p => new
                    {
                        ID = p.Long(),
                    },
                body:
                    @"SELECT rocLeadMgntDetails.* FROM dbo.RocIDLeadMgmt 
					INNER JOIN rocLeadMgntDetails ON 
					rocLeadMgntDetails.RocID =RocIDLeadMgmt.ID
					WHERE RocIDLeadMgmt.ID =@ID"
            );
            
        }
        
        /// <summary>
        /// Runs when the migration is rolled back and removes exactly the three procedures that Up
        /// creates. It does not touch RocIDLeadMgmt or rocLeadMgntDetails. Lead data written
        /// through the procedures therefore stays in the tables after a rollback and is still there
        /// if Up runs again.
        /// </summary>
        public override void Down()
        {
            // Drops the procedures in the reverse of their creation order. None of the shown
            // bodies calls another procedure, so each drop is independent of the other two. The
            // names must match those passed to CreateStoredProcedure in Up, including the dbo
            // schema. A mismatch would make DROP PROCEDURE fail on a name that does not exist and
            // stop the rollback.
            DropStoredProcedure("dbo.GetLeadMgmtDetailsByIDSP");
            DropStoredProcedure("dbo.AddEditLeadMgntDetailSP");
            DropStoredProcedure("dbo.AddEditLeadMgmt");
        }
    }
}
