using UnityEngine;

/// <summary>
/// The one T, made on first use. A MonoBehaviour gets a GameObject of its own.
/// </summary>
public static class Singleton<T> where T : class, new()
{
	static T instance;

	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				if(typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
					instance = new GameObject(typeof(T).Name).AddComponent(typeof(T)) as T;
				else
					instance = new T();
			}
			return instance;
		}
	}
}
