/*
 * Prints each DLL path the resolver gathers for component args[0], then the paths it finds for
 * assembly args[1] and native library args[2].
 */
extern alias Lib;
using System;
using System.Reflection;
using Lib::System.Runtime.Loader;

var resolver = new AssemblyDependencyResolver(args[0]);
// A missing component gives null rather than an empty list, so the fallback prints nothing.
foreach (string path in resolver.GetFilePath() ?? [])
    Console.WriteLine(path);
Console.WriteLine($"{args[1]}: {resolver.ResolveAssemblyToPath(new AssemblyName(args[1])) ?? "not found"}");
Console.WriteLine($"{args[2]}: {resolver.ResolveUnmanagedDllToPath(args[2]) ?? "not found"}");
