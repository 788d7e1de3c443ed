// Namespaces that the sources import and that hold no type of this assembly.
namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.Constraints
{
}

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.Dialogs
{
}

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.Interfaces
{
}

namespace Galtarix.OmniPageCSDK.IproPlus.JobDesign.Services
{
}
