/*
 * A modal hint panel that freezes the game and pages through a message. SetHintText splits the
 * text on {p} markers and shows the first page. Each click, or an Enter, Space or Escape key,
 * shows the next page. After the last page it hides the panel and restores normal time.
 */
using UnityEngine;
using System.Collections;

public class HintOverlay : MonoBehaviour {
	
	public UILabel hintLabel;
	
	#region interface
	
	void OnEnable() {

		StartCoroutine(PauseGameLater());
	}
	
	IEnumerator PauseGameLater() {
		// Time stops after the next fixed update rather than at the moment of enabling.
		yield return new WaitForFixedUpdate();
		Time.timeScale = 0;
	}
	
	public void SetHintText(string text) {
		// split message into multiple pages
 		text = text.Replace("\\n", "\n");
		
		// Empty entries are dropped, so {p}{p} does not produce a blank page.
		_pages = text.Split(new string[]{"{p}"}, System.StringSplitOptions.RemoveEmptyEntries);
		_pageIdx = 0;
		
		ShowNextPage();
	}
	
	void ShowNextPage() {
		Debug.Log("HintOverlay > next page #" + _pageIdx);
		hintLabel.text = _pages[_pageIdx];
		_pageIdx ++;
	}
	
	#endregion
	#region UI
	
	void OnKey(KeyCode key)
	{
		if (key == KeyCode.KeypadEnter || key == KeyCode.Space || key == KeyCode.Escape) {
			TryToHide();
		}
	}
	
	void OnClick() {
		TryToHide ();
	}
	
	void TryToHide() {
		// _pageIdx already points past the page on screen, so equality with Length means the last
		// page is showing.
		if (_pageIdx == _pages.Length) {
			Hide ();
		} else {
			ShowNextPage();
		}
	}
	
	
	void Hide() {
		Debug.Log("HintOverlay > hide");
		Time.timeScale = 1;
		this.gameObject.SetActive(false);
	
	}
	void OnDisable() {
		// Restores time even when the panel is disabled before its last page.
		Time.timeScale = 1;
	}
	
	
	#endregion
	
	string[] _pages;
	int _pageIdx = 0;

	

}
