/*
 * Moves UI focus with Tab: down to the next selectable, or up when either Shift key is held.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Provides Tab key navigation between selectable UI elements, focusing input fields.
/// </summary>
public class InputNavigator : MonoBehaviour {
	private EventSystem eventSystemComponent;
	
	void Start() {
		this.eventSystemComponent = EventSystem.current;
	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Tab)) {
			GameObject selectedObject = this.eventSystemComponent.currentSelectedGameObject;
			if (selectedObject == null) {
				return;
			}

			Selectable current = selectedObject.GetComponent<Selectable>();
			if (current == null) {
				return;
			}

			bool reverseSearch = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);

			Selectable target = reverseSearch ? current.FindSelectableOnUp() : current.FindSelectableOnDown();
			// With no neighbour in the chosen direction, focus wraps: the loop walks the opposite
			// way to the last element, so Tab on the bottom field lands on the top one.
			if (target == null) {
				target = current;
				if (reverseSearch)
				{
					Selectable next;
					while ((next = target.FindSelectableOnDown()) != null)
						target = next;
				}
				else
				{
					Selectable next;
					while ((next = target.FindSelectableOnUp()) != null)
						target = next;
				}
			}

			InputField inputfield = target.GetComponent<InputField>();
			if (inputfield != null) {
				// The simulated click activates the input field for typing. Other selectables are
				// only selected below.
				inputfield.OnPointerClick(new PointerEventData(this.eventSystemComponent));
			}

			this.eventSystemComponent.SetSelectedGameObject(target.gameObject);
		}
	}
}
