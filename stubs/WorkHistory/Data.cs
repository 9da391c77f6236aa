/*
 * Stand-in for the English WorkHistory mod's data side, written from the add-on's patches: the
 * English range labels and the list of category labels.
 */
using System.Collections.Generic;

namespace WorkHistory.Data;

/// <summary>
/// The time ranges that the inspect pane offers; each name is its English label.
/// </summary>
public enum TimeRange
{
    Day,
    Quadrum,
    Year,
    Lifetime
}

public static class WorkHistoryGameComponent
{
    public static string LabelForRange(TimeRange range) => range.ToString();
}

public static class Categorizer
{
    /// <summary>
    /// Row label by category index, built once by EnsureBuilt.
    /// </summary>
    public static List<string> _idxToLabel;

    public static void EnsureBuilt()
    {
        if (_idxToLabel != null) return;
        _idxToLabel = new List<string>
        {
            "Hauling", "Cooking",
            "Sleep", "Joy", "Meal", "Drafted", "Mental", "Downed", "Idle", "Medical", "Travel", "Other",
            "Sleep (travel)", "Joy (travel)", "Meal (travel)", "Medical (travel)"
        };
    }
}
