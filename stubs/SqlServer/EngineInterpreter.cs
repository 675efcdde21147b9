// Stand-in for SQL Server (not the real product): the engine's small T-SQL interpreter — batches, RPCs, variables, control flow, stored procedures and scalar functions.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Npgsql;

namespace SqlServerStandIn
{
    /// <summary>A stored procedure kept by the stand-in: its parameters and body, parsed once.</summary>
    sealed class ProcDef
    {
        public string Name = "";
        public IList<ProcedureParameter> Parameters = new List<ProcedureParameter>();
        public IList<TSqlStatement> Body = new List<TSqlStatement>();
    }

    public sealed partial class PgSession
    {
        sealed class Frame
        {
            public readonly Dictionary<string, SqlVar> Vars = new Dictionary<string, SqlVar>(StringComparer.OrdinalIgnoreCase);
            public readonly List<string> TempTables = new List<string>();   // #tables created in this procedure: dropped at its end
        }
        sealed class ReturnSignal : Exception { public readonly int Value; public ReturnSignal(int v) { Value = v; } }
        sealed class BreakSignal : Exception { }
        sealed class ContinueSignal : Exception { }

        static readonly ConcurrentDictionary<string, TSqlScript> parseCache = new ConcurrentDictionary<string, TSqlScript>();
        static readonly ConcurrentDictionary<string, PgStatement> exprCache = new ConcurrentDictionary<string, PgStatement>();
        static readonly ConditionalWeakTable<TSqlStatement, PgStatement> translations = new ConditionalWeakTable<TSqlStatement, PgStatement>();

        string currentProc = "";
        ErrorResult? lastCaught;

        // ---------------------------------------------------------------- entry points

        public IEnumerable<SqlResult> ExecuteBatch(string tsql)
        {
            var results = new List<SqlResult>();
            Run(results, () =>
            {
                CheckPending();
                RunScript(tsql, results);
            });
            return results;
        }

        public IEnumerable<SqlResult> ExecuteRpc(string procName, IList<RpcParam> parameters)
        {
            var results = new List<SqlResult>();
            Run(results, () =>
            {
                CheckPending();
                var args = parameters.Select(p => new Arg(p.Name, new SqlVar(p.Type, p.Value), p.IsOutput)).ToList();
                var (status, outs) = CallProc(ProcKey(procName), args, results);
                var end = new ProcEndResult { ReturnStatus = status };
                foreach (var p in parameters.Where(p => p.IsOutput))
                    end.Outputs.Add((p, outs.TryGetValue(p.Name, out var v) ? Coerce(v.Value, p.Type) : p.Value));
                results.Add(end);
            });
            return results;
        }

        void Run(List<SqlResult> results, Action body)
        {
            currentProc = "";
            try { body(); }
            catch (SqlErrorException e) { results.Add(e.Error); }
            catch (Exception e) when (e is not ReturnSignal) { results.Add(new ErrorResult { Message = e.Message, Procedure = currentProc }); }
        }

        /// <summary>Runs T-SQL text (a batch, or EXEC of a string) in a new scope.</summary>
        void RunScript(string tsql, List<SqlResult> results)
        {
            var frame = new Frame();
            try { foreach (var b in Parse(tsql).Batches) foreach (var s in b.Statements) Execute(s, frame, results); }
            catch (ReturnSignal) { }
        }

        sealed class Arg
        {
            public string Name; public SqlVar Value; public bool Output; public bool IsDefault;
            public Arg(string name, SqlVar v, bool output) { Name = name ?? ""; Value = v; Output = output; }
        }

        // ---------------------------------------------------------------- parsing and translation

        static TSqlScript Parse(string tsql)
        {
            if (parseCache.TryGetValue(tsql, out var cached)) return cached;
            var parser = new TSql160Parser(true);
            var script = (TSqlScript)parser.Parse(new StringReader(tsql), out IList<ParseError> errors);
            if (errors.Count > 0)
                throw new SqlErrorException(new ErrorResult { Number = 102, Line = errors[0].Line, Message = errors[0].Message });
            if (parseCache.Count > 5000) parseCache.Clear();
            parseCache[tsql] = script;
            return script;
        }

