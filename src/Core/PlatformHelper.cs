/*
 * Reports whether the process runs on a Windows NT-family platform.
 */
using System;

namespace Zenbetix.Core;

internal static class PlatformHelper
{
    public static bool IsWindows()
    {
        return Environment.OSVersion.Platform == PlatformID.Win32NT;
    }
}
