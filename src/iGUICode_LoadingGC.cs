/*
 * Keeps a static reference to the loading screen set in Awake and returns it from getInstance,
 * which gives null until Awake has run.
 */
using UnityEngine;

public class iGUICode_LoadingGC : MonoBehaviour
{
    [HideInInspector]
    public iGUI.iGUILoadingIndicator loadingIndicator1;
    [HideInInspector]
    public iGUI.iGUIImage image1;
    [HideInInspector]
    public iGUI.iGUIRoot root1;

    // Singleton or Cube
    private static iGUICode_LoadingGC instance;

    private void Awake()
    {
        instance = this;
    }

    public static iGUICode_LoadingGC getInstance()
    {
        return instance;
    }
}
