/*
 * Each frame, copies a target's position and rotation onto other transforms. Each component is
 * scaled by a flag vector, in local or world space. Position and rotation are tracked on their
 * own, each only when both its transforms are set. Reset points both controlled transforms at this
 * object.
 */
using UnityEngine;

/// <summary>
/// 變換追蹤
/// </summary>
public class TransformTrack : MonoBehaviour
{
	/// <summary>
	/// 用來暫存資料的東東
	/// </summary>
	public Vector3 tempValue;
	#region track position related variables..
	/// <summary>
	/// 追蹤的目標的變形控制元件
	/// </summary>
	public Transform targetTrackPositionTransform;
	/// <summary>
	/// 目前的變形控制元件
	/// </summary>
	public Transform currentPositionTransform;
	/// <summary>
	/// 目標值
	/// </summary>
	public Vector3 targetPositionValue;
	/// <summary>
	/// 是否要用在地空間
	/// </summary>
	public bool trackPositionUseLocalSpace;
	/// <summary>
	/// 容許Position調整
	/// </summary>
	public Vector3 trackPositionFlag = Vector3.one;
	#endregion
	#region track rotaiton...
	/// <summary>
	/// 追蹤的目標的變形控制元件
	/// </summary>
	public Transform targetTrackRotationTransform;
	/// <summary>
	/// 目前的變形控制元件
	/// </summary>
	public Transform currentRotationTransform;
	/// <summary>
	/// 目標值
	/// </summary>
	public Vector3 targetRotaitionValue;
	/// <summary>
	/// 是否要用在地空間
	/// </summary>
	public bool trackRotationUseLocalSpace;
	/// <summary>
	/// 調整Rotation的旗標
	/// </summary>
	public Vector3 trackRotationFlag = Vector3.one;
	#endregion
	/// <summary>
	/// 尋找當前可控制物件
	/// </summary>
	public void Reset()
	{
		// Reset runs when the component is added or reset in the editor, so by default this object
		// follows the targets.
		currentPositionTransform = transform;
		currentRotationTransform = transform;
	}
	/// <summary>
	/// 每幀追隨
	/// </summary>
	public void Update()
	{
		// Position tracking is skipped unless both transforms are assigned, which keeps a missing
		// reference from stopping rotation tracking.
		if (currentPositionTransform != null && targetTrackPositionTransform != null)
		{
			//如果是區域角色的話
			if (trackPositionUseLocalSpace)
			{
				tempValue = targetTrackPositionTransform.localPosition;
				// A flag of 0 does not keep the current value; it writes 0. A flag of (1,0,1)
				// copies x and z and sets y to zero.
				targetPositionValue.x = tempValue.x * trackPositionFlag.x;
				targetPositionValue.y = tempValue.y * trackPositionFlag.y;
				targetPositionValue.z = tempValue.z * trackPositionFlag.z;
				currentPositionTransform.localPosition = targetPositionValue;
			}//否則用世界坐標
			else
			{
				tempValue = targetTrackPositionTransform.position;
				targetPositionValue.x = tempValue.x * trackPositionFlag.x;
				targetPositionValue.y = tempValue.y * trackPositionFlag.y;
				targetPositionValue.z = tempValue.z * trackPositionFlag.z;
				currentPositionTransform.position = targetPositionValue;
			}
		}

		// Rotation is tracked separately from position, with its own transforms, space and flags.
		if (currentRotationTransform != null && targetTrackRotationTransform != null)
		{

			if (trackRotationUseLocalSpace)
			{
				tempValue = targetTrackRotationTransform.localRotation.eulerAngles;
				// Flags scale Euler angles read in the 0 to 360 range, so a y of -90 reads as 270
				// and a flag of 0.5 gives 135.
				targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
				targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
				targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;
				currentRotationTransform.localRotation = Quaternion.Euler(targetRotaitionValue);
			}
			else
			{
				tempValue = targetTrackRotationTransform.rotation.eulerAngles;
				targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
				targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
				targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;
				currentRotationTransform.rotation = Quaternion.Euler(targetRotaitionValue);
			}
		}
	}
}
