// Stand-in for namespaces of outside libraries (TextMesh Pro and Doozy UI) that some scripts import
// and never use; each holds one internal placeholder type so the import resolves.
namespace TMPro { class Placeholder { } }
namespace Doozy.Engine.UI { class Placeholder { } }
namespace Doozy.Engine.Utils.ColorModels { class Placeholder { } }
