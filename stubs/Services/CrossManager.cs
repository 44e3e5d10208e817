// Stand-in for the cross-promotion CDN client: off while nothing has been downloaded.
public class CrossManager : Service<CrossManager>
{
	public bool isCrossPush;

	private bool _crossOn;
	private int _crossIndex;
	private string[] _urls = new string[0];
	private string[] _packages = new string[0];

	public bool getCrossOn() { return _crossOn; }
	public void setCrossOn(bool on) { _crossOn = on; }
	public int getCrossCnt() { return _urls.Length; }
	public int getCrossIndex() { return _crossIndex; }
	public void setCrossIndex(int index) { _crossIndex = index; }
	public string getCrossUrl(int index) { return _urls[index]; }
	public string getCrossPackage(int index) { return _packages[index]; }
	public void setCrossCDNEnable(bool enable) { if (!enable) _crossOn = false; }
}
