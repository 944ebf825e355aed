// Stand-in for the Salesforce SOAP API: the part of SOQL its queries use -
//   select <field>, ... from <object> [where <condition>]
// with conditions of the form <field> = | != | like <value> (a quoted string with \' and \\ escapes,
// true, false or null), joined by and / or and grouped in parentheses. like takes % and _ wildcards;
// text compares ignore case. Anything else is a MALFORMED_QUERY fault.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace BRIVOLIA.SalesforceStandIn
{
    public class Soql
    {
        private readonly List<string> tokens;
        private int position;

        public List<string> Fields { get; private set; } = new List<string>();
        public string From { get; private set; }
        public Func<XElement, bool> Where { get; private set; } = record => true;

        private Soql(List<string> tokens)
        {
            this.tokens = tokens;
        }

        /// <summary>
        /// No object or field name is checked against any schema: a query naming an unknown object
        /// or field parses here, whereas Salesforce answers it with a fault.
        /// </summary>
        public static Soql Parse(string text)
        {
            Soql query = new Soql(tokenize(text));
            query.expect("select");
            do
            {
                query.Fields.Add(query.next());
            }
            while (query.accept(","));
            query.expect("from");
            query.From = query.next();
            if (query.accept("where"))
            {
                query.Where = query.or();
            }
            if (query.position != query.tokens.Count)
            {
                throw malformed("unexpected '" + query.tokens[query.position] + "'");
            }
            return query;
        }

        private static SoapFault malformed(string message)
        {
            return new SoapFault("MALFORMED_QUERY", message);
        }

        /// <summary>
        /// Words, punctuation and strings; a string token keeps its opening quote and loses its escapes.
        /// </summary>
        private static List<string> tokenize(string text)
        {
            List<string> tokens = new List<string>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '(' || c == ')' || c == ',' || c == '=')
                {
                    tokens.Add(c.ToString());
                    i++;
                }
                else if (c == '!' && i + 1 < text.Length && text[i + 1] == '=')
                {
                    tokens.Add("!=");
                    i += 2;
                }
                else if (c == '\'')
                {
                    StringBuilder value = new StringBuilder("'");
                    for (i++; ; i++)
                    {
                        if (i >= text.Length)
                        {
                            throw malformed("unterminated string");
                        }
                        // A backslash here keeps the next character as it is, so \n gives the
                        // letter n and \% or \_ stays a like wildcard; Salesforce reads \n, \t and
                        // the like as control characters and \% and \_ as a literal percent and
                        // underscore.
                        if (text[i] == '\\' && i + 1 < text.Length)
                        {
                            value.Append(text[++i]);
                        }
                        else if (text[i] == '\'')
                        {
                            break;
                        }
                        else
                        {
                            value.Append(text[i]);
                        }
                    }
                    tokens.Add(value.ToString());
                    i++;
                }
                else if (char.IsLetterOrDigit(c) || c == '_' || c == '.')
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '.'))
                    {
                        i++;
                    }
                    tokens.Add(text.Substring(start, i - start));
                }
                else
                {
                    throw malformed("unexpected '" + c + "'");
                }
            }
            return tokens;
        }

        private string next()
        {
            if (this.position >= this.tokens.Count)
            {
                throw malformed("unexpected end of query");
            }
            return this.tokens[this.position++];
        }

        private bool accept(string word)
        {
            if (this.position < this.tokens.Count && string.Equals(this.tokens[this.position], word, StringComparison.OrdinalIgnoreCase))
            {
                this.position++;
                return true;
            }
            return false;
        }

        private void expect(string word)
        {
            if (!this.accept(word))
            {
                throw malformed("expected '" + word + "'");
            }
        }

        private Func<XElement, bool> or()
        {
            Func<XElement, bool> left = this.and();
            while (this.accept("or"))
            {
                Func<XElement, bool> l = left, right = this.and();
                left = r => l(r) || right(r);
            }
            return left;
        }

        private Func<XElement, bool> and()
        {
            Func<XElement, bool> left = this.condition();
            while (this.accept("and"))
            {
                Func<XElement, bool> l = left, right = this.condition();
                left = r => l(r) && right(r);
            }
            return left;
        }

        private Func<XElement, bool> condition()
        {
            if (this.accept("("))
            {
                Func<XElement, bool> inner = this.or();
                this.expect(")");
                return inner;
            }
            string field = this.next();
            string op = this.next().ToLowerInvariant();
            string literal = this.next();
            // a missing boolean field reads as false, a missing text field as null
            string value = literal.StartsWith("'") ? literal.Substring(1)
                : literal == "true" || literal == "false" ? literal
                : literal == "null" ? (string)null
                : throw malformed("unexpected '" + literal + "'");
            Func<XElement, string> read = r => (string)r.Attribute(field) ?? (value == "true" || value == "false" ? "false" : null);
            switch (op)
            {
                case "=":
                    return r => string.Equals(read(r), value, StringComparison.OrdinalIgnoreCase);
                case "!=":
                    return r => !string.Equals(read(r), value, StringComparison.OrdinalIgnoreCase);
                case "like":
                    Regex pattern = new Regex("^" + Regex.Escape(value ?? "").Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    return r => read(r) != null && pattern.IsMatch(read(r));
                default:
                    throw malformed("unknown operator '" + op + "'");
            }
        }
    }
}
