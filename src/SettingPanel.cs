/*
 * Window that forwards the base OpenEvent and CloseEvent to two UnityEvents set in the Inspector,
 * and shows or hides named UI tweens on request. Start subscribes the forwarders first and then
 * closes the window, so any CloseEvent raised by CloseWindow already reaches closeWinEvent.
 */
using UnityEngine;
using milaTor.Widget;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingPanel : GameWindowInterface
{
    public GameObject closeButton;
    [System.Serializable] public class gameWinEvent : UnityEvent { };
    public gameWinEvent openWinEvent = new gameWinEvent();
    public gameWinEvent closeWinEvent = new gameWinEvent();
    void Start()
    {
        loadOpenCloseEvent();
        CloseWindow();
    }
    /// <summary>
    /// Each call adds another handler with +=, so calling it again makes both events invoke their
    /// UnityEvent more than once.
    /// </summary>
    public void loadOpenCloseEvent()
    {
        if (openWinEvent != null)
        {
            OpenEvent += () => { openWinEvent.Invoke(); };
        }
        if(openWinEvent != null)
        {
            CloseEvent += () => { closeWinEvent.Invoke(); };
        }
    }
    /// <summary>
    /// A null name skips the tween. Any other string is passed straight to UITween.
    /// </summary>
    public void onShow(string uitweenName)
    {
        if(uitweenName != null)
        {
            UITween.ShowTween(uitweenName);
        }
    }
    public void onHide(string uitweenName)
    {
        if (uitweenName != null)
        {
            UITween.HideTween(uitweenName);
        }
    }
    void Update()
    {

    }

    public override void OpenWindow()
    {
        base.OpenWindow();
    }

    public override void CloseWindow()
    {
        base.CloseWindow();
    }
}
