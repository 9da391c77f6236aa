/*
 * Applies Harmony patches at game startup that swap the English text of the WorkHistory mod for
 * Chinese. Each patch class resolves its target by name through a TargetMethod hook. Postfixes
 * rewrite return values or a static label list after the original runs. A prefix redraws the
 * settings window with Chinese captions and stops the original from running. Transpilers swap
 * string literals inside two drawing methods.
 */
using System.Collections.Generic;
using System.Reflection.Emit;
using HarmonyLib;
using UnityEngine;
using Verse;

namespace WorkHistoryCN;

[StaticConstructorOnStartup]
public static class WorkHistoryCNMod
{
    /// <summary>
    /// Verse runs this static constructor once at startup because of the attribute. PatchAll then
    /// finds every [HarmonyPatch] class in this assembly and applies it.
    /// </summary>
    static WorkHistoryCNMod()
    {
        new Harmony("cn.workhistory.chinesesimp").PatchAll();
        Log.Message("[Work History CN] 汉化补丁已加载。");
    }
}

// ---- Data.WorkHistoryGameComponent.LabelForRange (static) ----
[HarmonyPatch]
internal static class Patch_LabelForRange
{
    /// <summary>
    /// The target is looked up by a "Type:Method" string, so this add-on compiles without a
    /// reference to the WorkHistory assembly.
    /// </summary>
    static System.Reflection.MethodBase TargetMethod()
        => AccessTools.Method("WorkHistory.Data.WorkHistoryGameComponent:LabelForRange");

    static void Postfix(ref string __result)
    {
        // Only these four exact English names are replaced; any other result, including one that
        // is already translated, passes through unchanged.
        switch (__result)
        {
            case "Day": __result = "天"; break;
            case "Quadrum": __result = "季"; break;
            case "Year": __result = "年"; break;
            case "Lifetime": __result = "终生"; break;
        }
    }
}

// ---- Data.Categorizer: localize _idxToLabel after EnsureBuilt ----
[HarmonyPatch]
internal static class Patch_Categorizer_EnsureBuilt
{
    static System.Reflection.MethodBase TargetMethod()
        => AccessTools.Method("WorkHistory.Data.Categorizer:EnsureBuilt");

    /// <summary>
    /// Resolved once when the class initializes. The null-conditional in Postfix covers the case
    /// where the field is not found.
    /// </summary>
    static readonly System.Reflection.FieldInfo FIdxToLabel =
        AccessTools.Field("WorkHistory.Data.Categorizer:_idxToLabel");

    /// <summary>
    /// Keys must match the English labels exactly, including the " (travel)" suffix, or the entry
    /// is never used.
    /// </summary>
    static readonly Dictionary<string, string> LabelMap = new Dictionary<string, string>
    {
        { "Sleep", "睡眠" },
        { "Joy", "娱乐" },
        { "Meal", "进食" },
        { "Drafted", "征召中" },
        { "Mental", "精神崩溃" },
        { "Downed", "倒地" },
        { "Idle", "闲置" },
        { "Medical", "接受治疗" },
        { "Travel", "旅行" },
        { "Other", "其他" },
        { "Sleep (travel)", "睡眠（途中）" },
        { "Joy (travel)", "娱乐（途中）" },
        { "Meal (travel)", "进食（途中）" },
        { "Medical (travel)", "接受治疗（途中）" }
    };

    static void Postfix()
    {
        // GetValue(null) reads a static field. If the value is missing or is not a List<string>,
        // nothing is changed.
        var labels = FIdxToLabel?.GetValue(null) as List<string>;
        if (labels == null) return;
        for (int i = 0; i < labels.Count; i++)
        {
            // The list is edited in place. A second run leaves it as it is, because the Chinese
            // values are not keys in LabelMap.
            if (LabelMap.TryGetValue(labels[i], out var cn))
                labels[i] = cn;
        }
    }
}

// ---- WorkHistoryMod.SettingsCategory ----
[HarmonyPatch]
internal static class Patch_SettingsCategory
{
    static System.Reflection.MethodBase TargetMethod()
        => AccessTools.Method("WorkHistory.WorkHistoryMod:SettingsCategory");

    static void Postfix(ref string __result)
    {
        __result = "工作历史";
    }
}

// ---- WorkHistorySettings.DoWindowContents (replacement patch) ----
[HarmonyPatch]
internal static class Patch_DoWindowContents
{
    static System.Reflection.MethodBase TargetMethod()
        => AccessTools.Method("WorkHistory.WorkHistorySettings:DoWindowContents");

