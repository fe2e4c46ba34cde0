// Stand-in for the NGUI HUD Text example's ChatManager (outside code, not to be had here): the
// scene's list of chat participants. Called members only.
using System.Collections.Generic;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
    public static ChatManager instance;
    public readonly List<ChatParticipant> participants = new List<ChatParticipant>();

    void Awake() { instance = this; }

    public void AddParticipant(ChatParticipant p) { participants.Add(p); }
}
