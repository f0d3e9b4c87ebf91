using System.Collections.Generic;

internal sealed class ActivationItems
{
    public static List<ActivationRecord> Items = new List<ActivationRecord>();
}
