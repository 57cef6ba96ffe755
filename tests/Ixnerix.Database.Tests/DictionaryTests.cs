using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Ixnerix.DataAccessLayer;
using Xunit;

namespace Ixnerix.Database.Tests
{
    /// <summary>
    /// The dictionary texts (tblDictionary of 04-lookup.sql) that the code reads: every key that the source tree's code
    /// and markup hand to DictionaryManager.GetDictionary is found by DictionaryDB (which answers "missing key : …"
    /// otherwise), and a text that a string.Format fills uses no placeholder beyond its arguments. The keys are read
    /// from the tree: literals, concatenations, fields of the same file, the literal arguments at the call sites of a
    /// method that passes its parameter on (Ajax/tooltip's AddTooltips), and a user level's values; a key that none of
    /// these gives fails the test, so a new way of reading one is seen.
    /// </summary>
    [Collection("database")]
    public class DictionaryTests
    {
        public DictionaryTests(DatabaseFixture db) { DatabaseFixture.LoadConfig(); }

        [Fact]
        public void EveryKeyTheCodeReadsIsInTheLoadedDictionary()
        {
            var code = new CodeKeys();
            Assert.Empty(code.Unresolved);
            Assert.True(code.Keys.Count > 100, code.Keys.Count + " keys");

            Assert.Empty(code.Keys.Keys.Where(k => DictionaryDB.GetDictionary(k, "sv").StartsWith("missing key")));
            Assert.Empty(code.Keys.Where(k => k.Value > 0 && !Formats(DictionaryDB.GetDictionary(k.Key, "sv"), k.Value)).Select(k => k.Key));
        }

        static bool Formats(string text, int arguments)
        {
            try { string.Format(text, new object[arguments]); return true; }
            catch (FormatException) { return false; }    // a {n} beyond the arguments: the SMS or mail would not be sent
        }

