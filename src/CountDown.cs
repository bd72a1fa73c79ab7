/*
 * Counts the static time down once per second on a Text label, then ends the game through
 * GameManager. A stored "Time" pref of 1 skips the countdown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class CountDown : MonoBehaviour
{

    public static int time;

    Text timeLabel;

    // Use this for initialization
    IEnumerator Start()
    {

        if (PlayerPrefs.GetInt("Time") == 1)
        {
            yield break;
        }

        if (Debug.isDebugBuild)
        {
            time = 6;
        }
        else
        {
            time = 60;
        }


        timeLabel = GetComponent<Text>();

        // The label shows 60 down to 0, so game over comes about 61 seconds in; WaitForSeconds
        // runs on scaled time, so the count stalls while timeScale is 0.
        while (time > -1)
        {


            timeLabel.text = "Time : " + time;
            time--;

            yield return new WaitForSeconds(1);



        }

        GameManager.Instance.GameOver();
    }


    public void StartClock()
    {


    }
}
