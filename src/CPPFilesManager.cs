using TormeraComponents;
using BelsaTra.Utils;
using TormeraError;

class CPPFilesManager : IFilesManager
{
    /// <summary>
    /// Holds no state of its own.
    /// </summary>
    public CPPFilesManager()
    {
        
    }
}
