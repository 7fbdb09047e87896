// Stand-in for the native side of the host program: the audio core and its kernel controller, and
// the native objects that the component only stores or passes on (nobody needs one but null).
using System.Runtime.InteropServices;

public unsafe struct IAudioCore
{
    public IKernelController* m_pKernelController;

    public IKernelController* getKernelController()
    {
        return m_pKernelController;
    }

    /// <summary>
    /// A core in native memory whose kernel controller allows the given parallel encodings.
    /// </summary>
    public static IAudioCore* create(uint maxParallelEncodings)
    {
        IKernelController* pKernelController = (IKernelController*)NativeMemory.Alloc((nuint)sizeof(IKernelController));
        pKernelController->m_uiMaxParallelEncodings = maxParallelEncodings;
        IAudioCore* pAudioCore = (IAudioCore*)NativeMemory.Alloc((nuint)sizeof(IAudioCore));
        pAudioCore->m_pKernelController = pKernelController;
        return pAudioCore;
    }
}

public struct IKernelController
{
    public uint m_uiMaxParallelEncodings;

    public uint getMaxParallelEncodings()
    {
        return m_uiMaxParallelEncodings;
    }
}

struct IEncoderFactory { }
struct INegativeFilter { }
struct IFingerprintManager { }
struct CPPAutoMovieTagWorker { }
struct IJobSectionManager { }
struct IUDESignalSender { }

namespace AudioCutterCore
{
    struct IACRawTrackCutter { }
}
