/*
 * Loads an assembly inside whichever application domain hosts the instance and calls a static
 * method on it by name; LoadAssembly must run first, and Invoke returns false if the assembly,
 * type or method is missing.
 */
using System;
using System.Reflection;


namespace UnloadDll {
    class ProxyObject : MarshalByRefObject {
        #region Fields
        Assembly assembly = null;
        #endregion

        #region public methods
        public void LoadAssembly() {
            assembly = Assembly.LoadFrom(@"test.exe");
        }

        public bool Invoke(string fullClassName, string methodName, params object[] args) {
            if (assembly == null)
                return false;

            Type type = assembly.GetType(fullClassName);
            if (type == null)
                return false;

            // Without BindingFlags.Public, only non-public static methods match.
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.InvokeMethod);
            if (method == null)
                return false;

            method.Invoke(null, args);

            return true;
        }
        #endregion
    }
}
