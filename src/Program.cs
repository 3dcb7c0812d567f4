/*
 * Renumbers marker lines in place in the text file named by the first argument. Lines are copied
 * to a temp file beside it, every line containing "$ID:" is dropped, and each "$END:" line gets a
 * fresh sequential "$ID:" tag; the temp file then replaces the original.
 */
using System;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;

namespace ConsoleApplication1
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0 || args[0].Length == 0)
            {
                Console.Write("不明なファイルです。\n");
                return;
            }

            Console.Write(args[0] + "を展開");
            // Counts the "$END:" lines seen so far, so the first one is tagged $ID:0.
            int id = 0;
            string line;
            var sr = new StreamReader(args[0]);
            string temp = Path.ChangeExtension(args[0], null) + "_tmp.txt";
            // Overwrites any temp file left over from an earlier run.
            StreamWriter sw = new StreamWriter(temp, false);

            while ((line = sr.ReadLine()) != null)
            {
                string contents = "";
                bool bIsNomalOutput = true;

                if (line.Contains("$ID:"))
                {
                    contents = "";
                    // Dropping old tags here means a rerun renumbers from zero instead of stacking
                    // tags.
                    bIsNomalOutput = false;
                }
                else if (line.Contains("$END:"))
                {
                    Regex regex = new Regex(@"\t+");
                    
                    Match result = regex.Match(line);

                    string strTab = "";

                    if (result.Success)
                    {
                        strTab = result.Value;
                    }

                    // Text before the marker is kept, so "\tx$END:" becomes "\tx$ID:0", CRLF,
                    // "\tx$END:", and the prefix appears on both lines.
                    contents = line.Replace("$END:", "$ID:" + id + "\r\n" + line);
                    id++;
                }
                else
                {
                    //通常の文字列。
                    contents = line;
                }


                if (bIsNomalOutput)
                {
                    sw.WriteLine(contents);
                }
            }

            sr.Close();
            sw.Close();
            // The original is deleted first because File.Move throws when the destination already
            // exists.
            System.IO.File.Delete(args[0]);
            System.IO.File.Move(temp, args[0]);

            Console.Write("-" + "変換完了");
        }
    }
}
