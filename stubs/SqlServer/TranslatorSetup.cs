// Stand-in for SQL Server (not the real product): the PostgreSQL functions, operators and views that translated T-SQL relies on.
using System.Linq;

namespace SqlServerStandIn
{
    public static partial class TSqlTranslator
    {
        static readonly string[] Comparisons = { "=", "<>", "<", ">", "<=", ">=" };

        static string Op(string op, string left, string right, string function) =>
            $"\nDO $$ BEGIN CREATE OPERATOR dbo.{op} (LEFTARG = {left}, RIGHTARG = {right}, FUNCTION = {function}); EXCEPTION WHEN duplicate_function THEN NULL; END $$;";

        /// <summary>Run once in each new PostgreSQL database (idempotent).</summary>
        public static string DatabaseSetupSql { get; } = @"
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE SCHEMA IF NOT EXISTS sys;

-- Character columns are citext (case-insensitive, as SQL Server's default collation); a citext
-- compared with a text value (a parameter) compares case-insensitively too.
CREATE EXTENSION IF NOT EXISTS citext SCHEMA public;" + string.Concat(Comparisons.Select((op, i) => $@"
CREATE OR REPLACE FUNCTION dbo.ci_text_{i}(citext, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 {op} $2::citext';
CREATE OR REPLACE FUNCTION dbo.text_ci_{i}(text, citext) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1::citext {op} $2';"
    + Op(op, "citext", "text", "dbo.ci_text_" + i) + Op(op, "text", "citext", "dbo.text_ci_" + i))) + @"

-- 0/1 into bit (boolean) columns: INSERT/UPDATE may assign an int to a boolean.
UPDATE pg_catalog.pg_cast SET castcontext = 'a'
 WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype AND castcontext <> 'a';

-- SQL Server converts strings implicitly when they are stored in columns of other types." + string.Concat(
    from src in new[] { "text", "varchar" } from dst in new[] { "integer", "bigint", "smallint", "numeric", "double precision", "timestamp", "date", "boolean", "uuid" }
    select $"\nDO $$ BEGIN CREATE CAST ({src} AS {dst}) WITH INOUT AS ASSIGNMENT; EXCEPTION WHEN duplicate_object THEN NULL; END $$;") + @"

-- SUM keeps int for int input (SQL Server), not bigint.
CREATE OR REPLACE FUNCTION dbo.tsum_int2(integer, smallint) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN $2 IS NULL THEN $1 ELSE coalesce($1, 0) + $2 END';
CREATE OR REPLACE AGGREGATE dbo.tsum(integer) (SFUNC = int4pl, STYPE = integer);
CREATE OR REPLACE AGGREGATE dbo.tsum(smallint) (SFUNC = dbo.tsum_int2, STYPE = integer);
CREATE OR REPLACE AGGREGATE dbo.tsum(bigint) (SFUNC = int8pl, STYPE = bigint);
CREATE OR REPLACE AGGREGATE dbo.tsum(numeric) (SFUNC = numeric_add, STYPE = numeric);
CREATE OR REPLACE AGGREGATE dbo.tsum(double precision) (SFUNC = float8pl, STYPE = double precision);
CREATE OR REPLACE AGGREGATE dbo.tsum(real) (SFUNC = float4pl, STYPE = real);

-- CAST(x AS int) truncates toward zero in SQL Server.
CREATE OR REPLACE FUNCTION dbo.ttrunc(numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS 'SELECT trunc($1)';
CREATE OR REPLACE FUNCTION dbo.ttrunc(double precision) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT trunc($1)';
CREATE OR REPLACE FUNCTION dbo.ttrunc(real) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT trunc($1)';
CREATE OR REPLACE FUNCTION dbo.ttrunc(integer) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION dbo.ttrunc(bigint) RETURNS bigint LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION dbo.ttrunc(smallint) RETURNS smallint LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION dbo.ttrunc(boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION dbo.ttrunc(text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1';

CREATE OR REPLACE FUNCTION dbo.round(double precision, integer) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT round($1::numeric, $2)::double precision';
CREATE OR REPLACE FUNCTION dbo.trunc(double precision, integer) RETURNS double precision LANGUAGE sql IMMUTABLE AS 'SELECT trunc($1::numeric, $2)::double precision';

-- String implicitly converted to int where SQL Server compares int with a string ('' is 0).
CREATE OR REPLACE FUNCTION dbo.text_int(text) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT CASE WHEN btrim($1) = '''' THEN 0 ELSE btrim($1)::integer END';
CREATE OR REPLACE FUNCTION dbo.ts_plus_int(timestamp, integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1 + $2 * interval ''1 day''';
CREATE OR REPLACE FUNCTION dbo.ts_minus_int(timestamp, integer) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1 - $2 * interval ''1 day''';
" + string.Concat(Comparisons.Select((op, i) => $@"
CREATE OR REPLACE FUNCTION dbo.int_text_{i}(integer, text) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 {op} dbo.text_int($2)';
CREATE OR REPLACE FUNCTION dbo.text_int_{i}(text, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT dbo.text_int($1) {op} $2';"))
+ string.Concat(Comparisons.Take(2).Select((op, i) => $@"
CREATE OR REPLACE FUNCTION dbo.bool_int_{i}(boolean, integer) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT $1 {op} ($2 <> 0)';
CREATE OR REPLACE FUNCTION dbo.int_bool_{i}(integer, boolean) RETURNS boolean LANGUAGE sql IMMUTABLE AS 'SELECT ($1 <> 0) {op} $2';")) + @"
" + Op("+", "text", "text", "textcat") + Op("+", "timestamp", "integer", "dbo.ts_plus_int") + Op("-", "timestamp", "integer", "dbo.ts_minus_int")
+ string.Concat(Comparisons.Select((op, i) => Op(op, "integer", "text", "dbo.int_text_" + i) + Op(op, "text", "integer", "dbo.text_int_" + i)))
+ string.Concat(Comparisons.Take(2).Select((op, i) => Op(op, "boolean", "integer", "dbo.bool_int_" + i) + Op(op, "integer", "boolean", "dbo.int_bool_" + i))) + @"

CREATE OR REPLACE FUNCTION dbo.datepart(part text, d timestamp) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
SELECT CASE part
  WHEN 'weekday' THEN extract(dow FROM d)::integer + 1
  WHEN 'dayofyear' THEN extract(doy FROM d)::integer
  WHEN 'week' THEN (extract(doy FROM d)::integer + extract(dow FROM date_trunc('year', d))::integer - 1) / 7 + 1
  WHEN 'iso_week' THEN extract(week FROM d)::integer
  WHEN 'second' THEN floor(extract(second FROM d))::integer
  WHEN 'millisecond' THEN floor(extract(milliseconds FROM d))::integer % 1000
  ELSE date_part(part, d)::integer END $$;

CREATE OR REPLACE FUNCTION dbo.dateadd(part text, n double precision, d timestamp) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
SELECT d + CASE part
  WHEN 'year' THEN make_interval(years => trunc(n)::integer)
  WHEN 'quarter' THEN make_interval(months => 3 * trunc(n)::integer)
  WHEN 'month' THEN make_interval(months => trunc(n)::integer)
  WHEN 'week' THEN make_interval(weeks => trunc(n)::integer)
  WHEN 'hour' THEN make_interval(hours => trunc(n)::integer)
  WHEN 'minute' THEN make_interval(mins => trunc(n)::integer)
  WHEN 'second' THEN make_interval(secs => trunc(n))
  WHEN 'millisecond' THEN make_interval(secs => trunc(n) / 1000)
  ELSE make_interval(days => trunc(n)::integer) END $$;

-- CONVERT with a date style: to text / from text.
CREATE OR REPLACE FUNCTION dbo.conv_str(timestamp, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT to_char($1, $2)';
CREATE OR REPLACE FUNCTION dbo.conv_str(date, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT to_char($1::timestamp, $2)';
CREATE OR REPLACE FUNCTION dbo.conv_str(text, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION dbo.conv_str(numeric, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION dbo.conv_str(double precision, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION dbo.conv_str(integer, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION dbo.conv_str(bigint, text) RETURNS text LANGUAGE sql IMMUTABLE AS 'SELECT $1::text';
CREATE OR REPLACE FUNCTION dbo.conv_ts(timestamp, text) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1';
CREATE OR REPLACE FUNCTION dbo.conv_ts(date, text) RETURNS timestamp LANGUAGE sql IMMUTABLE AS 'SELECT $1::timestamp';
CREATE OR REPLACE FUNCTION dbo.conv_ts(text, text) RETURNS timestamp LANGUAGE sql STABLE AS
 'SELECT CASE WHEN $1 ~ ''^\s*\d{4}-\d\d-\d\d'' THEN $1::timestamp ELSE to_timestamp($1, $2)::timestamp END';

-- CHARINDEX / PATINDEX (case-insensitive, like the default collation).
CREATE OR REPLACE FUNCTION dbo.charindex(sub text, s text, start integer DEFAULT 1) RETURNS integer LANGUAGE sql IMMUTABLE AS $$
SELECT CASE WHEN sub = '' THEN 0
  WHEN strpos(lower(substr(s, greatest(start, 1))), lower(sub)) = 0 THEN 0
  ELSE strpos(lower(substr(s, greatest(start, 1))), lower(sub)) + greatest(start, 1) - 1 END $$;

CREATE OR REPLACE FUNCTION dbo.patindex(pattern text, s text) RETURNS integer LANGUAGE plpgsql IMMUTABLE AS $$
DECLARE re text := ''; i integer := 1; c text; k integer; m text[];
BEGIN
  IF pattern IS NULL OR s IS NULL THEN RETURN NULL; END IF;
  WHILE i <= length(pattern) LOOP
    c := substr(pattern, i, 1);
    IF c = '%' THEN re := re || '.*';
    ELSIF c = '_' THEN re := re || '.';
    ELSIF c = '[' AND strpos(substr(pattern, i), ']') > 0 THEN
      k := strpos(substr(pattern, i), ']');
      re := re || replace(substr(pattern, i, k), '\', '\\'); i := i + k - 1;
    ELSIF c ~ '^[[:alnum:] ]$' THEN re := re || c;
    ELSE re := re || '\' || c;
    END IF;
    i := i + 1;
  END LOOP;
  IF left(pattern, 1) <> '%' THEN RETURN CASE WHEN s ~* ('^' || re || '$') THEN 1 ELSE 0 END; END IF;
  m := regexp_match(s, '^(.*?)' || substr(re, 3) || '$', 'i');
  RETURN CASE WHEN m IS NULL THEN 0 ELSE length(m[1]) + 1 END;
END $$;

CREATE OR REPLACE FUNCTION dbo.try_cast(v text, t anyelement) RETURNS anyelement LANGUAGE plpgsql IMMUTABLE AS $$
BEGIN
  IF v IS NULL THEN RETURN NULL; END IF;
  t := v;
  RETURN t;
EXCEPTION WHEN others THEN RETURN NULL;
END $$;

-- What EF asks the server about itself.
CREATE OR REPLACE FUNCTION dbo.serverproperty(text) RETURNS text LANGUAGE sql IMMUTABLE AS $$
SELECT CASE lower($1) WHEN 'engineedition' THEN '3' WHEN 'productversion' THEN '13.0.4001.0'
  WHEN 'edition' THEN 'Standard Edition (64-bit)' END $$;
CREATE OR REPLACE FUNCTION dbo.db_id(text) RETURNS integer LANGUAGE sql STABLE AS
 'SELECT oid::integer FROM pg_database WHERE lower(datname) = lower($1)';
CREATE OR REPLACE FUNCTION dbo.object_id(text) RETURNS integer LANGUAGE sql STABLE AS $$
SELECT CASE WHEN n LIKE '#%' THEN to_regclass(quote_ident(lower(n)))::oid::integer ELSE to_regclass(lower(n))::oid::integer END
FROM (SELECT regexp_replace(replace(replace($1, '[', ''), ']', ''), '^tempdb\.[^.]*\.', '', 'i') AS n) x $$;
CREATE OR REPLACE VIEW sys.databases AS
 SELECT datname::text AS name, oid::integer AS database_id FROM pg_database WHERE NOT datistemplate;
";
    }
}
