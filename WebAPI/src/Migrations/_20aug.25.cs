/*
 * Sets up SQL Server stored procedures for salary slips: one save procedure is redefined, and new
 * ones read, delete and export slip data and record overtime allowances. Slip data forms a tree. A
 * head row per company (Idcompanay) owns detail rows and earning rows, and both kinds of child
 * carry the head's Idss and the user's Iduser. The save procedure builds this tree, and both show
 * procedures join it back together. The overtime save adds rows to TblSalarySlipAllowance, which
 * the export sums per user. All the procedures share only these tables, so a slip must be saved
 * before the readers can return it.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Entity Framework runs this when the database migrates forward. It alters one procedure
        /// and then creates seven new ones, so each new procedure name must not already exist in
        /// the database. Every call here only stores procedure text. SQL in the bodies runs later,
        /// when a caller executes that procedure, so a missing table or column shows up at call
        /// time, not while the migration runs.
        /// </summary>
        public override void Up()
        {
            // A SELECT that assigns a variable and matches no row leaves the variable as passed
            // in. With several matching rows it keeps one of them. So @Idss enters as a company id,
            // which is kept in @Idcompanay, and @Idss, @Idssd and @Idssdr are cleared before the
            // lookups. The detail id is looked up by user, head, month and year, and the earning
            // id by user and head. When no head exists, one is stored with @Idcompanay as
            // Idcompanay, then SCOPE_IDENTITY replaces @Idss. When the user has no detail row for
            // that month, both child rows are inserted under the head. The earning row does not store Idssd, so the
            // two child rows are tied only through Idss and Iduser. On update, Name, Status,
            // Iduser and Idss keep their stored values. The detail row changes only when Idssd,
            // Idss and Iduser all match.
            AlterStoredProcedure(
                "dbo.SaveTblSalarySlipDetail",
                p => new
                    {
                        Idss = p.Int(),
                        Idssd = p.Int(),
                        Idssdr = p.Int(),
                        Month = p.String(),
                        Yearss = p.String(),
                        Iduser = p.Int(),
                        Name = p.String(),
                        Status = p.String(),
                        Present = p.Decimal(precision: 18, scale: 3),
                        Absent = p.Decimal(precision: 18, scale: 3),
                        PerDaySalary = p.Decimal(precision: 18, scale: 3),
                        EarnFromWork = p.Decimal(precision: 18, scale: 3),
                        EarnFromOverTime = p.Decimal(precision: 18, scale: 3),
                        CalculatedGrn = p.Decimal(precision: 18, scale: 3),
                        ProfitAgentCm = p.Decimal(precision: 18, scale: 3),
                        CmCommission = p.Decimal(precision: 18, scale: 3),
                        Iofc = p.String(),
                        Cld = p.Decimal(precision: 18, scale: 3),
                        Grn = p.Decimal(precision: 18, scale: 3),
                        Epf12per = p.Decimal(precision: 18, scale: 3),
                        Eps833per = p.Decimal(precision: 18, scale: 3),
                        Insurance = p.Decimal(precision: 18, scale: 3),
                        UniformCapTrousers = p.Decimal(precision: 18, scale: 3),
                        BioMertic = p.Decimal(precision: 18, scale: 3),
                        Loan = p.Decimal(precision: 18, scale: 3),
                        Tds = p.Decimal(precision: 18, scale: 3),
                        TotalDeduction = p.String(),
                        TotalSalary = p.Decimal(precision: 18, scale: 3),
                        FixedAllowes = p.Decimal(precision: 18, scale: 3),
                        SpeacialIncentive = p.Decimal(precision: 18, scale: 3),
                        TotalAllowes = p.Decimal(precision: 18, scale: 3),
                        TotalAllowesAndSelary = p.Decimal(precision: 18, scale: 3),
                        AdvanceTake = p.Decimal(precision: 18, scale: 3),
                        CorporateAdvance = p.Decimal(precision: 18, scale: 3),
                        TieAmount = p.Decimal(precision: 18, scale: 3),
                        categoties = p.String(maxLength: 20),
                        DaysWorked = p.Decimal(precision: 18, scale: 3),
                        EducateTeachesEmp = p.Decimal(precision: 18, scale: 3),
                        Date = p.DateTime(),
                        fromDate = p.String(),
                    },
                body:
                    @"
	SET NOCOUNT ON
	--EXEC SaveTblSalarySlipDetail 11,1 ,2 ,6 ,2019 ,4, 'Sample Name', 'Working', 0, 0.000,0.000, 0.000, 450.000, 0, 'No',-650, 12.900 ,6.2 ,1.95, 250, 120, 40, 200, 'NO', 10, 180, -5710, 5,  15,  15, 27.75

	DECLARE @Idcompanay int = @Idss
	SET @Idss = NULL
	SET @Idssd = NULL
	SET @Idssdr = NULL
	SELECT @Idss = Idss FROM TblSalarySlipHead WHERE Idcompanay = @Idcompanay
		SELECT @Idssd = Idssd FROM TblSalarySlipDetail WHERE Iduser = @Iduser AND Idss = @Idss AND Month = @Month AND Years = @Yearss
		SELECT @Idssdr = Idssdr FROM TblSalarySlipDetailEarningAndAllowance WHERE Iduser = @Iduser AND Idss = @Idss

		IF @Idss IS NULL
BEGIN


INSERT INTO TblSalarySlipHead
( Idcompanay
) VALUES(
@Idcompanay
)
SET @Idss = SCOPE_IDENTITY();
END

IF @Idssd IS NULL
BEGIN


INSERT INTO TblSalarySlipDetail(
	  	 [Idss]
		,[Month]
		,[Years]
		,[Iduser]
		,[Name]
		,[Status]
		,[Present]
		,[Absent]
		,[PerDaySalary]
		,[EarnFromWork]
		,[EarnFromOverTime]
		,[CalculatedGrn]
		,[ProfitAgentCM]
		,[CMCommission]
		,[DaysWorked]
		,[IOFC] 
		,[Date]
		,[fromDate]
		,[categoties]
		,[EducateTeachesEmp]
		,[CLD]
		,[GRN]
		,[EPF12per]
		,[EPS833per]
		,[Insurance]
		,[UniformCapTrousers]
		,[BioMertic]
		,[Loan]
		,[TDS]
		,[TotalDeduction]
)VALUES(
		  @Idss
		,@Month
		,@Yearss
		,@Iduser
		,@Name
		,@Status
		,@Present
		,@Absent
		,@PerDaySalary
		,@EarnFromWork
		,@EarnFromOverTime
		,@CalculatedGrn
		,@ProfitAgentCM
		,@CMCommission
		,@DaysWorked
		,@IOFC
		,@Date
		,@fromDate
		,@categoties
		,@EducateTeachesEmp
		,@CLD
		,@GRN
		,@EPF12per
		,@EPS833per
		,@Insurance
		,@UniformCapTrousers
		,@BioMertic
		,@Loan
		,@TDS
		,@TotalDeduction
		)
SET @Idssd = SCOPE_IDENTITY();

INSERT INTO TblSalarySlipDetailEarningAndAllowance(
		  [Idss]
		  ,[Iduser]
		  ,[TotalSalary]
		  ,[FixedAllowes]
		  ,[SpeacialIncentive]
		  ,[TotalAllowes]
		  ,[TotalAllowesAndSelary]
		  ,[AdvanceTake]
		  ,[CorporateAdvance]
		  ,[TieAmount]
)VALUES(
		  @Idss
		  ,@Iduser
		  ,@TotalSalary
		  ,@FixedAllowes
		  ,@SpeacialIncentive
		  ,@TotalAllowes
		  ,@TotalAllowesAndSelary
		  ,@AdvanceTake
		  ,@CorporateAdvance
		  ,@TieAmount
		  )
SET @Idssdr = SCOPE_IDENTITY();


END
 ELSE
 BEGIN
 

	UPDATE TblSalarySlipDetail set
	   [Month] = @Month
      ,[Years]=@Yearss
      ,[Present]=@Present
      ,[Absent]=@Absent
      ,[PerDaySalary]=@PerDaySalary
      ,[EarnFromWork]=@EarnFromWork
      ,[EarnFromOverTime]=@EarnFromOverTime
      ,[CalculatedGrn]=@CalculatedGrn
      ,[ProfitAgentCM]=@ProfitAgentCM
      ,[CMCommission]=@CMCommission
      ,[DaysWorked]=@DaysWorked
      ,[IOFC] =@IOFC
      ,[Date] =@Date
      ,[fromDate] =@fromDate
      ,[categoties] = @categoties
      ,[EducateTeachesEmp] =@EducateTeachesEmp
      ,[CLD] =@CLD
      ,[GRN] =@GRN
      ,[EPF12per]=@EPF12per
      ,[EPS833per] =@EPS833per
      ,[Insurance] =@Insurance
      ,[UniformCapTrousers] =@UniformCapTrousers
      ,[BioMertic] =@BioMertic
      ,[Loan]=@Loan
      ,[TDS] = @TDS
      ,[TotalDeduction] =@TotalDeduction
		WHERE
		[Idssd]= @Idssd
		AND	[Idss]= @Idss
		AND	[Iduser]= @Iduser



		
	UPDATE TblSalarySlipDetailEarningAndAllowance set
		 [TotalSalary] = @TotalSalary 
		,[FixedAllowes] = @FixedAllowes
		,[SpeacialIncentive] = @SpeacialIncentive
		,[TotalAllowes] = @TotalAllowes
		,[TotalAllowesAndSelary] = @TotalAllowesAndSelary
		,[AdvanceTake] = @AdvanceTake
		,[CorporateAdvance] = @CorporateAdvance
		,[TieAmount] = @TieAmount
		WHERE [Idssdr]=@Idssdr		
	END				
	RETURN
	"
            );
            // Here @Idss is matched directly against the detail rows' Idss, which is the head's
            // own id and not the company id that the save procedure takes. Every detail row under
            // that head is removed, for all users and months. The head row and the earning rows
            // are not touched. A later save for the same user and head then finds no detail row
            // and inserts a detail row and an earning row again. The show procedures join earning
            // rows on Idss and Iduser, so that detail row would then appear once for each matching
            // earning row. A NULL @Idss matches no row.
            CreateStoredProcedure(
                name: "dbo.DeletFromPnfSalary_Deleted",
                parametersAction: p => new
                {
                    Idss = p.Int(),
                },
                body:
                    @"DELETE FROM TblSalarySlipDetail WHERE Idss = @Idss"
            );
            // @Idss is matched against the head's Idcompanay, so callers pass a company id.
            // Earning rows join on Idss and Iduser, so each detail row meets only its own user's
            // earning rows. Rows are ordered by Iduser.
            CreateStoredProcedure(
                name: "dbo.ShowSalarySlipDetailByMonthAndYears_OrderByIdUsers",
                parametersAction: p => new
                {
                    Month = p.String(),
                    Yearss = p.DateTime(),
                    Idss = p.Int(),
                },
                body:
                    @"
	SET NOCOUNT ON


	SELECT D.Idssd, D.Idss, D.Month, D.Years, D.Iduser, D.Name, D.Status, D.Present, 
	D.Absent, D.PerDaySalary, D.EarnFromWork, D.EarnFromOverTime, D.CalculatedGrn, 
	D.ProfitAgentCM, D.CMCommission, D.IOFC, D.CLD,D.EducateTeachesEmp, D.GRN, D.EPF12per, D.EPS833per,
	D.Insurance, D.UniformCapTrousers, D.BioMertic, D.Loan, D.TDS, D.TotalDeduction,  
	D.Date, D.fromDate, D.DaysWorked,H.Idcompanay,

	DE.idssdr,DE.TotalAllowesAndSelary,DE.TotalAllowes,
	DE.FixedAllowes,DE.SpeacialIncentive,DE.TotalSalary , DE.AdvanceTake, DE.CorporateAdvance, DE.TieAmount
	FROM 
	TblSalarySlipHead H 
	
	INNER JOIN Tblsalaryslipdetail D  ON  D.Idss=H.Idss
	
	INNER JOIN TblSalarySlipDetailEarningAndAllowance DE ON DE.Idss = D.Idss AND DE.Iduser = D.Iduser
	WHERE 
	D.Month = @Month AND D.Years = @Yearss AND H.Idcompanay = @Idss 
	ORDER BY D.Iduser ASC
	return

"
            );
            // Joins the same tables in the same way as the procedure above and takes the same
            // company id in @Idss. Here @Yearss is a string, so it is compared with Years as text,
            // and rows come back in Idssd order. Idssd is the detail identity that the save
            // procedure reads back with SCOPE_IDENTITY, so the order follows the order in which
            // detail rows were inserted. A detail row with no earning row for its user is dropped
            // by the inner join. One with two earning rows comes back twice.
            CreateStoredProcedure(
                name: "dbo.ShowSalarySlipDetailByIdcompanyanyAndMonthAndYears",
                parametersAction: p => new
                {
                    Month = p.String(),
                    Yearss = p.String(),
                    Idss = p.Int(),
                },
                body:
                    @"
	SET NOCOUNT ON

    SELECT D.Idssd, D.Idss, D.Month, D.Years, D.Iduser, D.Name, D.Status, D.Present, 
	D.Absent, D.PerDaySalary, D.EarnFromWork, D.EarnFromOverTime, D.CalculatedGrn, 
	D.ProfitAgentCM, D.CMCommission, D.IOFC, D.CLD,D.EducateTeachesEmp, D.GRN, D.EPF12per, D.EPS833per,
	D.Insurance, D.UniformCapTrousers, D.BioMertic, D.Loan, D.TDS, D.TotalDeduction,  
	D.Date, D.fromDate, D.DaysWorked,H.Idcompanay,

	DE.idssdr,DE.TotalAllowesAndSelary,DE.TotalAllowes,
	DE.FixedAllowes,DE.SpeacialIncentive,DE.TotalSalary , DE.AdvanceTake, DE.CorporateAdvance, DE.TieAmount
	FROM 
	TblSalarySlipHead H 
	
	INNER JOIN Tblsalaryslipdetail D  ON  D.Idss=H.Idss
	INNER JOIN TblSalarySlipDetailEarningAndAllowance DE ON DE.Idss = D.Idss AND DE.Iduser = D.Iduser
	WHERE 
	Month = @Month AND Years = @Yearss AND H.Idcompanay = @Idss  ORDER BY D.Idssd ASC
	return
"
            );
            // @Iduser is a comma list such as '4,5', split with STRING_SPLIT; STRING_AGG needs SQL
            // Server 2017 or later. @supervisor keeps the listed ids that are not users whose type
            // category differs from 142, that is, category 142 or no user and type row at all.
            // STRING_AGG over no rows gives NULL. For example, '4,5' with user 4 in category 142
            // and user 5 not gives '4'. Interim rows come back only when no row in the range is
            // Open and @supervisor is not NULL. Otherwise each Open row in the range comes back
            // as a message row in the same column shape, with the text in Idinterimsalarymaster,
            // blanks elsewhere and Units fixed at 2.
            CreateStoredProcedure(
                name: "dbo.GetOvertime",
                parametersAction: p => new
                {
                    Idss = p.Int(),
                    DateFrom = p.DateTime(),
                    DateTo = p.DateTime(),
                    Iduser = p.String(),
                },
                body:
                    @"declare @NoClosedRow int;
declare @supervisor nvarchar(max);
SET NOCOUNT ON
--EXEC  GetOvertime @Idss = 3 , @DateFrom ='2019-06-01' , @DateTo = '2019-06-30', @Iduser = '4,5'
	select @NoClosedRow = COUNT (Date) from interimsalarymaster where status = 'Open' AND date >= @DateFrom AND Date <= @DateTo  AND Idss = @Idss AND iduser in (SELECT value FROM STRING_SPLIT(@Iduser, ','))
SET @supervisor = (SELECT STRING_AGG(value,',') FROM STRING_SPLIT(@Iduser, ',') WHERE value NOT IN(SELECT U.Iduser FROM TblUserNew U INNER JOIN TblUserType UT ON UT.IdUserType = U.Idusertype WHERE U.Iduser in (SELECT value FROM STRING_SPLIT(@Iduser, ','))and UT.IdCategory!=142));
IF (@NoClosedRow=0 AND @supervisor IS NOT NULL)
BEGIN 
	SELECT I.Idinterimsalarymaster, 
	I.Idss, I.Date, I.DepartmentId, I.SubDepartmentId, I.categoriesid, 
	I.Iduser, U.Name, I.AssignTo, I.loginTime, I.OutTime, I.OverTime ,I.OperationHours, 
	I.Status, I.Units, I.TotalCash 
	FROM 
	interimsalarymaster I
	INNER JOIN TblUserNew U ON U.Iduser = I.Iduser
	WHERE
		I.Date >= @DateFrom 
		AND I.Date <= @DateTo 
		AND I.Idss = @Idss 
		AND I.Iduser in(SELECT value FROM STRING_SPLIT(@Iduser, ',')) ORDER BY Idinterimsalarymaster, Date ASC
 END
 ELSE
 BEGIN
	SELECT  U.Name + ' ' + CAST(I.iduser AS nvarchar(50)) + ' is not Closed.  ' AS Idinterimsalarymaster, 
		'' AS Idss, '' AS Date, '' AS DepartmentId, '' AS SubDepartmentId, '' AS categoriesid, 
		'' Iduser, '' AS Name, '' AS AssignTo, '' AS loginTime, '' AS OutTime, '' AS OverTime ,'' AS OperationHours, 
		'' AS Status, 2 AS Units, '' AS TotalCash 
	 FROM interimsalarymaster I
	 INNER JOIN TblUserNew U ON U.Iduser = I.Iduser
	 WHERE
		date >= @DateFrom AND Date <= @DateTo 
		AND Idss = @Idss 
		AND I.iduser in(SELECT value FROM STRING_SPLIT(@Iduser, ',')) 
		AND status = 'Open'
		 --RETURN
	IF (@supervisor IS NOT NULL)
	BEGIN 
		SELECT U.Name + ' is not supervisor '  AS Idinterimsalarymaster, 
			'' AS Idss, '' AS Date, '' AS DepartmentId, '' AS SubDepartmentId, '' AS categoriesid, 
			'' Iduser, '' AS Name, '' AS AssignTo, '' AS loginTime, '' AS OutTime, '' AS OverTime ,'' AS OperationHours, 
			'' AS Status, 2 AS Units, '' AS TotalCash 
		FROM
		TblUserNew U 
		INNER JOIN TblUserType UT ON UT.IdUserType = U.Idusertype
		WHERE U.Iduser in (SELECT value FROM STRING_SPLIT(@Iduser, ','))
		AND UT.IdCategory != 142 

	END
END
return
"
            );
            // Stores one overtime allowance row for @UserNumber. The date range is read from the
            // tblsalaryslipheadkeys row whose Idss equals @filtercompanyrecordsnewKey. If no key
            // row matches, both dates stay NULL, the count below is 0, and the stored Amount
            // becomes 0. @Units counts the user's interim rows in that range that have category
            // not 64, a non-zero OverTime and Units above 0. A non-zero @Day that is no greater
            // than that count replaces it. For example, with Amount 150 and 6 rows, Day 4 stores
            // Units 4 and Amount 600, while Day 0 or Day 8 stores Units 6 and Amount 900.
            CreateStoredProcedure(
                name: "dbo.SaveOverTimeSalaryDetail",
                parametersAction: p => new
                {
                    OverTimeStatus = p.Boolean(),
                    EmployerTypenewKey = p.String(),
                    SalaryPagenewSalaryPagenewKey = p.String(),
                    month = p.String(),
                    year = p.Int(),
                    filtercompanyrecordsnewKey = p.String(),
                    filterFromDate = p.DateTime(),
                    taskTypenewKey = p.String(),
                    LogInparameter = p.String(),
                    UserCategorynewKey = p.String(),
                    DecisionOnProfitAndLossnewKey = p.String(),
                    filterToDate = p.DateTime(),
                    CalculatedGrnnewKey = p.String(),
                    CMCommissionnewKey = p.String(),
                    BasicTotalnewKey = p.String(),
                    Userseriallistnewkey = p.String(),
                    Foodnewkey = p.Int(),
                    ProfitAgentnewKey = p.String(),
                    OtherIncentives = p.Int(),
                    UserNumber = p.Int(),
                    Amount = p.Decimal(precision: 18, scale: 2),
                    Day = p.Int(),
                    ISPermanent = p.Boolean(),
                    Title = p.String(),
                },
                body:
                    @"
		SET NOCOUNT ON
		--EXEC SaveOverTimeSalaryDetail  0, 'pnf', '1 or monthly', 'May', 1019, '1', '2017-05-01', 'uniform aaproval', '1', 'admin', 0, '2017-05-31', '20', 'Commission', '18000', '1', 0, '-19000', NULL, NULL,NULL

		SET NOCOUNT ON
		

	    DECLARE @DateFrom DateTime  
		DECLARE @DateTo DateTime  
		DECLARE @Units int
		SELECT @DateFrom = Fromdate,@DateTo = Todate FROM tblsalaryslipheadkeys WHERE Idss = @filtercompanyrecordsnewKey
		--dateadd(dd,( day('08/31/2012')*-1),'08/31/2012')
		SELECT  @Units = COUNT(ISNULL(Idinterimsalarymaster,0)) FROM interimsalarymaster WHERE Date >=@DateFrom AND Date <=@DateTo AND Idss = @filtercompanyrecordsnewKey AND iduser = @UserNumber and Categoriesid !=64 AND OverTime != '00:00:0'  AND Units>0
		--AND iduser in (SELECT value FROM STRING_SPLIT(@Userseriallistnewkey, ','))
		--IF @Units IS NULL
		--	BEGIN
		--		SET @Units = 0;
		--	END

		IF(@Day <= @Units AND @Day != 0)
		BEGIN 
		SET @Units = @Day
		END

		  SET @Amount = @Amount*@Units


		Insert Into TblSalarySlipAllowance ([Idss]
      ,[Title]
      ,[Amount]
      ,[Fixed]
      ,[PF]
      ,[fromDate]
      ,[LogInparameter]
      ,[month]
      ,[year]
      ,[Units]
      ,[Iduser]
     , EmployerType
	 ,Calculatedongrnorfoodkey
	 ,SalaryPage
	 ,UserCategory
	 ,DecisionOnProfitAndLoss
	 ,belakutu
	 ,CalculatedGrn
	 ,CMCommission
	 ,Userseriallist
	 ,Food
	 ,ProfitAgent
	 ,OverTimeStatus
	 ) VALUES(@filtercompanyrecordsnewKey
		,@Title
	 ,@Amount
	 ,@OtherIncentives
	 ,@ISPermanent
	 ,@filterFromDate 
	 ,@LogInparameter
	 ,@month
	 ,@year
	 ,@Units
	 ,@UserNumber,
	 @EmployerTypenewKey,
	 NULL,
	 NULL,
	 NULL,
	 @DecisionOnProfitAndLossnewKey,
	 0,
	 @CalculatedGrnnewKey,
	 @CMCommissionnewKey,--- we use to save userserial only, this can be removed in refactoring 
	 NULL,
	 NULL,
	 NULL,
	 @OverTimeStatus
	 )
	 
	 RETURN
		"
            );
            // Inserts nothing. It returns a single row that echoes the parameters in allowance
            // column order, so a caller can inspect the row it would store. The Title is picked by
            // matching @SalaryallownacenewKey against a fixed list of codes in nested CASEs; for
            // example, '44015' gives 'Food'. A key outside the list, or a NULL key, gives a NULL
            // Title because the innermost CASE has no ELSE. PF, belakutu and Units are returned as
            // 0. The other lookup columns are returned as NULL whatever was passed in.
            CreateStoredProcedure(
                name: "dbo.SaveSalaryAllowance",
                parametersAction: p => new
                {
                    EmployerTypenewKey = p.String(),
                    filtercompanyrecordsnewKey = p.String(),
                    Calculatedongrnorfoodkeynew = p.String(),
                    ISPermanent = p.Boolean(),
                    Amount = p.Decimal(precision: 18, scale: 2),
                    SalaryPagenewSalaryPagenewKey = p.String(),
                    SalaryallownacenewKey = p.String(),
                    filterFromDate = p.DateTime(),
                    LogInparameter = p.String(),
                    month = p.String(),
                    year = p.Int(),
                    UserNumber = p.Int(),
                    UserCategorynewKey = p.String(),
                    DecisionOnProfitAndLossnewKey = p.String(),
                    belakutu = p.Decimal(precision: 18, scale: 3),
                    CalculatedGrnnewKey = p.String(),
                    CMCommissionnewKey = p.String(),
                    Userseriallistnewkey = p.String(),
                    Foodnewkey = p.Int(),
                    OverTimeStatus = p.Boolean(),
                    Units = p.Int(),
                    ProfitAgentnewKey = p.String(),
                },
                body:
                    @"
	SET NOCOUNT ON

	--INSERT INTO [dbo].[TblSalarySlipAllowance]
			SELECT @filtercompanyrecordsnewKey as filtercompanyrecordsnewKey
			,case when  @SalaryallownacenewKey = '44003' then 'Profit Agent' else 
			case when  @SalaryallownacenewKey = '44004' then 'CM Commission' else
			case when  @SalaryallownacenewKey = '44002' then 'CLD' else
			case when  @SalaryallownacenewKey = '44005' then 'GRN' else
			case when  @SalaryallownacenewKey = '44014' then 'Incentive' else
			case when  @SalaryallownacenewKey = '44015' then 'Food' else
			case when  @SalaryallownacenewKey = '44016' then 'Professional Tax' else
			case when  @SalaryallownacenewKey = '44017' then 'TeacherEmployee' 
			END END END END END END END END AS Title  
			 , @Amount AS Amount
			 , @ISPermanent AS Fixed
			 , 0 AS PF
			 , @SalaryPagenewSalaryPagenewKey AS Title
			 , @filterFromDate AS FromDate
			 , @LogInparameter AS LogInparameter
			 , @month  AS month
			 , @year As year
			 , 0 As Units
			 ,@UserNumber AS Iduser,
			 @EmployerTypenewKey as employertype,
			@Calculatedongrnorfoodkeynew as Calculatedongrnorfoodkey,
			NULL AS salarypage,
			NULL As usercategory,
			NULL As DecisionOnProfitAndLoss,
			0 AS belakutu,
			NULL As CalculatedGrn,
			NULL As CMCommission,
			NULL As CMCommission,
			NULL As Food,
			NULL as ProfitAgent,
			NULL as OverTimeStatus,
			NULL as Units
			
			return
			
" + "\r\n" +
"\t" + @"    /*INSERT INTO TblSalarySlipAllowance		
	( filtercompanyrecordsnewKey		 
		,Title		 
		,Amount		 
		,Fixed		 
		,PF		 
		,FromDate		 
		,LogInparameter		 
		,month		 
		,year		 
		,Units		 
		,Iduser		 
		,employertype		 
		,Calculatedongrnorfoodkey		
		)
VALUES(
		  @filtercompanyrecordsnewKey 
		  ,'3 Profit Agent'
		  ,@Amount
		  ,NULL
		  ,NULL
		  ,@filterFromDate
		  ,@LogInparameter
		  ,@month
		  ,@year
		  ,@Units
		  ,@UserNumber
		  ,@EmployerTypenewKey
		  ,NULL
		  )
		  
		INSERT INTO TblSalarySlipAllowance		
		( filtercompanyrecordsnewKey		 
		,Title		 
		,Amount		 
		,Fixed		 
		,PF		 
		,FromDate		 
		,LogInparameter		 
		,month		 
		,year		 
		,Units		 
		,Iduser		 
		,employertype		 
		,Calculatedongrnorfoodkey		
		)
		VALUES(
		  @filtercompanyrecordsnewKey 
		  ,'2 CLD'
		  ,@Amount
		  ,NULL
		  ,NULL
		  ,@filterFromDate
		  ,@LogInparameter
		  ,@month
		  ,@year
		  ,@Units
		  ,@UserNumber
		  ,@EmployerTypenewKey
		  ,NULL
		  )	

		 INSERT INTO TblSalarySlipAllowance		
		( filtercompanyrecordsnewKey		 
		,Title		 
		,Amount		 
		,Fixed		 
		,PF		 
		,FromDate		 
		,LogInparameter		 
		,month		 
		,year		 
		,Units		 
		,Iduser		 
		,employertype		 
		,Calculatedongrnorfoodkey		
		)
		VALUES(
		  @filtercompanyrecordsnewKey 
		  ,'4 CM Commission'
		  ,@Amount
		  ,NULL
		  ,NULL
		  ,@filterFromDate
		  ,@LogInparameter
		  ,@month
		  ,@year
		  ,@Units
		  ,@UserNumber
		  ,@EmployerTypenewKey
		  ,NULL
		  )
		  
		INSERT INTO TblSalarySlipAllowance		
		( filtercompanyrecordsnewKey		 
		,Title		 
		,Amount		 
		,Fixed		 
		,PF		 
		,FromDate		 
		,LogInparameter		 
		,month		 
		,year		 
		,Units		 
		,Iduser		 
		,employertype		 
		,Calculatedongrnorfoodkey		
		)
		VALUES(
		  @filtercompanyrecordsnewKey 
		  ,'5 GRN'
		  ,@Amount
		  ,NULL
		  ,NULL
		  ,@filterFromDate
		  ,@LogInparameter
		  ,@month
		  ,@year
		  ,@Units
		  ,@UserNumber
		  ,@EmployerTypenewKey
		  ,NULL
		  )
		  
		INSERT INTO TblSalarySlipAllowance		
		( filtercompanyrecordsnewKey		 
		,Title		 
		,Amount		 
		,Fixed		 
		,PF		 
		,FromDate		 
		,LogInparameter		 
		,month		 
		,year		 
		,Units		 
		,Iduser		 
		,employertype		 
		,Calculatedongrnorfoodkey		
		)
		VALUES(
		  @filtercompanyrecordsnewKey 
		  ,'9 Incentive'
		  ,@Amount
		  ,NULL
		  ,NULL
		  ,@filterFromDate
		  ,@LogInparameter
		  ,@month
		  ,@year
		  ,@Units
		  ,@UserNumber
		  ,@EmployerTypenewKey
		  ,NULL
		  )
	   --ELSE IF @belakutu IS NULL

	 INSERT INTO TblSalarySlipAllowance	
	 ([Idss]
      ,[Title]
      ,[Amount]
      ,[Fixed]
      ,[PF]
      ,[fromDate]
      ,[LogInparameter]
      ,[month]
      ,[year]
      ,[Units]
      ,[Iduser]
      ,[EmployerType]
	 ,Calculatedongrnorfoodkey
	 ,SalaryPage
	 ,UserCategory
	 ,DecisionOnProfitAndLoss
	 ,belakutu
	 ,CalculatedGrn
	 ,CMCommission
	 ,Userseriallist
	 ,Food
	 ,ProfitAgent
	 ,OverTimeStatus
	 ) 

	 VALUES(@filtercompanyrecordsnewKey
	 ,@belakutuname
	 ,@Amount
	 ,1
	 ,0
	 ,@filterFromDate 
	 ,@LogInparameter
	 ,@month
	 ,@year
	 ,@Units
	 ,@UserNumber,
	 @EmployerTypenewKey,
	 NULL,
	 NULL,
	 NULL,
	 NULL,
	 0,
	 NULL,
	 NULL,
	 NULL,
	 NULL,
	 NULL,
	 NULL,
	 NULL 
	 )
	 
	 */
	"
            );
            // Allowance rows are left-joined to earning rows and detail rows, so earning and
            // detail columns repeat on each matching allowance row and are taken with MAX. For
            // example, four allowance rows and one earning row with FixedAllowes 1000 give
            // FIXEDALLOWANCE 1000. The deductions
            // subtracted for NETSALARY come from a subquery, so they count once per group. Idss
            // comes from a scalar subquery on tblsalaryslipheadkeys by month, year and from date.
            // It raises an error if more than one key row matches, and yields no result rows if
            // none does. UNITS counts only 'overtimeunit' rows, while TOTALEARN takes every title
            // except 'Absent' and 'overtimeunit'. Grouping on TotalallowanceandSalary splits one
            // user into a row per distinct total.
            CreateStoredProcedure(
                name: "dbo.ExportAllowanceAndEarningAsExcelByMonthAndDuration",
                parametersAction: p => new
                {
                    UserNumber = p.Int(),
                    FromDate = p.DateTime(),
                    ToDate = p.DateTime(),
                    month = p.String(),
                    Year = p.Int(),
                },
                body:
                    @"BEGIN
SET NOCOUNT ON;
--EXEC ExportAllowanceAndEarningAsExcelByMonthAndDuration  '9', '07/05/2020', '07/08/2020', 'July'
	SELECT  S.Iduser,U.EmployeeId AS 'Employee ID', U.Name AS 'Employee Name' ,S.FromDate AS 'FromDate'
	 ,SUM( case when S.Title = 'overtimeunit' then S.Units else 0 end) AS 'UNITS'
		,SUM(case when S.Title != 'Absent' AND S.Title != 'overtimeunit' then S.Amount else 0 end) AS TOTALEARN
		,SUM(CASE WHEN S.Title ='Absent' THEN S.Amount ELSE 0 end) AS 'ABSENT'
		--, TA.TotalallowanceandSalary
		,MAX( case when TA.FixedAllowes is not null then TA.FixedAllowes else 0 end) AS FIXEDALLOWANCE
		,MAX( case when TA.SpeacialIncentive is not null then TA.SpeacialIncentive else 0 end) AS SPECIALINCENTIVE
		,SUM( case when S.Title ='Food' then S.Amount else 0 end) AS FOOD
		,SUM( case when S.Title ='Over Time' then S.Amount else 0 end) AS OT
		, MAX(isnull(TA.TotalallowanceandSalary,0)) AS TOTALSALARYANDALLOWANCE
		,MAX(isnull(D.TotalDeduction,0)) AS TOTALDEDUCTION
		--,SUM(case when TA.TotalallowanceandSalary is not null then TA.TotalallowanceandSalary else 0 end) -
		--  isnull((select SUM (case when TS.TotalDeduction IS NOT NULL THEN TS.TotalDeduction else 0 end)
		--		FROM TblSalarySlipDetail TS 
		--		WHERE TS.Iduser = U.Iduser
		--		AND TS.Idss = S.Idss
		--		AND TS.fromdate = @FromDate 
		--		AND TS.Month = @month AND TS.Years = @year),0)
		-- AS NETSALARY
		,MAX(case when TA.TotalallowanceandSalary is not null then TA.TotalallowanceandSalary else 0 end) -
		 isnull((SELECT SUM (case when TS.TotalDeduction IS NOT NULL THEN TS.TotalDeduction else 0 end)
				FROM TblSalarySlipDetail TS 
				WHERE TS.Iduser = U.Iduser
				AND TS.Idss = S.Idss
				AND TS.fromdate = @FromDate 
				AND TS.Month = @month AND TS.Years = @year),0)
		 AS NETSALARY
		FROM TblSalarySlipAllowance S LEFT OUTER JOIN 
		TblSalarySlipDetailEarningAndAllowance TA
		ON TA.Idss = S.Idss AND TA.Iduser =S.Iduser
		LEFT OUTER JOIN tblsalaryslipdetail D ON
	   (S.Idss = D.Idss AND S.Iduser = D.Iduser AND S.Year = D.Years AND S.month =D.Month
	   AND S.fromDate = D.fromDate) 
	    INNER JOIN TblUserNew U ON U.Iduser = S.Iduser 
		where S.Year = @Year 
		AND S.month = @month
		AND S.Idss = (select Idss from tblsalaryslipheadkeys where month = @month AND year = @year AND fromdate = @FromDate) 
		AND S.Iduser = @UserNumber
		 
		--AND SPROLE.TblSalaryPageroleExtend.IdCategory = TblSalaryPageroleExtend_1.IdCategory
		--WHERE (TblSalaryPageroleExtend_1.Iduser IN
		--		 (SELECT Iduser
		--		  FROM    TblUserNew AS TblUserNew_1
		--		  WHERE (Iduser = @UserNumber)))
	 GROUP BY S.Iduser,U.EmployeeId,  U.Name, S.FromDate,TA.TotalallowanceandSalary,TA.TotalallowanceandSalary, S.Idss
	 ORDER BY U.Name ASC
END
");
    }
}
}