        static string Text(TSqlFragment f)
        {
            var sb = new StringBuilder();
            for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++) sb.Append(f.ScriptTokenStream[i].Text);
            return sb.ToString();
        }

        /// <summary>Text of an IF/WHILE condition: the tokens between the keyword and the statement (ScriptDom leaves EXISTS out of an ExistsPredicate's own range).</summary>
        static string CondText(TSqlStatement owner, TSqlStatement body)
        {
            var sb = new StringBuilder();
            for (int i = owner.FirstTokenIndex + 1; i < body.FirstTokenIndex; i++) sb.Append(owner.ScriptTokenStream[i].Text);
            return sb.ToString();
        }

        static readonly ConditionalWeakTable<TSqlStatement, Dictionary<string, string>> spellingCache = new ConditionalWeakTable<TSqlStatement, Dictionary<string, string>>();

        /// <summary>lower-case → first spelling of each identifier in a statement.</summary>
        static Dictionary<string, string> Spellings(TSqlStatement s) => spellingCache.GetValue(s, st =>
        {
            var d = new Dictionary<string, string>();
            for (int i = st.FirstTokenIndex; i <= st.LastTokenIndex; i++)
            {
                var t = st.ScriptTokenStream[i];
                string? id = t.TokenType == TSqlTokenType.Identifier ? t.Text
                    : t.TokenType == TSqlTokenType.QuotedIdentifier && t.Text.Length > 2 ? t.Text.Substring(1, t.Text.Length - 2) : null;
                if (id != null) d.TryAdd(id.ToLowerInvariant(), id);
            }
            return d;
        });

        static PgStatement Translate(TSqlStatement s)
        {
            if (translations.TryGetValue(s, out var t)) return t;
            try { t = TSqlTranslator.Translate(s); }
            catch (SqlErrorException) { throw; }
            catch (Exception e) { throw new SqlErrorException(new ErrorResult { Number = 50000, Line = s.StartLine, Message = "The SQL Server stand-in cannot run this statement: " + e.Message }); }
            translations.AddOrUpdate(s, t);
            return t;
        }

        /// <summary>Translation of a SELECT built from a piece of T-SQL text (expressions, predicates).</summary>
        static PgStatement TranslateSelect(string selectText)
        {
            if (exprCache.TryGetValue(selectText, out var t)) return t;
            var s = Parse(selectText).Batches[0].Statements[0];
            t = Translate(s);
            if (exprCache.Count > 5000) exprCache.Clear();
            exprCache[selectText] = t;
            return t;
        }

        // ---------------------------------------------------------------- variables and expressions

        SqlVar GetVar(string name, Frame f)
        {
            switch (name.ToLowerInvariant())
            {
                case "@@rowcount": return new SqlVar(new ColumnInfo { Type = SqlType.Int }, (int)rowCount);
                case "@@identity": return new SqlVar(new ColumnInfo { Type = SqlType.Decimal, Precision = 38, Scale = 0 }, (decimal?)identity);
            }
            if (f.Vars.TryGetValue(name, out var v)) return v;
            throw new SqlErrorException(137, $"Must declare the scalar variable \"{name}\".");
        }

        void SetVar(string name, object? value, Frame f)
        {
            if (!f.Vars.TryGetValue(name, out var v)) throw new SqlErrorException(137, $"Must declare the scalar variable \"{name}\".");
            v.Value = Coerce(value, v.Type);
        }

        List<SqlVar> Bind(PgStatement pg, Frame f) => pg.Variables.Select(n => GetVar(n, f)).ToList();

