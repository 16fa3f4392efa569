/*
 * Runs the same assembly side by side in two new application domains: each gets a proxy that loads
 * it, then both run its entry point 4000 times in turn before each domain is unloaded.
 */
using System;


namespace UnloadDll {
    class Program {
        static void Main(string[] args) {

            var FirstAppdomain = AppDomain.CreateDomain("DLL Unload test", null, null);
            // The proxy lives in the new domain, so LoadAssembly and Invoke run there rather than
            // in the default domain.
            var FirstProxy = (ProxyObject)FirstAppdomain.CreateInstanceFromAndUnwrap("Loader.exe", "UnloadDll.ProxyObject");
            FirstProxy.LoadAssembly();

            var SecondAppdomain = AppDomain.CreateDomain("DLL Unload test1", null, null);
            var SecondProxy = (ProxyObject)SecondAppdomain.CreateInstanceFromAndUnwrap("Loader.exe", "UnloadDll.ProxyObject");
            SecondProxy.LoadAssembly();

            #region Multiple loads and unloads
            for (int i = 0; i < 4000; i++) {
                Console.WriteLine("test repeat {0}", i);
                FirstProxy.Invoke("test.Program", "Main", new object[] { args });
                SecondProxy.Invoke("test.Program", "Main", new object[] { args });

            }
            #endregion

            AppDomain.Unload(FirstAppdomain);
            AppDomain.Unload(SecondAppdomain);
        }
    }
}
