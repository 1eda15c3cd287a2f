// Part of the Nancy stand-in (stubs/Nancy): a small replacement, on HttpListener, of the Nancy
// members that mobileControl calls; Nancy itself is not served here.
namespace Nancy
{
    /// <summary>
    /// A route parameter or query value; it converts to its text, which is null when absent.
    /// </summary>
    public class DynamicDictionaryValue
    {
        private readonly string value;

        public DynamicDictionaryValue(string value)
        {
            this.value = value;
        }

        public static implicit operator string(DynamicDictionaryValue dynamicValue)
        {
            return dynamicValue.value;
        }

        public override string ToString()
        {
            return value;
        }
    }
}
