/*
 * Stand-in for the English WorkHistory mod's entry and settings, written from the add-on's patches.
 */
using UnityEngine;
using Verse;

namespace WorkHistory;

public class WorkHistoryMod
{
    /// <summary>
    /// The one settings object, which the inspect pane reads.
    /// </summary>
    public static readonly WorkHistorySettings Settings = new WorkHistorySettings();

    public string SettingsCategory() => "Work History";
}

public class WorkHistorySettings
{
    public int visibleCategoryRows = 5;
    public bool trackSleep = true;
    public bool trackJoy = true;
    public bool trackMeal = true;
    public bool trackDrafted = true;
    public bool trackMental = true;
    public bool trackDowned = true;
    public bool trackIdle = true;
    public bool trackMedical = true;
    public bool trackTravel = true;
    public bool trackTravelSplit;

    public void DoWindowContents(Rect inRect)
    {
        Listing_Standard ls = new Listing_Standard();
        ls.Begin(inRect);
        ls.Label("Category rows shown before collapsing: " + visibleCategoryRows);
        visibleCategoryRows = Mathf.RoundToInt(ls.Slider(visibleCategoryRows, 3, 25));
        ls.CheckboxLabeled("Split bars into working and walking parts", ref trackTravelSplit, "Only affects new samples.");
        ls.End();
    }
}
