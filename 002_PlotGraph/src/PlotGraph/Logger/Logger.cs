/*
 * Creates a numbered pair of text files, a log and a plot file, under a folder per id, then
 * appends or writes lines to them. The constructor picks the first free number and creates both
 * files empty. The log path is kept per instance, but the plot path is static, so WritePlot writes
 * to the plot file of whichever Logger was constructed last.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PlotGraph
{
    public class Logger
    {
        private const string folder = "Experience Manager Logs";

        private string path;
        private static string plotpath;

        /// <summary>
        /// Joins the parts with '/' by building a pattern such as "{0}/{1}/" and then cutting off
        /// the trailing slash.
        /// </summary>
        private string Path(params string[] strings)
        {
            string pattern = "";
            for (int i = 0; i < strings.Length; i++)
            {
                pattern += "{" + i + "}/";
            }
            var path = string.Format(pattern, strings);
            return path.Substring(0, path.Length - 1);
        }
        public Logger(string path, string id)
        {
            string directory = Path(folder, id);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            path = Path(directory, path);
            string basePath = path;
            if (path.IndexOf('.') > 0)
            {
                basePath = path.Substring(0, path.LastIndexOf('.'));
            }
            path = FilePath(basePath);
            plotpath = FilePath(basePath + "-plot");
            int i = 1;
            // Only the log file's existence is tested; for example with log0.txt and log1.txt
            // present the loop ends with log2.txt and log-plot2.txt.
            while (File.Exists(FilePath(basePath, i-1)))
            {
                path = FilePath(basePath, i);
                plotpath = FilePath(basePath + "-plot", i);
                i++;
            }
            File.Create(path).Close();
            File.Create(plotpath).Close();
            this.path = path;
        }
        public static void WritePlot(string msg)
        {
            File.AppendAllLines(plotpath, new List<string> { msg });
        }
        private string FilePath(string filename, int number = 0)
        {
            return string.Format("{0}{1}.txt", filename, number.ToString());
        }
        public void Add(string text)
        {
            File.AppendAllLines(path, new List<string> { text });
        }
        public void Add(List<string> text)
        {
            File.AppendAllLines(path, text);
        }
        /// <summary>
        /// Replaces the whole file with this single line, unlike Add, which appends.
        /// </summary>
        public void Write(string text)
        {
            File.WriteAllLines(path, new List<string> { text });
        }
    }
}
