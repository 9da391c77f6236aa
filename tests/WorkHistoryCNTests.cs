/*
 * One test a job, through CallAll as the game starts the add-on, against the English WorkHistory
 * stand-in. The tests share one class so that they run one at a time on the shared console.
 */
using System;
using System.IO;
using System.Linq;
using HarmonyLib;
using UnityEngine;
using Verse;
using WorkHistory;
using WorkHistory.Data;
using WorkHistory.UI;
using WorkHistoryCN;
using Xunit;

public class WorkHistoryCNTests
{
    static readonly Rect Pane = new Rect(0, 0, 400, 600);

    /// <summary>
    /// The console output of the start.
    /// </summary>
    static readonly string StartLog;

    /// <summary>
    /// Runs the start before any test. Both mods are loaded first, as the game loads them before it
    /// calls the marked static constructors.
    /// </summary>
    static WorkHistoryCNTests()
    {
        // Touching one type from each mod loads both assemblies into the domain, so CallAll's scan
        // over AppDomain assemblies finds the add-on's marked class.
        _ = typeof(WorkHistoryCNMod).Assembly;
        _ = typeof(WorkHistoryMod).Assembly;
        StartLog = Capture(StaticConstructorOnStartupUtility.CallAll);
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter while draw runs and restores it in finally, so a
    /// throwing draw still leaves the real console in place.
    /// </summary>
    static string Capture(Action draw)
    {
        var console = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { draw(); }
        finally { Console.SetOut(console); }
        return text.ToString();
    }

    [Fact]
    public void StartAppliesAllSixPatchesAndLogs()
    {
        Assert.Contains("[Work History CN] 汉化补丁已加载。", StartLog);
        // Counts every Harmony-patched method whose patch info lists the add-on's owner id;
        // exactly six must carry it.
        Assert.Equal(6, Harmony.GetAllPatchedMethods()
            .Count(m => Harmony.GetPatchInfo(m).Owners.Contains("cn.workhistory.chinesesimp")));
    }

    [Fact]
    public void RangeLabelsAreChineseAndOthersPassThrough()
    {
        Assert.Equal(new[] { "天", "季", "年", "终生" },
            Enum.GetValues<TimeRange>().Select(WorkHistoryGameComponent.LabelForRange));
        // 7 is no declared member, so ToString yields "7"; the patched label must hand such text
        // through unchanged.
        Assert.Equal("7", WorkHistoryGameComponent.LabelForRange((TimeRange)7));
    }

    [Fact]
    public void CategoryLabelsAreTranslatedInPlaceOnce()
    {
        Categorizer.EnsureBuilt();
        var labels = Categorizer._idxToLabel;
        // Index 0 stays English, so only some labels are replaced, each at its own index.
        Assert.Equal("Hauling", labels[0]);
        Assert.Equal("睡眠", labels[2]);
        Assert.Equal("其他", labels[11]);
        Assert.Equal("接受治疗（途中）", labels[15]);
        var before = labels.ToList();
        // EnsureBuilt returns early once the list exists, so a second call must keep the same list
        // object and the same text.
        Categorizer.EnsureBuilt();
        Assert.Same(labels, Categorizer._idxToLabel);
        Assert.Equal(before, labels);
    }

    [Fact]
    public void SettingsCategoryIsChinese()
    {
        Assert.Equal("工作历史", new WorkHistoryMod().SettingsCategory());
    }

    [Fact]
    public void SettingsWindowIsChineseAndHoldsRowsInRange()
    {
        // Slider clamps to [3, 25]: 1 is held at 3 and 40 at 25; RoundToInt leaves these whole
        // numbers unchanged.
        foreach (var (rows, held) in new[] { (1, 3), (40, 25) })
        {
            // The stub checkbox never changes its bool, so the flags set here must come back as
            // they went in.
            var settings = new WorkHistorySettings { visibleCategoryRows = rows, trackJoy = false, trackTravelSplit = true };
            string drawn = Capture(() => settings.DoWindowContents(Pane));
            Assert.Contains("[x] 睡眠", drawn);
            Assert.Contains("[ ] 娱乐 / 休闲", drawn);
            Assert.Contains("仅影响新样本。", drawn);
            Assert.DoesNotContain("Split bars", drawn);
            Assert.Equal(held, settings.visibleCategoryRows);
            Assert.False(settings.trackJoy);
            Assert.True(settings.trackSleep && settings.trackTravelSplit);
        }
    }

    [Fact]
    public void EmptyRangeIsChinese()
    {
        // Recorded is static and shared by tests, so it is cleared to make the total 0 and reach
        // the empty message.
        InspectPaneOverlay.Recorded.Clear();
        string drawn = Capture(() => InspectPaneOverlay.Draw(Pane));
        Assert.Contains("该时间范围内暂无数据。", drawn);
        Assert.DoesNotContain("No data", drawn);
    }

    [Fact]
    public void BarsAreChineseCollapsedAndExpanded()
    {
        InspectPaneOverlay.Recorded.Clear();
        // Five rows of 150 ticks give a total of 750, so each row shows 20%.
        for (int idx = 0; idx < 5; idx++)
            InspectPaneOverlay.Recorded[idx] = (100, 50);
        // With three visible rows and the pane collapsed, the loop stops after three, leaving 5 -
        // 3 = 2 for the expand line.
        WorkHistoryMod.Settings.visibleCategoryRows = 3;
        WorkHistoryMod.Settings.trackTravelSplit = true;

        InspectPaneOverlay.Expanded = false;
        string collapsed = Capture(() => InspectPaneOverlay.Draw(Pane));
        Assert.Contains("100 工作 / 50 步行", collapsed);
        Assert.Contains("2 个更多分类 — 点击展开", collapsed);

        InspectPaneOverlay.Expanded = true;
        string expanded = Capture(() => InspectPaneOverlay.Draw(Pane));
        Assert.Contains("收起 ↑", expanded);
        Assert.DoesNotContain("more categories", expanded);
    }
}