    // Full replacement — reimplements original logic verbatim (field mutations) with
    // our Chinese strings.
    static bool Prefix(object __instance, Rect inRect)
    {
        var type = __instance.GetType();
        // These unboxing casts assume the fields are declared exactly int and bool. Each value is
        // copied into a local so that it can be passed by ref to the Listing_Standard controls.
        int visibleCategoryRows = (int)type.GetField("visibleCategoryRows").GetValue(__instance);
        bool trackSleep = (bool)type.GetField("trackSleep").GetValue(__instance);
        bool trackJoy = (bool)type.GetField("trackJoy").GetValue(__instance);
        bool trackMeal = (bool)type.GetField("trackMeal").GetValue(__instance);
        bool trackDrafted = (bool)type.GetField("trackDrafted").GetValue(__instance);
        bool trackMental = (bool)type.GetField("trackMental").GetValue(__instance);
        bool trackDowned = (bool)type.GetField("trackDowned").GetValue(__instance);
        bool trackIdle = (bool)type.GetField("trackIdle").GetValue(__instance);
        bool trackMedical = (bool)type.GetField("trackMedical").GetValue(__instance);
        bool trackTravel = (bool)type.GetField("trackTravel").GetValue(__instance);
        bool trackTravelSplit = (bool)type.GetField("trackTravelSplit").GetValue(__instance);

        Listing_Standard ls = new Listing_Standard();
        ls.Begin(inRect);

        ls.Label(string.Format("折叠前显示的分类行数（\"+N 更多\"）：{0}", visibleCategoryRows));
        // Slider returns a float limited to 3 through 25, which is rounded to an int. For example,
        // a drag to 7.6 stores 8.
        visibleCategoryRows = Mathf.RoundToInt(ls.Slider(visibleCategoryRows, 3, 25));

        ls.GapLine();
        ls.Label("追踪以下合成分类：");
        ls.CheckboxLabeled("睡眠", ref trackSleep);
        ls.CheckboxLabeled("娱乐 / 休闲", ref trackJoy);
        ls.CheckboxLabeled("进食", ref trackMeal);
        ls.CheckboxLabeled("征召中", ref trackDrafted);
        ls.CheckboxLabeled("精神状态", ref trackMental);
        ls.CheckboxLabeled("倒地", ref trackDowned);
        ls.CheckboxLabeled("闲置 / 闲逛", ref trackIdle);
        ls.CheckboxLabeled("接受治疗（躺下治疗）", ref trackMedical);
        ls.CheckboxLabeled("旅行 / 商队", ref trackTravel);

        ls.GapLine();
        ls.CheckboxLabeled("将工作/娱乐/进食柱分为步行段和行动段", ref trackTravelSplit, "开启后，柱子会拆分为实色\"行动\"部分和较暗\"步行前往\"部分，便于发现摆放不合理的工作台。仅影响新样本。");

        ls.End();

        // The edited locals are written back only after ls.End(). Changes made this frame reach
        // the settings object only through these SetValue calls.
        type.GetField("visibleCategoryRows").SetValue(__instance, visibleCategoryRows);
        type.GetField("trackSleep").SetValue(__instance, trackSleep);
        type.GetField("trackJoy").SetValue(__instance, trackJoy);
        type.GetField("trackMeal").SetValue(__instance, trackMeal);
        type.GetField("trackDrafted").SetValue(__instance, trackDrafted);
        type.GetField("trackMental").SetValue(__instance, trackMental);
        type.GetField("trackDowned").SetValue(__instance, trackDowned);
        type.GetField("trackIdle").SetValue(__instance, trackIdle);
        type.GetField("trackMedical").SetValue(__instance, trackMedical);
        type.GetField("trackTravel").SetValue(__instance, trackTravel);
        type.GetField("trackTravelSplit").SetValue(__instance, trackTravelSplit);

        // Returning false makes Harmony skip the original DoWindowContents, so the English
        // controls are not drawn as well.
        return false; // skip original
    }
}

// ---- InspectPaneOverlay.Draw transpiler: "No data in this range yet." ----
[HarmonyPatch]
internal static class Patch_Draw_Strings
{
    static System.Reflection.MethodBase TargetMethod()
        => AccessTools.Method("WorkHistory.UI.InspectPaneOverlay:Draw");

    static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
    {
        foreach (var inst in instructions)
        {
            // Only a Ldstr with this exact literal is rewritten. Every instruction is yielded in
            // its original order, so the method's logic is unchanged.
            if (inst.opcode == OpCodes.Ldstr && (string)inst.operand == "No data in this range yet.")
                inst.operand = "该时间范围内暂无数据。";
            yield return inst;
        }
    }
}

// ---- InspectPaneOverlay.DrawBars transpiler: Ldstr ops ----
[HarmonyPatch]
internal static class Patch_DrawBars_Strings
{
    /// <summary>
    /// The parameter types pick the DrawBars overload that takes (Rect, long).
    /// </summary>
    static System.Reflection.MethodBase TargetMethod()
        => AccessTools.Method("WorkHistory.UI.InspectPaneOverlay:DrawBars", new[] { typeof(Rect), typeof(long) });

    static IEnumerable<CodeInstruction> Transpiler(IEnumerable<CodeInstruction> instructions)
    {
        foreach (var inst in instructions)
        {
            if (inst.opcode == OpCodes.Ldstr && inst.operand is string s)
            {
                // The Contains test catches any literal that includes "more categories", but only
                // the full phrase is replaced. For example, "5 more categories — click to expand"
                // becomes "5 个更多分类 — 点击展开". A literal without the full phrase stays as it was.
                if (s == "show less ↑") inst.operand = "收起 ↑";
                else if (s.Contains("more categories")) inst.operand = s.Replace("more categories — click to expand", "个更多分类 — 点击展开");
                else if (s == " working / ") inst.operand = " 工作 / ";
                else if (s == " walking") inst.operand = " 步行";
            }
            yield return inst;
        }
    }
}
