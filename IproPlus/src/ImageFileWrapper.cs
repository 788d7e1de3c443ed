using System.Security;
using Galtarix.OmniPageCSDK.IproPlus;

/// <summary>
/// Turns IImageFile interfaces into ImageFile objects.
/// </summary>
internal class ImageFileWrapper
{
	/// <summary>
	/// Wraps the object in an ImageFile if it is an IImageFile, otherwise returns it unchanged.
	/// </summary>
	/// <param name="obj">The object to convert.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static object ObjectToObject(object obj)
	{
		// Null and objects that are not IImageFile fall through the cast and are returned
		// unchanged.
		IImageFile imageFile = obj as IImageFile;
		return imageFile != null ? InterfaceToClass(imageFile) : obj;
	}

	/// <summary>
	/// Creates an ImageFile for the given interface, or null when there is none.
	/// </summary>
	/// <param name="pInterface">An instance of the IImageFile Interface.</param>
	/// <returns></returns>
	[SecuritySafeCritical]
	public static ImageFile InterfaceToClass(IImageFile pInterface)
	{
		// A fresh ImageFile is built for every call; two calls on one interface give distinct
		// objects.
		return pInterface != null ? new ImageFile(pInterface) : null;
	}
}
