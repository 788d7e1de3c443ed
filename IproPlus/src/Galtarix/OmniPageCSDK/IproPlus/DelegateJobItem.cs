namespace Galtarix.OmniPageCSDK.IproPlus
{
	/// <summary>
	/// The job item that IOCRJobItemEvents.NeedDelegate hands back for a class ID.
	/// </summary>
	public class DelegateJobItem
	{
	}
}
