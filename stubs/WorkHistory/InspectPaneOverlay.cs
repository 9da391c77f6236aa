/*
 * Stand-in for the English WorkHistory mod's inspect pane, written from the add-on's patches. It
 * draws through Widgets.Label, so every text reaches the console.
 */
using System.Collections.Generic;
using UnityEngine;
using Verse;
using WorkHistory.Data;

namespace WorkHistory.UI;

public static class InspectPaneOverlay
{
    /// <summary>
    /// What is recorded: working and walking ticks by category index.
    /// </summary>
    public static readonly Dictionary<int, (long Working, long Walking)> Recorded = new Dictionary<int, (long Working, long Walking)>();

    /// <summary>
    /// Set when the player clicks to show every row.
    /// </summary>
    public static bool Expanded;

    public static void Draw(Rect rect)
    {
        foreach (TimeRange range in System.Enum.GetValues(typeof(TimeRange)))
            Widgets.Label(rect, WorkHistoryGameComponent.LabelForRange(range));

        long total = 0;
        foreach (var ticks in Recorded.Values)
            total += ticks.Working + ticks.Walking;
        if (total == 0)
            Widgets.Label(rect, "No data in this range yet.");
        else
            DrawBars(rect, total);
    }

    static void DrawBars(Rect rect, long total)
    {
        Categorizer.EnsureBuilt();
        var settings = WorkHistoryMod.Settings;
        int shown = 0;
        foreach (var (idx, ticks) in Recorded)
        {
            if (!Expanded && shown == settings.visibleCategoryRows) break;
            long sum = ticks.Working + ticks.Walking;
            string row = Categorizer._idxToLabel[idx] + ": " + sum * 100 / total + "%";
            if (settings.trackTravelSplit)
                row += " — " + ticks.Working + " working / " + ticks.Walking + " walking";
            Widgets.Label(rect, row);
            shown++;
        }

        if (Expanded)
            Widgets.Label(rect, "show less ↑");
        else if (shown < Recorded.Count)
            Widgets.Label(rect, Recorded.Count - shown + " more categories — click to expand");
    }
}
