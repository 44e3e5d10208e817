// Stand-in for NGUI: NGUITools (child creation, colliders, camera lookup, UI sound).
using UnityEngine;

public static class NGUITools
{
	static float mSoundVolume = 1f;
	static AudioSource mSource;

	public static float soundVolume
	{
		get { return mSoundVolume; }
		set { mSoundVolume = value; }
	}

	public static AudioSource PlaySound(AudioClip clip)
	{
		if (clip == null || mSoundVolume <= 0f) return null;
		if (mSource == null)
		{
			GameObject go = new GameObject("NGUI Sound");
			Object.DontDestroyOnLoad(go);
			mSource = go.AddComponent<AudioSource>();
		}
		// Here a new clip cuts off the last, unscaled; NGUI plays volume-scaled one-shots.
		mSource.clip = clip;
		mSource.Play();
		return mSource;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		return Attach(parent, go);
	}

	static GameObject Attach(GameObject parent, GameObject go)
	{
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		BoxCollider box = go.GetComponent<BoxCollider>();
		// NGUI also sizes the box to the widget; this stub does not.
		if (box == null) box = go.AddComponent<BoxCollider>();
		return box;
	}

	public static Camera FindCameraForLayer(int layer)
	{
		Camera cam = UICamera.FindCameraForLayer(layer);
		if (cam != null) return cam;
		cam = Camera.main;
		if (cam != null) return cam;
		return Object.FindObjectOfType<Camera>();
	}

	public static GameObject GetRoot(GameObject go)
	{
		if (go == null) return null;
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}
}
