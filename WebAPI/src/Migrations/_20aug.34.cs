/*
 * Registers two SQL Server stored procedures through an Entity Framework 6 code-first migration:
 * Up creates them and Down drops them in the reverse order. One procedure reads lookup data and
 * returns its answer as a single string column named res_all. The other overwrites a merchant's
 * settings and then returns the stored configuration row. Both are created with
 * suppressTransaction set to true, so their CREATE statements run outside the migration's own
 * transaction. The bodies are verbatim C# strings, so each doubled quote ("") reaches SQL Server
 * as a single double quote inside the JSON text.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Each anonymous-object property in a parameter lambda becomes one procedure parameter of
        /// the same name. p.Int() maps to int and p.String() maps to a string type, limited only
        /// where maxLength is given. The two CreateStoredProcedure calls do not depend on each
        /// other, so their order here has no effect on the result. Neither procedure gets any other
        /// table or object from this migration, so the tables they name must already exist before
        /// they are first executed.
        /// </summary>
        public override void Up()
        {
            CreateStoredProcedure("Edge_GET_CONSTANTS", p => new
                {
                    Get_All = p.Int(),
                    Res_All = p.String(),
                    include_active = p.String(),
                    get_top_values = p.String(),
                    get_account_constants = p.String(),
                    payid = p.String(),
                    constant_name = p.String(),
                    constant_value = p.String(),
                    TxnType = p.String(nullable: true, maxLength: 100),
                    DebitCard = p.String(),
                    get_name = p.String(),
                    LogType = p.Int(),
                    Log_Count = p.Int(),
                    Log_PageIndex = p.Int(),
                    Log_Start_Date = p.String(nullable: true, maxLength: 14, fixedLength: false),
                    Log_End_Date = p.String(nullable: true, maxLength: 14, fixedLength: false),
                    Msg_Code = p.String(nullable: true, maxLength: 10, fixedLength: false),
                },
                body:
                    @"DECLARE @get_all AS INT;
				DECLARE @res_all AS VARCHAR(8000);
				
				DECLARE @include_active AS CHAR(1)
				DECLARE @get_account_constants AS CHAR(1)
					
				DECLARE @PayId AS VARCHAR(50);
				DECLARE @constant_name AS VARCHAR(50);
				DECLARE @constant_value AS VARCHAR(50);
				DECLARE @TxnType AS VARCHAR(100);
				DECLARE @DebitCard AS VARCHAR(50);
				DECLARE @get_name AS CHAR(1);

				DECLARE @get_top_values AS int;
				DECLARE @Log_Type AS int;
				DECLARE @Log_Count AS int;
				DECLARE @Log_PageIndex AS int;
				DECLARE @Log_Start_Date varchar(14)= NULL, @Log_End_Date varchar(14)= NULL;
				DECLARE @Msg_Code varchar(10);

				SET @get_all = @Get_All;
				SET @include_active=@include_active;
				SET @res_all=@Res_All;
				SET @get_account_constants=@get_account_constants;

				SET @get_top_values = @get_top_values;
				
				SET @PayId = @PayId;
				SET @constant_name = @constant_name;
				SET @constant_value = @constant_value;
				SET @TxnType = @TxnType;
				SET @DebitCard = @DebitCard;
				SET @get_name = @get_name;

				SET @Log_Type = @LogType;
				SET @Log_Count = @Log_Count;
				SET @Log_PageIndex = @Log_PageIndex;
				SET @Log_Start_Date = @Log_Start_Date;
				SET @Log_End_Date = @Log_End_Date;
				SET @Msg_Code = @Msg_Code;



				/**********************************************************************************************
					Some Stock Response Code
				***********************************************************************************************/
				BEGIN					

					If @get_all = 1
						BEGIN
							SET @res_all='{""RES_CODE"":""6528"", ""RES_MSG"":""Invalid field sent. Please refer the specification.""}';
						END
					
					Else
						BEGIN
							SET @res_all = '{""RES_CODE"":"""", ""RES_MSG"":""""}'
						END;
				END;



				/*Fetch Response Codes*/
				BEGIN
					IF @include_active IS NOT NULL
						BEGIN
							SET @res_all = (SELECT '[' + SUBSTRING(res_body, 1, LEN(res_body) -1) + ']' AS res_body FROM ( 

								SELECT 

								(SELECT CAST ((     
								SELECT '{""RES_CODE"":""' +res_code+ '"",""RES_MSG"":""' +res_msg+ '""}, ' AS 'data()'
								FROM [TBL_RESPONSE_CODES] 
								WHERE is_active = 1	FOR XML PATH('')) 
									AS VARCHAR(MAX))) AS res_body) a)										
						END

					ELSE IF @get_top_values = 1
						BEGIN
							SET @res_all = (
							SELECT (
								SELECT (
								SELECT '[' + SUBSTRING(res_body, 1, LEN(res_body) -1) +']' AS res_body 
								FROM (SELECT
								(SELECT CAST ((
								SELECT '{ ""TxnType"":""' +a.TxnType+ '"",
											""CardType"":""' +a.DebitCard+ '"",
											""PayId"":""' +b.PayId+'""},' AS 'data()'  
								FROM 
								(	SELECT TOP 1 TxnType, DebitCard FROM TBL_PRIBEVIO_TXN 
								WHERE PayId = @PayId 
								ORDER BY Id DESC) a,
								(SELECT PayId FROM TBL_PRIBEVIO_PROFILE WHERE PayId = @PayId) b	
									FOR XML PATH('')) 
										AS VARCHAR(MAX))) AS res_body) a)
							for json path
							) AS res_body_a)
							
							SET @res_all= SUBSTRING(@res_all,4,LEN(@res_all)-1-3)
							SET @res_all= SUBSTRING(@res_all,1,LEN(@res_all)-1)						
						END

					ELSE IF @get_account_constants = 1
						BEGIN
							SET @Msg_Code = (SELECT max(Msg_Code) FROM TBL_PRIBEVIO_TXN_LOG_ALL WHERE PayId = @PayId AND Lob='MERCHANTCONFIGMANAGER' AND Log_Type=1)

							SET @res_all = (
							SELECT (
								SELECT (
								SELECT '[' + SUBSTRING(res_body, 1, LEN(res_body) -1) + ']' AS res_body FROM ( 

								SELECT 

								(SELECT CAST ((     
								SELECT '{""' + constant_id + '"":""' + cast(isnull(amount,0) as varchar(100)) + '"",' AS 'data()'
								FROM (SELECT constant_id, amount FROM TBL_PRIBEVIO_PROFILE_CONSTANTS WHERE PayId = @PayId AND constant_id IN('CHARGEBACK_LIMIT', 'REFUND_LIMIT', 'REVERSAL_LIMIT', 'WEB_MIN_LIMIT', 'WEB_MAX_LIMIT', 'WEB_MIN_LIMIT_VARIABLE', 'WEB_MAX_LIMIT_VARIABLE', 'UNREGISTERED_MIN_LIMIT', 'UNREGISTERED_MAX_LIMIT')	) constants
									FOR XML PATH('')) 
										AS VARCHAR(MAX))) AS res_body

								UNION ALL

								SELECT 
								(SELECT CAST ((     
								SELECT '{""' + constant_id + '"":""' + cast(ISNULL(amount,0) as varchar(100)) + '"",' AS 'data()' 
								FROM (SELECT constant_id, amount FROM TBL_PRIBEVIO_PROFILE_SETTLEMENT_CONSTANTS WHERE PayId = @PayId AND constant_id IN ('DSC', 'DMRF', 'SRF', 'ICT_UPI', 'OCT_UPI', 'ICT_NB', 'OCT_NB', 'ICT_CC', 'OCT_CC', 'ICT_DC', 'OCT_DC', 'ICT_WALLET', 'OCT_WALLET', 'ICT_OTHERS', 'OCT_OTHERS', 'DISPUTE_CHARGEBACK', 'DISPUTE_CHARGEBACK_REQUEST_FEE', 'DISPUTE_REFUND', 'DISPUTE_REFUND_REQUEST_FEE', 'DISPUTE_REPRESENTMENT', 'DISPUTE_REPRESENTMENT_REQUEST_FEE', 'CC_DSR', 'CC_DMRF', 'CC_SRF', 'DC_DSR', 'DC_DMRF', 'DC_SRF', 'NB_DSR', 'NB_DMRF', 'NB_SRF', 'WALLET_DSR', 'WALLET_DMRF', 'WALLET_SRF', 'UPI_DSR', 'UPI_DMRF', 'UPI_SRF', 'OTHERS_DSR', 'OTHERS_DMRF', 'OTHERS_SRF')) settlement_constants
									FOR XML PATH('')) 
										AS VARCHAR(MAX))) AS res_body) a)	
							for json path
							) AS res_body_a)

							SET @res_all= SUBSTRING(@res_all,4,LEN(@res_all)-1-3)
							SET @res_all= SUBSTRING(@res_all,1,LEN(@res_all)-1)
							SET @res_all= REPLACE(@res_all,\""\""\,\""\"",\"""")							
						END


						
					ELSE IF @get_name = 1
						BEGIN
							SET @res_all = (
							SELECT 
								(
								SELECT (
								SELECT (
								SELECT '[' + SUBSTRING(res_body, 1, LEN(res_body) -1) +']' AS res_body 
								FROM (SELECT
								(SELECT CAST ((
								SELECT '{""MerchantName"":""' + CompanyName + '""}, ' AS 'data()'  
								FROM [TBL_PRIBEVIO_PROFILE] WHERE	PayId = @PayId	FOR XML PATH('')) 
									AS VARCHAR(MAX))) AS res_body) a)
							for json path
							) AS res_body_a)

							SET @res_all= SUBSTRING(@res_all,4,LEN(@res_all)-1-3)
							SET @res_all= SUBSTRING(@res_all,1,LEN(@res_all)-1)					
						END


					ELSE IF @Log_Type IS NOT NULL
						BEGIN
							SET @PayId = (SELECT PayId FROM TBL_PRIBEVIO_PROFILE WHERE [EMailID_Official] = @PayId)
							SET @Msg_Code = (SELECT max(Msg_Code) FROM TBL_PRIBEVIO_TXN_LOG_ALL WHERE Log_Type = @Log_Type AND PayId = @PayId AND Lob='MERCHANTCONFIGMANAGER')

							DECLARE @count int;
							DECLARE @resultCount int;
							
							SELECT @count = Count(1) FROM TBL_PRIBEVIO_TXN_LOG_ALL WHERE Log_Type = @Log_Type AND PayId = @PayId AND Lob='MERCHANTCONFIGMANAGER'
							

							IF @PayId IS NULL
								BEGIN
									SET @res_all = '{""RES_CODE"":""9028"",""RES_MSG"":""Invalid Email Id. Please send valid Email Id.""}'
								END
							
							ELSE IF ISNULL(@Msg_Code,'') = ''
								BEGIN
									SET @res_all = '{""RES_CODE"":""9023"",""RES_MSG"":""No logs found""}'
								END

							ELSE
							BEGIN
								SET @res_all = (SELECT '{""logType"":""MERCHANTCONFIGMANAGER"",""sequenceReqFor"":""PayId or EmailId"",""response"":""Next set of history logs"",""pageIndex"":""' + Cast(pageindex as varchar) + '""} '+ '|'  + '{""recordset"":""' + Cast(@resultCount as varchar) + '""}'  From ( 
								Select ROW_NUMBER() OVER(ORDER BY txn_date desc) pageindex,CONVERT(VARCHAR, Txn_Date, 120) as 'txnDate', msg_code as 'MsgCode', PayId as 'PayId', Response 
								from TBL_PRIBEVIO_TXN_LOG_ALL s2 where cast(Txn_Date as date) between @Log_Start_Date and @Log_End_Date and Log_Type = @Log_Type AND PayId =@PayId AND Lob='MERCHANTCONFIGMANAGER')a
								For JSON AUTO)
								
								
							END
						END

					Else Set @res_all='{""RES_CODE"":""9025"",""RES_MSG"":""Invalid field sent. Please refer the specification""}'
				END;

				SELECT @res_all as res_all;
			",
                suppressTransaction: true);
            
            // Edge_MERCHANT_CONFIG_UPDATE overwrites a merchant's settings in three tables:
            // TBL_PRIBEVIO_CONFIGURATION_DETAILS, TBL_PRIBEVIO_SETTLEMENT_CONFIGUATION and
            // TBL_PRIBEVIO_TRANSACTION_CONFIGURAIOTN. Rows are matched on Merchant_Id alone; PayId
            // takes no part in any WHERE clause. Every listed column is set from its argument with
            // no ISNULL or COALESCE, so a NULL argument clears the stored value. Callers therefore
            // send the full configuration, not a set of changes.
            CreateStoredProcedure("Edge_MERCHANT_CONFIG_UPDATE", p => new
                {
                    Merchant_Id = p.Int(),
                    PayId = p.String(),
                    Payment_Modes = p.String(),
                    Product_Integration = p.String(),
                    Monthly_Avg_Ticket_Size = p.String(),
                    Monthly_Processing_Volume = p.String(),
                    Website_Url = p.String(),
                    Merchant_Category = p.String(),
                    Number_Payment_Page_Visitors = p.String(),
                    Expected_TPV = p.String(),
                    Expected_Avg_Ticket_Size = p.String(),
                    Settlement_Drop_Min_Amount = p.String(),
                    Settlement_DP_Risk = p.String(),
                    Settlement_Drop_Reserve_Fund = p.String(),
                    CC_Intra_Charge = p.String(),
                    CC_Intra_Add_Auth = p.String(),
                    CC_Intra_Split_Settlement = p.String(),
                    CC_Intra_Full_Autorefund = p.String(),
                    CC_Intra_Partial_Autorefund = p.String(),
                    CC_Intra_Acs = p.String(),
                    CC_Intra_3ds_Version = p.String(),
                    CC_Intra_3ds_Version1_Status = p.String(),
                    CC_Intra_3ds_Version2_Status = p.String(),
                    CC_Intra_Moto_Option1 = p.String(),
                    CC_International_Charge = p.String(),
                    CC_International_Add_Auth = p.String(),
                    CC_International_Split_Settlement = p.String(),
                    CC_International_Full_Autorefund = p.String(),
                    CC_International_Partial_Autorefund = p.String(),
                    CC_International_Acs = p.String(),
                    CC_International_3ds_Version = p.String(),
                    CC_International_3ds_Version1_Status = p.String(),
                    CC_International_3ds_Version2_Status = p.String(),
                    CC_International_Moto_Option_1 = p.String(),
                    CC_Discount_Rate = p.String(),
                    CC_Platform_Fee = p.String(),
                    CC_Debitcard_Discount_Rate = p.String(),
                    CC_Debitcard_Platform_Fee = p.String(),
                    DC_Intra_Charge = p.String(),
                    DC_Intra_Add_Auth = p.String(),
                    DC_Intra_Split_Settlement = p.String(),
                    DC_Intra_Full_Autorefund = p.String(),
                    DC_Intra_Partial_Autorefund = p.String(),
                    DC_Intra_Acs = p.String(),
                    DC_Intra_3ds_Version = p.String(),
                    DC_Intra_3ds_Version1_Status = p.String(),
                    DC_Intra_3ds_Version2_Status = p.String(),
                    DC_Intra_Moto_Option1 = p.String(),
                    DC_International_Charge = p.String(),
                    DC_International_Add_Auth = p.String(),
                    DC_International_Split_Settlement = p.String(),
                    DC_International_Full_Autorefund = p.String(),
                    DC_International_Partial_Autorefund = p.String(),
                    DC_International_Acs = p.String(),
                    DC_International_3ds_Version = p.String(),
                    DC_International_3ds_Version1_Status = p.String(),
                    DC_International_3ds_Version2_Status = p.String(),
                    DC_International_Moto_Option_1 = p.String(),
                    DC_Discount_Rate = p.String(),
                    DC_Platform_Fee = p.String(),
                    EMI_Intra_Charge = p.String(),
                    EMI_Intra_Add_Auth = p.String(),
                    EMI_Intra_Split_Settlement = p.String(),
                    EMI_Intra_Full_Autorefund = p.String(),
                    EMI_Intra_Partial_Autorefund = p.String(),
                    EMI_Intra_Acs = p.String(),
                    EMI_Intra_3ds_Version = p.String(),
                    EMI_Intra_3ds_Version1_Status = p.String(),
                    EMI_Intra_3ds_Version2_Status = p.String(),
                    EMI_Intra_Moto_Option1 = p.String(),
                    EMI_International_Charge = p.String(),
                    EMI_International_Add_Auth = p.String(),
                    EMI_International_Split_Settlement = p.String(),
                    EMI_International_Full_Autorefund = p.String(),
                    EMI_International_Partial_Autorefund = p.String(),
                    EMI_International_Acs = p.String(),
                    EMI_International_3ds_Version = p.String(),
                    EMI_International_3ds_Version1_Status = p.String(),
                    EMI_International_3ds_Version2_Status = p.String(),
                    EMI_International_Moto_Option_1 = p.String(),
                    EMI_Discount_Rate = p.String(),
                    EMI_Platform_Fee = p.String(),
                    UPI_Intra_Charge = p.String(),
                    UPI_Intra_Add_Auth = p.String(),
                    UPI_Intra_Split_Settlement = p.String(),
                    UPI_Intra_Full_Autorefund = p.String(),
                    UPI_Intra_Partial_Autorefund = p.String(),
                    UPI_Intra_3ds_Version = p.String(),
                    UPI_Intra_3ds_Version1_Status = p.String(),
                    UPI_Intra_3ds_Version2_Status = p.String(),
                    UPI_Intra_Moto_Option_1 = p.String(),
                    UPI_Intra_QR_Code = p.String(),
                    UPI_Static_QR_Code = p.String(),
                    UPI_Collect = p.String(),
                    UPI_Intent = p.String(),
                    UPI_Discount_Rate = p.String(),
                    UPI_Platform_Fee = p.String(),
                    NB_Intra_Charge = p.String(),
                    NB_Intra_Add_Auth = p.String(),
                    NB_Intra_Split_Settlement = p.String(),
                    NB_Intra_3ds_Version = p.String(),
                    NB_Intra_3ds_Version1_Status = p.String(),
                    NB_Intra_3ds_Version2_Status = p.String(),
                    NB_Intra_Moto_Option_1 = p.String(),
                    NB_Direct_Integration = p.String(),
                    NB_Aggregator_Inegration = p.String(),
                    NB_Discount_Rate = p.String(),
                    NB_Platform_Fee = p.String(),
                    Wallet_Intra_Charge = p.String(),
                    Wallet_Intra_Add_Auth = p.String(),
                    Wallet_Intra_Split_Settlement = p.String(),
                    Wallet_Intra_3ds_Version = p.String(),
                    Wallet_Intra_3ds_Version1_Status = p.String(),
                    Wallet_Intra_3ds_Version2_Status = p.String(),
                    Wallet_Intra_Moto_Option_1 = p.String(),
                    Wallet_Discount_Rate = p.String(),
                    Wallet_Platform_Fee = p.String(),
                    AMEX_Charge = p.String(),
                    AMEX_Add_Auth = p.String(),
                    AMEX_Split_Settlement = p.String(),
                    AMEX_3ds_Version = p.String(),
                    AMEX_Discount_Rate = p.String(),
                    AMEX_Platform_Fee = p.String(),
                },
                body:
                    @"SET NOCOUNT ON;

						/**************************************************************************
						Constant Declaration
						***************************************************************************/
                        DECLARE @Merchant_Id AS INT;						
						DECLARE @PayId AS VARCHAR(50)			
						DECLARE @Payment_Modes AS VARCHAR(1000)
						DECLARE @Product_Integration AS VARCHAR(1000)
						DECLARE @Monthly_Avg_Ticket_Size AS VARCHAR(1000)
						DECLARE @Monthly_Processing_Volume AS VARCHAR(1000)
						DECLARE @Website_Url AS VARCHAR(1000)
						DECLARE @Merchant_Category AS VARCHAR(1000)
						DECLARE @Number_Payment_Page_Visitors AS VARCHAR(1000)
						DECLARE @Expected_TPV AS VARCHAR(1000)
						DECLARE @Expected_Avg_Ticket_Size AS VARCHAR(1000)
						DECLARE @Settlement_Drop_Min_Amount AS VARCHAR(1000)
						DECLARE @Settlement_DP_Risk AS VARCHAR(1000)
						DECLARE @Settlement_Drop_Reserve_Fund AS VARCHAR(1000)
						DECLARE @CC_Intra_Charge AS VARCHAR(1000)
						DECLARE @CC_Intra_Add_Auth AS VARCHAR(1000)
						DECLARE @CC_Intra_Split_Settlement AS VARCHAR(1000)
						DECLARE @CC_Intra_Full_Autorefund AS VARCHAR(1000)
						DECLARE @CC_Intra_Partial_Autorefund AS VARCHAR(1000)
						DECLARE @CC_Intra_Acs AS VARCHAR(1000)
						DECLARE @CC_Intra_3ds_Version AS VARCHAR(1000)
						DECLARE @CC_Intra_3ds_Version1_Status AS VARCHAR(1000)
						DECLARE @CC_Intra_3ds_Version2_Status AS VARCHAR(1000)
						DECLARE @CC_Intra_Moto_Option1 AS VARCHAR(1000)
						DECLARE @CC_International_Charge AS VARCHAR(1000)
						DECLARE @CC_International_Add_Auth AS VARCHAR(1000)
						DECLARE @CC_International_Split_Settlement AS VARCHAR(1000)
						DECLARE @CC_International_Full_Autorefund AS VARCHAR(1000)
						DECLARE @CC_International_Partial_Autorefund AS VARCHAR(1000)
						DECLARE @CC_International_Acs AS VARCHAR(1000)
						DECLARE @CC_International_3ds_Version AS VARCHAR(1000)
						DECLARE @CC_International_3ds_Version1_Status AS VARCHAR(1000)
						DECLARE @CC_International_3ds_Version2_Status AS VARCHAR(1000)
						DECLARE @CC_International_Moto_Option_1 AS VARCHAR(1000)
						DECLARE @CC_Discount_Rate AS VARCHAR(1000)
						DECLARE @CC_Platform_Fee AS VARCHAR(1000)
						DECLARE @CC_Debitcard_Discount_Rate AS VARCHAR(1000)
						DECLARE @CC_Debitcard_Platform_Fee AS VARCHAR(1000)
						DECLARE @DC_Intra_Charge AS VARCHAR(1000)
						DECLARE @DC_Intra_Add_Auth AS VARCHAR(1000)
						DECLARE @DC_Intra_Split_Settlement AS VARCHAR(1000)
						DECLARE @DC_Intra_Full_Autorefund AS VARCHAR(1000)
						DECLARE @DC_Intra_Partial_Autorefund AS VARCHAR(1000)
						DECLARE @DC_Intra_Acs AS VARCHAR(1000)
						DECLARE @DC_Intra_3ds_Version AS VARCHAR(1000)
						DECLARE @DC_Intra_3ds_Version1_Status AS VARCHAR(1000)
						DECLARE @DC_Intra_3ds_Version2_Status AS VARCHAR(1000)
						DECLARE @DC_Intra_Moto_Option1 AS VARCHAR(1000)
						DECLARE @DC_International_Charge AS VARCHAR(1000)
						DECLARE @DC_International_Add_Auth AS VARCHAR(1000)
						DECLARE @DC_International_Split_Settlement AS VARCHAR(1000)
						DECLARE @DC_International_Full_Autorefund AS VARCHAR(1000)
						DECLARE @DC_International_Partial_Autorefund AS VARCHAR(1000)
						DECLARE @DC_International_Acs AS VARCHAR(1000)
						DECLARE @DC_International_3ds_Version AS VARCHAR(1000)
						DECLARE @DC_International_3ds_Version1_Status AS VARCHAR(1000)
						DECLARE @DC_International_3ds_Version2_Status AS VARCHAR(1000)
						DECLARE @DC_International_Moto_Option_1 AS VARCHAR(1000)
						DECLARE @DC_Discount_Rate AS VARCHAR(1000)
						DECLARE @DC_Platform_Fee AS VARCHAR(1000)
						DECLARE @EMI_Intra_Charge AS VARCHAR(1000)
						DECLARE @EMI_Intra_Add_Auth AS VARCHAR(1000)
						DECLARE @EMI_Intra_Split_Settlement AS VARCHAR(1000)
						DECLARE @EMI_Intra_Full_Autorefund AS VARCHAR(1000)
						DECLARE @EMI_Intra_Partial_Autorefund AS VARCHAR(1000)
						DECLARE @EMI_Intra_Acs AS VARCHAR(1000)
						DECLARE @EMI_Intra_3ds_Version AS VARCHAR(1000)
						DECLARE @EMI_Intra_3ds_Version1_Status AS VARCHAR(1000)
						DECLARE @EMI_Intra_3ds_Version2_Status AS VARCHAR(1000)
						DECLARE @EMI_Intra_Moto_Option1 AS VARCHAR(1000)
						DECLARE @EMI_International_Charge AS VARCHAR(1000)
						DECLARE @EMI_International_Add_Auth AS VARCHAR(1000)
						DECLARE @EMI_International_Split_Settlement AS VARCHAR(1000)
						DECLARE @EMI_International_Full_Autorefund AS VARCHAR(1000)
						DECLARE @EMI_International_Partial_Autorefund AS VARCHAR(1000)
						DECLARE @EMI_International_Acs AS VARCHAR(1000)
						DECLARE @EMI_International_3ds_Version AS VARCHAR(1000)
						DECLARE @EMI_International_3ds_Version1_Status AS VARCHAR(1000)
						DECLARE @EMI_International_3ds_Version2_Status AS VARCHAR(1000)
						DECLARE @EMI_International_Moto_Option_1 AS VARCHAR(1000)
						DECLARE @EMI_Discount_Rate AS VARCHAR(1000)
						DECLARE @EMI_Platform_Fee AS VARCHAR(1000)
						DECLARE @UPI_Intra_Charge AS VARCHAR(1000)
						DECLARE @UPI_Intra_Add_Auth AS VARCHAR(1000)
						DECLARE @UPI_Intra_Split_Settlement AS VARCHAR(1000)
						DECLARE @UPI_Intra_Full_Autorefund AS VARCHAR(1000)
						DECLARE @UPI_Intra_Partial_Autorefund AS VARCHAR(1000)
						DECLARE @UPI_Intra_3ds_Version AS VARCHAR(1000)
						DECLARE @UPI_Intra_3ds_Version1_Status AS VARCHAR(1000)
						DECLARE @UPI_Intra_3ds_Version2_Status AS VARCHAR(1000)
						DECLARE @UPI_Intra_Moto_Option_1 AS VARCHAR(1000)
						DECLARE @UPI_Intra_QR_Code AS VARCHAR(1000)	
						DECLARE @UPI_Static_QR_Code  AS VARCHAR(1000) 
						DECLARE @UPI_Collect AS VARCHAR(1000)
						DECLARE @UPI_Intent AS VARCHAR(1000)
						DECLARE @UPI_Discount_Rate AS VARCHAR(1000)
						DECLARE @UPI_Platform_Fee AS VARCHAR(1000)
						DECLARE @NB_Intra_Charge AS VARCHAR(1000)
						DECLARE @NB_Intra_Add_Auth AS VARCHAR(1000)
						DECLARE @NB_Intra_Split_Settlement AS VARCHAR(1000)
						DECLARE @NB_Intra_3ds_Version AS VARCHAR(1000)
						DECLARE @NB_Intra_3ds_Version1_Status AS VARCHAR(1000)
						DECLARE @NB_Intra_3ds_Version2_Status AS VARCHAR(1000)
						DECLARE @NB_Intra_Moto_Option_1 AS VARCHAR(1000)
						DECLARE @NB_Direct_Integration AS VARCHAR(1000)
						DECLARE @NB_Aggregator_Inegration AS VARCHAR(1000)
						DECLARE @NB_Discount_Rate AS VARCHAR(1000)
						DECLARE @NB_Platform_Fee AS VARCHAR(1000)
						DECLARE @Wallet_Intra_Charge AS VARCHAR(1000)
						DECLARE @Wallet_Intra_Add_Auth AS VARCHAR(1000)
						DECLARE @Wallet_Intra_Split_Settlement AS VARCHAR(1000)
						DECLARE @Wallet_Intra_3ds_Version AS VARCHAR(1000)
						DECLARE @Wallet_Intra_3ds_Version1_Status AS VARCHAR(1000)
						DECLARE @Wallet_Intra_3ds_Version2_Status AS VARCHAR(1000)
						DECLARE @Wallet_Intra_Moto_Option_1 AS VARCHAR(1000)
						DECLARE @Wallet_Discount_Rate AS VARCHAR(1000)
						DECLARE @Wallet_Platform_Fee AS VARCHAR(1000)
						DECLARE @AMEX_Charge AS VARCHAR(1000)
						DECLARE @AMEX_Add_Auth AS VARCHAR(1000)
						DECLARE @AMEX_Split_Settlement AS VARCHAR(1000)
						DECLARE @AMEX_3ds_Version  AS VARCHAR(1000)
						DECLARE @AMEX_Discount_Rate AS VARCHAR(1000)
						DECLARE @AMEX_Platform_Fee AS VARCHAR(1000)

						/**************************************************************************
						Variable Assignment
						***************************************************************************/
						SET @Merchant_Id = @Merchant_Id;					
						SET @PayId = @PayId;							
						SET @Payment_Modes = @Payment_Modes;
						SET @Product_Integration = @Product_Integration;
						SET @Monthly_Avg_Ticket_Size = @Monthly_Avg_Ticket_Size;
						SET @Monthly_Processing_Volume = @Monthly_Processing_Volume;
						SET @Website_Url = @Website_Url;
						SET @Merchant_Category = @Merchant_Category;
						SET @Number_Payment_Page_Visitors = @Number_Payment_Page_Visitors;
						SET @Expected_TPV = @Expected_TPV;
						SET @Expected_Avg_Ticket_Size = @Expected_Avg_Ticket_Size;
						SET @Settlement_Drop_Min_Amount = @Settlement_Drop_Min_Amount;
						SET @Settlement_DP_Risk = @Settlement_DP_Risk;
						SET @Settlement_Drop_Reserve_Fund = @Settlement_Drop_Reserve_Fund;
						SET @CC_Intra_Charge = @CC_Intra_Charge;
						SET @CC_Intra_Add_Auth = @CC_Intra_Add_Auth;
						SET @CC_Intra_Split_Settlement = @CC_Intra_Split_Settlement;
						SET @CC_Intra_Full_Autorefund = @CC_Intra_Full_Autorefund;
						SET @CC_Intra_Partial_Autorefund = @CC_Intra_Partial_Autorefund;
						SET @CC_Intra_Acs = @CC_Intra_Acs;
						SET @CC_Intra_3ds_Version = @CC_Intra_3ds_Version;
						SET @CC_Intra_3ds_Version1_Status = @CC_Intra_3ds_Version1_Status;
						SET @CC_Intra_3ds_Version2_Status = @CC_Intra_3ds_Version2_Status;
						SET @CC_Intra_Moto_Option1 = @CC_Intra_Moto_Option1;
						SET @CC_International_Charge = @CC_International_Charge;
						SET @CC_International_Add_Auth = @CC_International_Add_Auth;
						SET @CC_International_Split_Settlement = @CC_International_Split_Settlement;
						SET @CC_International_Full_Autorefund = @CC_International_Full_Autorefund;
						SET @CC_International_Partial_Autorefund = @CC_International_Partial_Autorefund;
						SET @CC_International_Acs = @CC_International_Acs;
						SET @CC_International_3ds_Version = @CC_International_3ds_Version;
						SET @CC_International_3ds_Version1_Status = @CC_International_3ds_Version1_Status;
						SET @CC_International_3ds_Version2_Status = @CC_International_3ds_Version2_Status;
						SET @CC_International_Moto_Option_1 = @CC_International_Moto_Option_1;
						SET @CC_Discount_Rate = @CC_Discount_Rate;
						SET @CC_Platform_Fee = @CC_Platform_Fee;
						SET @CC_Debitcard_Discount_Rate = @CC_Debitcard_Discount_Rate;
						SET @CC_Debitcard_Platform_Fee = @CC_Debitcard_Platform_Fee;	
						SET @DC_Intra_Charge = @DC_Intra_Charge;
						SET @DC_Intra_Add_Auth = @DC_Intra_Add_Auth;
						SET @DC_Intra_Split_Settlement = @DC_Intra_Split_Settlement;
						SET @DC_Intra_Full_Autorefund = @DC_Intra_Full_Autorefund;
						SET @DC_Intra_Partial_Autorefund = @DC_Intra_Partial_Autorefund;
						SET @DC_Intra_Acs = @DC_Intra_Acs;
						SET @DC_Intra_3ds_Version = @DC_Intra_3ds_Version;
						SET @DC_Intra_3ds_Version1_Status = @DC_Intra_3ds_Version1_Status;
						SET @DC_Intra_3ds_Version2_Status = @DC_Intra_3ds_Version2_Status;
						SET @DC_Intra_Moto_Option1 = @DC_Intra_Moto_Option1;
						SET @DC_International_Charge = @DC_International_Charge;
						SET @DC_International_Add_Auth = @DC_International_Add_Auth;
						SET @DC_International_Split_Settlement = @DC_International_Split_Settlement;
						SET @DC_International_Full_Autorefund = @DC_International_Full_Autorefund;
						SET @DC_International_Partial_Autorefund = @DC_International_Partial_Autorefund;
						SET @DC_International_Acs = @DC_International_Acs;
						SET @DC_International_3ds_Version = @DC_International_3ds_Version;
						SET @DC_International_3ds_Version1_Status = @DC_International_3ds_Version1_Status;
						SET @DC_International_3ds_Version2_Status = @DC_International_3ds_Version2_Status;
						SET @DC_International_Moto_Option_1 = @DC_International_Moto_Option_1;
						SET @DC_Discount_Rate = @DC_Discount_Rate;
						SET @DC_Platform_Fee = @DC_Platform_Fee;
						SET @EMI_Intra_Charge = @EMI_Intra_Charge;
						SET @EMI_Intra_Add_Auth = @EMI_Intra_Add_Auth;
						SET @EMI_Intra_Split_Settlement = @EMI_Intra_Split_Settlement;
						SET @EMI_Intra_Full_Autorefund = @EMI_Intra_Full_Autorefund;
						SET @EMI_Intra_Partial_Autorefund = @EMI_Intra_Partial_Autorefund;
						SET @EMI_Intra_Acs = @EMI_Intra_Acs;
						SET @EMI_Intra_3ds_Version = @EMI_Intra_3ds_Version;
						SET @EMI_Intra_3ds_Version1_Status = @EMI_Intra_3ds_Version1_Status;
						SET @EMI_Intra_3ds_Version2_Status = @EMI_Intra_3ds_Version2_Status;
						SET @EMI_Intra_Moto_Option1 = @EMI_Intra_Moto_Option1;
						SET @EMI_International_Charge = @EMI_International_Charge;
						SET @EMI_International_Add_Auth = @EMI_International_Add_Auth;
						SET @EMI_International_Split_Settlement = @EMI_International_Split_Settlement;
						SET @EMI_International_Full_Autorefund = @EMI_International_Full_Autorefund;
						SET @EMI_International_Partial_Autorefund = @EMI_International_Partial_Autorefund;
						SET @EMI_International_Acs = @EMI_International_Acs;
						SET @EMI_International_3ds_Version = @EMI_International_3ds_Version;
						SET @EMI_International_3ds_Version1_Status = @EMI_International_3ds_Version1_Status;
						SET @EMI_International_3ds_Version2_Status = @EMI_International_3ds_Version2_Status;
						SET @EMI_International_Moto_Option_1 = @EMI_International_Moto_Option_1;
						SET @EMI_Platform_Fee = @EMI_Platform_Fee;
						SET @EMI_Discount_Rate = @EMI_Discount_Rate;
						SET @UPI_Intra_Charge = @UPI_Intra_Charge;
						SET @UPI_Intra_Add_Auth = @UPI_Intra_Add_Auth;
						SET @UPI_Intra_Split_Settlement = @UPI_Intra_Split_Settlement;
						SET @UPI_Intra_Full_Autorefund = @UPI_Intra_Full_Autorefund;
						SET @UPI_Intra_Partial_Autorefund = @UPI_Intra_Partial_Autorefund;
						SET @UPI_Intra_3ds_Version = @UPI_Intra_3ds_Version;
						SET @UPI_Intra_3ds_Version1_Status = @UPI_Intra_3ds_Version1_Status;
						SET @UPI_Intra_3ds_Version2_Status = @UPI_Intra_3ds_Version2_Status;
						SET @UPI_Intra_Moto_Option_1 = @UPI_Intra_Moto_Option_1;
						SET @UPI_Intra_QR_Code =  @UPI_Intra_QR_Code;	
						SET @UPI_Static_QR_Code = @UPI_Static_QR_Code
						SET @UPI_Collect = @UPI_Collect;
						SET @UPI_Intent = @UPI_Intent;
						SET @UPI_Discount_Rate = @UPI_Discount_Rate;
						SET @UPI_Platform_Fee = @UPI_Platform_Fee;
						SET @NB_Intra_Charge = @NB_Intra_Charge;
						SET @NB_Intra_Add_Auth = @NB_Intra_Add_Auth;
						SET @NB_Intra_Split_Settlement = @NB_Intra_Split_Settlement;
						SET @NB_Intra_3ds_Version = @NB_Intra_3ds_Version;
						SET @NB_Intra_3ds_Version1_Status = @NB_Intra_3ds_Version1_Status;
						SET @NB_Intra_3ds_Version2_Status = @NB_Intra_3ds_Version2_Status;
						SET @NB_Intra_Moto_Option_1 = @NB_Intra_Moto_Option_1;
						SET @NB_Direct_Integration = @NB_Direct_Integration;
						SET @NB_Aggregator_Inegration = @NB_Aggregator_Inegration;
						SET @NB_Discount_Rate = @NB_Discount_Rate;
						SET @NB_Platform_Fee = @NB_Platform_Fee;
						SET @Wallet_Intra_Charge = @Wallet_Intra_Charge;
						SET @Wallet_Intra_Add_Auth = @Wallet_Intra_Add_Auth;
						SET @Wallet_Intra_Split_Settlement = @Wallet_Intra_Split_Settlement;
						SET @Wallet_Intra_3ds_Version = @Wallet_Intra_3ds_Version;
						SET @Wallet_Intra_3ds_Version1_Status = @Wallet_Intra_3ds_Version1_Status;
						SET @Wallet_Intra_3ds_Version2_Status = @Wallet_Intra_3ds_Version2_Status;
						SET @Wallet_Intra_Moto_Option_1 = @Wallet_Intra_Moto_Option_1;
						SET @Wallet_Discount_Rate = @Wallet_Discount_Rate;
						SET @Wallet_Platform_Fee = @Wallet_Platform_Fee;
						SET @AMEX_Charge = @AMEX_Charge;
						SET @AMEX_Add_Auth = @AMEX_Add_Auth;
						SET @AMEX_Split_Settlement = @AMEX_Split_Settlement;
						SET @AMEX_3ds_Version = @AMEX_3ds_Version;
						SET @AMEX_Discount_Rate = @AMEX_Discount_Rate;
						SET @AMEX_Platform_Fee = @AMEX_Platform_Fee;


						/*SET CONFIGURATION DATA*/
						BEGIN
							UPDATE TBL_PRIBEVIO_CONFIGURATION_DETAILS
							SET Payment_Modes = @Payment_Modes,
							Product_Integration = @Product_Integration,
							Monthly_Avg_Ticket_Size = @Monthly_Avg_Ticket_Size,
							Monthly_Processing_Volume = @Monthly_Processing_Volume,
							Website_Url = @Website_Url,
							Merchant_Category = @Merchant_Category,
							Number_Payment_Page_Visitors = @Number_Payment_Page_Visitors,
							Expected_TPV = @Expected_TPV,
							Expected_Avg_Ticket_Size = @Expected_Avg_Ticket_Size
							Where Merchant_Id = @Merchant_Id
						END;


						/*SET SETTLEMENT CONFIGUATION*/
						BEGIN
							UPDATE [TBL_PRIBEVIO_SETTLEMENT_CONFIGUATION]
							SET Settlement_Drop_Min_Amount = @Settlement_Drop_Min_Amount,
							Settlement_DP_Risk = @Settlement_DP_Risk,
							Settlement_Drop_Reserve_Fund = @Settlement_Drop_Reserve_Fund
							Where Merchant_Id = @Merchant_Id
						END;


						/*SET TRANSACTION CONFIGURAIOTN*/
						BEGIN
							UPDATE TBL_PRIBEVIO_TRANSACTION_CONFIGURAIOTN
							SET 
							CC_Intra_Charge = @CC_Intra_Charge ,
							CC_Intra_Add_Auth = @CC_Intra_Add_Auth ,
							CC_Intra_Split_Settlement = @CC_Intra_Split_Settlement , 
							CC_Intra_Full_Autorefund = @CC_Intra_Full_Autorefund  ,
							CC_Intra_Partial_Autorefund = @CC_Intra_Partial_Autorefund
							,CC_Intra_Acs = @CC_Intra_Acs 
							,CC_Intra_3ds_Version = @CC_Intra_3ds_Version  ,
							CC_Intra_3ds_Version1_Status = @CC_Intra_3ds_Version1_Status ,
							CC_Intra_3ds_Version2_Status = @CC_Intra_3ds_Version2_Status ,
							CC_Intra_Moto_Option1 = @CC_Intra_Moto_Option1 ,
							CC_International_Charge = @CC_International_Charge,
							CC_International_Add_Auth = @CC_International_Add_Auth ,
							CC_International_Split_Settlement = @CC_International_Split_Settlement ,
							CC_International_Full_Autorefund = @CC_International_Full_Autorefund  , 
							CC_International_Partial_Autorefund = @CC_International_Partial_Autorefund  ,
							CC_International_Acs = @CC_International_Acs ,
							CC_International_3ds_Version = @CC_International_3ds_Version ,
							CC_International_3ds_Version1_Status = @CC_International_3ds_Version1_Status ,
							CC_International_3ds_Version2_Status = @CC_International_3ds_Version2_Status ,
							CC_International_Moto_Option_1 = @CC_International_Moto_Option_1 ,
							CC_Discount_Rate = @CC_Discount_Rate ,
							CC_Platform_Fee = @CC_Platform_Fee ,
							CC_Debitcard_Discount_Rate = @CC_Debitcard_Discount_Rate,
							CC_Debitcard_Platform_Fee = @CC_Debitcard_Platform_Fee,							
							/*DC_Charge = @DC_Charge */
							DC_Intra_Charge = @DC_Intra_Charge,
							DC_Intra_Add_Auth = @DC_Intra_Add_Auth ,
							DC_Intra_Split_Settlement = @DC_Intra_Split_Settlement ,
							DC_Intra_Full_Autorefund = @DC_Intra_Full_Autorefund ,
							DC_Intra_Partial_Autorefund = @DC_Intra_Partial_Autorefund ,
							DC_Intra_Acs = @DC_Intra_Acs ,
							DC_Intra_3ds_Version = @DC_Intra_3ds_Version ,
							DC_Intra_3ds_Version1_Status = @DC_Intra_3ds_Version1_Status,
							DC_Intra_3ds_Version2_Status = @DC_Intra_3ds_Version2_Status,
							DC_Intra_Moto_Option1 = @DC_Intra_Moto_Option1 ,
							DC_International_Charge = @DC_International_Charge,                                                 
							DC_International_Add_Auth = @DC_International_Add_Auth,                                                 
							DC_International_Split_Settlement =@DC_International_Split_Settlement,                                                              
							DC_International_Full_Autorefund = @DC_International_Full_Autorefund,                                                   
							DC_International_Partial_Autorefund = @DC_International_Partial_Autorefund,   
							DC_International_Acs = @DC_International_Acs,                                                    
							DC_International_3ds_Version = @DC_International_3ds_Version,                                                   
							DC_International_3ds_Version1_Status = @DC_International_3ds_Version1_Status,                                                           
							DC_International_3ds_Version2_Status = @DC_International_3ds_Version2_Status,                                                               
							DC_International_Moto_Option_1 = @DC_International_Moto_Option_1,                                                       
							DC_Discount_Rate = @DC_Discount_Rate,                                                   
							DC_Platform_Fee = @DC_Platform_Fee,                                                 
							EMI_Intra_Charge = @EMI_Intra_Charge,                                                   
							EMI_Intra_Add_Auth = @EMI_Intra_Add_Auth,                                               
							EMI_Intra_Split_Settlement = @EMI_Intra_Split_Settlement,                                                           
							EMI_Intra_Full_Autorefund = @EMI_Intra_Full_Autorefund,                                                                
							EMI_Intra_Partial_Autorefund = @EMI_Intra_Partial_Autorefund,   
							EMI_Intra_Acs = @EMI_Intra_Acs,   
							EMI_Intra_3ds_Version = @EMI_Intra_3ds_Version,                                                    
							EMI_Intra_3ds_Version1_Status = @EMI_Intra_3ds_Version1_Status,                                                          
							EMI_Intra_3ds_Version2_Status = @EMI_Intra_3ds_Version2_Status,                                                                  
							EMI_Intra_Moto_Option1 = @EMI_Intra_Moto_Option1,                                                           
							EMI_International_Charge = @EMI_International_Charge,                                                   
							EMI_International_Add_Auth = @EMI_International_Add_Auth,                                                       
							EMI_International_Split_Settlement =@EMI_International_Split_Settlement ,                                                                   
							EMI_International_Full_Autorefund = @EMI_International_Full_Autorefund,                                                             
							EMI_International_Partial_Autorefund = @EMI_International_Partial_Autorefund,    
							EMI_International_Acs = @EMI_International_Acs,   
							EMI_International_3ds_Version = @EMI_International_3ds_Version,     
							EMI_International_3ds_Version1_Status = @EMI_International_3ds_Version1_Status,                                                        
							EMI_International_3ds_Version2_Status = @EMI_International_3ds_Version2_Status, 
							EMI_International_Moto_Option_1 = @EMI_International_Moto_Option_1, 
							EMI_Platform_Fee = @EMI_Platform_Fee,
							EMI_Discount_Rate = @EMI_Discount_Rate,  
							UPI_Intra_Charge = @UPI_Intra_Charge,                                                   
							UPI_Intra_Add_Auth = @UPI_Intra_Add_Auth,                                              
							UPI_Intra_Split_Settlement = @UPI_Intra_Split_Settlement,                                                               
							UPI_Intra_Full_Autorefund = @UPI_Intra_Full_Autorefund,                                                           
							UPI_Intra_Partial_Autorefund = @UPI_Intra_Partial_Autorefund,   
							UPI_Intra_3ds_Version = @UPI_Intra_3ds_Version,  
							UPI_Intra_3ds_Version1_Status = @UPI_Intra_3ds_Version1_Status,            
							UPI_Intra_3ds_Version2_Status = @UPI_Intra_3ds_Version2_Status,    
							UPI_Intra_Moto_Option_1 = @UPI_Intra_Moto_Option_1,  
							UPI_Intra_QR_Code = @UPI_Intra_QR_Code,     
							UPI_Static_QR_Code = @UPI_Static_QR_Code,   
							UPI_Collect = @UPI_Collect,     
							UPI_Intent = @UPI_Intent,                                                     
							UPI_Discount_Rate = @UPI_Discount_Rate,                                                    
							UPI_Platform_Fee = @UPI_Platform_Fee,                                         
							NB_Intra_Charge = @NB_Intra_Charge,                                                   
							NB_Intra_Add_Auth = @NB_Intra_Add_Auth,                                                
							NB_Intra_Split_Settlement = @NB_Intra_Split_Settlement,                                                               
							NB_Intra_3ds_Version = @NB_Intra_3ds_Version,                                                         
							NB_Intra_3ds_Version1_Status = @NB_Intra_3ds_Version1_Status, 
							NB_Intra_3ds_Version2_Status = @NB_Intra_3ds_Version2_Status,  
							NB_Intra_Moto_Option_1 = @NB_Intra_Moto_Option_1 
							,NB_Direct_Integration = @NB_Direct_Integration 
							,NB_Aggregator_Inegration = @NB_Aggregator_Inegration,                                               
							NB_Discount_Rate = @NB_Discount_Rate,                                                   
							NB_Platform_Fee = @NB_Platform_Fee,                                        
							Wallet_Intra_Charge = @Wallet_Intra_Charge,                                               
							Wallet_Intra_Add_Auth = @Wallet_Intra_Add_Auth,                                            
							Wallet_Intra_Split_Settlement = @Wallet_Intra_Split_Settlement,                                                               
							Wallet_Intra_3ds_Version = @Wallet_Intra_3ds_Version,                                                   
							Wallet_Intra_3ds_Version1_Status = @Wallet_Intra_3ds_Version1_Status,   
							Wallet_Intra_3ds_Version2_Status = @Wallet_Intra_3ds_Version2_Status,    
							Wallet_Intra_Moto_Option_1 = @Wallet_Intra_Moto_Option_1,    
							Wallet_Discount_Rate = @Wallet_Discount_Rate,                                               
							Wallet_Platform_Fee = @Wallet_Platform_Fee,                                        
							AMEX_Charge = @AMEX_Charge,                                                  
							AMEX_Add_Auth = @AMEX_Add_Auth,                                             
							AMEX_Split_Settlement = @AMEX_Split_Settlement,                                                            
							AMEX_3ds_Version =@AMEX_3ds_Version,                                                      
							AMEX_Discount_Rate = @AMEX_Discount_Rate,                                                
							AMEX_Platform_Fee = @AMEX_Platform_Fee
							WHERE Merchant_Id = @Merchant_Id
						END;

						SELECT		                                                   
							Merchant_Id AS Merchant_Id                                          ,                            
							PayID AS PayID                                                      ,                        
							Payment_Modes AS Payment_Modes                                      ,                                    
							Product_Integration AS Product_Integration                          ,                                        
							Monthly_Avg_Ticket_Size AS Monthly_Avg_Ticket_Size                  ,                                            
							Monthly_Processing_Volume AS Monthly_Processing_Volume              ,                                                
							Website_Url AS Website_Url                                          ,                            
							Merchant_Category AS Merchant_Category                              ,                                
							Number_Payment_Page_Visitors AS Number_Payment_Page_Visitors        ,                                            
							Expected_TPV AS Expected_TPV                                          ,                       
							Expected_Avg_Ticket_Size AS Expected_Avg_Ticket_Size                ,   
							Settlement_Drop_Min_Amount AS Settlement_Drop_Min_Amount            ,                                            
							Settlement_DP_Risk AS Settlement_DP_Risk                              ,                              
							Settlement_Drop_Reserve_Fund AS Settlement_Drop_Reserve_Fund        ,                                            
							CC_Intra_Charge AS CC_Intra_Charge                                  ,                                
							CC_Intra_Add_Auth AS CC_Intra_Add_Auth                              ,                                
							CC_Intra_Split_Settlement AS CC_Intra_Split_Settlement              ,                                            
							CC_Intra_Full_Autorefund AS CC_Intra_Full_Autorefund                ,                                            
							CC_Intra_Partial_Autorefund AS CC_Intra_Partial_Autorefund          ,                                            
							CC_Intra_Acs AS CC_Intra_Acs                                       ,                           
							CC_Intra_3ds_Version AS CC_Intra_3ds_Version                        ,                               
							CC_Intra_3ds_Version1_Status AS CC_Intra_3ds_Version1_Status        ,                                            
							CC_Intra_3ds_Version2_Status AS CC_Intra_3ds_Version2_Status        ,                                            
							CC_Intra_Moto_Option1 AS CC_Intra_Moto_Option1                      ,                                        
							CC_International_Charge AS CC_International_Charge                  ,                                            
							CC_International_Add_Auth AS CC_International_Add_Auth              ,                                                
							CC_International_Split_Settlement AS CC_International_Split_Settlement  ,                                                            
							CC_International_Full_Autorefund AS CC_International_Full_Autorefund  ,                                                              
							CC_International_Partial_Autorefund AS CC_International_Partial_Autorefund,   
							CC_International_Acs AS CC_International_Acs                            ,     
							CC_International_3ds_Version AS CC_International_3ds_Version            ,                         
							CC_International_3ds_Version1_Status AS CC_International_3ds_Version1_Status ,                                                       
							CC_International_3ds_Version2_Status AS CC_International_3ds_Version2_Status ,                                                           
							CC_International_Moto_Option_1 AS CC_International_Moto_Option_1             ,                                           
							CC_Discount_Rate AS CC_Discount_Rate                                              ,                       
							CC_Platform_Fee AS CC_Platform_Fee                                                  ,                   
							CC_Debitcard_Discount_Rate AS CC_Debitcard_Discount_Rate, 
							CC_Debitcard_Platform_Fee AS CC_Debitcard_Platform_Fee,  
							DC_Intra_Charge AS DC_Intra_Charge                                                 ,                    
							DC_Intra_Add_Auth AS DC_Intra_Add_Auth                                            ,                     
							DC_Intra_Split_Settlement AS DC_Intra_Split_Settlement                               ,                          
							DC_Intra_Full_Autorefund AS DC_Intra_Full_Autorefund                                  ,                        
							DC_Intra_Partial_Autorefund AS DC_Intra_Partial_Autorefund    ,   
							DC_Intra_Acs AS DC_Intra_Acs                                      ,   
							DC_Intra_3ds_Version AS DC_Intra_3ds_Version                         ,                        
							DC_Intra_3ds_Version1_Status AS DC_Intra_3ds_Version1_Status           ,                          
							DC_Intra_3ds_Version2_Status AS DC_Intra_3ds_Version2_Status             ,                          
							DC_Intra_Moto_Option1 AS DC_Intra_Moto_Option1                              ,                   
							DC_International_Charge AS DC_International_Charge                         ,                            
							DC_International_Add_Auth AS DC_International_Add_Auth                   ,                              
							DC_International_Split_Settlement AS DC_International_Split_Settlement     ,                                      
							DC_International_Full_Autorefund AS DC_International_Full_Autorefund    ,                                        
							DC_International_Partial_Autorefund AS DC_International_Partial_Autorefund ,   
							DC_International_Acs AS DC_International_Acs                                    ,    
							DC_International_3ds_Version AS DC_International_3ds_Version              ,                      
							DC_International_3ds_Version1_Status AS DC_International_3ds_Version1_Status    ,                                  
							DC_International_3ds_Version2_Status AS DC_International_3ds_Version2_Status     ,                                  
							DC_International_Moto_Option_1 AS DC_International_Moto_Option_1               ,                           
							DC_Discount_Rate AS DC_Discount_Rate                                               ,                      
							DC_Platform_Fee AS DC_Platform_Fee                                                   ,                    
							EMI_Intra_Charge AS EMI_Intra_Charge                                               ,                        
							EMI_Intra_Add_Auth AS EMI_Intra_Add_Auth                                         ,                          
							EMI_Intra_Split_Settlement AS EMI_Intra_Split_Settlement                          ,                                 
							EMI_Intra_Full_Autorefund AS EMI_Intra_Full_Autorefund                            ,                               
							EMI_Intra_Partial_Autorefund AS EMI_Intra_Partial_Autorefund     ,   
							EMI_Intra_Acs AS EMI_Intra_Acs  ,   
							EMI_Intra_3ds_Version AS EMI_Intra_3ds_Version                     ,                           
							EMI_Intra_3ds_Version1_Status AS EMI_Intra_3ds_Version1_Status      ,                                      
							EMI_Intra_3ds_Version2_Status AS EMI_Intra_3ds_Version2_Status        ,                                    
							EMI_Intra_Moto_Option1 AS EMI_Intra_Moto_Option1                          ,                             
							EMI_International_Charge AS EMI_International_Charge                   ,                                    
							EMI_International_Add_Auth AS EMI_International_Add_Auth               ,                                    
							EMI_International_Split_Settlement AS EMI_International_Split_Settlement  ,                                              
							EMI_International_Full_Autorefund AS EMI_International_Full_Autorefund    ,                                            
							EMI_International_Partial_Autorefund AS EMI_International_Partial_Autorefund ,   
							EMI_International_Acs AS EMI_International_Acs     , 
							EMI_International_3ds_Version AS EMI_International_3ds_Version           ,                               
							EMI_International_3ds_Version1_Status AS EMI_International_3ds_Version1_Status       ,                                     
							EMI_International_3ds_Version2_Status AS EMI_International_3ds_Version2_Status          ,                                  
							EMI_International_Moto_Option_1 AS EMI_International_Moto_Option_1         ,                                     
							EMI_Platform_Fee AS EMI_Platform_Fee                                           ,                           
							EMI_Discount_Rate AS EMI_Discount_Rate                                        ,  
							UPI_Intra_Charge AS UPI_Intra_Charge                                               ,                       
							UPI_Intra_Add_Auth AS UPI_Intra_Add_Auth                                        ,                           
							UPI_Intra_Split_Settlement AS UPI_Intra_Split_Settlement                          ,                                 
							UPI_Intra_Full_Autorefund AS UPI_Intra_Full_Autorefund                         ,                              
							UPI_Intra_Partial_Autorefund AS UPI_Intra_Partial_Autorefund    ,   
							UPI_Intra_3ds_Version AS UPI_Intra_3ds_Version ,   
							UPI_Intra_3ds_Version1_Status AS UPI_Intra_3ds_Version1_Status      ,                                      
							UPI_Intra_3ds_Version2_Status AS UPI_Intra_3ds_Version2_Status    ,                                        
							UPI_Intra_Moto_Option_1 AS UPI_Intra_Moto_Option_1           ,  
							UPI_Intra_QR_Code  AS UPI_Intra_QR_Code,                                     
							UPI_Static_QR_Code AS UPI_Static_QR_Code,
							UPI_Collect AS UPI_Collect,                                      
							UPI_Intent AS UPI_Intent,                                        
							UPI_Discount_Rate AS UPI_Discount_Rate                                           ,                     
							UPI_Platform_Fee AS UPI_Platform_Fee                                             ,                     
							NB_Intra_Charge AS NB_Intra_Charge                                                 ,                   
							NB_Intra_Add_Auth AS NB_Intra_Add_Auth                                           ,                     
							NB_Intra_Split_Settlement AS NB_Intra_Split_Settlement                             ,                                
							NB_Intra_3ds_Version AS NB_Intra_3ds_Version                                   ,                           
							NB_Intra_3ds_Version1_Status AS NB_Intra_3ds_Version1_Status      ,                                        
							NB_Intra_3ds_Version2_Status AS NB_Intra_3ds_Version2_Status    ,                                          
							NB_Intra_Moto_Option_1 AS NB_Intra_Moto_Option_1                ,     
							NB_Direct_Integration AS NB_Direct_Integration,
							NB_Aggregator_Inegration AS NB_Aggregator_Inegration,
							NB_Discount_Rate AS NB_Discount_Rate     ,                                      
							NB_Platform_Fee AS NB_Platform_Fee                               ,                     
							Wallet_Intra_Charge AS Wallet_Intra_Charge                        ,                                
							Wallet_Intra_Add_Auth AS Wallet_Intra_Add_Auth                   ,                              
							Wallet_Intra_Split_Settlement AS Wallet_Intra_Split_Settlement    ,                                         
							Wallet_Intra_3ds_Version AS Wallet_Intra_3ds_Version               ,                          
							Wallet_Intra_3ds_Version1_Status AS Wallet_Intra_3ds_Version1_Status      ,                                  
							Wallet_Intra_3ds_Version2_Status AS Wallet_Intra_3ds_Version2_Status     ,                                   
							Wallet_Intra_Moto_Option_1 AS Wallet_Intra_Moto_Option_1         ,                             
							Wallet_Discount_Rate AS Wallet_Discount_Rate                     ,                             
							Wallet_Platform_Fee AS Wallet_Platform_Fee                       ,                             
							AMEX_Charge AS AMEX_Charge                                                     ,               
							AMEX_Add_Auth AS AMEX_Add_Auth                                               ,                 
							AMEX_Split_Settlement AS AMEX_Split_Settlement                                    ,                        
							AMEX_3ds_Version AS AMEX_3ds_Version                                         ,                   
							AMEX_Discount_Rate AS AMEX_Discount_Rate                                     ,                   
							AMEX_Platform_Fee AS AMEX_Platform_Fee                                                                                        


						FROM [TBL_PRIBEVIO_MERCHANT_CONFIG_DETAILS] 
						WHERE Merchant_Id = @Merchant_Id
				",
                suppressTransaction: true);
            
        }
        
        /// <summary>
        /// Down removes both procedures created by Up, dropping them in the reverse order of
        /// creation. Tables and data are left untouched.
        /// </summary>
        public override void Down()
        {
            // Drops the configuration-update procedure. Its callers lose both the three-table
            // update and the read-back of the merged configuration row.
            DropStoredProcedure("dbo.Edge_MERCHANT_CONFIG_UPDATE");
            // Drops the lookup procedure that returns the res_all string. Any caller that still
            // runs it after a rollback gets a missing-object error from SQL Server.
            DropStoredProcedure("dbo.Edge_GET_CONSTANTS");
        }
    }
}
