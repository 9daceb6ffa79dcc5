using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace SyveNia.Tests
{
    public class SwitchTests
    {
        /// <summary>
        /// Form1 reads the switches from its own process's command line, so a small program that
        /// builds Form1 runs as a second process started with them.
        /// </summary>
        [Fact]
        public void ErrAndWfSwitchesSetTheirFlags()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            CompilerParameters p = new CompilerParameters(new[] { Path.Combine(dir, "SyveNia.exe"), "System.Windows.Forms.dll", "System.dll" }, Path.Combine(dir, "switchprobe.exe")) { GenerateExecutable = true };
            CompilerResults r = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(p,
                "class P { static void Main() { var f = new SyveNia.Form1(); System.Console.WriteLine(\"flags=\" + f.ArgIgnoreErrorFlags + \",\" + f.ArgIgnoreWorkFlow); } }");
            Assert.Empty(r.Errors);
            ProcessStartInfo psi = new ProcessStartInfo("mono", "switchprobe.exe !err=5 !wf=12") { WorkingDirectory = dir, RedirectStandardOutput = true, UseShellExecute = false };
            using (Process probe = Process.Start(psi))
            {
                string output = probe.StandardOutput.ReadToEnd();
                Assert.Contains("flags=5,ALLOW_LANGUAGE_CREATION, ALLOW_SHORT_PURGE", output);
            }
        }
    }
}
