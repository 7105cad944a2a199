using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _Instance;

	public static T Instance
	{
		get
		{
			if (!_Instance)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_Instance = go.AddComponent<T>();
			}
			return _Instance;
		}
	}
}
