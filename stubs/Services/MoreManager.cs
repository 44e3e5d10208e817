// Stand-in for the more-games CDN client: off while nothing has been downloaded.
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

	public bool isMoreViewOk() { return _icons.Length > 0; }

	public void getIconlist(ref IconInfo[] arrIcons, ref MoreEtcImgInfo etcInfo)
	{
		for (int i = 0; i < arrIcons.Length && i < _icons.Length; i++) arrIcons[i] = _icons[i];
		etcInfo = _etc;
	}
}
