namespace Zenbetix.Infrastructure;

internal enum CryptoType
{
    Encrypt,
    Decrypt
}

internal enum ContentType
{
    Text,
    Id
}
