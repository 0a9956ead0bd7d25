/*
 * Tests that the plug-in refuses the map key, opens a Vegvisir's map at minimum zoom with scroll
 * and drag ignored until closed, and opens a table's map locked at the zoom and offset set before
 * the read. Each test gets a fresh minimap in small mode and reads zoom and offset by reflection
 * through the plug-in's field handles.
 */
using HarmonyLib;
using NoFreeMaps;
using Xunit;

public class PluginTests
{
    // Harmony patches are process-wide, so the plug-in is loaded once.
    static PluginTests() => AccessTools.Method(typeof(Plugin), "Awake").Invoke(new Plugin(), null);

    /// <summary>
    /// Setting the static instance per test makes Vegvisir act on this test's minimap.
    /// </summary>
    readonly Minimap m = Minimap.instance = new Minimap();

    public PluginTests() => m.SetMapMode(Minimap.MapMode.Small);

    float Zoom => (float)Plugin.f_largeZoom.GetValue(m);
    float OffsetX => ((UnityEngine.Vector3)Plugin.f_mapOffset.GetValue(m)).x;

    [Fact]
    public void MapKeyIsRefused()
    {
        m.SetMapMode(Minimap.MapMode.Large);
        Assert.Equal(Minimap.MapMode.Small, m.m_mode);
    }

    [Fact]
    public void VegvisirOpensZoomedOutAndLockedUntilClosed()
    {
        Assert.True(new Vegvisir().Interact(false));
        Assert.Equal(Minimap.MapMode.Large, m.m_mode);
        Assert.Equal(0.5f, Zoom);
        m.UpdateMap(1, 1, true);
        Assert.Equal(0.5f, Zoom);
        Assert.Equal(0f, OffsetX);
        m.SetMapMode(Minimap.MapMode.Small);
        Assert.False(Plugin.MapLocked);
    }

    [Fact]
    public void HeldUseLeavesMapShut()
    {
        Assert.False(new Vegvisir().Interact(true));
        m.SetMapMode(Minimap.MapMode.Large);
        Assert.Equal(Minimap.MapMode.Small, m.m_mode);
    }

    [Fact]
    public void TableReadOpensAtItsZoomAndOffsetLocked()
    {
        // Zoom ends at 2 (1 + 1) and offset x at 1, so only this pre-read call takes effect.
        m.UpdateMap(1, 1, true);
        Assert.True(new MapTable().OnRead(false));
        Assert.Equal(Minimap.MapMode.Large, m.m_mode);
        m.UpdateMap(1, 1, true);
        Assert.Equal(2f, Zoom);
        Assert.Equal(1f, OffsetX);
        Assert.True(Plugin.MapLocked);
    }
}
