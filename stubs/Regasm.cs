// Stand-in for regasm.exe: registers a .NET class as a COM class, as regasm writes it
// (HKCR\CLSID\{clsid}\InprocServer32, values Class and CodeBase); Mono keeps HKCR under /etc/mono/registry.
using System;
using Microsoft.Win32;

namespace Zentevik.EvvaVex.Stubs
{
    public static class Regasm
    {
        private static string ClsidKey(Type type)
        {
            return @"CLSID\" + type.GUID.ToString("B").ToUpperInvariant();
        }

        public static void Register(Type type)
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(ClsidKey(type) + @"\InprocServer32"))
            {
                key.SetValue("Class", type.FullName);
                key.SetValue("CodeBase", type.Assembly.CodeBase);
            }
        }
    }
}
