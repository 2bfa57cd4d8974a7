/*
 * Compares two objects by serializing each to JSON with Newtonsoft.Json and comparing the strings;
 * the same reference, including two nulls, counts as equal.
 */
using Newtonsoft.Json;

namespace MiveTra
{
    public static class Compare
    {
        public static bool JsonCompare(this object obj, object another)
        {
            if (ReferenceEquals(obj, another)) return true;
            if ((obj == null) || (another == null)) return false;

            string objJson = JsonConvert.SerializeObject(obj);
            string anotherJson = JsonConvert.SerializeObject(another);

            return objJson == anotherJson;
        }
    }
}
