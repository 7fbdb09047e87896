using System.Runtime.InteropServices;

/// <summary>
/// The module-wide functions: the audio core that the host hands in, and the native delete.
/// </summary>
static unsafe class Module1
{
    static IAudioCore* s_pAudioCore;

    public static void initAudioCore(IAudioCore* pAudioCore)
    {
        s_pAudioCore = pAudioCore;
    }

    public static IKernelController* getKernelController()
    {
        return s_pAudioCore->getKernelController();
    }

    public static void delete(void* p, ulong size)
    {
        NativeMemory.Free(p);
    }
}
