namespace System.Runtime.CompilerServices;

/// <summary>
/// .NET Framework lacks this marker type, which the compiler needs for init accessors.
/// </summary>
internal static class IsExternalInit
{
}
