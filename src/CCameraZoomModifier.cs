using UnityEngine;

// The battle camera's fields of view, widened on screens narrower than 16:9 so the board still fits.
public static class CCameraZoomModifier
{
    const float ZOOMIN_FOV = 30.0f;
    const float ZOOMOUT_FOV = 45.0f;

    static float aspect_modifier()
    {
        return System.Math.Max(1.0f, (16.0f / 9.0f) / ((float)Screen.width / Screen.height));
    }

    public static float get_zoomin_val()
    {
        return ZOOMIN_FOV * aspect_modifier();
    }

    public static float get_zoomout_val()
    {
        return ZOOMOUT_FOV * aspect_modifier();
    }
}
