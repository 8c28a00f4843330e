/*
 * Pointer handler that shows or hides a set of named UI tweens on click, press or release, as
 * chosen by type. Each pointer callback checks type, so only the selected event reaches Trigger.
 * Trigger then applies the same show or hide choice to every id in order.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace milaTor.Widget
{
    public class UITBtnTrigger : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerClickHandler
    {
        public enum UITweenButtonEventType
        {
            OnClick,
            OnUp,
            OnDown
        }
        public UITweenButtonEventType type;
        public bool useShow = true;
        public string[] ids = new string[] { string.Empty };
        void Trigger()
        {
            // Every id goes through the same call, so one button cannot mix showing and hiding.
            for (int i = 0; i < ids.Length; i++)
            {
                if (useShow)
                    UITween.ShowTween(ids[i]);
                else
                    UITween.HideTween(ids[i]);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (type == UITweenButtonEventType.OnDown)
                Trigger();
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            if (type == UITweenButtonEventType.OnUp)
                Trigger();
        }

        /// <summary>
        /// Unity sends a click only when press and release land on the same object, unlike OnUp.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (type == UITweenButtonEventType.OnClick)
                Trigger();
        }
    }
}
