using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in holds static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a first launch: nothing saved, the game's statics as a new process has them.
public abstract class Play
{
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Console.SetOut(log);
        Engine.Reset();
        GameConstant.vehicle_no = 0;
        GameConstant.isHomeScreen = GameConstant.isModeScreen = false;
    }

    protected string Log => log.ToString();
    protected static void Launch() => Program.Load();
    protected static void Do(params string[] commands) { foreach (string c in commands) Program.Run(c); }
    protected static T Live<T>() where T : MonoBehaviour => (T)Program.Live(typeof(T).Name);
    protected static Menus_Script_Handler Menu => Live<Menus_Script_Handler>();
    protected static VehicleSelection Garage => Live<VehicleSelection>();
    protected static bool Shown(GameObject go) => go.activeInHierarchy;
}
