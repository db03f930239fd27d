/*
 * Trigger volume that opens its CareerZoneController when the main player's root, or the base root
 * manager's root, enters it.
 */
using UnityEngine;

public class CareerZoneController_Door : MonoBehaviour {

    public CareerZoneController m_controller;

    void OnTriggerEnter(Collider other)
    {
        // Both checks need the "Player" tag and a matching root transform; repeat entries are
        // ignored once the controller is opened.
        if (other.tag == "Player" && GamePlaySingleton.mainplayerroot && other.transform.root == GamePlaySingleton.mainplayerroot.transform)
        {
            m_controller.OnDoorOpen(null);
        }

        if (other.tag == "Player" && GamePlaySingleton.m_baseRootManager && other.transform.root == GamePlaySingleton.m_baseRootManager.transform)
        {
            m_controller.OnDoorOpen(null);
        }
    }
}
