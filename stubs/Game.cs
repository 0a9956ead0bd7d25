// Stand-in for the game's classes that the plug-in patches: the minimap, the Vegvisir and the map table.
using UnityEngine;

public class Minimap
{
    public enum MapMode { Small, Large }

    public static Minimap instance;
    public MapMode m_mode;
    float m_largeZoom = 1f;
    float m_minZoom = 0.5f;
    Vector3 m_mapOffset;

    public void SetMapMode(MapMode mode) { m_mode = mode; }

    // With input, a scroll zooms the large map and a drag moves it.
    public void UpdateMap(float scroll, float drag, bool takeInput)
    {
        if (!takeInput) return;
        m_largeZoom += scroll;
        m_mapOffset.x += drag;
    }
}

public class Vegvisir
{
    // A held key does nothing; a use opens the large map.
    public bool Interact(bool hold)
    {
        if (hold) return false;
        Minimap.instance.SetMapMode(Minimap.MapMode.Large);
        return true;
    }
}

public class MapTable
{
    // A held key does nothing; a read succeeds.
    public bool OnRead(bool hold) => !hold;
}
