using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Rewired.UI.ControlMapper {
	/// <summary>
	/// Implement this interface on any concrete Selectable that needs to support customizable extended features such as disabled state highlighting.
	/// </summary>
	public interface ICustomSelectable : ICancelHandler {
	
		// Sprite Swaps
		Sprite disabledHighlightedSprite { get; set; }
		
		/// <summary>
		/// Colour used when the selectable is disabled but highlighted.
		/// </summary>
		Color disabledHighlightedColor { get; set; }

		string disabledHighlightedTrigger { get; set; }
		
		/// <summary>
		/// These flags control whether automatic navigation is allowed in each direction.
		/// </summary>
		bool autoNavUp { get; set; }
		bool autoNavDown { get; set; }
		bool autoNavLeft { get; set; }
		bool autoNavRight { get; set; }

		/// <summary>
		/// Raised when a cancel event reaches this selectable.
		/// </summary>
		event UnityAction CancelEvent;
	}
}
