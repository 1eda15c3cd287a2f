// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
using System;
using System.Collections.Generic;
using System.Dynamic;

namespace Nancy
{
    /// <summary>
    /// Named values read as members (parameters.Pin) or by index (Query["device"]); a missing name
    /// gives a value whose text is null. Names are not case-sensitive.
    /// </summary>
    public class DynamicDictionary : DynamicObject
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public dynamic this[string name]
        {
            get
            {
                values.TryGetValue(name, out var value);
                return new DynamicDictionaryValue(value);
            }

            set
            {
                values[name] = Convert.ToString(value);
            }
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = this[binder.Name];
            return true;
        }
    }
}
