/*
 * Shows the server version string from ServerSingleton.m_version in the version label when the
 * login menu starts.
 */
using Beebyte.Obfuscator;

using UnityEngine;
using UnityEngine.UI;



public class LoginMenuMain : MonoBehaviour
{
    public Text txt_VersionCode;

    // Use this for initialization
    void Start()
    {
        txt_VersionCode.text = ServerSingleton.m_version;
    }
}
