/*
 * Reads a CSV card layout and groups its rows by the first column into lists of Nodedetail. It
 * then uses reflection to fill every public static Nodedetail[] field of CardStructs with the rows
 * of the area that has the same name. Rows tagged User_ReturnParalist go into a separate string
 * list instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace WebSocketServerforCPU
{
    internal partial class CardStructs
    {
        /// <summary>
        /// 从卡结构表(CSV)加载各卡区域的字段：每行为区域名加 Nodedetail 的 13 个字段；
        /// "Header" 的 41 行放在每个 *_Ps_Area 之前，"User_ReturnParalist" 行给出返回项编号
        /// </summary>
        /// <param name="path"></param>
        public static void LoadCardLayout(string path)
        {
            var areas = new Dictionary<string, List<Nodedetail>>();
            var returnList = new List<string>();
            // Skip(1) drops the CSV header row.
            foreach (string line in File.ReadLines(path).Skip(1))
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] f = line.Split(',');
                if (f[0] == "User_ReturnParalist")
                {
                    returnList.Add(f[1]);
                    continue;
                }
                if (!areas.ContainsKey(f[0]))
                {
                    areas[f[0]] = new List<Nodedetail>();
                }
                // Each row needs at least 14 columns, and columns 6 and 12 must parse as integers,
                // otherwise this throws.
                areas[f[0]].Add(new Nodedetail(f[1], f[2], f[3], f[4], f[5], int.Parse(f[6]), f[7], f[8], f[9], f[10], f[11], int.Parse(f[12]), f[13]));
            }
            // Throws if the file has no Header rows.
            List<Nodedetail> header = areas["Header"];
            foreach (FieldInfo field in typeof(CardStructs).GetFields(BindingFlags.Public | BindingFlags.Static).Where(x => x.FieldType == typeof(Nodedetail[])))
            {
                // Fields with no rows in the file still get an empty array.
                List<Nodedetail> rows = areas.ContainsKey(field.Name) ? areas[field.Name] : new List<Nodedetail>();
                bool psArea = field.Name.EndsWith("_Ps_Area", StringComparison.OrdinalIgnoreCase);
                // Header rows come first, so 41 header rows plus 3 area rows give 44 elements.
                field.SetValue(null, (psArea ? header.Concat(rows) : rows).ToArray());
            }
            User_ReturnParalist = returnList.ToArray();
        }
    }
}
