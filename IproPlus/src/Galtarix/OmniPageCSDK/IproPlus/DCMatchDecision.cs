using System.Runtime.InteropServices;

namespace Galtarix.OmniPageCSDK.IproPlus
{
    [Guid("0FE37562-5FAB-480B-B02A-F3D9D2711B1B")]
    public enum DCMatchDecision
    {
        /// <summary>
        /// The predicted class is the target class and the confidence reaches the threshold.
        /// </summary>
        DCMD_CORRECT = 0,

        /// <summary>
        /// The confidence reaches the threshold but the predicted class is another class than the target class.
        /// </summary>
        DCMD_MISCLASSIFIED = 1,

        /// <summary>
        /// The document has a target class but was rejected (confidence below the threshold, or predicted as alien).
        /// </summary>
        DCMD_FALSENEGATIVE = 2,

        /// <summary>
        /// The document belongs to no class (alien) but was accepted as a class.
        /// </summary>
        DCMD_FALSEPOSITIVE = 3,

        /// <summary>
        /// The document belongs to no class (alien) and was rejected.
        /// </summary>
        DCMD_CORRECTREJECTION = 4
    }
}
