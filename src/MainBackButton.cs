/*
 * Back button that pops the top widget when the widget stack is not empty, and otherwise changes
 * scene. Both paths post a SetAllUnchoosed notification.
 */
using UnityEngine;
using UnityEngine.UI;
using milaTor.Widget;

public class MainBackButton : MonoBehaviour
{
    public Button backButton;
    public string backSceneName = "Cover";
    void Start()
    {
        // The listener added here is removed in OnDestroy, so the pair stays balanced.
        backButton.onClick.AddListener(OnBackClick);
    }
		void Reset()
	{
		backButton = GetComponent<Button>();
	}
    void OnDestroy()
    {
        backButton.onClick.RemoveListener(OnBackClick);
    }
    public void OnBackClick()
    {
        // With no widgets stacked, control falls through to the scene change to backSceneName,
        // which uses a 2 second value.
        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            WidgetManager.Instance.Pop(true);
        }
        else
        {
            Debug.Log("Back To Cover!!");
            ChangeScene.StartChange(backSceneName, 2f);
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "SetAllUnchoosed");
    }

}
