/*
 * Runs the exclude-generating build task against temporary input files and checks the exclude file
 * it writes. The nested Engine takes the task's logging so the task can run outside MSBuild.
 */
using System.Collections;
using System.IO;
using MelvoVan.Build.Tasks;
using Microsoft.Build.Framework;
using Xunit;

namespace MelvoVan.Tests
{
    public class BuildTaskTests
    {
        /// <summary>
        /// The part of MSBuild's engine that a task's logging reaches.
        /// </summary>
        class Engine : IBuildEngine
        {
            /// <summary>
            /// Every member returns a fixed value or does nothing, and BuildProjectFile reports
            /// success without building anything.
            /// </summary>
            public bool ContinueOnError => false;
            public int LineNumberOfTaskNode => 0;
            public int ColumnNumberOfTaskNode => 0;
            public string ProjectFileOfTaskNode => "";
            public bool BuildProjectFile(string projectFileName, string[] targetNames, IDictionary globalProperties, IDictionary targetOutputs) => true;
            public void LogCustomEvent(CustomBuildEventArgs e) { }
            public void LogErrorEvent(BuildErrorEventArgs e) { }
            public void LogMessageEvent(BuildMessageEventArgs e) { }
            public void LogWarningEvent(BuildWarningEventArgs e) { }
        }

        [Fact]
        public void GeneratePromonExcludes_KeepsTheExcludesAndPreservesTheFourthLineOfEachBlock()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            // Three blocks of lines. From each block's fourth line, the class name after the
            // semicolon is preserved, or the whole line if there is no semicolon, as with crc2.B.
            // The last block has no fourth line, so it adds nothing.
            File.WriteAllLines(Path.Combine(folder, "acw-map.txt"), new[]
            {
                "A, App;first.A", "A;second.A", "a;third.A", "A;crc1.A",
                "B, App;first.B", "B;second.B", "b;third.B", "crc2.B",
                "C, App;first.C", "C;second.C", "c;third.C"
            });
            File.WriteAllText(Path.Combine(folder, "excludes.txt"), "preserve class android.**;\n");
            var task = new GeneratePromonExcludes
            {
                BuildEngine = new Engine(),
                InputAcwMapFile = Path.Combine(folder, "acw-map.txt"),
                InputExcludeFile = Path.Combine(folder, "excludes.txt"),
                OutputExcludeFile = Path.Combine(folder, "out.txt")
            };

            Assert.True(task.Execute());
            // The existing rules come first, then one "preserve class …;" line per fourth line, in
            // input order.
            Assert.Equal(new[] { "preserve class android.**;", "preserve class crc1.A;", "preserve class crc2.B;" }, File.ReadAllLines(task.OutputExcludeFile));

            // Without a trailing newline, the existing rule still comes out as its own line ahead
            // of the generated ones.
            File.WriteAllText(task.InputExcludeFile, "preserve class android.**;");
            Assert.True(task.Execute());
            Assert.Equal("preserve class crc1.A;", File.ReadAllLines(task.OutputExcludeFile)[1]);

            // With no input exclude file, the task still succeeds and writes only the two
            // generated lines.
            task.InputExcludeFile = null;
            Assert.True(task.Execute());
            Assert.Equal(2, File.ReadAllLines(task.OutputExcludeFile).Length);
        }
    }
}
