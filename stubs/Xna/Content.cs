// Stand-in for XNA Framework 2.0: ContentManager, reading the source files (images, .fx, .spritefont, .x) from the program's folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;
using SD = System.Drawing;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }

    public class ContentManager
    {
        readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider) => ServiceProvider = serviceProvider;

        public IServiceProvider ServiceProvider { get; }

        // A name relative to the program's folder, with Windows backslashes, as a full path.
        internal static string FullPath(string name) =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name.Replace('\\', Path.DirectorySeparatorChar));

        // Loads the file of that name with any extension; the same name gives the same object.
        public T Load<T>(string assetName)
        {
            if (loaded.TryGetValue(assetName, out object asset)) return (T)asset;
            string path = FullPath(assetName), dir = Path.GetDirectoryName(path), name = Path.GetFileName(path);
            // Takes the first file in the folder whose name without extension matches, ignoring
            // case; XNA instead reads the compiled .xnb of that name.
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                : null;
            if (file == null) throw new ContentLoadException("File not found: " + assetName);
            var device = ((IGraphicsDeviceService)ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;

            if (typeof(T) == typeof(Texture2D)) asset = new Texture2D(new SD.Bitmap(file));
            else if (typeof(T) == typeof(Effect)) asset = ReadEffect(device, File.ReadAllText(file));
            else if (typeof(T) == typeof(SpriteFont))
            {
                var xml = XDocument.Load(file);
                asset = new SpriteFont(new SD.Font(xml.Descendants("FontName").First().Value.Trim(), float.Parse(xml.Descendants("Size").First().Value, CultureInfo.InvariantCulture)));
            }
            else if (typeof(T) == typeof(Model)) asset = new Model(device);
            else throw new ContentLoadException("Cannot load " + typeof(T).Name + ": " + assetName);
            loaded[assetName] = asset;
            return (T)asset;
        }

        // The techniques, and the declarations left outside every { } block, of plain HLSL text.
        static Effect ReadEffect(GraphicsDevice device, string hlsl)
        {
            // Only names come out of the HLSL text: no shader is compiled as in XNA, just
            // technique names and the top-level declarations left after comments, preprocessor
            // lines and brace blocks are removed.
            string text = Regex.Replace(hlsl, @"//.*|/\*[\s\S]*?\*/|^\s*#.*", "", RegexOptions.Multiline);
            var techniques = Regex.Matches(text, @"\btechnique\s+(\w+)").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            for (string before = null; before != text; ) text = Regex.Replace(before = text, @"\{[^{}]*\}", ";");
            var parameters = text.Split(';')
                .Select(s => Regex.Match(s, @"^\s*(?:(?:uniform|extern|shared|const)\s+)*(?!struct\b|technique\b|static\b)\w+\s+(\w+)\s*(?:\[\w*\]\s*)?(?::\s*\w+\s*)?(?:=[\s\S]*)?$"))
                .Where(m => m.Success).Select(m => m.Groups[1].Value).ToList();
            return new Effect(device, techniques, parameters);
        }

        public void Unload()
        {
            foreach (var asset in loaded.Values.OfType<IDisposable>()) asset.Dispose();
            loaded.Clear();
        }
    }
}
