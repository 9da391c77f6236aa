/*
 * Stand-in for the game's Verse API, not the game itself: the start-up call of marked static
 * constructors, the log, and a text-screen Listing_Standard and Widgets that write each control
 * as one line to the console. No one is clicking, so no value handed to a control is changed.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Verse;

[AttributeUsage(AttributeTargets.Class)]
public class StaticConstructorOnStartup : Attribute
{
}

public static class StaticConstructorOnStartupUtility
{
    /// <summary>
    /// What the game does once its mods are loaded: runs the static constructor of every class that
    /// carries [StaticConstructorOnStartup] in the loaded assemblies.
    /// </summary>
    public static void CallAll()
    {
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            foreach (var type in assembly.GetTypes())
                if (type.IsDefined(typeof(StaticConstructorOnStartup), false))
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
    }
}

public static class Log
{
    public static void Message(string text) => Console.WriteLine(text);
}

public static class Widgets
{
    public static void Label(Rect rect, string label) => Console.WriteLine(label);
}

public class Listing_Standard
{
    public void Begin(Rect rect)
    {
    }

    public void End()
    {
    }

    public void Label(string label) => Console.WriteLine(label);

    public void GapLine() => Console.WriteLine("----");

    /// <summary>
    /// Gives back val held to [min, max], as the slider does while no one drags it.
    /// </summary>
    public float Slider(float val, float min, float max)
    {
        val = Math.Clamp(val, min, max);
        Console.WriteLine($"[{min} .. {val} .. {max}]");
        return val;
    }

    public void CheckboxLabeled(string label, ref bool checkOn, string tooltip = null)
        => Console.WriteLine($"[{(checkOn ? "x" : " ")}] {label}" + (tooltip == null ? "" : $" ({tooltip})"));
}