        /// <summary>Value of a scalar expression: literals and variables directly, anything else by SELECT on PostgreSQL.</summary>
        SqlVar Eval(ScalarExpression e, Frame f)
        {
            switch (e)
            {
                case ParenthesisExpression p: return Eval(p.Expression, f);
                case NullLiteral _: return new SqlVar(new ColumnInfo { Type = SqlType.NVarChar }, null);
                case IntegerLiteral i:
                    return long.TryParse(i.Value, out var l) && l >= int.MinValue && l <= int.MaxValue
                        ? new SqlVar(new ColumnInfo { Type = SqlType.Int }, (int)l)
                        : new SqlVar(new ColumnInfo { Type = SqlType.BigInt }, l);
                case StringLiteral s: return new SqlVar(new ColumnInfo { Type = SqlType.NVarChar }, s.Value);
                case NumericLiteral n: { var d = decimal.Parse(n.Value, System.Globalization.CultureInfo.InvariantCulture); return new SqlVar(TypeOfValue(d), d); }
                case VariableReference v: return GetVar(v.Name, f);
                case GlobalVariableExpression g: return GetVar(g.Name, f);
            }
            var pg = TranslateSelect("SELECT " + Text(e));
            var r = RunPg(pg.Sql, Bind(pg, f));
            return new SqlVar(r.Columns.Count > 0 ? r.Columns[0] : new ColumnInfo(), r.Rows.Count > 0 ? r.Rows[0][0] : null);
        }

        bool Test(string condition, Frame f)
        {
            var pg = TranslateSelect("SELECT CASE WHEN " + condition + " THEN 1 ELSE 0 END");
            var r = RunPg(pg.Sql, Bind(pg, f));
            return r.Rows.Count > 0 && Convert.ToInt32(r.Rows[0][0]) == 1;
        }

        // ---------------------------------------------------------------- statements

        void Execute(TSqlStatement s, Frame f, List<SqlResult> results)
        {
            try { ExecuteCore(s, f, results); }
            catch (SqlErrorException e)
            {
                if (e.Error.Procedure == "" && currentProc != "") e.Error.Procedure = currentProc;
                if (e.Error.Line <= 1) e.Error.Line = s.StartLine;
                throw;
            }
        }

