using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Zentevik.EvvaVex.Private.Interfaces.Utilities.Wrapper;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Framework
{
    /// <summary>Base of the wrappers written out by hand: they decorate a COM class created by its CLSID.</summary>
    public abstract class PureDotnetBaseWrapper : IDotnetWrapper
    {
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        protected object comExternObject;

        /// <summary>
        /// Creates the COM class registered under HKCR\CLSID\{clsid}\InprocServer32 (values Class and CodeBase, as
        /// regasm writes them) and keeps it as comExternObject; a .NET server is kept as its CCW.
        /// </summary>
        protected void SetDecoratedClassIdentifier(string clsid)
        {
            string keyName = @"CLSID\" + new Guid(clsid).ToString("B").ToUpperInvariant() + @"\InprocServer32";
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(keyName, false))
            {
                string className = key == null ? null : key.GetValue("Class") as string;
                string codeBase = key == null ? null : key.GetValue("CodeBase") as string;
                if (className == null || codeBase == null)
                    throw new COMException("Class not registered: " + clsid, REGDB_E_CLASSNOTREG);
                Type type = Assembly.LoadFrom(new Uri(codeBase).LocalPath).GetType(className, true);
                object created = Activator.CreateInstance(type);
                comExternObject = ComUtils.IsComObject(created) ? created : ComWrapperFactory.GetWrapperForObject(created);
            }
        }
    }
}
