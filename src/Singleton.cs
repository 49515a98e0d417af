/*
 * Finds the scene's component of type T on first use and caches it. InstanceCheck searches
 * silently, while Instance also logs an error and returns null when no such component exists.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T instance;

	public static T Instance
	{
		get
		{
			if (InstanceCheck)
			{
				return instance;
			}
			Debug.LogError("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
			return null;
		}
	}

	public static bool InstanceCheck
	{
		get
		{
			if (instance == null)
			{
				// Searched again whenever the cache reads as null, such as after the object is
				// destroyed.
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance != null;
		}
	}
}
