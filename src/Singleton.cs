/*
 * Gives each subclass a static instance. With isPersistant set, the first copy survives scene
 * loads and any later copy destroys its own object. Without it, each Awake overwrites instance
 * with itself.
 */
using UnityEngine;

public class Singleton<Instance> : MonoBehaviour where Instance : Singleton<Instance>
{

    public static Instance instance;

    public bool isPersistant;

    //Awake always works on the script
    public virtual void Awake()
    {
        if (isPersistant)
        {
            if (!instance)
            {
                instance = this as Instance;
            }
            else
            {
                DestroyObject(gameObject);
            }
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            instance = this as Instance;
        }

    }

}
