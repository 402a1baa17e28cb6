// Stand-in for the wrapper of a native parameter-file library, which cannot be had here:
// a managed reader of the same text format with the functions the world file reader calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace LANNOLOR.PFS
{
    /// <summary>
    /// Reads parameter files and looks up their targets, sections, keywords and parameters.
    /// </summary>
    public static class PFSDllWrapper
    {
        private const int LoadError = 1;
        private const int NotFoundError = 2;

        private static int _error;

        /// <summary>
        /// Loads a file; returns its handle, or IntPtr.Zero when it is missing or malformed.
        /// </summary>
        public static IntPtr pfsLoadFile(string fileName, bool readOnly)
        {
            var root = new Node { Handles = new List<GCHandle>() };
            Register(root);
            try
            {
                var open = new Stack<Node>();
                open.Push(root);
                foreach (var line in File.ReadAllLines(fileName))
                {
                    var parts = Split(line);
                    var text = parts[0].Trim();
                    int equals = text.IndexOf('=');
                    if (equals > 0 && open.Count > 1)
                    {
                        var keyword = Add(open.Peek(), text.Substring(0, equals).Trim(), false);
                        parts[0] = text.Substring(equals + 1);
                        if (parts.Count > 1 || parts[0].Trim().Length > 0)
                        {
                            foreach (var part in parts)
                            {
                                var value = part.Trim();
                                bool quoted = value.Length > 1 && value[0] == '\'' && value[value.Length - 1] == '\'';
                                Add(keyword, null, false).Value = quoted ? value.Substring(1, value.Length - 2) : value;
                            }
                        }
                    }
                    else if (parts.Count > 1 || equals >= 0)
                    {
                        throw new FormatException();
                    }
                    else if (text == "EndSect" && open.Count > 1)
                    {
                        open.Pop();
                    }
                    else if (text.Length > 2 && text[0] == '[' && text[text.Length - 1] == ']')
                    {
                        open.Push(Add(open.Peek(), text.Substring(1, text.Length - 2).Trim(), true));
                    }
                    else if (text.Length > 0)
                    {
                        throw new FormatException();
                    }
                }
                if (open.Count > 1)
                {
                    throw new FormatException();
                }
                _error = 0;
                return root.Handle;
            }
            catch (Exception)
            {
                IntPtr handle = root.Handle;
                pfsClose(ref handle);
                _error = LoadError;
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Finds the numbered target of that name in a file.
        /// </summary>
        public static IntPtr pfsTargetByNameNum(IntPtr file, string name, int number)
        {
            return Find(file, name, number, true);
        }

        /// <summary>
        /// Finds the numbered section of that name in a target or section.
        /// </summary>
        public static IntPtr pfsSectionByNameNum(IntPtr section, string name, int number)
        {
            return Find(section, name, number, true);
        }

        /// <summary>
        /// Finds the numbered keyword of that name in a target or section.
        /// </summary>
        public static IntPtr pfsKeywordByNameNum(IntPtr section, string name, int number)
        {
            return Find(section, name, number, false);
        }

        /// <summary>
        /// Finds the numbered parameter of a keyword.
        /// </summary>
        public static IntPtr pfsParamByNum(IntPtr keyword, int number)
        {
            return Find(keyword, null, number, false);
        }

        /// <summary>
        /// Reads a parameter as a number in invariant culture.
        /// </summary>
        public static double pfsGetDouble(IntPtr param)
        {
            return double.Parse(Get(param).Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a parameter as text, without its quotes.
        /// </summary>
        public static string pfsGetString(IntPtr param)
        {
            return Get(param).Value;
        }

        /// <summary>
        /// Returns the error of the last load or look-up, 0 when none.
        /// </summary>
        public static int pfsGetErrorGlb()
        {
            return _error;
        }

        /// <summary>
        /// Frees every handle of a loaded file and zeroes the file handle.
        /// </summary>
        public static void pfsClose(ref IntPtr file)
        {
            var handles = Get(file).Handles;
            handles.ForEach(h => h.Free());
            handles.Clear();
            file = IntPtr.Zero;
        }

        private static Node Get(IntPtr handle)
        {
            return (Node)GCHandle.FromIntPtr(handle).Target;
        }

        private static IntPtr Find(IntPtr owner, string name, int number, bool section)
        {
            var found = owner == IntPtr.Zero ? null : Get(owner).Items
                .Where(n => n.IsSection == section && (name == null || n.Name == name))
                .ElementAtOrDefault(number - 1);
            _error = found == null ? NotFoundError : 0;
            return found == null ? IntPtr.Zero : found.Handle;
        }

        private static Node Add(Node parent, string name, bool isSection)
        {
            var node = new Node { Name = name, IsSection = isSection, Handles = parent.Handles };
            Register(node);
            parent.Items.Add(node);
            return node;
        }

        private static void Register(Node node)
        {
            var handle = GCHandle.Alloc(node);
            node.Handles.Add(handle);
            node.Handle = GCHandle.ToIntPtr(handle);
        }

        private static List<string> Split(string line)
        {
            var parts = new List<string>();
            bool quoted = false;
            int start = 0;
            int i = 0;
            for (; i < line.Length && (quoted || string.CompareOrdinal(line, i, "//", 0, 2) != 0); i++)
            {
                if (line[i] == '\'')
                {
                    quoted = !quoted;
                }
                else if (line[i] == ',' && !quoted)
                {
                    parts.Add(line.Substring(start, i - start));
                    start = i + 1;
                }
            }
            if (quoted)
            {
                throw new FormatException();
            }
            parts.Add(line.Substring(start, i - start));
            return parts;
        }

        private sealed class Node
        {
            public string Name;
            public string Value;
            public bool IsSection;
            public IntPtr Handle;
            public List<Node> Items = new List<Node>();
            public List<GCHandle> Handles;
        }
    }
}
