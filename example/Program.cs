// Does the host's part: loads the plug-in as BepInEx does, then makes the game call that each word stands for.
using System;
using HarmonyLib;
using NoFreeMaps;

AccessTools.Method(typeof(Plugin), "Awake").Invoke(new Plugin(), null);
var m = Minimap.instance = new Minimap();
string word;
while ((word = Console.ReadLine()) != null)
{
    switch (word)
    {
        case "map": m.SetMapMode(Minimap.MapMode.Large); break;
        case "close": m.SetMapMode(Minimap.MapMode.Small); break;
        case "vegvisir": new Vegvisir().Interact(false); break;
        case "hold": new Vegvisir().Interact(true); break;
        case "table": new MapTable().OnRead(false); break;
        case "scroll": m.UpdateMap(1, 0, true); break;
        case "drag": m.UpdateMap(0, 1, true); break;
        default: Console.WriteLine("words: map close vegvisir hold table scroll drag"); continue;
    }
    Console.WriteLine($"{m.m_mode} zoom {Plugin.f_largeZoom.GetValue(m)} offset {Plugin.f_mapOffset.GetValue(m)}{(Plugin.MapLocked ? " locked" : "")}");
}
