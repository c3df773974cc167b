/*
 * Stores a landscape-oriented screen size and DPI in static fields during Awake, with a fixed DPI
 * when the platform reports 0, and derives a softened UI scale.
 */
using UnityEngine;

public class ScreenScript : MonoBehaviour {
    public static int screenWidth;
    public static int screenHeight;
    public static float dpi;
    private static float defaultDpi;
    public static float dpiMultiplier;
    public static float UIScale;

    void Awake () {
        defaultDpi = 306f;
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        // Swaps the two so that width is always the longer side.
        if(screenWidth < screenHeight) {
            screenWidth = Screen.height;
            screenHeight = Screen.width;
        }
        dpi = Screen.dpi;
        if(dpi == 0) {
            dpi = defaultDpi;
        }

        // Example: height 1080 at dpi 306 gives about 1.176, so a = 0.176 and UIScale becomes
        // about 1.088.
        UIScale = screenHeight / dpi / 3f;
        if(UIScale > 1f) {
            float a = UIScale - 1;
            UIScale -= Mathf.Lerp(0, 1f, a / 2f);
        }
        else if(UIScale < 1f) {
            float a = 1 - UIScale;
            UIScale += Mathf.Lerp(0, 0.9f, a / 2f);
        }


        // This runs after UIScale is set, so the scale uses the unscaled dpi.
        if(dpiMultiplier > 0) {
            dpi *= dpiMultiplier;
        }
    }
}
