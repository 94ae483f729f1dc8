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
        private const string Proxy = "e35387b281e34a53b547fe195588fd15_Proxy.dll";
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        private static string NewHostFolder()
        {
            var dir = Path.Combine(Path.GetTempPath(), "subassembly-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var file in new[] { "Host.exe", "HostApi.dll", "CL_TM_H02.dll", "ProxyDllTemplate.tpl" })
                File.Copy(Path.Combine(Bin, file), Path.Combine(dir, file));
            return dir;
        }

        private static string RunHost(string dir)
        {
            var start = new ProcessStartInfo("mono", "Host.exe subassembly CL_TM_H02.dll Subassembly.CL_TM_H02")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void TemplateIsCompiledToProxyBesideTheAssemblyAndTheFourCallsReachIt()
        {
            var dir = NewHostFolder();
            var output = RunHost(dir);

            Assert.True(File.Exists(Path.Combine(dir, Proxy)));
            foreach (var method in new[] { "Draw", "GetLogicalNames", "GetInputParameters", "GetOutputParameters" })
                Assert.Contains("CL_TM_H02." + method + " (definition e35387b281e34a53b547fe195588fd15, version 13.3.854.0)", output);
        }

        [Fact]
        public void ProxyOlderThanTheTemplateIsRebuiltAndANewerOneIsReused()
        {
            var dir = NewHostFolder();
            var template = Path.Combine(dir, "ProxyDllTemplate.tpl");
            var proxy = Path.Combine(dir, Proxy);
            var source = File.ReadAllText(template);
            RunHost(dir);

            File.WriteAllText(template, source.Replace("(definition", "(rebuilt, definition"));
            File.SetLastWriteTime(template, File.GetLastWriteTime(proxy).AddMinutes(1));
            Assert.Contains("CL_TM_H02.Draw (rebuilt, definition", RunHost(dir));

            File.WriteAllText(template, source.Replace("(definition", "(stale, definition"));
            File.SetLastWriteTime(template, File.GetLastWriteTime(proxy).AddMinutes(-1));
            var output = RunHost(dir);
            Assert.Contains("CL_TM_H02.Draw (rebuilt, definition", output);
            Assert.DoesNotContain("stale", output);
        }
    }
}
