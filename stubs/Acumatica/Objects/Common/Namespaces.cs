// Part of a plain in-memory stand-in for the Acumatica host (application part), not the real
// Acumatica application. Namespaces the add-on imports without using anything from them; an
// internal type keeps each one in the assembly.
namespace PX.Objects.GL
{
    internal static class NamespaceMarker { }
}

namespace PX.Objects.EP
{
    internal static class NamespaceMarker { }
}

namespace PX.Objects.PM
{
    internal static class NamespaceMarker { }
}
