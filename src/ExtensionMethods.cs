/// <summary>
/// Imported by the cinematic controller; it declares nothing the code calls.
/// </summary>
namespace ExtensionMethods
{
}
