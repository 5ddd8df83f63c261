/*
 * Gives a component a static Instance, set in Awake; it is null before that, and the most recent
 * Awake wins.
 */
using UnityEngine;

public abstract class MonoSingleton<T>: MonoBehaviour where T : MonoBehaviour {
    private static T m_instance;
    public static T Instance{
        get{
            return m_instance;
        }
    }

    protected virtual void Awake(){
        m_instance = this as T;
    }
   
}
