// Stand-in for I2 Localization: only the namespace I2.Loc, which a script imports but never calls.
namespace I2.Loc
{
    internal static class NamespaceMarker { }
}
