/*
 * Runs the example host under mono on each listed subassembly and checks the proxy assembly the
 * host compiles from the template: its file name, the four calls the host makes through it, and
 * whether a later run rebuilds or reuses it. Each case copies its files into a new temporary
 * folder, so proxies from one case never reach another. The template's last-write time, compared
 * with the proxy's, decides whether the proxy is rebuilt.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Rendarex.Tests
{
    /// <summary>
    /// A subassembly builds its proxy once per process, in its static constructor, so each case runs
    /// the example host in a process of its own, from a folder holding the host, the template and
    /// the subassembly.
    /// </summary>
    public class SubassemblyProxyTests
    {
        /// <summary>
        /// The test output folder, from which the host, its API, the template and each subassembly
        /// are copied.
        /// </summary>
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Pairs of subassembly name and the definition id that names its proxy file,
        /// &lt;id&gt;_Proxy.dll; both theories receive them through MemberData.
        /// </summary>
        public static readonly object[][] Subassemblies =
        {
            new object[] { "CL_TM_H02", "e35387b281e34a53b547fe195588fd15" },
            new object[] { "CL_LOSA_PRELOSAS_INTEGRADAS_BONUS", "0c9a68a78e034a75b496b8f1fb5067cf" },
            new object[] { "CL_TM_CIRCULAR", "a8c4729196d947f3b03e948ab3a2cb1f" },
            new object[] { "CL_DIQUE", "3fe364e98b454d7cb8d4b21d62f40b21" },
            new object[] { "HOMB_5_CAPAS__MOP_Cu_AFIN_SUBR", "10c42604ae684d25a00da8c66b0241a7" }
        };

        private static string NewHostFolder(string subassembly)
        {
            // A fresh GUID-named folder per call, so no earlier proxy is present.
            var dir = Path.Combine(Path.GetTempPath(), "subassembly-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var file in new[] { "Host.exe", "HostApi.dll", subassembly + ".dll", "ProxyDllTemplate.tpl" })
                File.Copy(Path.Combine(Bin, file), Path.Combine(dir, file));
            return dir;
        }

        private static string RunHost(string dir, string subassembly)
        {
            // The arguments name the subassembly assembly and its type Subassembly.<name>; the
            // working directory is the copied folder, where the proxy is expected to appear.
            var start = new ProcessStartInfo("mono", "Host.exe subassembly " + subassembly + ".dll Subassembly." + subassembly)
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                // Standard output and standard error are read and joined, so the assertions see
                // messages from either stream.
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Theory]
        [MemberData(nameof(Subassemblies))]
        public void TemplateIsCompiledToProxyBesideTheAssemblyAndTheFourCallsReachIt(string subassembly, string definition)
        {
            var dir = NewHostFolder(subassembly);
            var output = RunHost(dir, subassembly);

            Assert.True(File.Exists(Path.Combine(dir, definition + "_Proxy.dll")));
            foreach (var method in new[] { "Draw", "GetLogicalNames", "GetInputParameters", "GetOutputParameters" })
                Assert.Contains(subassembly + "." + method + " (definition " + definition + ", version 13.3.854.0)", output);
        }

        [Theory]
        [MemberData(nameof(Subassemblies))]
        public void ProxyOlderThanTheTemplateIsRebuiltAndANewerOneIsReused(string subassembly, string definition)
        {
            var dir = NewHostFolder(subassembly);
            var template = Path.Combine(dir, "ProxyDllTemplate.tpl");
            var proxy = Path.Combine(dir, definition + "_Proxy.dll");
            var source = File.ReadAllText(template);
            RunHost(dir, subassembly);

            // Marks the template and dates it a minute after the proxy, so the next run must
            // recompile and print the marker.
            File.WriteAllText(template, source.Replace("(definition", "(rebuilt, definition"));
            File.SetLastWriteTime(template, File.GetLastWriteTime(proxy).AddMinutes(1));
            Assert.Contains(subassembly + ".Draw (rebuilt, definition", RunHost(dir, subassembly));

            File.WriteAllText(template, source.Replace("(definition", "(stale, definition"));
            // Now the template is a minute older than the proxy, so the run keeps the rebuilt
            // proxy and the stale marker never appears.
            File.SetLastWriteTime(template, File.GetLastWriteTime(proxy).AddMinutes(-1));
            var output = RunHost(dir, subassembly);
            Assert.Contains(subassembly + ".Draw (rebuilt, definition", output);
            Assert.DoesNotContain("stale", output);

            // Without a template the proxy already built is loaded as it is.
            File.Delete(template);
            Assert.Contains(subassembly + ".Draw (rebuilt, definition", RunHost(dir, subassembly));
        }
    }
}
