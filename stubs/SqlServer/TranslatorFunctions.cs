// Stand-in for SQL Server (not the real product): T-SQL built-in functions, casts and data types in PostgreSQL terms.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    sealed partial class Translation
    {
        /// <summary>Renders the call with another name and the same argument tokens (and OVER/WITHIN GROUP).</summary>
        string Renamed(FunctionCall f, string name) => name + Render(f.FunctionName.LastTokenIndex + 1, f.LastTokenIndex);

        public override void Visit(FunctionCall f)
        {
            if (f.CallTarget != null)
            {
                if (f.CallTarget is not MultiPartIdentifierCallTarget mp) throw new NotSupportedException("method call " + f.FunctionName.Value);
                On(f, () => Renamed(f, string.Join(".", mp.MultiPartIdentifier.Identifiers.Select(i => Q(i.Value)).Append(Q(f.FunctionName.Value)))));
                return;
            }
            string A(int i) => R(f.Parameters[i]);
            string T(int i) => "CAST(" + A(i) + " AS text)";
            string Part(int i) => Lit(DatePart(f.Parameters[i]));
            string name = f.FunctionName.Value.ToUpperInvariant();
            Func<string>? gen = name switch
            {
                "ISNULL" => () => Renamed(f, "coalesce"),
                "GETDATE" or "SYSDATETIME" => () => "LOCALTIMESTAMP",
                "GETUTCDATE" or "SYSUTCDATETIME" => () => "(now() AT TIME ZONE 'utc')",
                "NEWID" => () => "gen_random_uuid()",
                "SCOPE_IDENTITY" => () => Var("@@identity"),
                "LEN" => () => "length(rtrim(" + T(0) + "))",
                "CHARINDEX" => () => "dbo.charindex(" + T(0) + ", " + T(1) + (f.Parameters.Count > 2 ? ", " + A(2) : "") + ")",
                "PATINDEX" => () => "dbo.patindex(" + T(0) + ", " + T(1) + ")",
                "STUFF" => () => "overlay(" + T(0) + " placing " + T(3) + " from " + A(1) + " for " + A(2) + ")",
                "ROUND" when f.Parameters.Count == 3 => () => "(CASE WHEN " + A(2) + " = 0 THEN round(" + A(0) + ", " + A(1) + ") ELSE trunc(" + A(0) + ", " + A(1) + ") END)",
                "YEAR" or "MONTH" or "DAY" => () => "dbo.datepart('" + name.ToLowerInvariant() + "', " + A(0) + ")",
                "DATEPART" => () => "dbo.datepart(" + Part(0) + ", " + A(1) + ")",
                "DATEADD" => () => "dbo.dateadd(" + Part(0) + ", " + A(1) + ", " + A(2) + ")",
                "COUNT" => () => "CAST(" + Renamed(f, "count") + " AS integer)",   // SQL Server's COUNT is int
                "SUM" => () => Renamed(f, "dbo.tsum"),                                // int stays int
                "SERVERPROPERTY" => () => "dbo.serverproperty(" + A(0) + ")",
                "DB_ID" => () => f.Parameters.Count == 0 ? "(SELECT oid::integer FROM pg_database WHERE datname = current_database())" : "dbo.db_id(" + A(0) + ")",
                "DB_NAME" => () => "current_database()",
                "OBJECT_ID" => () => "dbo.object_id(" + A(0) + ")",
                _ => () => Renamed(f, name.ToLowerInvariant()),
            };
            On(f, gen);
        }

        /// <summary>DATEADD/DATEPART part name, SQL Server's abbreviations spelt out.</summary>
        string DatePart(ScalarExpression e)
        {
            string p = e switch
            {
                IdentifierLiteral il => il.Value,
                ColumnReferenceExpression c => c.MultiPartIdentifier.Identifiers[0].Value,
                StringLiteral s => s.Value,
                _ => tok[e.FirstTokenIndex].Text
            };
            return p.ToLowerInvariant() switch
            {
                "yy" or "yyyy" or "year" => "year",
                "qq" or "q" or "quarter" => "quarter",
                "mm" or "m" or "month" => "month",
                "dy" or "y" or "dayofyear" => "dayofyear",
                "dd" or "d" or "day" => "day",
                "wk" or "ww" or "week" => "week",
                "dw" or "w" or "weekday" => "weekday",
                "hh" or "hour" => "hour",
                "mi" or "n" or "minute" => "minute",
                "ss" or "s" or "second" => "second",
                "ms" or "millisecond" => "millisecond",
                "isowk" or "isoww" or "iso_week" => "iso_week",
                var x => throw new NotSupportedException("date part " + x)
            };
        }

        public override void Visit(LeftFunctionCall f) => On(f, () => "left(CAST(" + R(f.Parameters[0]) + " AS text), " + R(f.Parameters[1]) + ")");
        public override void Visit(RightFunctionCall f) => On(f, () => "right(CAST(" + R(f.Parameters[0]) + " AS text), " + R(f.Parameters[1]) + ")");

        public override void Visit(ParameterlessCall f) => On(f, () => f.ParameterlessCallType switch
        {
            ParameterlessCallType.CurrentTimestamp => "LOCALTIMESTAMP",
            _ => "'dbo'"                                                     // CURRENT_USER, SESSION_USER, SYSTEM_USER, USER
        });

        public override void Visit(CastCall f) => On(f, () => Cast(R(f.Parameter), f.DataType, null));
        public override void Visit(ConvertCall f) => On(f, () => Cast(R(f.Parameter), f.DataType, f.Style));
        public override void Visit(TryCastCall f) => On(f, () => "dbo.try_cast(CAST(" + R(f.Parameter) + " AS text), NULL::" + PgType(f.DataType, true) + ")");

        string Cast(string value, DataTypeReference type, ScalarExpression? style)
        {
            string pg = PgType(type, true);
            var opt = (type as SqlDataTypeReference)?.SqlDataTypeOption;
            if (style != null)
            {
                if (style is not IntegerLiteral il) throw new NotSupportedException("CONVERT style must be a number");
                string? fmt = StyleFormat(int.Parse(il.Value));
                if (fmt != null && IsString(opt)) return "CAST(dbo.conv_str(" + value + ", " + Lit(fmt) + ") AS " + pg + ")";
                if (fmt != null && IsDate(opt)) return "CAST(dbo.conv_ts(" + value + ", " + Lit(fmt) + ") AS " + pg + ")";
            }
            // SQL Server truncates toward zero when it makes an integer of a decimal or float (PostgreSQL rounds).
            if (opt is SqlDataTypeOption.Int or SqlDataTypeOption.BigInt or SqlDataTypeOption.SmallInt or SqlDataTypeOption.TinyInt)
                return "CAST(dbo.ttrunc(" + value + ") AS " + pg + ")";
            return "CAST(" + value + " AS " + pg + ")";
        }

        static bool IsString(SqlDataTypeOption? o) => o is SqlDataTypeOption.VarChar or SqlDataTypeOption.NVarChar
            or SqlDataTypeOption.Char or SqlDataTypeOption.NChar or SqlDataTypeOption.Text or SqlDataTypeOption.NText;
        static bool IsDate(SqlDataTypeOption? o) => o is SqlDataTypeOption.DateTime or SqlDataTypeOption.DateTime2
            or SqlDataTypeOption.SmallDateTime or SqlDataTypeOption.Date or SqlDataTypeOption.DateTimeOffset;

        /// <summary>CONVERT date styles → to_char/to_timestamp patterns.</summary>
        static string? StyleFormat(int style) => style switch
        {
            0 or 100 => "Mon DD YYYY HH12:MIAM",
            1 => "MM/DD/YY", 101 => "MM/DD/YYYY",
            2 => "YY.MM.DD", 102 => "YYYY.MM.DD",
            3 => "DD/MM/YY", 103 => "DD/MM/YYYY",
            4 => "DD.MM.YY", 104 => "DD.MM.YYYY",
            5 => "DD-MM-YY", 105 => "DD-MM-YYYY",
            6 => "DD Mon YY", 106 => "DD Mon YYYY",
            7 => "Mon DD, YY", 107 => "Mon DD, YYYY",
            8 or 108 or 24 => "HH24:MI:SS",
            10 => "MM-DD-YY", 110 => "MM-DD-YYYY",
            11 => "YY/MM/DD", 111 => "YYYY/MM/DD",
            12 => "YYMMDD", 112 => "YYYYMMDD",
            20 or 120 => "YYYY-MM-DD HH24:MI:SS",
            21 or 121 or 25 => "YYYY-MM-DD HH24:MI:SS.MS",
            23 => "YYYY-MM-DD",
            126 or 127 => "YYYY-MM-DD\"T\"HH24:MI:SS.MS",
            _ => null
        };

        public override void Visit(SqlDataTypeReference t) => On(t, () => PgType(t, false));
        public override void Visit(UserDataTypeReference t) => On(t, () => PgType(t, false));

        /// <summary>PostgreSQL type for a T-SQL type. In CAST/CONVERT a character type without length is 30 long.</summary>
        internal static string PgType(DataTypeReference t, bool inCast)
        {
            if (t is UserDataTypeReference u)
                return u.Name.BaseIdentifier.Value.ToLowerInvariant() switch { "sysname" => "varchar(128)", _ => "text" };
            if (t is not SqlDataTypeReference s) throw new NotSupportedException("type " + t.GetType().Name);
            var ps = s.Parameters;
            bool max = ps.Count > 0 && ps[0] is MaxLiteral;
            string Len(string name, int dflt) => max ? "text" : name + "(" + (ps.Count > 0 ? ps[0].Value : dflt.ToString()) + ")";
            return s.SqlDataTypeOption switch
            {
                SqlDataTypeOption.Int => "integer",
                SqlDataTypeOption.BigInt => "bigint",
                SqlDataTypeOption.SmallInt or SqlDataTypeOption.TinyInt => "smallint",
                SqlDataTypeOption.Bit => "boolean",
                SqlDataTypeOption.Decimal or SqlDataTypeOption.Numeric =>
                    "numeric(" + (ps.Count > 0 ? ps[0].Value : "18") + "," + (ps.Count > 1 ? ps[1].Value : "0") + ")",
                SqlDataTypeOption.Money => "numeric(19,4)",
                SqlDataTypeOption.SmallMoney => "numeric(10,4)",
                SqlDataTypeOption.Float => ps.Count > 0 && int.Parse(ps[0].Value) <= 24 ? "real" : "double precision",
                SqlDataTypeOption.Real => "real",
                SqlDataTypeOption.DateTime or SqlDataTypeOption.DateTime2 or SqlDataTypeOption.SmallDateTime => "timestamp",
                SqlDataTypeOption.DateTimeOffset => "timestamptz",
                SqlDataTypeOption.Date => "date",
                SqlDataTypeOption.Time => "time",
                // Columns and variables compare case-insensitively, as under SQL Server's default collation.
                SqlDataTypeOption.VarChar or SqlDataTypeOption.NVarChar or SqlDataTypeOption.Char or SqlDataTypeOption.NChar
                    or SqlDataTypeOption.Text or SqlDataTypeOption.NText when !inCast => "citext",
                SqlDataTypeOption.VarChar or SqlDataTypeOption.NVarChar => Len("varchar", 30),
                SqlDataTypeOption.Char or SqlDataTypeOption.NChar => Len("char", 30),
                SqlDataTypeOption.Text or SqlDataTypeOption.NText or SqlDataTypeOption.Sql_Variant => "text",
                SqlDataTypeOption.VarBinary or SqlDataTypeOption.Binary or SqlDataTypeOption.Image
                    or SqlDataTypeOption.Timestamp or SqlDataTypeOption.Rowversion => "bytea",
                SqlDataTypeOption.UniqueIdentifier => "uuid",
                var o => throw new NotSupportedException("type " + o)
            };
        }
    }
}
