using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// A manager's item list in native memory; it holds its items through a GCHandle, as a native
    /// object holds a gcroot.
    /// </summary>
    unsafe struct PostProcessingItemList
    {
        private GCHandle m_hItems;

        public static PostProcessingItemList* create()
        {
            PostProcessingItemList* pList = (PostProcessingItemList*)NativeMemory.Alloc((nuint)sizeof(PostProcessingItemList));
            pList->m_hItems = GCHandle.Alloc(new List<CPostProcessingItem>());
            return pList;
        }

        public List<CPostProcessingItem> items
        {
            get { return (List<CPostProcessingItem>)m_hItems.Target; }
        }

        public ulong size()
        {
            return (ulong)items.Count;
        }
    }
}
