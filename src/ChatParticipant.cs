using UnityEngine;

/// <summary>
/// Chat demo script: sample chat participant.
/// </summary>

[AddComponentMenu("NGUI/Examples/Chat Participant")]
public class ChatParticipant : MonoBehaviour
{
	public GameObject prefab;
	public Transform lookAt;

	HUDText mText;

	public HUDText hudText { get { return mText; } }

	void Start ()
	{
		// Without a HUD root there is nowhere to parent the floating text, so this component
		// removes itself.
		if (HUDRoot.go == null)
		{
			Destroy(this);
		}
		else
		{
			var go = NGUITools.AddChild(HUDRoot.go, prefab);
			mText = go.GetComponentInChildren<HUDText>();
			// The spawned text tracks the lookAt point when one is assigned, else this participant's
			// transform.
			go.AddComponent<UIFollowTarget>().target = (lookAt != null) ? lookAt : transform;

			if (ChatManager.instance != null)
				ChatManager.instance.AddParticipant(this);
		}
	}
}
