// Stand-in for the GDPR module's consent popup, also the body of its GdprScene: GdprManager records the answer, then it closes (from the scene, on to the game).
using UnityEngine;
using UnityEngine.SceneManagement;

public class GdprPopup : UIPopup
{
	[SerializeField]
	private string _nextScene;

	public void agree() { answer(true); }

	public void disagree() { answer(false); }

	public override void backKey() { close(); }

	private void answer(bool consent)
	{
		GdprManager.Instance.setConsent(consent);
		close();
	}

	private void close()
	{
		if (string.IsNullOrEmpty(_nextScene)) UIScreenController.Instance.closePopup(popupName);
		else SceneManager.LoadScene(_nextScene);
	}
}
