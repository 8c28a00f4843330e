using UnityEngine;
using UnityEngine.Events;

namespace milaTor.Widget
{
    /// <summary>
    /// This script is a wrapper of unity's UnityEvent
    /// </summary>
    /// 
    [System.Serializable]
    public class WidgetEvent : UnityEvent
    {
    }
}
