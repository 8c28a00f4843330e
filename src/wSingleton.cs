/*
 * Generic singleton base for MonoBehaviours. Instance falls back to a scene search, and Awake
 * destroys the GameObjects of any later duplicates.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class wSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_instance;
    public static T Instance
    {
        get
        {
            // Lazy lookup for calls made before Awake runs, or after the instance is destroyed. It
            // returns null if none exists.
            if (m_instance == null)
                m_instance = UnityEngine.Object.FindObjectOfType<T>();

            return m_instance;
        }
    }

    public virtual void Awake()
    {
        //handle multiple instance
        if (m_instance == null)
        {
            m_instance = this as T;
        }
        else if (this != m_instance)
        {
            // Destroys the duplicate's whole GameObject, not just this component.
            Destroy(gameObject);
        }
    }
}
