/*
 * Keeps one menu page active at a time. ShowPage first hides every page and the home page's
 * parent, then shows the requested page.
 */
using UnityEngine;

public class MenuPageController : MonoBehaviour {
	
	public GameObject _HomePage;
	public GameObject _PlayPage;
	public GameObject _OverPage;
	public GameObject _ChoosePage;
	public enum Page
	{
		Home=0,
		Play,
		Over,
		Choose
	}
	public void ShowPage(Page _page)
	{
		// Home and Over reactivate this parent afterwards; Play and Choose do not.
		_HomePage.transform.parent.gameObject.SetActive (false);
		_HomePage.SetActive (false);
		_OverPage.SetActive (false);
		_PlayPage.SetActive (false);
		_ChoosePage.SetActive (false);

		switch (_page) {
		case Page.Home:
			_HomePage.transform.parent.gameObject.SetActive (true);
			_HomePage.SetActive (true);
			break;
		case Page.Play:
			_PlayPage.SetActive (true);
			break;
		case Page.Over:
			_OverPage.transform.parent.gameObject.SetActive (true);
			_OverPage.SetActive (true);
			break;
		case Page.Choose:
			_ChoosePage.SetActive (true);
			break;
		default:
			break;
		}
	}
}
