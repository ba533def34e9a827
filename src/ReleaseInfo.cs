/// <summary>
/// Holds compile-time release constants: a base download address, two hexadecimal hash strings and
/// a long payload size.
/// </summary>
internal static class ReleaseInfo {
    public const string Base = "https://app-downloads.example/v1.40.1/";
    public const string ManifestHash = "9d62ba86c176b64e7445f8491eba7def9fc3725bb83a4617e9cfac81baca6f76";
    public const string PayloadHash = "3edb173e81176becacf0999e9c0a899119d846a4a7c1bb3e23d6171c0bb02b76";
    public const long PayloadSize = 174107378L;
}
