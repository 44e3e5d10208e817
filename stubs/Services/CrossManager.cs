// Stand-in for the cross-promotion CDN client: reads the list it would have left in persistentDataPath/cross.json; off while there is none.
using System.IO;
using LitJson;
using UnityEngine;

public class CrossManager : Service<CrossManager>
{
	public bool isCrossPush;

	private bool _crossOn;
	private int _crossIndex;
	private string[] _urls = new string[0];
	private string[] _packages = new string[0];

	// [{"url": "https://.../name.png", "package": "com.example.app"}, ...]; each image lies beside it as name.png.
	void Awake()
	{
		string list = Path.Combine(Application.persistentDataPath, "cross.json");
		if (!File.Exists(list)) return;
		JsonData entries = JsonMapper.ToObject(File.ReadAllText(list));
		_urls = new string[entries.Count];
		_packages = new string[entries.Count];
		for (int i = 0; i < entries.Count; i++)
		{
			_urls[i] = (string)entries[i]["url"];
			_packages[i] = (string)entries[i]["package"];
		}
		_crossOn = entries.Count > 0;
	}

	public bool getCrossOn() { return _crossOn; }
	public void setCrossOn(bool on) { _crossOn = on; }
	public int getCrossCnt() { return _urls.Length; }
	public int getCrossIndex() { return _crossIndex; }
	public void setCrossIndex(int index) { _crossIndex = index; }
	public string getCrossUrl(int index) { return _urls[index]; }
	public string getCrossPackage(int index) { return _packages[index]; }
	public void setCrossCDNEnable(bool enable) { if (!enable) _crossOn = false; }
}
