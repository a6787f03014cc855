// Stand-in helper for the host program's Shared.Tools: turns the module's T-SQL into PostgreSQL token by token
// (N'' literals, glued numbers, [names], the DO alias, CONVERT, OUTER/CROSS APPLY, FOR XML PATH, DELETE without FROM,
// recursive WITH, '' items of a UNION, procedure calls) and splits IF / DECLARE batches into nodes that Tools runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Shared
{
    /// <summary>
    /// Turns T-SQL into PostgreSQL by lexing it into tokens, editing the token list and rendering
    /// it back. Rewrite first runs passes over the whole statement: RECURSIVE for a
    /// self-referencing WITH, NullMark for UNION '' items, name = expr aliases, and 0 for ''
    /// inserted into numeric columns. It then runs Rw's token-by-token rewrites, which recurse into
    /// CONVERT, APPLY and FOR XML PATH parts. TypeNulls later casts each NullMark to a type from
    /// its fDescribe callback. ParseBatch splits a batch into Node trees, passing statements
    /// through Rewrite and IF conditions through Rw. The static NumericColumns set feeds both ''
    /// rules, so fill it before rewriting.
    /// </summary>
    public static class SqlRewrite
    {
        #region Tokens
        public enum K { Ws, Comment, Str, QId, Num, Id, Var, Punct }

        public sealed class Tok
        {
            public K Kind; public string Text;
            public Tok(K eKind, string sText) { Kind = eKind; Text = sText; }
            public bool Is(string s) { return Kind == K.Id && string.Equals(Text, s, StringComparison.OrdinalIgnoreCase); }
            public bool Sig { get { return Kind != K.Ws && Kind != K.Comment; } }
        }

        // Batch node: "stmt" (Sql), "assign" (SELECT @a=x ...: Sql without the targets, Vars), "declare" (Vars),
        // "if" (Sql = condition, Then, Else), "block" (Body).
        public sealed class Node
        {
            public string Kind, Sql; public List<string> Vars = new List<string>();
            public Node Then, Else; public List<Node> Body = new List<Node>();
        }

        static readonly HashSet<string> hsStmt = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "SELECT", "INSERT", "UPDATE", "DELETE", "IF", "BEGIN", "DECLARE", "SET" };
        static readonly HashSet<string> hsKeywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "WHERE", "INNER", "LEFT", "RIGHT", "FULL", "JOIN", "ON", "ORDER", "GROUP", "UNION", "OUTER", "CROSS", "HAVING",
              "FROM", "SELECT", "AND", "OR", "WHEN", "THEN", "ELSE", "END", "AS", "FOR" };

        // NULL put for a '' item of a UNION; TypeNulls gives it the type of the other branches' column.
        public const string NullMark = "NULL/*u*/";
        // Lower-case names of the columns that are numeric in the schema (and text nowhere): "col = ''" compares with 0.
        public static HashSet<string> NumericColumns = new HashSet<string>();

        static bool IsIdChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '#'; }

        public static List<Tok> Lex(string s, IDictionary<string, string> dNames)
        {
            List<Tok> lTok = new List<Tok>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i], cNext = i + 1 < n ? s[i + 1] : '\0';
                int j = i + 1;
                if (char.IsWhiteSpace(c)) { while (j < n && char.IsWhiteSpace(s[j])) j++; lTok.Add(new Tok(K.Ws, s.Substring(i, j - i))); }
                else if (c == '-' && cNext == '-') { while (j < n && s[j] != '\n') j++; lTok.Add(new Tok(K.Comment, s.Substring(i, j - i))); }
                else if (c == '/' && cNext == '*') { j = s.IndexOf("*/", i + 2, StringComparison.Ordinal); j = j < 0 ? n : j + 2; lTok.Add(new Tok(K.Comment, s.Substring(i, j - i))); }
                else if (c == '\'' || ((c == 'N' || c == 'n') && cNext == '\''))
                {
                    if (c != '\'') i++;                          // N'x' -> 'x'
                    j = i + 1;
                    while (j < n) { if (s[j] == '\'') { if (j + 1 < n && s[j + 1] == '\'') j += 2; else { j++; break; } } else j++; }
                    lTok.Add(new Tok(K.Str, s.Substring(i, j - i)));
                }
                else if (c == '[' || c == '"')
                {
                    j = s.IndexOf(c == '[' ? ']' : '"', i + 1); j = j < 0 ? n : j + 1;
                    string sName = s.Substring(i + 1, Math.Max(0, j - i - 2));
                    Name(dNames, sName);
                    lTok.Add(new Tok(K.QId, c == '[' ? "\"" + sName.ToLowerInvariant() + "\"" : s.Substring(i, j - i)));
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(cNext))) { while (j < n && (char.IsDigit(s[j]) || s[j] == '.')) j++; lTok.Add(new Tok(K.Num, s.Substring(i, j - i))); }
                else if (IsIdChar(c)) { while (j < n && IsIdChar(s[j])) j++; lTok.Add(new Tok(K.Id, s.Substring(i, j - i))); Name(dNames, lTok[lTok.Count - 1].Text); }
                else if (c == '@') { while (j < n && (IsIdChar(s[j]) || s[j] == '@')) j++; lTok.Add(new Tok(K.Var, "@" + s.Substring(i + 1, j - i - 1).ToUpperInvariant())); }
                else
                {
                    string sTwo = s.Substring(i, Math.Min(2, n - i));
                    if (sTwo == "<>" || sTwo == "!=" || sTwo == ">=" || sTwo == "<=" || sTwo == "||" || sTwo == "::") j = i + 2;
                    lTok.Add(new Tok(K.Punct, s.Substring(i, j - i)));
                }
                i = j;
            }
            return lTok;
        }

        static void Name(IDictionary<string, string> dNames, string sName)
        {
            if (dNames != null && !dNames.ContainsKey(sName.ToLowerInvariant())) dNames[sName.ToLowerInvariant()] = sName;
        }

        public static string Render(IEnumerable<Tok> lTok)
        {
            StringBuilder sb = new StringBuilder();
            Tok oPrev = null;
            foreach (Tok t in lTok)
            {
                if (oPrev != null && oPrev.Kind == K.Num && (t.Kind == K.Id || t.Kind == K.QId || t.Kind == K.Var)) sb.Append(' ');  // 5WHERE
                sb.Append(t.Text);
                oPrev = t;
            }
            return sb.ToString();
        }
        #endregion

        #region Helpers
        static int Next(List<Tok> t, int i) { for (int j = i + 1; j < t.Count; j++) if (t[j].Sig) return j; return -1; }
        static int Prev(List<Tok> t, int i) { for (int j = i - 1; j >= 0; j--) if (t[j].Sig) return j; return -1; }

        static int Match(List<Tok> t, int i)
        {
            int iDepth = 0;
            for (int j = i; j < t.Count; j++)
            {
                if (t[j].Kind != K.Punct) continue;
                if (t[j].Text == "(") iDepth++;
                else if (t[j].Text == ")" && --iDepth == 0) return j;
            }
            return t.Count - 1;
        }

        // Index of the first token in [iFrom, iTo) at paren depth 0 that satisfies the test, else -1.
        static int FindTop(List<Tok> t, int iFrom, int iTo, Func<int, bool> fTest)
        {
            int iDepth = 0;
            for (int j = iFrom; j < iTo; j++)
            {
                if (t[j].Kind == K.Punct && t[j].Text == "(") iDepth++;
                else if (t[j].Kind == K.Punct && t[j].Text == ")") iDepth--;
                else if (iDepth == 0 && t[j].Sig && fTest(j)) return j;
            }
            return -1;
        }

        static List<Tok> Range(List<Tok> t, int iFrom, int iTo) { return t.GetRange(iFrom, Math.Max(0, iTo - iFrom)); }
        static Tok Raw(string s) { return new Tok(K.Punct, s); }

        static string PgType(List<Tok> lType)
        {
            string sType = Render(lType).Trim();
            string sBase = sType.Split('(')[0].Trim().ToUpperInvariant();
            string sLen = sType.Contains("(") ? sType.Substring(sType.IndexOf('(')) : "";
            switch (sBase)
            {
                case "VARCHAR": case "NVARCHAR": case "CHAR": case "NCHAR": return "varchar" + sLen;
                case "INT": case "INTEGER": return "integer";
                case "BIGINT": return "bigint";
                case "DATETIME": case "SMALLDATETIME": return "timestamp";
                default: return sType;
            }
        }
        #endregion

        #region Rewrite of one statement
        // T-SQL statement (no "*," prefix) -> PostgreSQL. dNames collects the spellings of the names (lower -> as written).
        public static string Rewrite(string sSql, IDictionary<string, string> dNames)
        {
            List<Tok> t = Lex(sSql, dNames);
            int iFirst = Next(t, -1);
            if (iFirst < 0) return sSql;
            if (t[iFirst].Kind == K.Id && !hsStmt.Contains(t[iFirst].Text) && !t[iFirst].Is("WITH"))
            {
                // procedure call: [EXEC] name args -> SELECT * FROM name(args)
                int iName = t[iFirst].Is("EXEC") || t[iFirst].Is("EXECUTE") ? Next(t, iFirst) : iFirst;
                return "SELECT * FROM " + t[iName].Text + "(" + Render(Rw(Range(t, iName + 1, t.Count))) + ")";
            }
            if (t[iFirst].Is("WITH"))
            {
                int iName = Next(t, iFirst), iAs = FindTop(t, iName + 1, t.Count, j => t[j].Is("AS"));
                int iOpen = iAs < 0 ? -1 : Next(t, iAs);
                if (iOpen > 0 && !t[iName].Is("RECURSIVE") && t[iOpen].Text == "(" &&
                    Range(t, iOpen, Match(t, iOpen)).Any(k => k.Kind == K.Id && string.Equals(k.Text, t[iName].Text, StringComparison.OrdinalIgnoreCase)))
                    t.Insert(iName, Raw("RECURSIVE "));
            }
            if (t.Any(k => k.Is("UNION"))) UnionEmptyItems(t);
            AssignAliases(t);
            if (t[iFirst].Is("INSERT")) InsertEmptyNumbers(t);
            return Render(Rw(t));
        }

        // In a UNION, a select-list item '' becomes NULL (T-SQL turns '' into 0 for an int column of another branch).
        static void UnionEmptyItems(List<Tok> t)
        {
            Stack<bool> stSelect = new Stack<bool>();
            stSelect.Push(false);
            for (int i = 0; i < t.Count; i++)
            {
                Tok k = t[i];
                if (k.Kind == K.Punct && k.Text == "(") stSelect.Push(false);
                else if (k.Kind == K.Punct && k.Text == ")") { if (stSelect.Count > 1) stSelect.Pop(); }
                else if (k.Is("SELECT")) { stSelect.Pop(); stSelect.Push(true); }
                else if (k.Is("FROM")) { stSelect.Pop(); stSelect.Push(false); }
                else if (k.Kind == K.Str && k.Text == "''" && stSelect.Peek())
                {
                    int p = Prev(t, i), q = Next(t, i);
                    bool bItemStart = p >= 0 && (t[p].Text == "," || t[p].Is("SELECT") || t[p].Is("DISTINCT"));
                    bool bItemEnd = q < 0 || t[q].Text == "," || (t[q].Kind == K.Id && (!hsKeywords.Contains(t[q].Text) || t[q].Is("FROM") || t[q].Is("AS")));
                    if (bItemStart && bItemEnd) t[i] = Raw(NullMark);
                }
            }
        }

        // A select-list item in T-SQL's alias form "name = expr" becomes "expr AS name".
        static void AssignAliases(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int iStart = i + 1, iDepth = 0;
                for (int j = i + 1; j <= t.Count; j++)
                {
                    bool bEnd = j == t.Count || (iDepth == 0 && (t[j].Is("FROM") || t[j].Is("INTO") || t[j].Is("WHERE") || t[j].Is("UNION") || t[j].Text == ")"));
                    if (bEnd || (iDepth == 0 && t[j].Kind == K.Punct && t[j].Text == ","))
                    {
                        int a = Next(t, iStart - 1);
                        if (a >= 0 && a < j && t[a].Is("DISTINCT")) a = Next(t, a);
                        int e = a < 0 ? -1 : Next(t, a);
                        if (e > 0 && e < j && (t[a].Kind == K.Id || t[a].Kind == K.QId) && !hsKeywords.Contains(t[a].Text) && t[e].Kind == K.Punct && t[e].Text == "=")
                        {
                            t.Insert(j, Raw(" AS " + t[a].Text));
                            t.RemoveRange(a, e - a + 1);
                            j -= e - a;
                        }
                        if (bEnd) break;
                        iStart = j + 1;
                    }
                    else if (t[j].Kind == K.Punct && t[j].Text == "(") iDepth++;
                    else if (t[j].Kind == K.Punct && t[j].Text == ")") iDepth--;
                }
            }
        }

        // INSERT INTO t (a, b) VALUES (x, ''): '' for a numeric column becomes 0, as T-SQL converts it.
        static void InsertEmptyNumbers(List<Tok> t)
        {
            int iCols = t.FindIndex(k => k.Kind == K.Punct && k.Text == "("), iValues = FindTop(t, 0, t.Count, j => t[j].Is("VALUES"));
            int iOpen = iValues < 0 ? -1 : Next(t, iValues);
            if (iCols < 0 || iOpen < 0 || iCols > iValues || t[iOpen].Text != "(") return;
            List<string> lCols = Range(t, iCols, Match(t, iCols)).Where(k => k.Kind == K.Id).Select(k => k.Text.ToLowerInvariant()).ToList();
            int iEnd = Match(t, iOpen), iItem = iOpen + 1;
            for (int c = 0; c < lCols.Count && iItem < iEnd; c++)
            {
                int iComma = FindTop(t, iItem, iEnd, j => t[j].Text == ","), iTo = iComma < 0 ? iEnd : iComma, iTok = Next(t, iItem - 1);
                if (iTok < iTo && t[iTok].Kind == K.Str && t[iTok].Text == "''" && Next(t, iTok) == iTo && NumericColumns.Contains(lCols[c])) t[iTok] = Raw("0");
                iItem = iTo + 1;
            }
        }

        static List<Tok> Rw(List<Tok> t)
        {
            List<Tok> o = new List<Tok>();
            for (int i = 0; i < t.Count; i++)
            {
                Tok k = t[i];
                int iNext = Next(t, i);
                Tok oNext = iNext < 0 ? null : t[iNext];
                if (k.Is("DO")) { o.Add(new Tok(K.QId, "\"do\"")); continue; }
                if (k.Kind == K.Str && k.Text == "''")
                {
                    int iOp = Prev(t, i), iCol = iOp < 0 ? -1 : Prev(t, iOp);
                    if (iCol >= 0 && (t[iOp].Text == "=" || t[iOp].Text == "<>" || t[iOp].Text == "!=") && t[iCol].Kind == K.Id &&
                        NumericColumns.Contains(t[iCol].Text.ToLowerInvariant())) { o.Add(Raw("0")); continue; }   // T-SQL reads '' as 0
                }
                if (k.Kind == K.Str && k.Text.EndsWith(" '") && Prev(t, i) >= 0 && t[Prev(t, i)].Text == "=" && (oNext == null || oNext.Text == ")" || oNext.Is("AND") || oNext.Is("OR") || oNext.Is("ORDER")))
                { o.Add(new Tok(K.Str, k.Text.Substring(0, k.Text.Length - 1).TrimEnd() + "'")); continue; }   // T-SQL's = ignores trailing blanks
                if (k.Is("CONVERT") && oNext != null && oNext.Text == "(")
                {
                    int iEnd = Match(t, iNext), iComma = FindTop(t, iNext + 1, iEnd, j => t[j].Text == ",");
                    int iComma2 = iComma < 0 ? -1 : FindTop(t, iComma + 1, iEnd, j => t[j].Text == ",");
                    if (iComma > 0)
                    {
                        o.Add(Raw("CAST("));
                        o.AddRange(Rw(Range(t, iComma + 1, iComma2 < 0 ? iEnd : iComma2)));
                        o.Add(Raw(" AS " + PgType(Range(t, iNext + 1, iComma)) + ")"));
                        i = iEnd;
                        continue;
                    }
                }
                if ((k.Is("OUTER") || k.Is("CROSS")) && oNext != null && oNext.Is("APPLY"))
                {
                    int iOpen = Next(t, iNext);
                    if (iOpen > 0 && t[iOpen].Text == "(")
                    {
                        int iEnd = Match(t, iOpen), iAlias = Next(t, iEnd);
                        o.Add(Raw(k.Is("OUTER") ? "LEFT JOIN LATERAL " : "CROSS JOIN LATERAL "));
                        o.AddRange(Rw(Range(t, iOpen, iEnd + 1)));
                        if (iAlias > 0 && t[iAlias].Is("AS")) iAlias = Next(t, iAlias);
                        if (iAlias > 0 && (t[iAlias].Kind == K.QId || (t[iAlias].Kind == K.Id && !hsKeywords.Contains(t[iAlias].Text))))
                        {
                            o.Add(Raw(" "));
                            o.AddRange(Rw(Range(t, iAlias, iAlias + 1)));
                            iEnd = iAlias;
                        }
                        if (k.Is("OUTER")) o.Add(Raw(" ON TRUE "));
                        i = iEnd;
                        continue;
                    }
                }
                if (k.Kind == K.Punct && k.Text == "(")
                {
                    List<Tok> lXml = ForXmlPath(t, i, Match(t, i));
                    if (lXml != null) { o.AddRange(lXml); i = Match(t, i); continue; }
                }
                o.Add(k);
                if (k.Is("DELETE") && oNext != null && (oNext.Kind == K.Id || oNext.Kind == K.QId) && !oNext.Is("FROM")) o.Add(Raw(" FROM"));
            }
            return o;
        }

        // (SELECT e FROM ... [ORDER BY o] FOR XML PATH('')) -> (SELECT string_agg((e)::text, '' [ORDER BY o]) FROM ...)
        static List<Tok> ForXmlPath(List<Tok> t, int iOpen, int iEnd)
        {
            int iSel = Next(t, iOpen);
            if (iSel < 0 || iSel >= iEnd || !t[iSel].Is("SELECT")) return null;
            int iFor = FindTop(t, iSel, iEnd, j => t[j].Is("FOR") && Next(t, j) > 0 && t[Next(t, j)].Is("XML"));
            if (iFor < 0) return null;
            int iFrom = FindTop(t, iSel, iFor, j => t[j].Is("FROM"));
            int iOrder = FindTop(t, iSel, iFor, j => t[j].Is("ORDER"));
            if (iFrom < 0) return null;
            List<Tok> o = new List<Tok> { Raw("(SELECT string_agg((") };
            o.AddRange(Rw(Range(t, iSel + 1, iFrom)));
            o.Add(Raw(")::text, ''"));
            if (iOrder > 0) { o.Add(Raw(" ORDER BY ")); o.AddRange(Rw(Range(t, Next(t, iOrder) + 1, iFor))); }
            o.Add(Raw(") "));
            o.AddRange(Rw(Range(t, iFrom, iOrder > 0 ? iOrder : iFor)));
            o.Add(Raw(")"));
            return o;
        }

        // Gives each NullMark item of a top-level UNION the type that the other branches have in that column.
        // fDescribe: branch SQL -> the type names of its columns.
        public static string TypeNulls(string sSql, Func<string, string[]> fDescribe)
        {
            List<Tok> t = Lex(sSql, null);
            List<int[]> lBranches = new List<int[]>();
            int iStart = 0;
            for (int j = FindTop(t, 0, t.Count, x => t[x].Is("UNION")); j >= 0; j = FindTop(t, iStart, t.Count, x => t[x].Is("UNION")))
            {
                lBranches.Add(new[] { iStart, j });
                iStart = Next(t, j) >= 0 && t[Next(t, j)].Is("ALL") ? Next(t, j) + 1 : j + 1;
            }
            int iOrder = FindTop(t, iStart, t.Count, x => t[x].Is("ORDER"));   // the ORDER BY of the whole UNION
            lBranches.Add(new[] { iStart, iOrder < 0 ? t.Count : iOrder });
            List<List<int[]>> lItems = lBranches.Select(b => SelectItems(t, b[0], b[1])).ToList();
            Dictionary<int, string[]> dTypes = new Dictionary<int, string[]>();
            for (int b = 0; b < lBranches.Count; b++)
                for (int c = 0; c < lItems[b].Count; c++)
                {
                    int iNull = IsNullMark(t, lItems[b][c]);
                    if (iNull < 0) continue;
                    for (int o = 0; o < lBranches.Count; o++)
                    {
                        if (c >= lItems[o].Count || IsNullMark(t, lItems[o][c]) >= 0) continue;
                        if (!dTypes.ContainsKey(o)) dTypes[o] = fDescribe(Render(Range(t, lBranches[o][0], lBranches[o][1])));
                        if (c < dTypes[o].Length) t[iNull] = Raw("CAST(NULL AS " + dTypes[o][c] + ")");
                        break;
                    }
                }
            return Render(t);
        }

        static int IsNullMark(List<Tok> t, int[] aItem)
        {
            int i = Next(t, aItem[0] - 1);
            return i >= 0 && i < aItem[1] && t[i].Is("NULL") && i + 1 < t.Count && t[i + 1].Kind == K.Comment && t[i + 1].Text == "/*u*/" ? i : -1;
        }

        // The select-list items [from, to) of the first SELECT in t[iFrom, iTo).
        static List<int[]> SelectItems(List<Tok> t, int iFrom, int iTo)
        {
            List<int[]> lItems = new List<int[]>();
            int iSel = Enumerable.Range(iFrom, Math.Max(0, iTo - iFrom)).FirstOrDefault(j => t[j].Is("SELECT"));
            if (!t[iSel].Is("SELECT")) return lItems;
            int iItem = Next(t, iSel), iDepth = 0;
            if (iItem >= 0 && t[iItem].Is("DISTINCT")) iItem = Next(t, iItem);
            for (int j = iItem; j >= 0 && j < iTo; j++)
            {
                if (t[j].Text == "(") iDepth++;
                else if (t[j].Text == ")" && --iDepth < 0) { lItems.Add(new[] { iItem, j }); break; }
                else if (iDepth == 0 && (t[j].Text == "," || t[j].Is("FROM"))) { lItems.Add(new[] { iItem, j }); iItem = j + 1; if (t[j].Is("FROM")) break; }
            }
            return lItems;
        }
        #endregion

        #region Batches (IF [NOT] EXISTS ... ELSE, BEGIN ... END, DECLARE @v / SELECT @v = ...)
        public static List<Node> ParseBatch(string sSql)
        {
            List<Tok> t = Lex(sSql, null);
            List<Node> lNodes = new List<Node>();
            int i = Next(t, -1);
            while (i >= 0 && i < t.Count)
            {
                if (t[i].Text == ";") { i = Next(t, i); continue; }
                lNodes.Add(ParseStmt(t, ref i));
            }
            return lNodes;
        }

        // Parses one statement at t[i] (a significant token); leaves i at the next significant token (or -1).
        static Node ParseStmt(List<Tok> t, ref int i)
        {
            Node oNode = new Node();
            Tok k = t[i];
            if (k.Is("BEGIN"))
            {
                oNode.Kind = "block";
                i = Next(t, i);
                while (i >= 0 && !t[i].Is("END")) { if (t[i].Text == ";") i = Next(t, i); else oNode.Body.Add(ParseStmt(t, ref i)); }
                if (i >= 0) i = Next(t, i);
                return oNode;
            }
            int iStart = i, iEnd = StmtEnd(t, i, k.Is("IF"));
            if (k.Is("IF"))
            {
                oNode.Kind = "if";
                oNode.Sql = Render(Rw(Range(t, iStart + 1, iEnd)));
                i = iEnd;
                oNode.Then = ParseStmt(t, ref i);
                if (i >= 0 && t[i].Is("ELSE")) { i = Next(t, i); oNode.Else = ParseStmt(t, ref i); }
                return oNode;
            }
            i = iEnd < t.Count && !t[iEnd].Sig ? Next(t, iEnd) : (iEnd < t.Count ? iEnd : -1);
            if (k.Is("DECLARE"))
            {
                oNode.Kind = "declare";
                oNode.Vars.AddRange(Range(t, iStart, iEnd).Where(x => x.Kind == K.Var).Select(x => x.Text.Substring(1)));
                return oNode;
            }
            List<Tok> lStmt = Range(t, iStart, iEnd);
            int iVar = Next(lStmt, 0);
            if (k.Is("SELECT") && iVar > 0 && lStmt[iVar].Kind == K.Var)
            {
                // SELECT @a = x, @b = y FROM ... -> SELECT x, y FROM ... (values go to the variables)
                oNode.Kind = "assign";
                for (int j = 1; j < lStmt.Count; j++)
                {
                    int iEq = Next(lStmt, j - 1);
                    if (lStmt[j].Kind == K.Var && iEq > 0 && lStmt[iEq].Text == "=" && (Prev(lStmt, j) == 0 || lStmt[Prev(lStmt, j)].Text == ","))
                    {
                        oNode.Vars.Add(lStmt[j].Text.Substring(1));
                        lStmt.RemoveRange(j, iEq - j + 1);
                    }
                }
            }
            else oNode.Kind = "stmt";
            oNode.Sql = Rewrite(Render(lStmt), null);
            return oNode;
        }

        // End (exclusive) of the statement that starts at t[i]: the next statement keyword, ELSE or END at depth 0
        // (not inside CASE, not a SELECT after UNION or inside INSERT ... SELECT). For IF, the end of its condition.
        static int StmtEnd(List<Tok> t, int i, bool bCondition)
        {
            int iDepth = 0, iCase = 0;
            bool bInsertSelect = t[i].Is("INSERT");
            for (int j = i + 1; j < t.Count; j++)
            {
                Tok k = t[j];
                if (!k.Sig) continue;
                if (k.Text == "(") { iDepth++; continue; }
                if (k.Text == ")") { iDepth--; continue; }
                if (iDepth > 0) continue;
                if (k.Is("CASE")) { iCase++; continue; }
                if (k.Is("END") && iCase > 0) { iCase--; continue; }
                if (k.Text == ";" || k.Is("ELSE") || k.Is("END")) return j;
                if (k.Is("VALUES")) bInsertSelect = false;
                if (k.Is("SELECT"))
                {
                    int p = Prev(t, j);
                    if (bInsertSelect || t[p].Is("UNION") || t[p].Is("ALL")) { bInsertSelect = false; continue; }
                }
                if (k.Kind == K.Id && hsStmt.Contains(k.Text) && !k.Is("SET")) return j;
                if (k.Is("SET") && bCondition) return j;
            }
            return t.Count;
        }
        #endregion
    }
}
