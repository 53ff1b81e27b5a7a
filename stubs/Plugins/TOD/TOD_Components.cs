// Stand-in for the Time of Day asset's TOD_Components: the objects the sky is made of (only its sun light here).
using UnityEngine;

public class TOD_Components
{
    public GameObject Light;
}
