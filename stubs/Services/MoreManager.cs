// Stand-in for the more-games CDN client: reads the list and pictures it would have left in persistentDataPath (more.json, more_*.png); off until all are there.
using System;
using System.IO;
using LitJson;
using UnityEngine;

public class MoreManager : Service<MoreManager>
{
	public enum MOBI_EXIST { _none, _exist }
	public enum SCREEN { PORTRAIT, LANDSCAPE }

	public struct IconInfo
	{
		public string strPackage;
		public string strImgfile;
		public MOBI_EXIST nExist;
	}

	public class MoreEtcImgInfo
	{
		public string strBackgroundfile;
		public string strBtnbackfile;
		public string strGotitfile;
		public string strXbtnfile;
		public string strMorebtnfile;
		public string strStartbtnfile;
	}

	public SCREEN m_cScreen = SCREEN.PORTRAIT;

	private IconInfo[] _icons = new IconInfo[0];
	private MoreEtcImgInfo _etc = new MoreEtcImgInfo();

	// more.json: [{"package": "com.example.app", "image": "icon.png", "installed": false}, ...], the icons
	// beside it with the screen's pictures more_background, more_btnback, more_gotit, more_xbtn,
	// more_morebtn and more_startbtn (.png).
	void Awake()
	{
		string dir = Application.persistentDataPath;
		Func<string, string> picture = name => Path.Combine(dir, "more_" + name + ".png");
		_etc = new MoreEtcImgInfo
		{
			strBackgroundfile = picture("background"), strBtnbackfile = picture("btnback"), strGotitfile = picture("gotit"),
			strXbtnfile = picture("xbtn"), strMorebtnfile = picture("morebtn"), strStartbtnfile = picture("startbtn"),
		};
		string list = Path.Combine(dir, "more.json");
		string[] files = { list, _etc.strBackgroundfile, _etc.strBtnbackfile, _etc.strGotitfile, _etc.strXbtnfile, _etc.strMorebtnfile, _etc.strStartbtnfile };
		if (!Array.TrueForAll(files, File.Exists)) return;
		JsonData icons = JsonMapper.ToObject(File.ReadAllText(list));
		_icons = new IconInfo[icons.Count];
		for (int i = 0; i < icons.Count; i++)
		{
			_icons[i].strPackage = (string)icons[i]["package"];
			_icons[i].strImgfile = Path.Combine(dir, (string)icons[i]["image"]);
			_icons[i].nExist = icons[i].ContainsKey("installed") && (bool)icons[i]["installed"] ? MOBI_EXIST._exist : MOBI_EXIST._none;
		}
	}

	public bool isMoreViewOk() { return _icons.Length > 0; }

	public void getIconlist(ref IconInfo[] arrIcons, ref MoreEtcImgInfo etcInfo)
	{
		for (int i = 0; i < arrIcons.Length && i < _icons.Length; i++) arrIcons[i] = _icons[i];
		etcInfo = _etc;
	}
}
