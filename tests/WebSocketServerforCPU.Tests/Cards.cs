using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WebSocketServerforCPU.Tests
{
    internal static class Cards
    {
        /// <summary>
        /// An S000 of 2 selects the CPU card meter; any other value is rejected. S001 picks the
        /// operation: 1 reads and 2 recycles.
        /// </summary>
        public const string Read = "{\"S000\":\"2\",\"S001\":\"1\"}";
        public const string Recycle = "{\"S000\":\"2\",\"S001\":\"2\"}";

        /// <summary>The JSON parts of an answer, joined by '@'.</summary>
        public static List<JObject> Parts(string answer) => answer.Split('@').Select(JObject.Parse).ToList();

        /// <summary>A write request (S001 3 to 8) of the given fields.</summary>
        public static string Write(string s001, params (string no, string value)[] fields)
        {
            var js = new JObject { ["S000"] = "2", ["S001"] = s001 };
            // A field number given twice keeps its last value. Passing S000 or S001 as a field
            // replaces the header.
            foreach (var f in fields) js[f.no] = f.value;
            return js.ToString();
        }
    }
}
