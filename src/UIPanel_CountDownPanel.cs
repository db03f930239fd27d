/*
 * Each frame, sets a countdown label from the shared match timer: outside a multiplayer match or
 * during its start countdown it shows the full total time, otherwise the remaining seconds, with
 * warning effects as that remainder shrinks.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanel_CountDownPanel : MonoBehaviour
{
    public GameObject countDownTimeGrp;
    public Text countDownTime;
    public int TimeWarning_1 = 30;
    public int TimeWarning_2 = 10;
    // Use this for initialization
    void Start()
    {
        countDownTime.text = PUNSingleton.ObtotalTime.ToString();
        countDownTime.color = Color.white;
    }

    // Update is called once per frame
    void Update()
    {
        switch (PUNSingleton.multipleGameStatus)
        {
            case FightingGameStatus.NonMultiple:
            case FightingGameStatus.CountDown:
                countDownTime.text = PublicFunctions.Convert_Second_To_String((int)PUNSingleton.ObtotalTime);
                break;
            default:
                // If neither root is present, the label keeps its last text and colour.
                if (GamePlaySingleton.mainplayerroot || GamePlaySingleton.m_baseRootManager)
                {
                    countDownTime.text = PublicFunctions.Convert_Second_To_String((int)PUNSingleton.ObtotalTime - (int)PUNSingleton.ObpassTime);
                    // The comparison is strict: with a total of 120 and 90 passed, 30 remain and
                    // the tweener stays off; at 29 it turns on.
                    if (((int)PUNSingleton.ObtotalTime - (int)PUNSingleton.ObpassTime) < TimeWarning_1)
                        countDownTimeGrp.GetComponent<CydaLin.Tweener>().enabled = true;
                    else
                        countDownTimeGrp.GetComponent<CydaLin.Tweener>().enabled = false;

                    // The comparison is inclusive, so exactly 10 remaining already shows red.
                    if (((int)PUNSingleton.ObtotalTime - (int)PUNSingleton.ObpassTime) <= TimeWarning_2)
                        countDownTime.color = Color.red;
                    else
                        countDownTime.color = Color.white;
                }
                break;
        }
    }
}
