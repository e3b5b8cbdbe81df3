/*
 * Checks the Lib resolver against a temporary folder holding a component, a managed DLL, a native
 * DLL and a text file. xUnit makes a fresh instance for each test, so the constructor rebuilds the
 * folder every time.
 */
extern alias Lib;
using System.IO;
using System.Linq;
using System.Reflection;
using Lib::System.Runtime.Loader;
using Xunit;

public class ResolverTests
{
    readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    readonly AssemblyDependencyResolver _resolver;

    public ResolverTests()
    {
        Directory.CreateDirectory(_dir + "/native");
        // Only file names matter here, so empty contents are enough; notes.txt shows that non-DLL
        // files are left out.
        foreach (string file in new[] { "Plugin.dll", "Dep.dll", "native/sqlite3.dll", "notes.txt" })
            File.WriteAllText($"{_dir}/{file}", "");
        // The doubled slash appears only in the input; every expected path uses single slashes.
        _resolver = new AssemblyDependencyResolver(_dir + "//Plugin.dll");
    }

    [Fact]
    public void GathersEveryDllBelowTheFolderButTheComponent() =>
        Assert.Equal(new[] { _dir + "/Dep.dll", _dir + "/native/sqlite3.dll" }, _resolver.GetFilePath().Order());

    [Fact]
    public void MissingComponentResolvesNothing()
    {
        var resolver = new AssemblyDependencyResolver(_dir + "/Missing.dll");
        Assert.Null(resolver.GetFilePath());
        Assert.Null(resolver.ResolveAssemblyToPath(new AssemblyName("Dep")));
        Assert.Null(resolver.ResolveUnmanagedDllToPath("sqlite3"));
    }

    [Fact]
    public void ResolvesAssemblyByNameEachTimeAsked()
    {
        // Lower-case "dep" finding Dep.dll shows that name matching ignores case.
        Assert.Equal(_dir + "/Dep.dll", _resolver.ResolveAssemblyToPath(new AssemblyName("dep")));
        Assert.Equal(_dir + "/Dep.dll", _resolver.ResolveAssemblyToPath(new AssemblyName("dep")));
        Assert.Null(_resolver.ResolveAssemblyToPath(new AssemblyName("Absent")));
    }

    [Fact]
    public void ResolvesNativeLibraryWithOrWithoutExtension()
    {
        Assert.Equal(_dir + "/native/sqlite3.dll", _resolver.ResolveUnmanagedDllToPath("sqlite3"));
        Assert.Equal(_dir + "/native/sqlite3.dll", _resolver.ResolveUnmanagedDllToPath("sqlite3.dll"));
    }
}
