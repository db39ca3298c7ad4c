/*
 * Stores the chosen steering mode and a controls-chosen flag in PlayerPrefs, saving on each write.
 * When the scene starts, it activates the first child of _rootPanel unless accelerometer steering
 * is selected.
 */
using UnityEngine;

public class ControlsManager : MonoBehaviour
{
    public static ControlsManager Instance;

    public enum ControlType
    {
        Accelerometer, Arrows
    }

    public static int ControlTypeValue
    {
        // Defaults to Arrows when no value is saved; values written are clamped to 0..2.
        get {return PlayerPrefs.GetInt("ControlType", (int)ControlType.Arrows); }
        set
        {
            PlayerPrefs.SetInt("ControlType", Mathf.Clamp(value, 0, 2));
            PlayerPrefs.Save();
        }
    }

    public static bool IsControlsSet
    {
        get { return PlayerPrefs.GetInt("ControlsSet", 0) == 1; }
        set
        {
            PlayerPrefs.SetInt("ControlsSet", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    [SerializeField] private GameObject _rootPanel;

    private void Awake()
    {
        // Assigned unconditionally, so the latest instance to wake replaces any earlier one.
        Instance = this;
    }

    private void Start()
    {
        InitializeControls();
    }

    private void InitializeControls()
    {
        if (ControlTypeValue == (int)ControlType.Accelerometer)
        {
            return;
        }

        _rootPanel.transform.GetChild(0).gameObject.SetActive(true);
    }
}
