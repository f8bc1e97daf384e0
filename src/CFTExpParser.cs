using System;
using System.Collections.Generic;
using System.Linq;

namespace FTConverter
{
    /// <summary>
    /// One node of a parsed FactoryTalk expression: an operand (number, string or tag), a
    /// parenthesised expression, or an operator with one or two operands.
    /// </summary>
    public class FTExprNode
    {
        // The operator in its IWS form, "()" for parentheses, null for an operand.
        public string Operator;
        // The operand as written: a number, a quoted string, or a tag's text between braces.
        public string Value;
        public bool IsTag;
        public FTExprNode Left;
        public FTExprNode Right;
    }

    /// <summary>
    /// Parses FactoryTalk expressions and writes them back in IWS and VBScript form.
    /// </summary>
    public class CFTExpParser
    {
        // The operators of each level, as written in FactoryTalk, with their IWS form.
        private static readonly string[,] orOperators = { { "OR", "OR" }, { "||", "OR" } };
        private static readonly string[,] andOperators = { { "AND", "AND" }, { "&&", "AND" } };
        private static readonly string[,] notOperators = { { "NOT", "NOT" }, { "!", "NOT" } };
        private static readonly string[,] compareOperators =
        {
            { "==", "=" }, { "=", "=" }, { "EQ", "=" }, { "<>", "<>" }, { "!=", "<>" }, { "NE", "<>" },
            { "<=", "<=" }, { "LE", "<=" }, { ">=", ">=" }, { "GE", ">=" }, { "<", "<" }, { "LT", "<" },
            { ">", ">" }, { "GT", ">" }
        };
        private static readonly string[,] addOperators = { { "+", "+" }, { "-", "-" } };
        private static readonly string[,] mulOperators = { { "*", "*" }, { "/", "/" }, { "MOD", "%" }, { "%", "%" } };
        private static readonly Dictionary<string, string> vbScriptOperators = new Dictionary<string, string>
        {
            { "OR", "Or" }, { "AND", "And" }, { "NOT", "Not" }, { "%", "Mod" }
        };

        private string text;
        private int pos;

        /// <summary>
        /// Parses the expression from iPos. sExpressionMod receives the text that was not read.
        /// Returns null when the text is not wholly an expression.
        /// </summary>
        public FTExprNode Parse(string sExpression, ref string sExpressionMod, int iPos)
        {
            text = sExpression;
            pos = iPos;
            FTExprNode node = ParseOr();
            SkipSpaces();
            sExpressionMod = text.Substring(pos);
            return pos == text.Length ? node : null;
        }

        /// <summary>
        /// Writes the tree in IWS form, with prefix before each tag name.
        /// </summary>
        public string GetIWSExpression(FTExprNode node, string prefix)
        {
            return Write(node, prefix, false);
        }

        /// <summary>
        /// Writes the tree in VBScript form, with "$" and prefix before each tag name.
        /// </summary>
        public string GetVBScriptExpression(FTExprNode node, string prefix)
        {
            return Write(node, "$" + prefix, true);
        }

        private string Write(FTExprNode node, string tagPrefix, bool isVbScript)
        {
            if (node.Operator == null)
                return node.IsTag ? tagPrefix + TagName(node.Value) : node.Value;
            if (node.Operator == "()")
                return "(" + Write(node.Left, tagPrefix, isVbScript) + ")";

            string op = isVbScript && vbScriptOperators.ContainsKey(node.Operator) ? vbScriptOperators[node.Operator] : node.Operator;
            if (node.Right == null)
                return (op == "-" ? op : op + " ") + Write(node.Left, tagPrefix, isVbScript);
            return Write(node.Left, tagPrefix, isVbScript) + " " + op + " " + Write(node.Right, tagPrefix, isVbScript);
        }

        // Every character other than a letter, digit, '_' or '.' becomes '_'; leading '_' go.
        private static string TagName(string tag)
        {
            return new string(tag.Select(c => char.IsLetterOrDigit(c) || c == '.' ? c : '_').ToArray()).TrimStart('_');
        }

        private FTExprNode ParseOr()
        {
            return ParseBinary(orOperators, ParseAnd);
        }

        private FTExprNode ParseAnd()
        {
            return ParseBinary(andOperators, ParseNot);
        }

        private FTExprNode ParseNot()
        {
            if (ReadOperator(notOperators) == null)
                return ParseBinary(compareOperators, ParseAdd, true);
            FTExprNode operand = ParseNot();
            return operand == null ? null : new FTExprNode { Operator = "NOT", Left = operand };
        }

        private FTExprNode ParseAdd()
        {
            return ParseBinary(addOperators, ParseMul);
        }

        private FTExprNode ParseMul()
        {
            return ParseBinary(mulOperators, ParseUnary);
        }

        // operand {operator operand}, left to right; a comparison takes one operator at most.
        private FTExprNode ParseBinary(string[,] operators, Func<FTExprNode> parseOperand, bool once = false)
        {
            FTExprNode node = parseOperand();
            string op;
            while (node != null && (op = ReadOperator(operators)) != null)
            {
                FTExprNode right = parseOperand();
                node = right == null ? null : new FTExprNode { Operator = op, Left = node, Right = right };
                if (once)
                    break;
            }
            return node;
        }

        private FTExprNode ParseUnary()
        {
            SkipSpaces();
            if (pos < text.Length && text[pos] == '-')
            {
                pos++;
                FTExprNode operand = ParseUnary();
                return operand == null ? null : new FTExprNode { Operator = "-", Left = operand };
            }
            return ParsePrimary();
        }

        private FTExprNode ParsePrimary()
        {
            SkipSpaces();
            if (pos == text.Length)
                return null;

            int start = pos;
            char c = text[pos];
            if (c == '(')
            {
                pos++;
                FTExprNode inner = ParseOr();
                SkipSpaces();
                if (inner == null || pos == text.Length || text[pos] != ')')
                    return null;
                pos++;
                return new FTExprNode { Operator = "()", Left = inner };
            }
            if (c == '"' || c == '{')
            {
                int end = text.IndexOf(c == '"' ? '"' : '}', pos + 1);
                if (end < 0)
                    return null;
                pos = end + 1;
                return c == '"' ? new FTExprNode { Value = text.Substring(start, pos - start) } : new FTExprNode { Value = text.Substring(start + 1, end - start - 1), IsTag = true };
            }
            while (pos < text.Length && (char.IsDigit(text[pos]) || (text[pos] == '.' && pos > start)))
                pos++;
            return pos > start ? new FTExprNode { Value = text.Substring(start, pos - start) } : null;
        }

        // Reads one of the operators at pos (keywords in any case, and only as whole words) and
        // returns its IWS form, or null leaving pos where it was.
        private string ReadOperator(string[,] operators)
        {
            SkipSpaces();
            for (int i = 0; i < operators.GetLength(0); i++)
            {
                string op = operators[i, 0];
                int end = pos + op.Length;
                if (end > text.Length || string.Compare(text, pos, op, 0, op.Length, StringComparison.OrdinalIgnoreCase) != 0)
                    continue;
                if (char.IsLetter(op[0]) && end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
                    continue;
                pos = end;
                return operators[i, 1];
            }
            return null;
        }

        private void SkipSpaces()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }
    }
}
