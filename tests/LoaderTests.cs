/*
 * Exercises Loader.exe from the build output folder in two ways. One test runs it under mono as a
 * separate process and counts the lines its domains print. The other creates a domain, unwraps a
 * ProxyObject from it, and checks which type and method names Invoke accepts before and after
 * LoadAssembly.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Xunit;


namespace UnloadDll {
    public class LoaderTests {
        static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void RunsTestExeInBothDomains() {
            var start = new ProcessStartInfo("mono", "Loader.exe alpha beta") {
                WorkingDirectory = Folder, UseShellExecute = false, RedirectStandardOutput = true
            };
            using (var loader = Process.Start(start)) {
                // Reading all output before waiting keeps the child from blocking on a full
                // redirected pipe.
                var lines = loader.StandardOutput.ReadToEnd().Split('\n');
                loader.WaitForExit();
                Assert.Equal(0, loader.ExitCode);
                Assert.Contains("test repeat 3999", lines);
                // Program prints "name: args", so each of these two names must appear exactly 4000
                // times.
                Assert.Equal(4000, lines.Count(l => l == "DLL Unload test: alpha beta"));
                Assert.Equal(4000, lines.Count(l => l == "DLL Unload test1: alpha beta"));
            }
        }

        [Fact]
        public void ProxyObjectInvokesOnlyWhatTestExeHolds() {
            Environment.CurrentDirectory = Folder;
            var domain = AppDomain.CreateDomain("proxy test", null, null);
            try {
                var proxy = (ProxyObject)domain.CreateInstanceFromAndUnwrap("Loader.exe", "UnloadDll.ProxyObject");
                var args = new object[] { new[] { "x" } };
                // Before LoadAssembly, Invoke reports false even for a real type and method.
                Assert.False(proxy.Invoke("test.Program", "Main", args));
                proxy.LoadAssembly();
                Assert.False(proxy.Invoke("test.Missing", "Main", args));
                Assert.False(proxy.Invoke("test.Program", "Missing", args));
                Assert.True(proxy.Invoke("test.Program", "Main", args));
                // Calls through the proxy must not pull the "test" assembly into this domain.
                Assert.DoesNotContain(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == "test");
            } finally {
                AppDomain.Unload(domain);
            }
        }
    }
}
