/*
 * Edits a transform's position, rotation or scale from an Inspector vector, either by adding it,
 * multiplying by it per component, or setting it. The CurrentValue property reads and writes the
 * chosen property in local or world terms, and Adjust combines that value with adjustValue. Adjust
 * runs only when it is called, for example from the context menu or by a subclass.
 */
using UnityEngine;

/// <summary>
/// 操作某物件的修改類型(加、縮放、設定值)
/// </summary>
public enum TransformAdjustCalculation
{
    Add,
    multiply,
    SetValue
}

/// <summary>
/// Self and Local read and write the same local values through CurrentValue. They differ only in
/// Adjust's Add case, where Self moves or turns along the object's own axes.
/// </summary>
public enum TransformAdjustSpace
{
    World,
    Self,
    Local
}

public class TransformAdjust : MonoBehaviour
{
    /// <summary>
    /// 希望改變的參數
    /// </summary>
    public TransformProperties targetProperties;
    /// <summary>
    /// 改變量的種類
    /// </summary>
    public TransformAdjustCalculation targetCaculation;
    /// <summary>
    /// 希望改變的量
    /// </summary>
    public Vector3 adjustValue;
    /// <summary>
    /// 希望改變的空間
    /// </summary>
    public TransformAdjustSpace targetSpace = TransformAdjustSpace.Self;
    /// <summary>
    /// 目前數值
    /// </summary>
    /// <value>The current value.</value>
    public Vector3 CurrentValue
    {
        // Anything other than Position or Rotaition falls to the scale branch. Scale always uses
        // localScale, whatever the space. Rotation comes back as Euler angles, which Unity reports
        // in the 0 to 360 range.
        get {

            if (targetProperties == TransformProperties.Position)
            {
                if(targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    return transform.localPosition;
                }
                else
                {
                    return transform.position;
                }
            }
            else if (targetProperties == TransformProperties.Rotaition)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    return transform.localRotation.eulerAngles;
                }
                else
                {
                    return transform.rotation.eulerAngles;
                }
            }
            else
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    return transform.localScale;
                }
                else
                {
                    return transform.localScale;
                }
            }
        }
        // Rotation values are treated as Euler angles and turned into a quaternion. Scale always
        // writes localScale.
        set
        {
            if (targetProperties == TransformProperties.Position)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    transform.localPosition = value;
                }
                else
                {
                    transform.position = value;
                }
            }
            else if (targetProperties == TransformProperties.Rotaition)
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    transform.localRotation = Quaternion.Euler(value);
                }
                else
                {
                    transform.rotation = Quaternion.Euler(value);
                }
            }
            else
            {
                if (targetSpace == TransformAdjustSpace.Self || targetSpace == TransformAdjustSpace.Local)
                {
                    transform.localScale = value;
                }
                else
                {
                    transform.localScale = value;
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// 調整
    /// </summary>
    [ContextMenu("Adjust")]
    public void Adjust()
    {
        Vector3 tempValue;
        // The value is read once before branching. Translate and Rotate do not use it.
        Vector3 current = CurrentValue;
        if (targetCaculation == TransformAdjustCalculation.Add)
        {
            // Local adds per component, so a localPosition of (1,2,3) plus (0,1,0) becomes
            // (1,3,3). Rotation here adds to the Euler angles.
            if (targetSpace == TransformAdjustSpace.Local)
            {
                CurrentValue = adjustValue + current;
            }
            else if (targetSpace == TransformAdjustSpace.Self)
            {
                if (targetProperties == TransformProperties.Position)
                {
                    // Moves along the object's own axes, so (0,0,1) moves one unit along its local
                    // forward, wherever it faces.
                    transform.Translate(adjustValue, Space.Self);
                }
                else if (targetProperties == TransformProperties.Rotaition)
                {
                    transform.Rotate(adjustValue, Space.Self);
                }
                else
                {
                    CurrentValue = adjustValue + current;
                }
            }
            else
            {
                // World space: position and rotation use Space.World, while scale still adds to
                // localScale.
                if (targetProperties == TransformProperties.Position)
                {
                    transform.Translate(adjustValue, Space.World);
                }
                else if (targetProperties == TransformProperties.Rotaition)
                {
                    transform.Rotate(adjustValue, Space.World);
                }
                else
                {
                    CurrentValue = adjustValue + current;
                }
            }
        }
        else if (targetCaculation == TransformAdjustCalculation.multiply)
        {
            // Multiplies per component, so a scale of (2,2,2) times (0.5,1,2) gives (1,2,4). On
            // rotation it multiplies the 0 to 360 Euler values, so -10 degrees is read as 350
            // first.
            tempValue.x = current.x * adjustValue.x;
            tempValue.y = current.y * adjustValue.y;
            tempValue.z = current.z * adjustValue.z;
            CurrentValue = tempValue;
        } else if (targetCaculation == TransformAdjustCalculation.SetValue)
        {
            CurrentValue = adjustValue;
        }
    }
}
