public static class Config
{
    // Release notes show once whenever the stored version code is lower.
    public const int versionCode = 1;
}
