/*
 * Serializable data for one cloud area: center, half side width, minimum and maximum cloud count,
 * and a quality-level threshold.
 */
using UnityEngine;

[System.Serializable]
public class CloudsSetting  {


    public int ActiveFromQualityLevel;
    public Vector3 Center = new Vector3(0, 0, 0);
    public int CloudsQuantityMin = 20;
    public int CloudsQuantityMax = 20;
    public float HalfSideWidth = 200;
    
}
