namespace Zenbetix.Core;

internal enum SendFilter
{
    Signed,
    Completed,
    DeliveredToAnswering,
    Approved,
    Beta
}
