using System;
using ManagedInterfaces;


namespace PostProcessing
{
    public class PostProcessingComponent : ManagedInterfaces.IPostProcessing
    {
        ManagedInterfaces.IMoInterfaceForPPQ moInterfaceForPPQ;
        unsafe IUDESignalSender* m_pSignalSender;       

       
        public unsafe PostProcessingComponent(ManagedInterfaces.IMoInterfaceForPPQ moInterfaceForPPQ)
        {
            this.moInterfaceForPPQ = moInterfaceForPPQ;
            m_pSignalSender = null;             
        }

        /// <summary>
        /// The native pointer is handed to the module-wide audio core; this component keeps no
        /// reference to it.
        /// </summary>
        public override unsafe void setAudioCore(System.IntPtr audioCore) 
        {
             Module1.initAudioCore((IAudioCore*)audioCore.ToPointer());
        }

        /// <summary>
        /// Registers this component as the post-processing interface.
        /// </summary>
        public override void getInterfaces(InterfacesCollector collector) 
        { 
            collector.setPostProcessing(this);
        }
    }   
}
