// Stand-in for SQL Server (not the real product): translates one T-SQL statement (ScriptDom AST + its tokens) into PostgreSQL text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    public sealed class PgStatement
    {
        public string Sql = "";                          // PostgreSQL text; $1..$n stand for Variables[0..n-1]; "" = nothing to run
        public List<string> Variables = new();           // T-SQL variables referenced, lower-case with '@' (also @@rowcount, @@identity)
        public List<string> AssignTo = new();            // SELECT @a = x, @b = y ... → target variable per result column
        public bool ReturnsRows;                         // the statement sends a result set to the client
    }

    public static partial class TSqlTranslator
    {
        /// <summary>Translates one statement. Throws NotSupportedException for what the stand-in does not do.</summary>
        public static PgStatement Translate(TSqlStatement statement) => new Translation(statement.ScriptTokenStream).Run(statement);
    }

    /// <summary>Token-level rewrite guided by the AST: edits replace the tokens of a fragment; the rest is copied.</summary>
    sealed partial class Translation : TSqlFragmentVisitor
    {
        sealed class Edit { public int First, Last; public Func<string> Gen = () => ""; }

        readonly IList<TSqlParserToken> tok;
        readonly Dictionary<int, List<Edit>> edits = new();
        readonly HashSet<Edit> active = new();
        readonly PgStatement result = new();
        readonly HashSet<TSqlFragment> topElements = new();           // select elements whose alias keeps its case
        readonly HashSet<TSqlFragment> topOrderBy = new();            // ORDER BY expressions of the rows sent
        readonly Dictionary<string, string> topAliases = new(StringComparer.OrdinalIgnoreCase);
        bool infoSchema;                                              // compare strings case-insensitively (INFORMATION_SCHEMA)

        public Translation(IList<TSqlParserToken> tokens) { tok = tokens; }

        public PgStatement Run(TSqlStatement st)
        {
            switch (st)
            {
                case PredicateSetStatement: case SetOnOffStatement: case SetTransactionIsolationLevelStatement:
                case AlterDatabaseSetStatement: case PrintStatement: case SetCommandStatement:
                    return result;                                    // session options: nothing to run
                case SelectStatement sel:
                    if (sel.Into == null)
                    {
                        MarkTop(sel.QueryExpression);
                        result.ReturnsRows = !HasAssignments(sel.QueryExpression);
                    }
                    break;
                case InsertStatement: case UpdateStatement: case DeleteStatement:
                case CreateTableStatement: case AlterTableAddTableElementStatement: case AlterTableAlterColumnStatement:
                case AlterTableDropTableElementStatement:
                case CreateIndexStatement: case DropIndexStatement: case DropTableStatement: case TruncateTableStatement:
                    break;
                default:
                    throw new NotSupportedException("T-SQL statement not supported by the stand-in: " + st.GetType().Name);
            }
            for (int i = st.FirstTokenIndex; i <= st.LastTokenIndex; i++)
                if (tok[i].TokenType == TSqlTokenType.Identifier && tok[i].Text.Equals("INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase))
                    infoSchema = true;
            st.Accept(this);
            result.Sql = Render(st.FirstTokenIndex, st.LastTokenIndex).Trim();
            return result;
        }

        static bool HasAssignments(QueryExpression q) =>
            q is QuerySpecification s && s.SelectElements.Any(e => e is SelectSetVariable);

        void MarkTop(QueryExpression q)
        {
            switch (q)
            {
                case QueryParenthesisExpression p: MarkTop(p.QueryExpression); break;
                case BinaryQueryExpression b:
                    MarkTop(b.FirstQueryExpression); MarkTop(b.SecondQueryExpression); break;
                case QuerySpecification s:
                    foreach (var e in s.SelectElements)
                    {
                        topElements.Add(e);
                        if (e is SelectScalarExpression sse)
                        {
                            string? alias = AliasOf(sse) ?? (sse.Expression is ColumnReferenceExpression c && c.ColumnType == ColumnType.Regular
                                ? c.MultiPartIdentifier.Identifiers.Last().Value : null);
                            if (alias != null) topAliases.TryAdd(alias, alias);
                        }
                    }
                    break;
            }
            if (q.OrderByClause != null)
                foreach (var o in q.OrderByClause.OrderByElements) topOrderBy.Add(o.Expression);
        }

        static string? AliasOf(SelectScalarExpression e) =>
            e.ColumnName == null ? null : e.ColumnName.Identifier?.Value ?? e.ColumnName.ValueExpression switch
            {
                StringLiteral s => s.Value,
                _ => null
            };

        // ---------------------------------------------------------------- rendering

        void On(TSqlFragment f, Func<string> gen)
        {
            if (f == null || f.FirstTokenIndex < 0) return;
            if (!edits.TryGetValue(f.FirstTokenIndex, out var list)) edits[f.FirstTokenIndex] = list = new List<Edit>();
            list.Add(new Edit { First = f.FirstTokenIndex, Last = f.LastTokenIndex, Gen = gen });
        }

        string R(TSqlFragment f) => Render(f.FirstTokenIndex, f.LastTokenIndex);

        string Render(int from, int to)
        {
            var sb = new StringBuilder();
            for (int i = from; i <= to; i++)
            {
                Edit? best = null;
                if (edits.TryGetValue(i, out var list))
                    foreach (var e in list)
                        if (e.Last <= to && !active.Contains(e) && (best == null || e.Last > best.Last)) best = e;
                if (best != null)
                {
                    active.Add(best);
                    sb.Append(best.Gen());
                    active.Remove(best);
                    i = best.Last;
                    continue;
                }
                sb.Append(TokenText(tok[i]));
            }
            return sb.ToString();
        }

        string TokenText(TSqlParserToken t)
        {
            switch (t.TokenType)
            {
                case TSqlTokenType.SingleLineComment: case TSqlTokenType.MultilineComment: return " ";
                case TSqlTokenType.Semicolon: case TSqlTokenType.Collate: return "";
                case TSqlTokenType.UnicodeStringLiteral: return t.Text.Substring(1);
                case TSqlTokenType.AsciiStringLiteral: return t.Text;
                case TSqlTokenType.HexLiteral: return "'\\x" + t.Text.Substring(2) + "'::bytea";
                case TSqlTokenType.Variable: return Var(t.Text);
                case TSqlTokenType.QuotedIdentifier: return Q(t.Text.Substring(1, t.Text.Length - 2));
                default:
                    if (t.Text.StartsWith("@")) return Var(t.Text);
                    return t.Text;
            }
        }

        string Var(string name)
        {
            name = name.ToLowerInvariant();
            if (name == "@@scope_identity") name = "@@identity";
            int i = result.Variables.IndexOf(name);
            if (i < 0) { result.Variables.Add(name); i = result.Variables.Count - 1; }
            return "$" + (i + 1);
        }

        /// <summary>Identifier folded to lower case and quoted (so PostgreSQL's reserved words do no harm).</summary>
        internal static string Q(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        /// <summary>Identifier that keeps its case (column aliases of the rows sent).</summary>
        static string QK(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        string Obj(SchemaObjectName n)
        {
            string b = n.BaseIdentifier.Value;
            if (b.StartsWith("#")) return Q(b);
            string? s = n.SchemaIdentifier?.Value;
            if (string.IsNullOrEmpty(s)) return Q(b);
            if (s.Equals("information_schema", StringComparison.OrdinalIgnoreCase)) return "information_schema." + Q(b);
            return Q(s) + "." + Q(b);
        }

        static string Lit(string s) => "'" + s.Replace("'", "''") + "'";

        // ---------------------------------------------------------------- names, aliases, variables

        public override void Visit(Identifier node) => On(node, () => Q(node.Value));
        public override void Visit(SchemaObjectName node) => On(node, () => Obj(node));
        public override void Visit(VariableReference node) => On(node, () => Var(node.Name));
        public override void Visit(GlobalVariableExpression node) => On(node, () => Var(node.Name));

        public override void Visit(PrimaryExpression node)
        {
            if (node.Collation != null) On(node.Collation, () => "");          // x COLLATE name: PostgreSQL has not those names
        }

        public override void Visit(NamedTableReference node) => On(node, () =>
            Obj(node.SchemaObject) + (node.Alias != null ? " AS " + Q(node.Alias.Value) : ""));   // table hints dropped

        public override void Visit(SelectScalarExpression node)
        {
            bool top = topElements.Contains(node);
            string? alias = AliasOf(node);
            if (alias == null && !(top && node.Expression is ColumnReferenceExpression c0 && c0.ColumnType == ColumnType.Regular)) return;
            On(node, () =>
            {
                string expr = R(node.Expression);
                if (alias != null) return expr + " AS " + (top ? QK(alias) : Q(alias));
                var c = (ColumnReferenceExpression)node.Expression;
                return expr + " AS " + QK(c.MultiPartIdentifier.Identifiers.Last().Value);
            });
        }

        public override void Visit(SelectSetVariable node)
        {
            result.AssignTo.Add(node.Variable.Name.ToLowerInvariant());
            On(node, () => node.AssignmentKind == AssignmentKind.Equals ? R(node.Expression)
                : "(" + Var(node.Variable.Name) + " " + CompoundOp(node.AssignmentKind) + " (" + R(node.Expression) + "))");
        }

        static string CompoundOp(AssignmentKind k) => k switch
        {
            AssignmentKind.AddEquals => "+", AssignmentKind.SubtractEquals => "-", AssignmentKind.MultiplyEquals => "*",
            AssignmentKind.DivideEquals => "/", AssignmentKind.ModEquals => "%", _ => throw new NotSupportedException("assignment " + k)
        };

        public override void Visit(ColumnReferenceExpression node)
        {
            if (topOrderBy.Contains(node) && node.MultiPartIdentifier?.Count == 1
                && topAliases.TryGetValue(node.MultiPartIdentifier.Identifiers[0].Value, out var alias))
                On(node, () => QK(alias));
        }

        public override void Visit(SelectStatement node)
        {
            // OPTION (...) and FOR ... are dropped: render the CTEs and the query only.
            On(node, () => (node.WithCtesAndXmlNamespaces != null ? R(node.WithCtesAndXmlNamespaces) + " " : "") + R(node.QueryExpression));
            if (node.Into != null)
                On(node.Into, () => (node.Into.BaseIdentifier.Value.StartsWith("#") ? "TEMP " : "") + Obj(node.Into));
        }

        public override void Visit(QuerySpecification node)
        {
            if (node.TopRowFilter == null) return;
            var top = node.TopRowFilter;
            On(top, () => "");
            On(node, () =>
            {
                string body = Render(node.FirstTokenIndex, node.LastTokenIndex);
                return top.Percent ? body : body + " LIMIT " + R(top.Expression);
            });
        }

        public override void Visit(UnqualifiedJoin node)
        {
            switch (node.UnqualifiedJoinType)
            {
                case UnqualifiedJoinType.CrossApply:
                    On(node, () => R(node.FirstTableReference) + " CROSS JOIN LATERAL " + R(node.SecondTableReference)); break;
                case UnqualifiedJoinType.OuterApply:
                    On(node, () => R(node.FirstTableReference) + " LEFT JOIN LATERAL " + R(node.SecondTableReference) + " ON true"); break;
            }
        }

        // ---------------------------------------------------------------- predicates

        public override void Visit(LikePredicate node) => On(node, () =>
        {
            string a = R(node.FirstExpression), p = R(node.SecondExpression);
            if (node.SecondExpression is StringLiteral sl && sl.Value.Contains('[') && node.EscapeExpression == null)
                return (node.NotDefined ? "NOT " : "") + "(dbo.patindex(" + p + ", CAST(" + a + " AS text)) > 0)";   // [..] classes
            return a + (node.NotDefined ? " NOT ILIKE " : " ILIKE ") + p + (node.EscapeExpression != null ? " ESCAPE " + R(node.EscapeExpression) : "");
        });

        public override void Visit(BooleanComparisonExpression node)
        {
            if (infoSchema && node.ComparisonType == BooleanComparisonType.Equals)
                On(node, () => "lower(CAST(" + R(node.FirstExpression) + " AS text)) = lower(CAST(" + R(node.SecondExpression) + " AS text))");
            // SQL Server ignores trailing spaces when it compares strings ('a ' = 'a'): column against a value.
            else if (node.ComparisonType is BooleanComparisonType.Equals or BooleanComparisonType.NotEqualToBrackets or BooleanComparisonType.NotEqualToExclamation
                && (node.FirstExpression is ColumnReferenceExpression && node.SecondExpression is StringLiteral or VariableReference
                    || node.SecondExpression is ColumnReferenceExpression && node.FirstExpression is StringLiteral or VariableReference))
                On(node, () =>
                {
                    string a = R(node.FirstExpression), b = R(node.SecondExpression);
                    string eq = "(" + a + " = " + b + " OR rtrim(CAST(" + a + " AS text)) = rtrim(CAST(" + b + " AS text)))";
                    return node.ComparisonType == BooleanComparisonType.Equals ? eq : "NOT " + eq;
                });
        }

        public override void Visit(InPredicate node)
        {
            if (infoSchema && node.Subquery == null)
                On(node, () => "lower(CAST(" + R(node.Expression) + " AS text))" + (node.NotDefined ? " NOT IN (" : " IN (")
                    + string.Join(", ", node.Values.Select(v => "lower(CAST(" + R(v) + " AS text))")) + ")");
        }

        // ---------------------------------------------------------------- DML

        public override void Visit(InsertStatement node)
        {
            var spec = node.InsertSpecification;
            if (spec.InsertSource is ExecuteInsertSource) throw new NotSupportedException("INSERT ... EXEC");
            if (spec.TopRowFilter != null || spec.OutputClause != null || spec.OutputIntoClause != null)
                throw new NotSupportedException("INSERT with TOP/OUTPUT");
            On(node, () =>
            {
                string cols = spec.Columns.Count == 0 ? "" : " (" + string.Join(", ", spec.Columns.Select(c => Q(c.MultiPartIdentifier.Identifiers.Last().Value))) + ")";
                string src = spec.InsertSource == null ? " DEFAULT VALUES" : " " + R(spec.InsertSource);
                return (node.WithCtesAndXmlNamespaces != null ? R(node.WithCtesAndXmlNamespaces) + " " : "")
                    + "INSERT INTO " + R(spec.Target) + cols + src;
            });
        }

        public override void Visit(UpdateStatement node)
        {
            var spec = node.UpdateSpecification;
            if (spec.OutputClause != null || spec.OutputIntoClause != null) throw new NotSupportedException("UPDATE ... OUTPUT");
            On(node, () =>
            {
                string where = spec.WhereClause?.SearchCondition != null ? R(spec.WhereClause.SearchCondition) : "";
                string cte = node.WithCtesAndXmlNamespaces != null ? R(node.WithCtesAndXmlNamespaces) + " " : "";
                var (table, inFrom, refName) = Target(spec.Target, spec.FromClause);
                string self = inFrom && spec.TopRowFilter == null ? "\"__t\"" : refName;   // how SET's "col += x" names the target row
                string sets = string.Join(", ", spec.SetClauses.Select(c => SetClause(c, self)));
                if (spec.TopRowFilter != null)
                {
                    string t = inFrom ? table : R(spec.Target);
                    return cte + "UPDATE " + t + " SET " + sets + " WHERE ctid IN (SELECT " + (inFrom ? refName + "." : "") + "ctid FROM "
                        + (spec.FromClause != null ? FromList(spec.FromClause) : t) + (where != "" ? " WHERE " + where : "") + " LIMIT " + R(spec.TopRowFilter.Expression) + ")";
                }
                if (spec.FromClause == null)
                    return cte + "UPDATE " + R(spec.Target) + " SET " + sets + (where != "" ? " WHERE " + where : "");
                if (!inFrom)
                    return cte + "UPDATE " + R(spec.Target) + " SET " + sets + " FROM " + FromList(spec.FromClause) + (where != "" ? " WHERE " + where : "");
                return cte + "UPDATE " + table + " AS \"__t\" SET " + sets + " FROM " + FromList(spec.FromClause)
                    + " WHERE \"__t\".ctid = " + refName + ".ctid" + (where != "" ? " AND (" + where + ")" : "");
            });
        }

        string SetClause(SetClause c, string self)
        {
            if (c is not AssignmentSetClause a || a.Column == null) throw new NotSupportedException("SET clause " + c.GetType().Name);
            if (a.Variable != null) throw new NotSupportedException("SET @v = column = value");
            string col = Q(a.Column.MultiPartIdentifier.Identifiers.Last().Value);
            if (a.AssignmentKind == AssignmentKind.Equals) return col + " = " + R(a.NewValue);
            return col + " = " + self + "." + col + " " + CompoundOp(a.AssignmentKind) + " (" + R(a.NewValue) + ")";
        }

        public override void Visit(DeleteStatement node)
        {
            var spec = node.DeleteSpecification;
            if (spec.OutputClause != null || spec.OutputIntoClause != null) throw new NotSupportedException("DELETE ... OUTPUT");
            On(node, () =>
            {
                string where = spec.WhereClause?.SearchCondition != null ? R(spec.WhereClause.SearchCondition) : "";
                string cte = node.WithCtesAndXmlNamespaces != null ? R(node.WithCtesAndXmlNamespaces) + " " : "";
                var (table, inFrom, refName) = Target(spec.Target, spec.FromClause);
                if (spec.TopRowFilter != null)
                {
                    string t = inFrom ? table : R(spec.Target);
                    return cte + "DELETE FROM " + t + " WHERE ctid IN (SELECT " + (inFrom ? refName + "." : "") + "ctid FROM "
                        + (spec.FromClause != null ? FromList(spec.FromClause) : t) + (where != "" ? " WHERE " + where : "") + " LIMIT " + R(spec.TopRowFilter.Expression) + ")";
                }
                if (spec.FromClause == null)
                    return cte + "DELETE FROM " + R(spec.Target) + (where != "" ? " WHERE " + where : "");
                if (!inFrom)
                    return cte + "DELETE FROM " + R(spec.Target) + " USING " + FromList(spec.FromClause) + (where != "" ? " WHERE " + where : "");
                return cte + "DELETE FROM " + table + " AS \"__t\" USING " + FromList(spec.FromClause)
                    + " WHERE \"__t\".ctid = " + refName + ".ctid" + (where != "" ? " AND (" + where + ")" : "");
            });
        }

        string FromList(FromClause f) => string.Join(", ", f.TableReferences.Select(R));

        /// <summary>UPDATE/DELETE target: the real table, whether it is one of the FROM tables, and how FROM names it.</summary>
        (string table, bool inFrom, string refName) Target(TableReference target, FromClause? from)
        {
            if (target is not NamedTableReference nt) throw new NotSupportedException("UPDATE/DELETE target " + target.GetType().Name);
            if (from != null && nt.SchemaObject.SchemaIdentifier == null)
            {
                string name = nt.SchemaObject.BaseIdentifier.Value;
                foreach (var t in Tables(from.TableReferences))
                    if (t.Alias != null ? t.Alias.Value.Equals(name, StringComparison.OrdinalIgnoreCase)
                                        : t.SchemaObject.BaseIdentifier.Value.Equals(name, StringComparison.OrdinalIgnoreCase))
                        return (Obj(t.SchemaObject), true, Q(t.Alias?.Value ?? t.SchemaObject.BaseIdentifier.Value));
            }
            return (Obj(nt.SchemaObject), false, Q(nt.SchemaObject.BaseIdentifier.Value));
        }

        static IEnumerable<NamedTableReference> Tables(IEnumerable<TableReference> refs)
        {
            foreach (var r in refs)
                switch (r)
                {
                    case NamedTableReference n: yield return n; break;
                    case JoinTableReference j:
                        foreach (var x in Tables(new[] { j.FirstTableReference, j.SecondTableReference })) yield return x; break;
                    case JoinParenthesisTableReference p:
                        foreach (var x in Tables(new[] { p.Join })) yield return x; break;
                }
        }
    }
}
