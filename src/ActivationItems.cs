/*
 * Holds one process-wide list of lookup items, shared through a static field.
 */
using System.Collections.Generic;

internal sealed class ActivationItems
{
    public static List<RENVERA.LookupItem> Items = new List<RENVERA.LookupItem>();
}
