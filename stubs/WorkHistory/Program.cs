/*
 * Stand-in for the game's part at start, and no more: loads each mod DLL named on the command line,
 * runs the marked static constructors, then shows the mod settings entry and window and the
 * inspect pane empty, with more categories than fit, and expanded.
 */
using System.Reflection;
using UnityEngine;
using Verse;
using WorkHistory;
using WorkHistory.UI;

foreach (var path in args)
    Assembly.LoadFrom(path);
StaticConstructorOnStartupUtility.CallAll();

var rect = new Rect(0, 0, 400, 600);
System.Console.WriteLine(new WorkHistoryMod().SettingsCategory());
WorkHistoryMod.Settings.DoWindowContents(rect);

InspectPaneOverlay.Draw(rect);
for (int idx = 0; idx < WorkHistoryMod.Settings.visibleCategoryRows + 3; idx++)
    InspectPaneOverlay.Recorded[idx] = (1000 * (idx + 1), 250 * idx);
WorkHistoryMod.Settings.trackTravelSplit = true;
InspectPaneOverlay.Draw(rect);
InspectPaneOverlay.Expanded = true;
InspectPaneOverlay.Draw(rect);
