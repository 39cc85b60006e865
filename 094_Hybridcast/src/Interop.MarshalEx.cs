/*
 * Reads the integer under the top-level ret key of a JSON reply. It yields -1 when the text is
 * blank, the key is missing or the value is not a number.
 */
using System;
using System.Text.Json;
using Tizen.TV.Broadcast.Hybridcast.Utility;

internal static partial class Interop
{
    internal static int ParseOrgValue(System.String jsonString)
    {
        int retVal = -1;
        if (!String.IsNullOrWhiteSpace(jsonString))
        {
            using (System.Text.Json.JsonDocument document = System.Text.Json.JsonDocument.Parse(jsonString))
            {
                if (document.RootElement.TryGetProperty("ret", out System.Text.Json.JsonElement element))
                {
                    retVal = -1;
                    if (element.ValueKind == JsonValueKind.Number)
                    {
                        // GetInt32 throws for a fraction or an out-of-range number, such as 1.5,
                        // instead of returning -1.
                        retVal = element.GetInt32();
                    }
                }
            }
        }
        return retVal;
    }
}
