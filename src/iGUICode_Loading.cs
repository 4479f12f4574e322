/*
 * Loading screen that keeps a static reference to itself and, on Start, shows the logo texture for
 * the language stored in PlayerPrefs: "Texts/Logo/logo_1" when "version" is 1, otherwise "logo_0".
 */
using UnityEngine;

public class iGUICode_Loading : MonoBehaviour
{
    [HideInInspector]
    public iGUI.iGUILoadingIndicator loadingIndicator1;
    [HideInInspector]
    public iGUI.iGUIImage image1;
    [HideInInspector]
    public iGUI.iGUIContainer container1;
    [HideInInspector]
    public iGUI.iGUIRoot root1;

    // Singleton or Cube
    private static iGUICode_Loading instance;
    private int lang;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns null until Awake has run, then the most recently woken instance.
    /// </summary>
    public static iGUICode_Loading getInstance()
    {
        return instance;
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("version") == 1)
        {
            lang = 1;
        }
        else
        {
            lang = 0;
        }

        Language();
    }

    private void Language()
    {
        image1.image = (Texture2D)Resources.Load("Texts/Logo/logo_" + lang);
    }
}
