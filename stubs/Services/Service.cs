// Stand-in for the services' plug-in singletons: one object each, made on first use, kept across scenes.
using UnityEngine;

public class Service<T> : MonoBehaviour where T : Service<T>
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject obj = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(obj);
				_instance = obj.AddComponent<T>();
			}
			return _instance;
		}
	}
}