        void ExecuteCore(TSqlStatement s, Frame f, List<SqlResult> results)
        {
            switch (s)
            {
                case BeginEndBlockStatement b:
                    foreach (var x in b.StatementList.Statements) Execute(x, f, results);
                    return;
                case IfStatement i:
                    if (Test(CondText(i, i.ThenStatement), f)) Execute(i.ThenStatement, f, results);
                    else if (i.ElseStatement != null) Execute(i.ElseStatement, f, results);
                    return;
                case WhileStatement w:
                    while (Test(CondText(w, w.Statement), f))
                    {
                        try { Execute(w.Statement, f, results); }
                        catch (BreakSignal) { break; }
                        catch (ContinueSignal) { }
                    }
                    return;
                case BreakStatement _: throw new BreakSignal();
                case ContinueStatement _: throw new ContinueSignal();
                case ReturnStatement r:
                    throw new ReturnSignal(r.Expression == null ? 0 : Convert.ToInt32(Coerce(Eval(r.Expression, f).Value, new ColumnInfo { Type = SqlType.Int }) ?? 0));
                case DeclareVariableStatement d:
                    foreach (var e in d.Declarations)
                    {
                        var t = TypeFromRef(e.DataType);
                        f.Vars[e.VariableName.Value] = new SqlVar(t, e.Value == null ? null : Coerce(Eval(e.Value, f).Value, t));
                    }
                    return;
                case SetVariableStatement sv when sv.Expression != null:
                    {
                        object? value;
                        if (sv.AssignmentKind == AssignmentKind.Equals) value = Eval(sv.Expression, f).Value;
                        else
                        {
                            string op = sv.AssignmentKind switch
                            {
                                AssignmentKind.AddEquals => "+", AssignmentKind.SubtractEquals => "-", AssignmentKind.MultiplyEquals => "*",
                                AssignmentKind.DivideEquals => "/", AssignmentKind.ModEquals => "%", AssignmentKind.BitwiseAndEquals => "&",
                                AssignmentKind.BitwiseOrEquals => "|", _ => "^"
                            };
                            var pg = TranslateSelect($"SELECT {sv.Variable.Name} {op} ({Text(sv.Expression)})");
                            var r = RunPg(pg.Sql, Bind(pg, f));
                            value = r.Rows.Count > 0 ? r.Rows[0][0] : null;
                        }
                        SetVar(sv.Variable.Name, value, f);
                        rowCount = 1;
                        return;
                    }
                case PredicateSetStatement ps:
                    if ((ps.Options & SetOptions.NoCount) != 0) noCount = ps.IsOn;
                    return;
                case SetOnOffStatement _:
                case SetTransactionIsolationLevelStatement _:
                case SetRowCountStatement _:
                case SetCommandStatement _:
                case PrintStatement _:
                case AlterDatabaseStatement _:
                case CheckpointStatement _:
                    return;
                case BeginTransactionStatement _: BeginTransaction(); return;
                case CommitTransactionStatement _: CommitTransaction(); return;
                case RollbackTransactionStatement _: RollbackTransaction(); return;
                case SaveTransactionStatement _: return;
                case UseStatement u: Use(u.DatabaseName.Value); return;
                case CreateDatabaseStatement cd: CreateDatabase(cd.DatabaseName.Value); return;
                case DropDatabaseStatement dd: foreach (var n in dd.Databases) DropDatabase(n.Value, dd.IsIfExists); return;
                case ProcedureStatementBody p: StoreProc(p); return;
                case FunctionStatementBody fn: StoreFunction(fn); return;
                case DropProcedureStatement dp:
                    foreach (var o in dp.Objects) DropObject(o.BaseIdentifier.Value, false, dp.IsIfExists);
                    return;
                case DropFunctionStatement df:
                    foreach (var o in df.Objects) DropObject(o.BaseIdentifier.Value, true, df.IsIfExists);
                    return;
                case ExecuteStatement ex: Exec(ex, f, results); return;
                case TryCatchStatement tc:
                    try { foreach (var x in tc.TryStatements.Statements) Execute(x, f, results); }
                    catch (SqlErrorException e)
                    {
                        lastCaught = e.Error;
                        foreach (var x in tc.CatchStatements.Statements) Execute(x, f, results);
                    }
                    return;
                case ThrowStatement th:
                    if (th.ErrorNumber == null)
                        throw new SqlErrorException(lastCaught ?? new ErrorResult { Number = 10704, Message = "To rethrow an error, a THROW statement must be used inside a CATCH block." });
                    throw new SqlErrorException(new ErrorResult
                    {
                        Number = Convert.ToInt32(Eval(th.ErrorNumber, f).Value),
                        Message = Convert.ToString(Eval(th.Message, f).Value) ?? "",
                        State = Convert.ToByte(Eval(th.State, f).Value)
                    });
                case RaiseErrorStatement re:
                    {
                        int sev = Convert.ToInt32(Eval(re.SecondParameter, f).Value);
                        if (sev <= 10) return;
                        var msg = Eval(re.FirstParameter, f).Value;
                        throw new SqlErrorException(new ErrorResult { Number = msg is int n ? n : 50000, Severity = (byte)Math.Min(sev, 16), Message = Convert.ToString(msg) ?? "" });
                    }
            }
            RunTranslated(s, f, results);
        }

