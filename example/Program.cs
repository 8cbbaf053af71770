// The start: as Unity does when the scene loads, it creates the scripts and calls each Start.
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        MonoBehaviour[] scene = { new deviceAndroid(), new DataLoader(), new GameManager(), new AdDisplay() };
        foreach (MonoBehaviour script in scene)
        {
            script.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
        }
    }
}
