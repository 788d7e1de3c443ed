// A namespace that the sources import and that holds no type of this assembly.
namespace Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers
{
}
