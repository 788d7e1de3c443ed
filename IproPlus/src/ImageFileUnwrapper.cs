using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns ImageFile objects back into their IImageFile interfaces.
/// </summary>
internal class ImageFileUnwrapper
{
	/// <summary>
	/// Returns the interface of an ImageFile, otherwise the object unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects of other types are returned unchanged rather than rejected or
		// converted.
		ImageFile imageFile = obj as ImageFile;
		return imageFile != null ? ClassToInterface(imageFile) : obj;
	}

	/// <summary>
	/// Returns the IImageFile interface of the given object, or null when there is none.
	/// </summary>
	/// <param name="pClass">An instance of the ImageFile Class.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static IImageFile ClassToInterface(ImageFile pClass)
	{
		// Returns the wrapped interface itself, so the ImageFile and the caller now share it.
		return pClass != null ? pClass.pInterface : null;
	}
}
