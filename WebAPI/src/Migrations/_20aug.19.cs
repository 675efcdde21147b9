/*
 * Entity Framework 6 code-first migration that adds storage and two stored procedures for KPI
 * groups. Up creates a lookup table of group types, then a groups table keyed to it by GroupType,
 * then a read procedure and a save procedure that work on that table. Down removes the same
 * objects in reverse dependency order. The migration Id and target model come from the metadata
 * half of this partial class.
 */
namespace WebAPI.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class _20aug : DbMigration
    {
        /// <summary>
        /// Tables are created before the procedures, and KPIGroupTypes comes first because
        /// KPIGroups declares a foreign key to it.
        /// </summary>
        public override void Up()
        {
            // GroupType is an identity, so the database assigns each type's number;
            // KPIGroups.GroupType stores these numbers. Title is non-Unicode and Title_fa is
            // Unicode, both up to 50 characters.
            CreateTable(
                "dbo.KPIGroupTypes",
                c => new
                    {
                        GroupType = c.Int(nullable: false, identity: true),
                        Title = c.String(maxLength: 50, unicode: false),
                        Title_fa = c.String(maxLength: 50),
                    })
                .PrimaryKey(t => t.GroupType);
            
            // ParentId and WorkGroup share rowid's decimal(18,0) type, and the procedures join
            // them back to rowid, but no foreign key enforces this. Level is required; the save
            // procedure derives it from the parent row.
            CreateTable(
                "dbo.KPIGroups",
                c => new
                    {
                        rowid = c.Decimal(nullable: false, precision: 18, scale: 0, identity: true),
                        CORE_PEOPLE_PID = c.Decimal(precision: 18, scale: 0),
                        GroupType = c.Int(nullable: false),
                        Title = c.String(maxLength: 100, unicode: false),
                        Description = c.String(maxLength: 500, unicode: false),
                        ParentId = c.Decimal(precision: 18, scale: 0),
                        Title_fa = c.String(maxLength: 100),
                        Description_fa = c.String(maxLength: 500),
                        WorkGroup = c.Decimal(precision: 18, scale: 0),
                        Level = c.Decimal(nullable: false, precision: 18, scale: 0),
                        Weight = c.Decimal(precision: 18, scale: 0),
                        Sort = c.Int(),
                        Deactive = c.Boolean(),
                        Deactive_note = c.String(maxLength: 100),
                        Inserter = c.Decimal(precision: 18, scale: 0),
                        InsertDate = c.DateTime(),
                        InsertDateStr = c.String(maxLength: 10, unicode: false),
                        LastUpdater = c.Decimal(precision: 18, scale: 0),
                        LastUpdateDateStr = c.String(maxLength: 10, unicode: false),
                        LastUpdateDate = c.DateTime(),
                    })
                .PrimaryKey(t => t.rowid)
                .ForeignKey("dbo.KPIGroupTypes", t => t.GroupType)
                .Index(t => t.GroupType);
            
            // Returns the groups of one @GroupType, all of them when @RowID is null or only that
            // row otherwise. The person joins only match when the row's own GroupType is 1 or 2,
            // and the Title column then takes the name from CO_PRSN for type 1 or PA_PRSN for type
            // 2; any other type yields a NULL Title. Parent and work-group titles prefer Title and
            // fall back to Title_fa when it is null.
            CreateStoredProcedure(
                "dbo.KPIGruopGet",
                p => new
                    {
                        Mode = p.Int(),
                        RowID = p.Int(),
                        GroupType = p.Int(),
                    },
                body:
                    @"SELECT 
	case when @GroupType = 2  THEN CONCAT(ANAVVAR_NAME , ' ' , ANAVVAR_FAMILY)
		 WHEN  @GroupType = 1 THEN CONCAT(PRSN.TITLE_FA , ' ' , LAST_NAME_FA) END AS Title , 
	KPG.CORE_PEOPLE_PID , 
	KPG.GroupType , 
	isnull(PKG1.Title , PKG1.Title_fa) As ParentTitle , 
	isnull(PKG2.Title , PKG2.Title_fa) As WorkGroupTitle , 
	KPG.*
FROM 
	KPIGroups KPG 
	left outer join KPIGroups PKG1 on KPG.ParentId  = PKG1.rowid 
	left outer join KPIGroups PKG2 on KPG.WorkGroup  = PKG2.rowid
	left outer join (select TITLE_FA , LAST_NAME_FA  , PERSONALITY_CODE from CO_PRSN) PRSN on KPG.GroupType = 1 AND KPG.CORE_PEOPLE_PID = PRSN.PERSONALITY_CODE 
	left outer join (select ANAVVAR_NAME, ANAVVAR_FAMILY  , ANAVVAR_PRSN from PA_PRSN) HR_PRSN on KPG.GroupType = 2 AND KPG.CORE_PEOPLE_PID = HR_PRSN.ANAVVAR_PRSN
WHERE
	(@RowID is null or KPG.rowid = @RowID) and @GroupType = KPG.GroupType 
ORDER BY KPG.GroupType 
return"
            );
            
            // Level is 0 when @ParentId is null or not positive, otherwise the parent's Level plus
            // one, so a parent at Level 2 gives 3. If @ParentId names no row, the subquery yields
            // NULL and the insert is refused by the NOT NULL Level column. Mode 1 inserts with
            // Sort -1 and @uid as inserter, then returns the new row through SCOPE_IDENTITY; Mode
            // 2 overwrites the editable columns of @rowid, leaving Level and the insert fields
            // unchanged, and returns that row. Other modes change nothing.
            CreateStoredProcedure(
                "dbo.KPIGruopSave",
                p => new
                    {
                        Mode = p.Int(),
                        rowid = p.Decimal(precision: 18, scale: 0),
                        CORE_PEOPLE_PID = p.Decimal(precision: 18, scale: 0),
                        GroupType = p.Int(),
                        Title = p.String(maxLength: 100, unicode: false),
                        Description = p.String(maxLength: 500, unicode: false),
                        ParentId = p.Decimal(precision: 18, scale: 0),
                        Title_fa = p.String(maxLength: 100),
                        Description_fa = p.String(maxLength: 500),
                        WorkGroup = p.Decimal(precision: 18, scale: 0),
                        Weight = p.Decimal(precision: 18, scale: 0),
                        Deactive = p.Boolean(),
                        Deactive_note = p.String(maxLength: 100),
                        uid = p.Decimal(precision: 18, scale: 0),
                        LastUpdateDateStr = p.String(maxLength: 10, unicode: false),
                    },
                body:
                    @"
declare @Level int = 0 
if (isnull(@ParentId , 0) >0) 
	 set @Level = (select Level+1 from KPIGroups where rowid = @ParentId) 
------------------------------
if (@Mode = 1)
begin
 
	insert into KPIGroups(
			CORE_PEOPLE_PID  ,GroupType,Title ,Description ,ParentId ,Title_fa,
			Description_fa,WorkGroup ,Level  ,Weight ,Deactive ,Deactive_note ,
			Inserter ,InsertDateStr ,InsertDate, Sort ) 
	values (  @CORE_PEOPLE_PID  ,@GroupType  ,@Title ,@Description ,@ParentId ,@Title_fa ,
			@Description_fa ,@WorkGroup  ,@Level  ,@Weight ,@Deactive ,@Deactive_note ,
			@uid , dbo.GET_SHAMSI_DATE(getdate()) , getdate() , -1 )

	select * from KPIGroups where rowid = SCOPE_IDENTITY()
end

------------------------------
if (@Mode = 2)
begin

	update KPIGroups 
	set 
		CORE_PEOPLE_PID	= @CORE_PEOPLE_PID 		,
		GroupType		= @GroupType			,
		Title			= @Title 				,
		Description		= @Description			,
		ParentId		= @ParentId 			,
		Title_fa		= @Title_fa 			,
		Description_fa	= @Description_fa		,
		WorkGroup		= @WorkGroup 			,
		Weight			= @Weight 				,
		Deactive		= @Deactive				,
		Deactive_note	= @Deactive_note		,
		LastUpdater		= @uid		,
		LastUpdateDate	= getdate()	,
		LastUpdateDateStr = dbo.GET_SHAMSI_DATE(getdate())		
	where rowid = @rowid
	select * from KPIGroups where rowid = @rowid
end
return"
            );
            
        }
        
        /// <summary>
        /// The foreign key and index go before the tables, because KPIGroups cannot be dropped
        /// while they still refer to it.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.KPIGroups", "GroupType", "dbo.KPIGroupTypes");
            DropIndex("dbo.KPIGroups", new[] { "GroupType" });
            DropStoredProcedure("dbo.KPIGruopSave");
            DropStoredProcedure("dbo.KPIGruopGet");
            // KPIGroups is dropped before KPIGroupTypes, because the groups table is the one that
            // refers to the types table.
            DropTable("dbo.KPIGroups");
            DropTable("dbo.KPIGroupTypes");
        }
    }
}