        /// <summary>The keys of GetDictionary calls in the tree (but tests/), each with the argument count of a string.Format around it.</summary>
        class CodeKeys
        {
            public readonly Dictionary<string, int> Keys = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            public readonly List<string> Unresolved = new List<string>();
            readonly Dictionary<string, string> files = new Dictionary<string, string>();
            readonly Dictionary<string, HashSet<string>> enums = new Dictionary<string, HashSet<string>>();
            const string Str = @"@""(?:[^""]|"""")*""|""(?:[^""\\]|\\.)*""|'(?:[^'\\]|\\.)*'";
            static readonly Regex Method = new Regex(@"(?:(?:public|private|protected|internal|static|virtual|override)\s+)+[\w<>\[\],. ?]+\s+(\w+)\s*\(([^)]*)\)\s*\{|function\s+(\w+)\s*\(([^)]*)\)\s*\{");

            public CodeKeys()
            {
                string root = Path.GetDirectoryName(typeof(DictionaryTests).Assembly.Location);
                while (!File.Exists(Path.Combine(root, "Ixnerix.sln"))) root = Path.GetDirectoryName(root);
                var skip = new[] { "tests", "bin", "obj", "node_modules", ".git" };
                var exts = new[] { ".cs", ".aspx", ".ascx", ".master", ".ashx", ".asmx", ".js" };
                foreach (var f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
                    if (exts.Contains(Path.GetExtension(f)) && !f.Substring(root.Length).Split('/', '\\').Any(skip.Contains))
                        files[f.Substring(root.Length + 1)] = File.ReadAllText(f);
                foreach (var t in files.Where(f => f.Key.EndsWith(".cs")).Select(f => f.Value))
                    foreach (Match m in Regex.Matches(t, @"\benum\s+(\w+)\s*\{([^}]*)\}"))
                        foreach (Match v in Regex.Matches(m.Groups[2].Value, @"\w+\s*=\s*(-?\d+)"))
                            (enums.TryGetValue(m.Groups[1].Value, out var set) ? set : enums[m.Groups[1].Value] = new HashSet<string>()).Add(v.Groups[1].Value);

                foreach (var file in files)
                    foreach (Match m in Regex.Matches(file.Value, @"\bGetDictionary\s*\("))
                    {
                        if (Regex.IsMatch(file.Value.Substring(Math.Max(0, m.Index - 60), Math.Min(60, m.Index)), @"(?:string|static)\s+$"))
                            continue;    // the declaration
                        var args = Args(file.Value, m.Index + m.Length);
                        var values = Eval(args[0].Item1, file.Key, args[0].Item2, new HashSet<string>());
                        if (values == null)
                        {
                            Unresolved.Add(file.Key + ": GetDictionary(" + args[0].Item1);
                            continue;
                        }
                        int from = Math.Max(0, m.Index - 300);
                        var format = Regex.Match(file.Value.Substring(from, m.Index - from), @"[Ss]tring\.Format\s*\(\s*(?:[\w.]*\.)?$");
                        int n = format.Success ? Args(file.Value, from + format.Index + format.Value.IndexOf('(') + 1).Count - 1 : 0;
                        foreach (var key in values)
                            Keys[key] = Math.Max(n, Keys.TryGetValue(key, out int old) ? old : 0);
                    }
            }

            /// <summary>The arguments (text, position) of the call whose '(' is just before pos.</summary>
            static List<Tuple<string, int>> Args(string text, int pos)
            {
                var args = new List<Tuple<string, int>>();
                int depth = 0, start = pos;
                for (int i = pos; i < text.Length; i++)
                {
                    var s = Regex.Match(text.Substring(i, Math.Min(2000, text.Length - i)), "^(?:" + Str + ")");
                    if (s.Success) { i += s.Length - 1; continue; }
                    char c = text[i];
                    if ("([{".IndexOf(c) >= 0) depth++;
                    else if (")]}".IndexOf(c) >= 0 && depth-- == 0 || c == ',' && depth == 0)
                    {
                        args.Add(Tuple.Create(text.Substring(start, i - start).Trim(), start));
                        if (c != ',') return args;
                        start = i + 1;
                    }
                }
                return args;
            }

            static string Literal(string s)
            {
                var m = Regex.Match(s.Trim(), "^(?:\"((?:[^\"\\\\]|\\\\.)*)\"|'((?:[^'\\\\]|\\\\.)*)')$");
                return m.Success ? Regex.Unescape(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value) : null;
            }

            static (string name, string[] parameters) Enclosing(string text, int pos)
            {
                Match last = null;
                foreach (Match m in Method.Matches(text.Substring(0, pos))) last = m;
                if (last == null) return (null, new string[0]);
                string list = last.Groups[2].Success ? last.Groups[2].Value : last.Groups[4].Value;
                return (last.Groups[1].Success ? last.Groups[1].Value : last.Groups[3].Value,
                        list.Split(',').Where(p => p.Trim() != "").Select(p => p.Split('=')[0].Trim().Split(' ').Last()).ToArray());
            }

            /// <summary>Every value the expression can have, or null when it cannot be told.</summary>
            HashSet<string> Eval(string expr, string file, int pos, HashSet<string> seen)
            {
                var values = new HashSet<string> { "" };
                foreach (var part in Regex.Split(expr, @"\+(?=(?:[^""]*""[^""]*"")*[^""]*$)"))
                {
                    var v = Part(part.Trim(), file, pos, seen);
                    if (v == null) return null;
                    values = new HashSet<string>(values.SelectMany(a => v.Select(b => a + b)));
                }
                return values;
            }

            HashSet<string> Part(string p, string file, int pos, HashSet<string> seen)
            {
                string text = files[file], lit = Literal(p);
                if (lit != null) return new HashSet<string> { lit };
                var member = Regex.Match(p, @"^[\w.]+\.(\w+)(?:\.Value)?(?:\.ToString\(\))?$");
                if (member.Success && enums.ContainsKey(member.Groups[1].Value)) return enums[member.Groups[1].Value];
                if (Regex.IsMatch(p, @"QueryString\s*\[|Request\.Form") || p.EndsWith(".SelectedValue") && text.Contains("GetAllDictionarys"))
                    return new HashSet<string>();    // chosen by the user (a link's query, the table's own list): no key of the code
                if (!Regex.IsMatch(p, @"^\w+$")) return null;
                var (name, parameters) = Enclosing(text, pos);
                if (!seen.Add(file + "/" + name + "/" + p)) return new HashSet<string>();
                int index = Array.IndexOf(parameters, p);
                if (index >= 0)
                {
                    // a parameter: the literal (or passed-on) arguments at the method's call sites
                    var values = new HashSet<string>();
                    foreach (var f in files)
                        foreach (Match call in Regex.Matches(f.Value, @"(?<![\w.])(?:PageMethods\.)?" + name + @"\s*\("))
                        {
                            if (Regex.IsMatch(f.Value.Substring(Math.Max(0, call.Index - 80), Math.Min(80, call.Index)), @"(?:function|void|string|bool|int|object|public|private|protected|static)\s+$"))
                                continue;
                            var args = Args(f.Value, call.Index + call.Length);
                            if (index >= args.Count) continue;
                            string arg = args[index].Item1;
                            if (Literal(arg) != null || Regex.IsMatch(arg, @"^\w+$") && Enclosing(f.Value, args[index].Item2).parameters.Contains(arg))
                                values.UnionWith(Eval(arg, f.Key, args[index].Item2, seen) ?? new HashSet<string>());
                        }
                    return values;
                }
                // a field, property or local of the file: what it is given
                var given = Regex.Matches(text, @"\b" + p + @"\s*=(?!=)\s*([^;]+);").Cast<Match>().ToList();
                if (given.Count == 0) return null;
                var all = new HashSet<string>();
                foreach (var g in given)
                {
                    var v = Eval(g.Groups[1].Value, file, g.Groups[1].Index, seen);
                    if (v == null) return null;
                    all.UnionWith(v);
                }
                return all;
            }
        }
    }
}
