/*
 * Resolves assembly and native library names to .dll files under the directory of a given
 * component file. The constructor scans that directory tree once and keeps every .dll path except
 * the component's own; both resolve methods search that fixed list through TryFind. If the
 * component file does not exist, nothing is scanned and lookups return null.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace System.Runtime.Loader
{
    public class AssemblyDependencyResolver
    {
        readonly ConcurrentQueue<string> _queue;
        readonly string _directory;

        public AssemblyDependencyResolver(string componentAssemblyPath)
        {
            if (File.Exists(componentAssemblyPath))
            {
                componentAssemblyPath = Path.GetFullPath(componentAssemblyPath);
                _directory = Path.GetDirectoryName(componentAssemblyPath);
                var paths = new HashSet<string>(Directory.GetFiles(_directory, "*.dll", SearchOption.AllDirectories));
                // Removal needs the exact same path string, which is why the path was made full
                // first.
                paths.Remove(componentAssemblyPath);
                _queue = new ConcurrentQueue<string>(paths);
            }
        }

        public IEnumerable<string> GetFilePath() => _queue;

        public string ResolveAssemblyToPath(AssemblyName assemblyName)
        {
            if (_queue != null)
            {
                if (TryFind(assemblyName.Name, out string value))
                {
                    return value;
                }
            }
            return null;
        }

        public string ResolveUnmanagedDllToPath(string unmanagedDllName)
        {
            if (_queue != null)
            {
                if (TryFind(unmanagedDllName, out string value))
                {
                    return value;
                }
            }
            return null;
        }

        // Matches a file name with or without ".dll", ignoring case.
        bool TryFind(string name, out string value)
        {
            // For example, "Foo" and "foo.dll" both match "lib\Foo.dll"; when several subfolders
            // hold that name, the first in queue order wins.
            value = _queue.FirstOrDefault(path => Path.GetFileName(path).Equals(name, StringComparison.OrdinalIgnoreCase)
                || Path.GetFileNameWithoutExtension(path).Equals(name, StringComparison.OrdinalIgnoreCase));
            return value != null;
        }
    }
}
