/*
 * MSBuild task that builds an exclude config by copying an optional existing exclude file into a
 * freshly created output file. It then reads the map file in four-line blocks and writes one
 * "preserve class" line per block, taken from that block's fourth line.
 */
using System;
using System.IO;


namespace MelvoVan.Build.Tasks
{
    public class GeneratePromonExcludes : Microsoft.Build.Utilities.Task
    {
        [Microsoft.Build.Framework.Required]
        public string InputAcwMapFile { get; set; }

        public string InputExcludeFile { get; set; }

        [Microsoft.Build.Framework.Required]
        public string OutputExcludeFile { get; set; }

        public override bool Execute()
        {
            Log.LogMessage("Generating Promon exclude config ...");
            Log.LogMessage("  InputAcwMapFile: {0}", this.InputAcwMapFile);
            Log.LogMessage("  InputExcludeFile: {0}", this.InputExcludeFile);
            Log.LogMessage("  OutputExcludeFile: {0}", this.OutputExcludeFile);

            // read acw map file
            var fileLines = File.ReadAllLines(this.InputAcwMapFile);

            using (StreamWriter fileWriter = File.CreateText(this.OutputExcludeFile))
            {
                // write existing exclude file
                if (!string.IsNullOrEmpty(this.InputExcludeFile))
                {
                    string existingExcludes = File.ReadAllText(this.InputExcludeFile);
                    fileWriter.Write(existingExcludes);
                    // The generated lines start on a line of their own.
                    if (existingExcludes.Length > 0 && !existingExcludes.EndsWith("\n"))
                        fileWriter.WriteLine();
                }

                // write configuration according .acw contents
                int index = 0;
                while (index + 3 < fileLines.Length)
                {
                    try
                    {
                        // Keeps the text after the first semicolon. A line without one gives -1 +
                        // 1 = 0, so the whole line is kept.
                        string excludeLine = fileLines[index + 3].Substring(fileLines[index + 3].IndexOf(';') + 1);

                        fileWriter.WriteLine($"preserve class {excludeLine};");
                    }
                    catch { } // just not write an exclude line of aspect

                    index += 4;
                }
            }

            return true;
        }
    }
}
