// Stand-in for the Time of Day asset's TOD_Sky: keeps the sky's time and components and draws nothing; the sun light is not moved with the time.
using UnityEngine;

public class TOD_Sky : MonoBehaviour
{
    public static TOD_Sky Instance { get; private set; }

    public TOD_CycleParameters Cycle = new TOD_CycleParameters();

    public TOD_Components Components = new TOD_Components();

    private void Awake()
    {
        Instance = this;
        // The sky owns its sun light; a blank child stands for it when none was set.
        if (Components.Light == null)
        {
            GameObject light = new GameObject("Light");
            light.transform.parent = transform;
            Components.Light = light;
        }
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }
}
