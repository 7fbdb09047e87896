using System;

namespace PostProcessing
{
    /// <summary>
    /// Carries out disk operations one after another. Ids start at 1; 0 is never an operation.
    /// </summary>
    interface IDiskOperationsHandler
    {
        uint AddOperation(Action operation);

        /// <summary>
        /// True while the operation waits, is suspended or runs; false once it is carried out or deleted.
        /// </summary>
        bool IsOperationPending(uint opId);

        void SuspendOperation(uint opId);
        void ResumeOperation(uint opId);
        void DeleteOperation(uint opId);
    }
}
