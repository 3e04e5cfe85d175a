/*
 * Shows or hides the left and right scroll arrows of a paged grid from the grid's local x
 * position. It refreshes at Start and each time centering finishes.
 */
using UnityEngine;

[RequireComponent (typeof(UICenterOnChild), typeof(UIGrid))]
public class ListWithPages : MonoBehaviour {

	
	// arrows
	public UIImageButton scrollLeft;
	public UIImageButton scrollRight;
	
	private UICenterOnChild _center;
	private GameObject _centeredObject;
	private UIGrid _grid;

	
	// Use this for initialization
	void Start () {
		
		_center = GetComponent<UICenterOnChild>();
		_grid = GetComponent<UIGrid>();
		
		_center.onFinished += OnCenterFinished;
		scrollLeft.gameObject.SetActive(false);
		scrollRight.gameObject.SetActive(true);
		
		UpdateButtons();
	}
	


	public void OnCenterFinished () {
		_centeredObject = _center.centeredObject;
		UpdateButtons();
	}
	
	public void UpdateButtons()
	{
		if (_center.centeredObject == null) {
			return;
		}

		// The first page sits at x 0 and later pages sit at negative x.
		scrollLeft.gameObject.SetActive( _grid.transform.localPosition.x < 0);
		// The last page is at -cellWidth * (children - 1); for example, 4 children 300 wide put it
		// at -900, where the right arrow hides.
		scrollRight.gameObject.SetActive( _grid.transform.localPosition.x > -_grid.cellWidth * (_grid.transform.childCount - 1));
	}
}
