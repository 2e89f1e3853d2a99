using System;
using System.Runtime.InteropServices;

namespace Zentevik.EvvaVex.Private.Base.Com2Dotnet.Ipms.DataAccess.DataObject
{
    [Guid("de7043f5-2289-4a0a-a7dc-53dcd0611457")]
    public interface IPMSHierarchicalDataObject
    {
        void getChildrenOfType(string type, ref Guid riid, out IntPtr ppIOrderedCollection);
        void getChildren(ref Guid riid, out IntPtr ppIOrderedCollection);
        void getNumberOfChildrenOfType(string dataObjectType, out int pNrElements);
        void getNumberOfChildren(out int pNrElements);
        void getParent(ref Guid riid, out IntPtr ppIHierarchicalDataObject);
    }
}
