/*
 * Shows world chat messages through its chat slot controller once at start.
 */
using UnityEngine;

public class UIPanel_Socialized_World : MonoBehaviour
{
    public ChatSlotController m_ChatSlotCtrl;

    // Use this for initialization
    void Start()
    {
        ShowPublicMessage();
    }

    public void ShowPublicMessage()
    {
        m_ChatSlotCtrl.ShowPublicMessage(true);
    }
}
