/*
 * Keeps one static instance per subclass. Persistent copies keep the first alive across scene
 * loads and destroy later duplicates; non-persistent copies overwrite it.
 */
using UnityEngine;

public class SingletonMask<Instance> : MonoBehaviour
where Instance : SingletonMask<Instance>  {
	
	public static Instance instance;

	public bool isPersistant;

	public virtual void Awake() {
		if (isPersistant) {
			if (!instance) {
                instance = this as Instance;
			} else {
				Destroy(this.gameObject);
			}
			DontDestroyOnLoad(this.gameObject);
		} else {
            instance = this as Instance;
		}
	}

}
