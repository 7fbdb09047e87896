/*
 * An IFilesManager with no state and an empty constructor.
 */
using TormeraComponents;
using BelsaTra.Utils;

class CPPFilesManager : IFilesManager
{
    public CPPFilesManager()
    {
        
    }
}
