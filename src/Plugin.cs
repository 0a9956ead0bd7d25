/*
 * Restricts the large map so it can be opened only after a successful Vegvisir interaction or
 * map-table read, and pins its zoom and offset while it is open. A prefix on SetMapMode refuses
 * Large mode unless AllowMap is set, so each open path raises that flag around its own call. The
 * open methods record the zoom and offset and set MapLocked. The UpdateMap patches then block
 * input and rewrite those fields each frame until another mode is set.
 */
using BepInEx;
using HarmonyLib;
using System.Reflection;
using UnityEngine;

namespace NoFreeMaps
{
    [BepInPlugin("com.custom.nofreemaps", "No Free Maps", "1.0.0")]
    public class Plugin : BaseUnityPlugin
    {
        public static bool AllowMap = false;
        public static bool MapLocked = false;
        public static float LockedZoom = 0f;

        /// <summary>
        /// Reflection handles to private Minimap fields, shared by the open methods and the
        /// UpdateMap postfix.
        /// </summary>
        public static FieldInfo f_largeZoom = AccessTools.Field(typeof(Minimap), "m_largeZoom");
        public static FieldInfo f_minZoom = AccessTools.Field(typeof(Minimap), "m_minZoom");
        public static FieldInfo f_mapOffset = AccessTools.Field(typeof(Minimap), "m_mapOffset");
        public static Vector3 LockedOffset;

        void Awake()
        {
            Logger.LogInfo("No Free Maps: map only via Vegvisir or Cartography Table");
            new Harmony("com.custom.nofreemaps").PatchAll();
        }

        public static void OpenMapFromVegvisir()
        {
            Minimap m = Minimap.instance;
            if (m == null) return;

            AllowMap = true;
            m.SetMapMode(Minimap.MapMode.Large);

            // The Vegvisir path forces the minimum zoom value and locks to it, while the table
            // path keeps the current zoom.
            float minZoom = (float)f_minZoom.GetValue(m);
            f_largeZoom.SetValue(m, minZoom);
            LockedZoom = minZoom;
            LockedOffset = (Vector3)f_mapOffset.GetValue(m);
            MapLocked = true;

            // Cleared right after SetMapMode, so later Large requests from anywhere else are
            // refused again.
            AllowMap = false;
        }

        public static void OpenMapFromTable()
        {
            Minimap m = Minimap.instance;
            if (m == null) return;

            AllowMap = true;
            m.SetMapMode(Minimap.MapMode.Large);

            // Keep existing zoom/offset - just lock the mode
            LockedZoom = (float)f_largeZoom.GetValue(m);
            LockedOffset = (Vector3)f_mapOffset.GetValue(m);
            MapLocked = true;

            AllowMap = false;
        }
    }

    [HarmonyPatch(typeof(Minimap), "SetMapMode")]
    static class PatchSetMapMode
    {
        /// <summary>
        /// Returning false skips the original SetMapMode, leaving the current mode. Any mode other
        /// than Large clears the lock.
        /// </summary>
        static bool Prefix(Minimap.MapMode mode)
        {
            if (mode == Minimap.MapMode.Large && !Plugin.AllowMap)
                return false;
            if (mode != Minimap.MapMode.Large)
                Plugin.MapLocked = false; // Unlock only when closing
            return true;
        }
    }

    [HarmonyPatch(typeof(Minimap), "UpdateMap")]
    static class PatchUpdateMap
    {
        static void Prefix(ref bool takeInput)
        {
            // Prevent map movement/dragging when locked
            if (Plugin.MapLocked) takeInput = false;
        }

        /// <summary>
        /// Writing the values back after UpdateMap undoes any zoom or offset change made in that
        /// frame.
        /// </summary>
        static void Postfix(Minimap __instance)
        {
            if (Plugin.MapLocked)
            {
                // Lock zoom and position every frame
                Plugin.f_largeZoom.SetValue(__instance, Plugin.LockedZoom);
                Plugin.f_mapOffset.SetValue(__instance, Plugin.LockedOffset);
            }
        }
    }

    [HarmonyPatch(typeof(Vegvisir), "Interact")]
    static class PatchVegvisir
    {
        /// <summary>
        /// The flag is raised before Interact runs, so a Large request made during it passes the
        /// SetMapMode prefix. The postfix clears it whether or not the interaction succeeded.
        /// </summary>
        static void Prefix() { Plugin.AllowMap = true; }
        static void Postfix(bool __result)
        {
            // If Vegvisir was successfully used
            if (__result)
                Plugin.OpenMapFromVegvisir();
            Plugin.AllowMap = false;
        }
    }

    [HarmonyPatch(typeof(MapTable), "OnRead")]
    static class PatchMapTable
    {
        static void Postfix(bool __result)
        {
            if (__result)
                Plugin.OpenMapFromTable();
        }
    }
}
