/*
 * Picks a random adjustValue between two corner vectors, one component at a time, and applies it
 * through the inherited Adjust. Start does this once per instance, and the context menu can repeat
 * it.
 */
using UnityEngine;

public class TransformAdjustRandom : TransformAdjust 
{
    /// <summary>
    /// 隨機的起始值
    /// </summary>
    public Vector3 randomStartValue;
    /// <summary>
    /// 隨機的終止值
    /// </summary>
    public Vector3 randomEndValue;

    // Use this for initialization
    void Start ()
    {
        RandomValue();
        
    }
    /// <summary>
    /// 隨機量
    /// </summary>
    [ContextMenu("RandomValue")]
    public void RandomValue()
    {
        // Each axis is drawn on its own, so the result can be any point in the box the two vectors
        // span.
        adjustValue = new Vector3(Random.Range(randomStartValue.x, randomEndValue.x),
                            Random.Range(randomStartValue.y, randomEndValue.y),
                            Random.Range(randomStartValue.z, randomEndValue.z));
        Adjust();
    }
}
