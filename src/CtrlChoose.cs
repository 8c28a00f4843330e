/*
 * Shows one marker per control type, with the chosen index saved in PlayerPrefs under "CtrlType";
 * each Choose method saves its fixed index (0, 1 or 2) and Freash hides all markers before
 * activating that one.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour
{
    public GameObject[] yess;

    public int nowChoose;

    void Start()
    {
        // Defaults to 0 when nothing is saved; the value must be a valid index into yess.
        nowChoose = PlayerPrefs.GetInt("CtrlType", 0);
        Freash();
    }

    void Freash()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        yess[nowChoose].SetActive(true);
    }

    public void Choose1()
    {
        nowChoose = 0;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }

    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
}
