using System;

namespace Zenbetix.Application;

/// <summary>
/// Calls its handler at once on the reporting thread; the handler marshals itself where it must.
/// </summary>
internal sealed class ImmediateProgress<T> : IProgress<T>
{
    private readonly Action<T> _handler;

    public ImmediateProgress(Action<T> handler)
    {
        _handler = handler;
    }

    public void Report(T value) => _handler(value);
}
