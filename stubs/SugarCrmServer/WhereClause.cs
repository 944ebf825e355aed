// Stand-in for a SugarCRM server: evaluates the SQL where clause that get_entry_list receives
// against one record. It knows column names (an optional "table." prefix is ignored), quoted
// strings with backslash or doubled-quote escapes, numbers, = != <> LIKE NOT LIKE, AND, OR, NOT
// and parentheses. Comparisons ignore case, as MySQL's default collation does; a missing column
// is NULL and matches nothing.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace BRIVOLIA.SugarCrmStandIn
{
    public class WhereClause
    {
        private readonly List<string> tokens = new List<string>();
        private readonly List<bool> quoted = new List<bool>();
        private int position;
        private Func<string, string> column;

        public WhereClause(string query)
        {
            int i = 0;
            while (i < query.Length)
            {
                char c = query[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= query.Length)
                        {
                            throw new FormatException("Unterminated string in: " + query);
                        }
                        // A backslash here keeps the next character as it is, so \n gives the
                        // letter n and \% or \_ stays a LIKE wildcard; MySQL reads \n as a newline
                        // and \% or \_ in a LIKE pattern as a literal percent or underscore.
                        // Double-quoted strings, which MySQL accepts by default, are rejected
                        // here.
                        if (query[i] == '\\' && i + 1 < query.Length)
                        {
                            sb.Append(query[i + 1]);
                            i += 2;
                        }
                        else if (query[i] == '\'' && i + 1 < query.Length && query[i + 1] == '\'')
                        {
                            sb.Append('\'');
                            i += 2;
                        }
                        else if (query[i] == '\'')
                        {
                            i++;
                            break;
                        }
                        else
                        {
                            sb.Append(query[i++]);
                        }
                    }
                    add(sb.ToString(), true);
                }
                else if (c == '(' || c == ')' || c == '=')
                {
                    add(c.ToString(), false);
                    i++;
                }
                else if ((c == '!' || c == '<') && i + 1 < query.Length && (query[i + 1] == '=' || query[i + 1] == '>'))
                {
                    add("!=", false);
                    i += 2;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '.')
                {
                    int start = i;
                    while (i < query.Length && (char.IsLetterOrDigit(query[i]) || query[i] == '_' || query[i] == '.'))
                    {
                        i++;
                    }
                    add(query.Substring(start, i - start), false);
                }
                else
                {
                    throw new FormatException("Unexpected '" + c + "' in: " + query);
                }
            }
        }

        private void add(string token, bool isQuoted)
        {
            tokens.Add(token);
            quoted.Add(isQuoted);
        }

        /// <summary>
        /// Tells whether the record whose columns the function returns (null when missing) matches.
        /// An empty clause matches every record.
        /// </summary>
        public bool Matches(Func<string, string> column)
        {
            if (tokens.Count == 0)
            {
                return true;
            }
            this.column = column;
            position = 0;
            bool result = orExpression();
            if (position != tokens.Count)
            {
                throw new FormatException("Unexpected '" + tokens[position] + "'");
            }
            return result;
        }

        private bool isKeyword(string keyword)
        {
            return position < tokens.Count && !quoted[position] && string.Equals(tokens[position], keyword, StringComparison.OrdinalIgnoreCase);
        }

        private void expect(string token)
        {
            if (!isKeyword(token))
            {
                throw new FormatException("Expected '" + token + "'");
            }
            position++;
        }

        private bool orExpression()
        {
            bool result = andExpression();
            while (isKeyword("OR"))
            {
                position++;
                result = andExpression() | result;
            }
            return result;
        }

        private bool andExpression()
        {
            bool result = factor();
            while (isKeyword("AND"))
            {
                position++;
                result = factor() & result;
            }
            return result;
        }

        private bool factor()
        {
            if (isKeyword("NOT"))
            {
                position++;
                return !factor();
            }
            if (isKeyword("("))
            {
                position++;
                bool result = orExpression();
                expect(")");
                return result;
            }
            string left = operand();
            bool negate = false;
            if (isKeyword("NOT"))
            {
                negate = true;
                position++;
            }
            if (position >= tokens.Count)
            {
                throw new FormatException("Missing operator");
            }
            string op = tokens[position++].ToUpperInvariant();
            string right = operand();
            // A missing column makes the comparison plain false, so NOT (col = 'x') and col NOT
            // LIKE 'x' match a record without that column; in MySQL the NULL carries through NOT
            // and such a record does not match.
            if (left == null || right == null)
            {
                return false;
            }
            bool matches;
            if (op == "LIKE")
            {
                matches = Regex.IsMatch(left, likeToRegex(right), RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            else if (op == "=" || op == "!=")
            {
                matches = string.Equals(left, right, StringComparison.OrdinalIgnoreCase) == (op == "=");
            }
            else
            {
                throw new FormatException("Unknown operator '" + op + "'");
            }
            return matches != negate;
        }

        private string operand()
        {
            if (position >= tokens.Count)
            {
                throw new FormatException("Missing operand");
            }
            string token = tokens[position];
            bool isQuoted = quoted[position];
            position++;
            // Numbers stay text and compare as strings, so 1.0 = 1 or 05 = 5 is false here, where
            // MySQL compares them as numbers and finds them equal.
            if (isQuoted || char.IsDigit(token[0]))
            {
                return token;
            }
            int dot = token.LastIndexOf('.');
            return column(dot < 0 ? token : token.Substring(dot + 1));
        }

        private static string likeToRegex(string pattern)
        {
            StringBuilder sb = new StringBuilder("^");
            foreach (char c in pattern)
            {
                sb.Append(c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()));
            }
            return sb.Append("$").ToString();
        }
    }
}
