using System;
using System.Globalization;

/// <summary>Helpers that several pages share.</summary>
public class General
{
    /// <summary>"anita rao" → "Anita Rao".</summary>
    public static string ToProperCase(string s)
    {
        return CultureInfo.InvariantCulture.TextInfo.ToTitleCase((s ?? "").Trim().ToLowerInvariant());
    }
}
