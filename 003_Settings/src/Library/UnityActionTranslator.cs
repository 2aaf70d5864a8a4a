/*
 * Treats path as a directory and turns each file in it whose path does not contain 'meta' into a
 * MicroAction named by the file name without its extension, so '.../Move.cs' gives Move. Each line
 * containing '<type>' adds an untitled argument whose type name is the text between the first '>'
 * and the last '<', so '<type>robot</type>' gives robot, which is looked up in the shared
 * collection.
 */
namespace Library
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class UnityActionTranslator : Translator
    {
        public UnityActionTranslator(string path) : base(path) { }
        /// <summary>
        /// GetActions reads collection first, and GetTypes would read path as a file, so the shared
        /// types must already have been loaded by a translator whose path is a file.
        /// </summary>
        protected override IEnumerable<Action> Actions()
        {
            if (!Directory.Exists(path)) yield break;
            foreach (string file in Directory.GetFiles(path))
            {
                if (file.Contains("meta")) continue;
                yield return new MicroAction(file.Substring(file.LastIndexOf(Path.DirectorySeparatorChar) + 1, file.LastIndexOf('.') - file.LastIndexOf(Path.DirectorySeparatorChar) - 1), File.ReadAllLines(file).Where(z => z.Contains("<type>")).Select(ParseArgument).ToList());
            }
        }
        private Argument ParseArgument(string line) { return new Argument(collection[line.Substring(line.IndexOf('>') + 1, line.LastIndexOf('<') - line.IndexOf('>') - 1)]); }
    }
}
