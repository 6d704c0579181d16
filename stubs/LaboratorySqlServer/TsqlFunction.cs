// Stand-in for the laboratory's SQL Server, used by tests and local runs: a T-SQL scalar function
// (CREATE FUNCTION ... RETURNS type AS BEGIN ... END) whose body is interpreted statement by
// statement, every expression, condition and EXISTS being evaluated by SQLite.
using System.Globalization;
using System.Text.RegularExpressions;

namespace LaboratorySqlServer;

internal sealed class TsqlFunction
{
    private static readonly Regex Header = new(
        @"^CREATE\s+FUNCTION\s+(?<name>[\w\[\].]+)\s*\((?<params>.*?)\)\s*RETURNS\s+(?<returns>\w+(\s*\([^)]*\))?)\s+(WITH\s+\w+\s+)?AS\s+(?<body>BEGIN\b.*)$",
        RegexOptions.IgnoreCase | RegexOptions.Singleline);
    private static readonly Regex Parameter = new(@"^\s*(?<name>@\w+)\s+(AS\s+)?(?<type>\w+(\s*\([^)]*\))?)", RegexOptions.IgnoreCase);
    private static readonly Regex Token = new(
        @"\s+|--[^\n]*|/\*.*?\*/|N?'(?:[^']|'')*'|\[[^\]]*\]|@@?\w+|\w+|<>|!=|>=|<=|\S",
        RegexOptions.Singleline);
    private static readonly HashSet<string> StatementWords = new(StringComparer.OrdinalIgnoreCase)
    {
        "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END", "RETURN", "WHILE", ";",
    };

    private abstract record Statement;
    private sealed record Block(List<Statement> Items) : Statement;
    private sealed record Declare(string Name, string Type, string? Initial) : Statement;
    private sealed record Assign(string Name, string Expression) : Statement;
    private sealed record If(string Condition, Statement Then, Statement? Else) : Statement;
    private sealed record Return(string? Expression) : Statement;

    private readonly List<(string Name, string Type)> _parameters;
    private readonly string _returnType;
    private readonly Statement _body;

    public string Name { get; }

    private TsqlFunction(string name, List<(string, string)> parameters, string returnType, Statement body)
    {
        Name = name;
        _parameters = parameters;
        _returnType = returnType;
        _body = body;
    }

    /// <summary>"[dbo].[Name]", "dbo.Name" and "Name" all name the function "Name".</summary>
    public static string NormalizeName(string name)
    {
        string plain = name.Replace("[", "").Replace("]", "");
        return plain.Contains('.') ? plain[(plain.LastIndexOf('.') + 1)..] : plain;
    }

    public static TsqlFunction Parse(string text)
    {
        Match header = Header.Match(text.Trim().TrimEnd(';'));
        if (!header.Success) throw new TdsErrorException("Incorrect syntax in CREATE FUNCTION.", 102, 1, 15);
        var parameters = new List<(string, string)>();
        foreach (string part in SplitTopLevel(header.Groups["params"].Value))
        {
            if (string.IsNullOrWhiteSpace(part)) continue;
            Match p = Parameter.Match(part);
            if (!p.Success) throw new TdsErrorException($"Incorrect syntax near '{part.Trim()}'.", 102, 1, 15);
            parameters.Add((p.Groups["name"].Value, p.Groups["type"].Value));
        }
        var parser = new Parser(header.Groups["body"].Value);
        Statement body = parser.ParseStatement();
        if (!parser.AtEnd) throw new TdsErrorException($"Incorrect syntax near '{parser.Peek}'.", 102, 1, 15);
        return new TsqlFunction(NormalizeName(header.Groups["name"].Value), parameters, header.Groups["returns"].Value, body);
    }

