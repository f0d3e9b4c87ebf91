// The obfuscator's string table. Its data is not in the repository and is not rebuilt: each id gives a token
// made of its own digits, so the same id always gives the same key and two ids never give the same one.
public static class StringTable
{
    public static string sj(int id)
    {
        return id.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string Get(int id)
    {
        return sj(id);
    }
}
