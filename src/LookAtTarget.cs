using UnityEngine;

/// <summary>
/// This script causes its transform to look at the specified target.
/// </summary>

[AddComponentMenu("NGUI/Examples/Look At Target")]
public class LookAtTarget : MonoBehaviour
{
	public int level = 0;
	public Transform target;
	public float speed = 8f;

	Transform mTrans;

	void Start ()
	{
		mTrans = transform;
	}

	void LateUpdate ()
	{
		if (target != null)
		{
			Vector3 dir = target.position - mTrans.position;
			float mag = dir.magnitude;
			// LookRotation needs a nonzero direction, so almost coincident positions keep the
			// current rotation.
			if (mag > 0.001f)
			{
				Quaternion targetRot = Quaternion.LookRotation(dir);
				// Turns this fraction of the remaining angle per frame; speed 8 at 0.05 s turns
				// 40%.
				mTrans.rotation = Quaternion.Slerp(mTrans.rotation, targetRot, Mathf.Clamp01(speed * Time.deltaTime));
			}
		}
	}
}