    private static IEnumerable<string> SplitTopLevel(string text)
    {
        int depth = 0, start = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '(') depth++;
            else if (text[i] == ')') depth--;
            else if (text[i] == ',' && depth == 0)
            {
                yield return text[start..i];
                start = i + 1;
            }
        }
        yield return text[start..];
    }

    /// <summary>Runs the body with the arguments bound to the parameters; its SQL runs on the
    /// calling session's connection.</summary>
    public object? Invoke(object?[] args, LabSession session)
    {
        if (args.Length != _parameters.Count)
            throw new InvalidOperationException($"Function {Name} takes {_parameters.Count} argument(s), {args.Length} given.");
        var variables = new Dictionary<string, (string Type, object? Value)>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i++) variables[_parameters[i].Name] = (_parameters[i].Type, Coerce(args[i], _parameters[i].Type));
        var run = new Run(session, variables);
        return run.Execute(_body, out object? result) ? Coerce(result, _returnType) : null;
    }

    /// <summary>Converts a value to a declared T-SQL type the way assignment does, roughly:
    /// bit becomes 0/1, integers are truncated, character values cut to their declared length.</summary>
    private static object? Coerce(object? value, string type)
    {
        if (value == null) return null;
        string t = type.ToLowerInvariant();
        IFormatProvider inv = CultureInfo.InvariantCulture;
        if (t.StartsWith("bit"))
        {
            bool set = value is string s
                ? (double.TryParse(s, NumberStyles.Float, inv, out double number) ? number != 0 : s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase))
                : Convert.ToDouble(value, inv) != 0;
            return set ? 1L : 0L;
        }
        if (t.Contains("int")) return value is double d ? (long)Math.Truncate(d) : Convert.ToInt64(value, inv);
        if (t.StartsWith("float") || t.StartsWith("real") || t.StartsWith("decimal") || t.StartsWith("numeric") || t.Contains("money")) return Convert.ToDouble(value, inv);
        if (!t.Contains("char") && !t.Contains("text")) return value;
        string text = value is double x ? x.ToString("R", inv) : Convert.ToString(value, inv)!;
        Match length = Regex.Match(t, @"\(\s*(\d+)\s*\)");
        return length.Success && text.Length > int.Parse(length.Groups[1].Value) ? text[..int.Parse(length.Groups[1].Value)] : text;
    }

    /// <summary>One call of the function: its variables and where its SQL runs.</summary>
    private sealed class Run(LabSession session, Dictionary<string, (string Type, object? Value)> variables)
    {
        /// <summary>Executes a statement; true when it reached RETURN, with the returned value.</summary>
        public bool Execute(Statement statement, out object? result)
        {
            result = null;
            switch (statement)
            {
                case Block block:
                    foreach (Statement item in block.Items)
                    {
                        if (Execute(item, out result)) return true;
                    }
                    return false;
                case Declare declare:
                    variables[declare.Name] = (declare.Type, declare.Initial == null ? null : Coerce(Evaluate(declare.Initial), declare.Type));
                    return false;
                case Assign assign:
                    if (!variables.TryGetValue(assign.Name, out var variable))
                        throw new InvalidOperationException($"Must declare the scalar variable \"{assign.Name}\".");
                    variables[assign.Name] = (variable.Type, Coerce(Evaluate(assign.Expression), variable.Type));
                    return false;
                case If test:
                    object? truth = Evaluate($"CASE WHEN ({test.Condition}) THEN 1 ELSE 0 END");
                    Statement? branch = Convert.ToInt64(truth, CultureInfo.InvariantCulture) == 1 ? test.Then : test.Else;
                    return branch != null && Execute(branch, out result);
                case Return ret:
                    result = ret.Expression == null ? null : Evaluate(ret.Expression);
                    return true;
                default:
                    throw new InvalidOperationException("Unknown statement.");
            }
        }

        private object? Evaluate(string expression)
        {
            string sql = TsqlTranslator.RenameVariables($"SELECT ({expression})", v => variables.ContainsKey(v) ? variables.Keys.First(k => k.Equals(v, StringComparison.OrdinalIgnoreCase)) : v);
            return session.Scalar(sql, variables.ToDictionary(v => v.Key, v => v.Value.Value));
        }
    }

    /// <summary>Splits a body into statements. T-SQL needs no semicolons, so an expression runs
    /// until a statement keyword outside parentheses and CASE ... END.</summary>
    private sealed class Parser
    {
        private readonly string _text;
        private readonly List<Match> _tokens;
        private int _position;

        public Parser(string text)
        {
            _text = text;
            _tokens = Token.Matches(text).Where(t => !string.IsNullOrWhiteSpace(t.Value) && !t.Value.StartsWith("--") && !t.Value.StartsWith("/*")).ToList();
        }

        public bool AtEnd => _position >= _tokens.Count;
        public string Peek => AtEnd ? "" : _tokens[_position].Value;
        private bool PeekIs(string word) => Peek.Equals(word, StringComparison.OrdinalIgnoreCase);

        private string Next()
        {
            if (AtEnd) throw new TdsErrorException("Incorrect syntax near the end of the function.", 102, 1, 15);
            return _tokens[_position++].Value;
        }

        private void Expect(string word)
        {
            string token = Next();
            if (!token.Equals(word, StringComparison.OrdinalIgnoreCase)) throw new TdsErrorException($"Incorrect syntax near '{token}', expected '{word}'.", 102, 1, 15);
        }

        public Statement ParseStatement()
        {
            string keyword = Next().ToUpperInvariant();
            switch (keyword)
            {
                case "BEGIN":
                    var items = new List<Statement>();
                    while (!PeekIs("END")) items.Add(ParseStatement());
                    _position++;
                    return new Block(items);
                case "DECLARE":
                    var declarations = new List<Statement>();
                    do
                    {
                        string name = Next();
                        string type = Next().Trim('[', ']');
                        if (PeekIs("(")) type += ReadUntilClosingParenthesis();
                        if (PeekIs("AS")) _position++;
                        string? initial = null;
                        if (PeekIs("="))
                        {
                            _position++;
                            initial = ReadExpression(stopAtComma: true);
                        }
                        declarations.Add(new Declare(name, type, initial));
                    } while (PeekIs(",") && _position++ >= 0);
                    return new Block(declarations);
                case "SET":
                    string target = Next();
                    Expect("=");
                    return new Assign(target, ReadExpression());
                case "IF":
                    string condition = ReadExpression();
                    Statement then = ParseStatement();
                    Statement? otherwise = null;
                    if (PeekIs("ELSE"))
                    {
                        _position++;
                        otherwise = ParseStatement();
                    }
                    return new If(condition, then, otherwise);
                case "RETURN":
                    return new Return(AtEnd || StatementWords.Contains(Peek) ? null : ReadExpression());
                case ";":
                    return new Block(new List<Statement>());
                default:
                    throw new TdsErrorException($"Statement '{keyword}' is not supported in a function body by this server.", 156, 1, 15);
            }
        }

        private string ReadUntilClosingParenthesis()
        {
            string text = "";
            do text += Next(); while (!text.EndsWith(')'));
            return text;
        }

        private string ReadExpression(bool stopAtComma = false)
        {
            int start = _position, depth = 0, caseDepth = 0;
            for (; !AtEnd; _position++)
            {
                string token = Peek;
                if (depth == 0 && caseDepth == 0 && (StatementWords.Contains(token) || (stopAtComma && token == ","))) break;
                if (token == "(") depth++;
                else if (token == ")") depth--;
                else if (token.Equals("CASE", StringComparison.OrdinalIgnoreCase)) caseDepth++;
                else if (token.Equals("END", StringComparison.OrdinalIgnoreCase) && caseDepth > 0) caseDepth--;
            }
            if (_position == start) throw new TdsErrorException($"Incorrect syntax near '{Peek}': expression expected.", 102, 1, 15);
            Match first = _tokens[start], last = _tokens[_position - 1];
            return _text[first.Index..(last.Index + last.Length)];
        }
    }
}