        void RunTranslated(TSqlStatement s, Frame f, List<SqlResult> results)
        {
            var pg = Translate(s);
            if (string.IsNullOrWhiteSpace(pg.Sql)) return;
            var r = RunPg(pg.Sql, Bind(pg, f), pg.ReturnsRows ? Spellings(s) : null);
            var temp = s is CreateTableStatement c0 ? c0.SchemaObjectName : s is SelectStatement s0 ? s0.Into : null;
            if (temp != null && temp.BaseIdentifier.Value.StartsWith("#")) f.TempTables.Add(temp.BaseIdentifier.Value);
            if (pg.AssignTo.Count > 0)
            {
                if (r.Rows.Count > 0)
                {
                    var last = r.Rows[r.Rows.Count - 1];
                    for (int i = 0; i < pg.AssignTo.Count && i < last.Length; i++) SetVar(pg.AssignTo[i], last[i], f);
                }
                rowCount = r.Rows.Count;
            }
            else if (pg.ReturnsRows)
            {
                results.Add(new RowsResult { Columns = r.Columns, Rows = r.Rows });
                rowCount = r.Rows.Count;
            }
            else
            {
                bool dml = s is InsertStatement || s is UpdateStatement || s is DeleteStatement || s is MergeStatement || s is SelectStatement;
                rowCount = dml ? r.Affected : 0;
                results.Add(new CountResult { RowCount = rowCount, HasCount = dml && !noCount });
            }
            if (s is InsertStatement)
            {
                var id = RunPg("SELECT dbo.\"__standin_lastval\"()", Array.Empty<SqlVar>());
                if (id.Rows.Count > 0 && id.Rows[0][0] is long l) identity = l;
            }
            else if (s is CreateTableStatement ct && ct.Definition != null)
                RememberNames(ct.SchemaObjectName.BaseIdentifier.Value, ct.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value));
            else if (s is AlterTableAddTableElementStatement at && at.Definition != null)
                RememberNames(at.SchemaObjectName.BaseIdentifier.Value, at.Definition.ColumnDefinitions.Select(c => c.ColumnIdentifier.Value));
        }

        /// <summary>Keeps the original spelling of table and column names, to give result columns back as they were created.</summary>
        void RememberNames(string table, IEnumerable<string> columns)
        {
            var cache = Cache;
            var add = new[] { table }.Concat(columns).Where(n => !n.StartsWith("#") && !(cache.Names.TryGetValue(n.ToLowerInvariant(), out var o) && o == n)).Distinct().ToList();
            if (add.Count == 0) return;
            RunPg("INSERT INTO dbo.\"__standin_names\" (lower, name) SELECT lower(n), n FROM unnest(string_to_array($1, chr(1))) AS n ON CONFLICT (lower) DO UPDATE SET name = EXCLUDED.name",
                new[] { Str(string.Join("\u0001", add)) });
            foreach (var n in add) if (n != n.ToLowerInvariant()) cache.Names[n.ToLowerInvariant()] = n;
        }

        // ---------------------------------------------------------------- EXEC, procedures, sp_executesql

        static string ProcKey(string name)
        {
            var last = name.Split('.').Last().Trim();
            if (last.StartsWith("[") && last.EndsWith("]")) last = last.Substring(1, last.Length - 2);
            return last.Trim('"').ToLowerInvariant();
        }

        void Exec(ExecuteStatement ex, Frame f, List<SqlResult> results)
        {
            var spec = ex.ExecuteSpecification;
            if (spec.ExecutableEntity is ExecutableStringList sl)
            {
                RunScript(string.Concat(sl.Strings.Select(x => Convert.ToString(Eval(x, f).Value))), results);
                return;
            }
            var pr = (ExecutableProcedureReference)spec.ExecutableEntity;
            var procName = pr.ProcedureReference.ProcedureReference?.Name?.BaseIdentifier?.Value
                ?? Convert.ToString(Eval(pr.ProcedureReference.ProcedureVariable, f).Value) ?? "";
            var args = new List<Arg>();
            foreach (var p in pr.Parameters)
            {
                var a = new Arg(p.Variable?.Name ?? "", p.ParameterValue is DefaultLiteral ? new SqlVar(new ColumnInfo(), null) : Eval(p.ParameterValue, f), p.IsOutput);
                a.IsDefault = p.ParameterValue is DefaultLiteral;
                a.Value = new SqlVar(a.Value.Type, a.Value.Value); // a copy: the callee must not change the caller's variable
                args.Add(a);
            }
            var (status, outs) = CallProc(ProcKey(procName), args, results);
            for (int i = 0; i < pr.Parameters.Count; i++)
                if (pr.Parameters[i].IsOutput && pr.Parameters[i].ParameterValue is VariableReference vr)
                {
                    var formal = args[i].Name != "" ? args[i].Name : (i < outs.Count ? outs.Keys.ElementAt(i) : "");
                    if (outs.TryGetValue(formal, out var v)) SetVar(vr.Name, v.Value, f);
                }
            if (spec.Variable != null) SetVar(spec.Variable.Name, status, f);
        }

        ProcDef? GetProc(string key)
        {
            var cache = Cache;
            if (cache.Procs.TryGetValue(key, out var def)) return def;
            object? body;
            using (var cmd = new NpgsqlCommand("SELECT body FROM dbo.\"__standin_procs\" WHERE name = $1 AND kind = 'P'", conn))
            {
                cmd.Parameters.Add(new NpgsqlParameter { Value = key });
                body = cmd.ExecuteScalar();
            }
            if (body is not string text) return null;
            var p = (ProcedureStatementBody)Parse(text).Batches[0].Statements[0];
            def = new ProcDef { Name = p.ProcedureReference.Name.BaseIdentifier.Value, Parameters = p.Parameters, Body = p.StatementList?.Statements ?? (IList<TSqlStatement>)new List<TSqlStatement>() };
            cache.Procs[key] = def;
            return def;
        }

        (int, Dictionary<string, SqlVar>) CallProc(string key, List<Arg> args, List<SqlResult> results)
        {
            if (key == "sp_executesql") return SpExecuteSql(args, results);
            var def = GetProc(key) ?? throw new SqlErrorException(2812, $"Could not find stored procedure '{key}'.");
            return RunBody(def.Name, def.Parameters, def.Body, args, results);
        }

        /// <summary>Runs a procedure body (or sp_executesql text) in a new scope with its parameters bound.</summary>
        (int, Dictionary<string, SqlVar>) RunBody(string procName, IList<ProcedureParameter> formals, IList<TSqlStatement> body, List<Arg> args, List<SqlResult> results)
        {
            var f = new Frame();
            for (int i = 0; i < formals.Count; i++)
            {
                var fp = formals[i];
                var name = fp.VariableName.Value;
                var t = TypeFromRef(fp.DataType);
                var a = args.FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase))
                        ?? (i < args.Count && args[i].Name == "" ? args[i] : null);
                if (a != null && !a.IsDefault) f.Vars[name] = new SqlVar(t, Coerce(a.Value.Value, t));
                else if (fp.Value != null) f.Vars[name] = new SqlVar(t, Coerce(Eval(fp.Value, f).Value, t));
                else if (a != null || fp.Modifier == ParameterModifier.Output) f.Vars[name] = new SqlVar(t, null);
                else throw new SqlErrorException(201, $"Procedure or function '{procName}' expects parameter '{name}', which was not supplied.");
            }
            foreach (var a in args)
                if (a.Name != "" && !f.Vars.ContainsKey(a.Name))
                    throw new SqlErrorException(8145, $"{a.Name} is not a parameter for procedure {procName}.");
            int status = 0;
            var savedProc = currentProc; var savedNoCount = noCount;
            currentProc = procName;
            try { foreach (var s in body) Execute(s, f, results); }
            catch (ReturnSignal r) { status = r.Value; }
            finally
            {
                currentProc = savedProc; noCount = savedNoCount;
                foreach (var t in f.TempTables)
                    try { var pg = Translate(Parse("DROP TABLE IF EXISTS " + t).Batches[0].Statements[0]); RunPg(pg.Sql, Array.Empty<SqlVar>()); } catch (SqlErrorException) { }
            }
            var outs = new Dictionary<string, SqlVar>(StringComparer.OrdinalIgnoreCase);
            foreach (var fp in formals) outs[fp.VariableName.Value] = f.Vars[fp.VariableName.Value];
            return (status, outs);
        }

        /// <summary>sp_executesql: @stmt, then the @params declaration, then the values.</summary>
        (int, Dictionary<string, SqlVar>) SpExecuteSql(List<Arg> args, List<SqlResult> results)
        {
            if (args.Count == 0) throw new SqlErrorException(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
            var stmt = Convert.ToString(args[0].Value.Value) ?? "";
            IList<ProcedureParameter> formals = new List<ProcedureParameter>();
            var decl = args.Count > 1 ? Convert.ToString(args[1].Value.Value) : null;
            if (!string.IsNullOrWhiteSpace(decl))
                formals = ((ProcedureStatementBody)Parse("CREATE PROCEDURE __standin_params " + decl + " AS RETURN").Batches[0].Statements[0]).Parameters;
            var values = args.Skip(2).ToList();
            var body = Parse(stmt).Batches.SelectMany(b => b.Statements).ToList();
            var (_, outs) = RunBody("sp_executesql", formals, body, values, results);
            return (0, outs);
        }

        // ---------------------------------------------------------------- CREATE/DROP PROCEDURE and FUNCTION

        void SaveObject(string key, string kind, string text)
        {
            RunPg("INSERT INTO dbo.\"__standin_procs\" (name, kind, body) VALUES ($1, $2, $3) ON CONFLICT (name) DO UPDATE SET kind = EXCLUDED.kind, body = EXCLUDED.body",
                new[] { Str(key), Str(kind), Str(text) });
        }

        static SqlVar Str(string s) => new SqlVar(new ColumnInfo { Type = SqlType.NVarChar }, s);

        void StoreProc(ProcedureStatementBody p)
        {
            var key = p.ProcedureReference.Name.BaseIdentifier.Value.ToLowerInvariant();
            bool exists = GetProc(key) != null;
            if (p is CreateProcedureStatement && exists) throw new SqlErrorException(2714, $"There is already an object named '{p.ProcedureReference.Name.BaseIdentifier.Value}' in the database.");
            if (p is AlterProcedureStatement && !exists) throw new SqlErrorException(208, $"Invalid object name '{p.ProcedureReference.Name.BaseIdentifier.Value}'.");
            SaveObject(key, "P", Text(p));
            Cache.Procs.TryRemove(key, out _);
        }

        void DropObject(string name, bool function, bool ifExists)
        {
            var key = name.ToLowerInvariant();
            var r = RunPg("DELETE FROM dbo.\"__standin_procs\" WHERE name = $1 AND kind = $2", new[] { Str(key), Str(function ? "FN" : "P") });
            Cache.Procs.TryRemove(key, out _);
            if (function) RunPg($"DROP FUNCTION IF EXISTS dbo.{QuoteIdent(key)}", Array.Empty<SqlVar>());
            else if (r.Affected == 0 && !ifExists) throw new SqlErrorException(3701, $"Cannot drop the procedure '{name}', because it does not exist or you do not have permission.");
        }

        /// <summary>A T-SQL scalar function becomes a PostgreSQL function: LANGUAGE sql for RETURN (expr), else PL/pgSQL.</summary>
        void StoreFunction(FunctionStatementBody fn)
        {
            if (fn.ReturnType is not ScalarFunctionReturnType rt) throw new SqlErrorException(50000, "The SQL Server stand-in supports scalar functions only.");
            var key = fn.Name.BaseIdentifier.Value.ToLowerInvariant();
            var pnames = fn.Parameters.Select(p => p.VariableName.Value.ToLowerInvariant()).ToList();
            var ret = TypeFromRef(rt.DataType);
            var sig = string.Join(", ", fn.Parameters.Select(p => QuoteIdent(p.VariableName.Value.ToLowerInvariant()) + " " + PgTypeName(TypeFromRef(p.DataType), false)));
            var body = fn.StatementList.Statements;
            while (body.Count == 1 && body[0] is BeginEndBlockStatement be) body = be.StatementList.Statements;
            string src;
            if (body.Count == 1 && body[0] is ReturnStatement r && r.Expression != null)
            {
                var pg = TranslateSelect("SELECT " + Text(r.Expression));
                var sql = Regex.Replace(pg.Sql, @"\$(\d+)", m =>
                {
                    var v = pg.Variables[int.Parse(m.Groups[1].Value) - 1].ToLowerInvariant();
                    int idx = pnames.IndexOf(v);
                    if (idx < 0) throw new SqlErrorException(137, $"Must declare the scalar variable \"{v}\".");
                    return "$" + (idx + 1);
                });
                src = $"LANGUAGE sql STABLE AS $standin$ SELECT CAST(({sql}) AS {PgTypeName(ret, true)}) $standin$";
            }
            else
            {
                var locals = new List<string>();
                var code = new StringBuilder();
                foreach (var s in body) Compile(s, code, locals);
                src = "LANGUAGE plpgsql STABLE AS $standin$ DECLARE " + string.Concat(locals) + " BEGIN " + code + " RETURN NULL; END $standin$";
            }
            RunPg($"DROP FUNCTION IF EXISTS dbo.{QuoteIdent(key)}", Array.Empty<SqlVar>());
            RunPg($"CREATE FUNCTION dbo.{QuoteIdent(key)}({sig}) RETURNS {PgTypeName(ret, false)} {src}", Array.Empty<SqlVar>());
            SaveObject(key, "FN", Text(fn));
        }

        /// <summary>PL/pgSQL for a function body's statements; T-SQL variables become quoted "@name" variables.</summary>
        void Compile(TSqlStatement s, StringBuilder code, List<string> locals)
        {
            string Inline(PgStatement pg) => Regex.Replace(pg.Sql, @"\$(\d+)", m => QuoteIdent(pg.Variables[int.Parse(m.Groups[1].Value) - 1].ToLowerInvariant()));
            string Expr(string selectText, bool predicate) => "(" + Inline(TranslateSelect(selectText)) + ")" + (predicate ? " = 1" : "");
            switch (s)
            {
                case BeginEndBlockStatement b: foreach (var x in b.StatementList.Statements) Compile(x, code, locals); break;
                case DeclareVariableStatement d:
                    foreach (var e in d.Declarations)
                    {
                        var name = QuoteIdent(e.VariableName.Value.ToLowerInvariant());
                        locals.Add($"{name} {PgTypeName(TypeFromRef(e.DataType), true)};");
                        if (e.Value != null) code.Append($"{name} := {Expr("SELECT " + Text(e.Value), false)};\n");
                    }
                    break;
                case SetVariableStatement sv when sv.AssignmentKind == AssignmentKind.Equals:
                    code.Append($"{QuoteIdent(sv.Variable.Name.ToLowerInvariant())} := {Expr("SELECT " + Text(sv.Expression), false)};\n");
                    break;
                case IfStatement i:
                    code.Append($"IF {Expr("SELECT CASE WHEN " + CondText(i, i.ThenStatement) + " THEN 1 ELSE 0 END", true)} THEN\n");
                    Compile(i.ThenStatement, code, locals);
                    if (i.ElseStatement != null) { code.Append("ELSE\n"); Compile(i.ElseStatement, code, locals); }
                    code.Append("END IF;\n");
                    break;
                case WhileStatement w:
                    code.Append($"WHILE {Expr("SELECT CASE WHEN " + CondText(w, w.Statement) + " THEN 1 ELSE 0 END", true)} LOOP\n");
                    Compile(w.Statement, code, locals);
                    code.Append("END LOOP;\n");
                    break;
                case BreakStatement _: code.Append("EXIT;\n"); break;
                case ContinueStatement _: code.Append("CONTINUE;\n"); break;
                case ReturnStatement r: code.Append($"RETURN {(r.Expression == null ? "NULL" : Expr("SELECT " + Text(r.Expression), false))};\n"); break;
                case SelectStatement sel:
                    {
                        var pg = Translate(sel);
                        if (pg.AssignTo.Count == 0) throw new SqlErrorException(444, "Select statements included within a function cannot return data to a client.");
                        var targets = string.Join(", ", pg.AssignTo.Select(a => QuoteIdent(a.ToLowerInvariant())));
                        code.Append($"SELECT * INTO {targets} FROM ({Inline(pg)}) AS standin_s;\n");
                        break;
                    }
                default: throw new SqlErrorException(50000, "The SQL Server stand-in cannot compile this statement in a function: " + s.GetType().Name);
            }
        }
    }
}
