/*
 * Holds one pipe message as key/value pairs, parsed from comma-separated text such as
 * "cmd=RINGING,callid=3" and written back in the same form. A key whose value is empty is written
 * without '='.
 */
using System.Collections.Generic;

namespace _melvoVio
{
    public class PipeMessage
    {
        private readonly Dictionary<string, string> _content = new Dictionary<string, string>();
        internal PipeMessage(string str)
        {
            // There is no escaping, so a ',' inside a value splits it. A repeated key makes Add
            // throw, as in "a=1,a=2".
            var divs = str.Split(',');
            foreach (var eqd in divs)
            {
                var eqmk = eqd.IndexOf('=');
                // An '=' at position 0, as in "=x", is not a separator, so the whole piece is
                // stored as a key with an empty value.
                if (eqmk > 0)
                {
                    _content.Add(eqd.Substring(0, eqmk).Trim(), eqd.Substring(eqmk + 1).Trim());
                }
                else
                {
                    _content.Add(eqd.Trim(), "");
                }
            }
        }

        public string this[string name]
        {
            get
            {
                // A missing key yields null, not an exception.
                return _content.ContainsKey(name) ? _content[name] : null;
            }
            set
            {
                // Adds the key or replaces its value.
                _content[name] = value;
            }
        }

        public override string ToString()
        {
            string ret = "";
            foreach (var k in _content.Keys)
            {
                if (ret.Length > 0) ret = ret + ',';
                ret += k;
                var val = _content[k];
                if (!string.IsNullOrEmpty(val))
                {
                    ret += "=";
                    ret += val;
                }
            }
            return ret;
        }

    }
}
