using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace ConsoleApplication1
{
    public class ProgramTests
    {
        // Runs the program's own Main and returns what it printed.
        static string Run(params string[] args)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            Assembly.Load("ConsoleApplication1").EntryPoint.Invoke(null, new object[] { args });
            return output.ToString();
        }

        [Fact]
        public void RewritesIdsInPlace()
        {
            // First a file whose temp file was left by an earlier run, then a file without ".txt".
            string name = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            File.WriteAllText(name + "_tmp.txt", "old\n");
            foreach (string path in new[] { name + ".txt", name })
            {
                File.WriteAllLines(path, new[] { "a", "\tx$END:", "$ID:5", "b$ID:1$END:", "y$END:" });

                Assert.Equal(path + "を展開-変換完了", Run(path));
                Assert.Equal(new[] { "a", "\tx$ID:0", "\tx$END:", "y$ID:1", "y$END:" }, File.ReadAllLines(path));
                File.Delete(path);
            }
        }

        [Fact]
        public void StopsWithoutFile()
        {
            Assert.Equal("不明なファイルです。\n", Run());
            Assert.Equal("不明なファイルです。\n", Run(""));
        }
    }
}
