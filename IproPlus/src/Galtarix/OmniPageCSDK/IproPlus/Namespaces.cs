// Namespaces that the sources import and that hold no type of this assembly.
namespace Galtarix.OmniPageCSDK.Internal
{
}

namespace Galtarix.OmniPageCSDK.IproPlus.NativeMarshalers
{
}
